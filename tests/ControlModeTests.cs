/*
 * Drives each scene through collider entries and timed engine runs, then checks which controls,
 * cameras and player objects every mode switch turns on or off. Each test starts from
 * Play.Playing, which leaves the level past its objective dialog and opening. It then enters a
 * collider into a trigger and advances the clock just past the expected delay before asserting,
 * for example 1.05 s for a switch that lands after one second. The last test calls the control
 * loaders directly, so it can check joystick and camera state without any trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The mode triggers and the control loaders.</summary>
public class ControlModeTests
{
    [Fact]
    public void LevelOneSwitchesFromWalkingToCarAndBack()
    {
        GameScene s = Play.Playing(1);
        // Level 1's intro outlasts the 2.5 s that Playing runs after OK. 2.5 + 27 = 29.5 s, which
        // is past the 29.3 s after OK at which LevelFlowTests sees the intro's cameras turn off.
        Engine.Run(27);
        Gameplay_Script_Handler g = s.gsh;
        Engine.Enter(g.thirdPersonPlayer_father.Col(), s.Trigger(1, 0, 3));
        // The trigger disables itself as soon as the father enters, so it cannot fire a second
        // time.
        Assert.False(s.Trigger(1, 0, 3).enabled);
        // The switch lands about one second after entry. Running 1.05 s checks it just after that
        // point.
        Engine.Run(1.05f);
        Assert.False(g.thirdPersonPlayer_father.activeSelf);
        Assert.True(g.vehicleControl.activeSelf && g.vehicleCam.activeSelf);
        Assert.True(g.playerCar.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.False(s.JoystickImage().enabled);
        Assert.False(g.PersonsInLevel.activeSelf);
        // The task number advances about 1.5 s after the switch, not together with it.
        Engine.Run(1.5f);
        Assert.Equal(1, g.gameTaskNo);

        // The car entering task 1's trigger reverses the switch. The walking controls, the
        // joystick image and the level's people all come back.
        Engine.Enter(g.playerCar.Col(), s.Trigger(1, 1, 3));
        Engine.Run(1.05f);
        Assert.False(g.vehicleControl.activeSelf || g.vehicleCam.activeSelf || g.playerCar.activeSelf);
        Assert.True(g.thirdPersonPlayer_father.activeSelf);
        Assert.True(s.JoystickImage().enabled);
        Assert.True(g.PersonsInLevel.activeSelf);
        Engine.Run(1.5f);
        Assert.Equal(2, g.gameTaskNo);
        Assert.Equal(s.Task(1, 2).transform.GetChild(1).position, g.thirdPersonPlayer_father.transform.position);
    }

    [Fact]
    public void ModeTriggerFiresOnceAndOnlyForPlayerOrHeli()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        BoxCollider trigger = s.Trigger(2, 0, 3);
        // The helicopter flag is set before any entry. Even with it, the helicopter's entry below
        // still leads to vehicleControl, not helicopterControls.
        trigger.GetComponent<PlayerEntering_Car>().enableHelicopterControl = true;
        // The door collider is neither the father nor the helicopter, so the trigger stays
        // enabled.
        Engine.Enter(g.Door[0].Col(), trigger);
        Assert.True(trigger.enabled);
        Engine.Enter(g.helicopterModel.Col(), trigger);
        Assert.False(trigger.enabled);
        Engine.Run(1.05f);
        Assert.True(g.vehicleControl.activeSelf);
        Assert.False(g.helicopterControls.activeSelf);
        // vehicleControl is hidden first so that any second activation would show. The father's
        // entry into the now-disabled trigger must leave it hidden.
        g.vehicleControl.SetActive(false);
        Engine.Enter(g.thirdPersonPlayer_father.Col(), trigger);
        Engine.Run(1.05f);
        Assert.False(g.vehicleControl.activeSelf);
    }

    [Fact]
    public void HelicopterLevelsFlyThenLandAtTheNextTask()
    {
        GameScene s = Play.Playing(5);
        Gameplay_Script_Handler g = s.gsh;
        // Level 5 opens with the helicopter at child 1 of task 0.
        Assert.Equal(s.Task(5, 0).transform.GetChild(1).position, g.helicopterModel.transform.position);
        // Entering the level's child 2 starts the cutscene under child 6 at once. Helicopter
        // controls replace walking about 5 s later.
        Engine.Enter(g.thirdPersonPlayer_father.Col(), s.Level(5).transform.GetChild(2).gameObject.Col());
        Assert.True(s.Level(5).transform.GetChild(6).GetChild(0).gameObject.activeSelf);
        Engine.Run(5.05f);
        Assert.True(g.helicopterControls.activeSelf && g.helicopterCam.activeSelf);
        Assert.False(g.thirdPersonPlayerCam.activeSelf || g.thirdPersonPlayer_father.activeSelf);
        Assert.Equal(1, g.gameTaskNo);

        Engine.Enter(g.helicopterModel.Col(), s.Trigger(5, 1, 3));
        // Landing hands control back to walking after about 2 s. The task advances and the
        // helicopter hides only one second after that.
        Engine.Run(2.05f);
        Assert.False(g.helicopterControls.activeSelf || g.helicopterCam.activeSelf);
        Assert.True(g.thirdPersonPlayer_father.activeSelf && s.JoystickImage().enabled);
        Engine.Run(1);
        Assert.Equal(2, g.gameTaskNo);
        Assert.False(g.helicopterModel.activeSelf);
    }

    [Fact]
    public void LevelEightDrivesTheYacht()
    {
        GameScene s = Play.Playing(8);
        Gameplay_Script_Handler g = s.gsh;
        Engine.Enter(g.thirdPersonPlayer_father.Col(), s.Trigger(8, 0, 3));
        Engine.Run(1.05f);
        // The yacht's rigidbody becomes non-kinematic and it gets control. The car loses control
        // and is hidden.
        Assert.False(g.Yacht.GetComponent<Rigidbody>().isKinematic);
        Assert.True(g.Yacht.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.False(g.playerCar.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.False(g.playerCar.activeSelf);
        Assert.True(g.carcam.activeSelf && g.vehicleControl.activeSelf);
    }

    [Fact]
    public void LevelFourDancesThenCompletes()
    {
        GameScene s = Play.Playing(4);
        Gameplay_Script_Handler g = s.gsh;
        // Two task steps make task 2 the live one, so its trigger is the one entered.
        g.setNextGameTask();
        g.setNextGameTask();
        Engine.Enter(g.thirdPersonPlayer_father.Col(), s.Trigger(4, 2, 3));
        Engine.Step(0.1f);
        GameObject cutscene = s.Level(4).transform.GetChild(6).GetChild(0).gameObject;
        Assert.True(cutscene.activeSelf);
        Assert.False(g.gp_1.activeSelf);
        Assert.False(g.thirdPersonPlayerCam.activeSelf);
        Assert.False(s.JoystickImage().enabled);
        // The dance cutscene ends by about 2 s. The complete dialog appears 0.8–1.0 s after that.
        Engine.Run(2.05f);
        Assert.False(cutscene.activeSelf);
        s.CompletesAfter(0.8f, 0.2f);
    }

    [Fact]
    public void ReplayedLevelFourStartsFromItsFirstCutscene()
    {
        // CutSceneNo is static, so it survives scene loads. At 2 it stands as a replay, yet the
        // first cutscene must still be the one shown.
        Gameplay_Script_Handler.CutSceneNo = 2;
        GameScene s = Play.Playing(4);
        s.gsh.TurnCutScene();
        Assert.True(s.Level(4).transform.GetChild(6).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ControlLoadersSwitchTheJoystickAndViews()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        Image image = s.JoystickImage();
        // Car controls stop the joystick and hide its image from both view and touches. Helicopter
        // controls turn off the car view and the walking camera. Third-person controls restore all
        // of it. hide and show toggle stopMovement together with gp_3.
        g.loadCarControls();
        Assert.True(s.Joystick.stopMovement && !image.enabled && !image.raycastTarget);
        Assert.True(g.vehicleControl.activeSelf && g.vehicleCam.activeSelf);
        g.loadHelicopterControls();
        Assert.True(g.helicopterControls.activeSelf && g.helicopterCam.activeSelf);
        Assert.False(g.vehicleControl.activeSelf || g.vehicleCam.activeSelf || g.thirdPersonPlayerCam.activeSelf);
        g.loadThirdPersonControls();
        Assert.True(!s.Joystick.stopMovement && image.enabled && image.raycastTarget && g.thirdPersonPlayerCam.activeSelf);
        g.hideAllControls();
        Assert.True(s.Joystick.stopMovement);
        Assert.False(g.gp_3.activeSelf);
        g.showAllControls();
        Assert.False(s.Joystick.stopMovement);
        Assert.True(g.gp_3.activeSelf);
    }
}
