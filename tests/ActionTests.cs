/*
 * Drives the gameplay handler's actions in a scene and checks their visible effects. The hose,
 * vacuum and guitar figures appear with their sounds, the task slider shows and the joystick
 * locks. The hose turns toward water and, on level seven, drains the fire slider. The tests also
 * cover the door, clothes and plants, and the bike's input and stunt counters. Each test builds
 * its scene with Play.Playing or GameScene.Load. Time is advanced with Engine.Step, Frames or Run,
 * so the assertions after those calls see what the frames have done.
 */
using UnityEngine;
using Xunit;

/// <summary>Hose, vacuum and guitar, fire spraying, door, clothes and plants, bike.</summary>
public class ActionTests
{
    /// <summary>
    /// The figure's facing in world space is its rotation applied to the z axis. After LookAt, this
    /// is the unit vector toward the point looked at.
    /// </summary>
    static Vector3 Facing(GameObject go) { return go.transform.TransformDirection(Vector3.forward); }

    [Fact]
    public void HoseVacuumAndGuitarSwapFiguresAndGiveControlsBack()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        // The father is placed first because the hose figure must appear exactly at his position
        // when spraying starts.
        g.thirdPersonPlayer_father.transform.position = new Vector3(1, 0, 1);
        g.sprayWater_ON();
        Assert.True(g.hoseInHand_Person.activeSelf);
        Assert.Equal(g.thirdPersonPlayer_father.transform.position, g.hoseInHand_Person.transform.position);
        Assert.True(g.sprayWater.GetComponent<AudioSource>().isPlaying);
        Assert.True(g.taskslider.gameObject.activeSelf);
        Assert.True(s.Joystick.stopMovement);
        Assert.False(g.gp_3.activeSelf);
        // One 0.1-second step lets the hose figure turn. Its facing must then match the unit
        // direction to the first water target within 0.001.
        Engine.Step(0.1f);
        Vector3 toWater = (g.Water[0].transform.position - g.hoseInHand_Person.transform.position).normalized;
        Assert.True((Facing(g.hoseInHand_Person) - toWater).magnitude < 1e-3f);
        g.sprayWater_OFF();
        Assert.False(g.hoseInHand_Person.activeSelf);
        Assert.False(g.sprayWater.GetComponent<AudioSource>().isPlaying);
        Assert.False(s.Joystick.stopMovement);
        // Turning the spray off must also re-enable the joystick image, not only clear
        // stopMovement.
        Assert.True(s.JoystickImage().enabled);

        g.Vaccuum_On();
        Assert.True(g.VaccumMan.activeSelf && g.taskslider.gameObject.activeSelf && s.Joystick.stopMovement);
        Assert.True(g.vaccumbutton.GetComponent<AudioSource>().isPlaying);
        g.Vaccum_Off();
        Assert.False(g.VaccumMan.activeSelf || g.taskslider.gameObject.activeSelf || s.Joystick.stopMovement);
        Assert.False(g.vaccumbutton.GetComponent<AudioSource>().isPlaying);

        g.Guitar_On();
        Assert.True(g.Guitar_Mom.activeSelf && g.taskslider.gameObject.activeSelf);
        Assert.True(g.Guitar_button.GetComponent<AudioSource>().isPlaying);
        // The value is set to 0.7 before Guitar_Off so that reading 0.1 afterwards proves the
        // handler resets it.
        g.taskslider.value = 0.7f;
        g.Guitar_Off();
        Assert.False(g.Guitar_Mom.activeSelf || g.taskslider.gameObject.activeSelf || s.Joystick.stopMovement);
        Assert.Equal(0.1f, g.taskslider.value);
        g.task_slider();
        Assert.True(g.taskslider.gameObject.activeSelf);
    }

    [Fact]
    public void SprayingTheFireWithinReachDrainsItThenCompletesLevelSeven()
    {
        GameScene s = Play.Playing(7);
        Gameplay_Script_Handler g = s.gsh;
        // The fire slider is shown by hand so that its later hiding proves completion turns it
        // off.
        g.fireSlider.gameObject.SetActive(true);
        g.thirdPersonPlayer_father.transform.position = new Vector3(6, 0, 8);
        g.sprayWater_ON();
        Engine.Frames(100);
        Vector3 toFire = (g.Water[1].transform.position - g.hoseInHand_Person.transform.position).normalized;
        Assert.True((Facing(g.hoseInHand_Person) - toFire).magnitude < 1e-3f);
        // The slider starts at 1, as the unreached cases below show. After 100 frames it must lie
        // between 0.4 and 0.6, about half drained, and the next 110 frames empty it.
        Assert.InRange(g.fireSlider.value, 0.4f, 0.6f);
        Assert.True(g.fireSlider.gameObject.activeSelf);
        // Exactly one "alcomplete" in the captured log means completion ran once, not on every
        // frame after the slider emptied.
        string log = Play.Logged(() => Engine.Frames(110));
        Assert.Equal(1, Play.Count(log, "alcomplete"));
        Assert.False(g.fireSlider.gameObject.activeSelf);
        Assert.False(g.sprayWater.activeSelf);
        Assert.False(g.gp_1.activeSelf);
        // The level-complete panel appears after a delay, so it is checked only after 2.1 more
        // seconds.
        Engine.Run(2.1f);
        Assert.True(g.level_complete.activeSelf);
    }

    [Fact]
    public void SprayOnlyDrainsWithinReachOnLevelSevenAndOnWater()
    {
        GameScene s = Play.Playing(7);
        // Each case here keeps the slider at 1: first the father is out of reach at x 20.
        s.gsh.thirdPersonPlayer_father.transform.position = new Vector3(20, 0, 8);
        s.gsh.sprayWater_ON();
        Engine.Frames(5);
        Assert.Equal(1, s.gsh.fireSlider.value);

        s = Play.Playing(2);
        s.gsh.fireSlider.gameObject.SetActive(true);
        s.gsh.thirdPersonPlayer_father.transform.position = new Vector3(6, 0, 8);
        // With the first water moved onto the fire's place on level 2, only the level number
        // differs from the draining case.
        s.gsh.Water[0].transform.position = s.gsh.Water[1].transform.position;
        s.gsh.sprayWater_ON();
        Engine.Frames(5);
        Assert.Equal(1, s.gsh.fireSlider.value);

        s = Play.Playing(7);
        // With the fire's tag cleared, the target is in reach on level 7, yet nothing drains.
        s.gsh.Water[1].tag = "Untagged";
        s.gsh.thirdPersonPlayer_father.transform.position = new Vector3(6, 0, 8);
        s.gsh.sprayWater_ON();
        Engine.Frames(5);
        Assert.Equal(1, s.gsh.fireSlider.value);
    }

    [Fact]
    public void DoorOpensForTheHouseClothesSwapAndPlantsShow()
    {
        GameScene s = GameScene.Load(2);
        Gameplay_Script_Handler g = s.gsh;
        GameConstants.HouseNo = 1;
        // HouseNo is static and shared, so it is set back to 0 even if the handler throws.
        try { g.DoorOpenBtnPressed(); } finally { GameConstants.HouseNo = 0; }
        // A HouseNo of 1 selects Door[1], whose animator starts and whose collider becomes a
        // trigger, while Door[0] stays still.
        Assert.True(g.Door[1].GetComponent<Animator>().enabled);
        Assert.True(g.Door[1].GetComponent<BoxCollider>().isTrigger);
        Assert.False(g.Door[0].GetComponent<Animator>().enabled);
        Assert.False(g.DoorOpenBtn.activeSelf);
        Assert.True(s.sound.clickSource.isPlaying);

        g.fireFighterClothesHandler();
        // Assert.Same requires the shared pants material to hold the very texture object.
        Assert.Same(g.firefighterClothes_tex, g.pantsMaterial.mainTexture);
        Assert.True(g.fireFighterClothes.activeSelf && !g.civilClothes.activeSelf);
        g.civilClothesHandler();
        Assert.Same(g.civilClothes_tex, g.pantsMaterial.mainTexture);
        Assert.True(!g.fireFighterClothes.activeSelf && g.civilClothes.activeSelf);

        // The plants stay hidden until a frame runs with the mother active.
        Assert.False(s.plants.activeSelf);
        g.thirdPersonPlayer_Mother.SetActive(true);
        Engine.Step(0.1f);
        Assert.True(s.plants.activeSelf);
    }

    [Fact]
    public void BikeTakesInputAndCountsStuntsUnlessCrashed()
    {
        GameScene s = GameScene.Load(2);
        Gameplay_Script_Handler g = s.gsh;
        controlHub hub = g.hub;
        g.Accelerate(1);
        // Full throttle gives 1 / 1.112, about 0.899, checked to five decimals. The negative input
        // below passes through unchanged.
        Assert.Equal(1 / 1.112f, hub.Vertical, 5);
        g.Accelerate(-0.5f);
        Assert.Equal(-0.5f, hub.Vertical);
        g.Brake(true);
        Assert.True(hub.rearBrakeOn);
        g.Steer(-0.3f);
        Assert.Equal(-0.3f, hub.Horizontal);

        // A flip and hop requested during a stunt are not counted while inStunt holds. Once it
        // clears, 0.7 seconds counts each once and shows the bunny-hop button again.
        hub.inStunt = true;
        g.DoAFlip360();
        g.DoABunnyHop();
        Assert.False(g.stunts.BunnyHop.activeSelf);
        Engine.Run(1);
        Assert.Equal(0, g.Flip360Count);
        hub.inStunt = false;
        Engine.Run(0.7f);
        Assert.Equal(1, g.Flip360Count);
        Assert.Equal(1, g.BunnyHopCount);
        Assert.True(g.stunts.BunnyHop.activeSelf);

        // With crashed set, nothing counts: Flip180Count stays 0 and BunnyHopCount keeps its
        // earlier 1.
        hub.crashed = true;
        g.DoAFlip180();
        g.DoABunnyHop();
        Engine.Run(0.8f);
        Assert.Equal(0, g.Flip180Count);
        Assert.Equal(1, g.BunnyHopCount);
        Assert.True(g.stunts.BunnyHop.activeSelf);
    }
}
