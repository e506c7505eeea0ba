/*
 * Plays level 2's mini-games and LevelHandler's modes through their buttons and entries. The tests
 * cover homework pictures, the maths quiz, the shopping stalls with their item picker, and the
 * person, shooting and vehicle setups. The quiz tests seed Unity's random generator so the
 * questions repeat between runs. Option works out each equation's answer so the tests can pick the
 * right or the wrong button. Stall and picker tests load the scene without Playing, and one test
 * works the picker directly through the eight item buttons in Picks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Homework, quiz, shopping stalls, mall picker, level modes.</summary>
public class MiniGameTests
{
    /// <summary>
    /// The label is the Text on the button's first child.
    /// </summary>
    static string Label(Button option) { return option.transform.GetChild(0).GetComponent<Text>().text; }

    /// <summary>The option showing the equation's answer, or the other one.</summary>
    static Button Option(QuizScreenHandler q, bool right)
    {
        // The equation is read as "a op b" split on spaces. "+" and "-" are handled, and any other
        // operator is taken as multiplication, so "3 * 4" gives 12.
        string[] p = q.EquationText.text.Trim().Split(' ');
        int a = int.Parse(p[0]), b = int.Parse(p[2]);
        int answer = p[1] == "+" ? a + b : p[1] == "-" ? a - b : a * b;
        // When Option1 shows the answer and a right answer is wanted, Option1 is returned;
        // otherwise Option2. The labels must differ, so the other button is the wrong one.
        bool first = Label(q.Option1) == answer.ToString();
        Assert.NotEqual(Label(q.Option1), Label(q.Option2));
        return first == right ? q.Option1 : q.Option2;
    }

    /// <summary>The picker's buttons for items 1 to 8, in order.</summary>
    static Action[] Picks(Shopping_Mall_Item_Selection p)
    {
        // Index k calls OnClickItem(k+1).
        return new Action[] { p.OnClickItem1, p.OnClickItem2, p.OnClickItem3, p.OnClickItem4, p.OnClickItem5, p.OnClickItem6, p.OnClickItem7, p.OnClickItem8 };
    }

    /// <summary>The maths panel shown on level 2 and its first question asked.</summary>
    static GameScene Quiz(int seed)
    {
        // Seeding first makes the questions repeat between runs. One step after the panel opens,
        // the first question is asked.
        UnityEngine.Random.InitState(seed);
        GameScene s = Play.Playing(2);
        s.gsh.maths_panel.SetActive(true);
        Engine.Step(0.1f);
        return s;
    }

    [Fact]
    public void HomeworkCountsEachRightPictureOnceThenCompletes()
    {
        GameScene s = Play.Playing(2);
        HomeWorkHandler h = s.homework;
        s.gsh.homework_panel.SetActive(true);
        // A wrong picture shows its wrong texture. A right one shows its right texture and
        // disables the wrong button at the same index.
        Engine.Click(h.WrongButtons[0]);
        Assert.Same(h.WrongTextures[0], h.WrongButtons[0].GetComponent<Image>().overrideSprite);
        Engine.Click(h.RightButtons[0]);
        Assert.Same(h.RightTexture[0], h.RightButtons[0].GetComponent<Image>().overrideSprite);
        Assert.False(h.WrongButtons[0].interactable);
        // Clicking right 0 again counts for nothing. After two distinct right pictures Ok stays
        // hidden and Complete_Pressed leaves the panel open, and the third one brings Ok up.
        Engine.Click(h.RightButtons[0]);
        Engine.Click(h.RightButtons[0]);
        Engine.Click(h.RightButtons[1]);
        Assert.False(h.Ok_Button.activeSelf);
        h.Complete_Pressed();
        Assert.True(s.gsh.homework_panel.activeSelf);

        Engine.Click(h.RightButtons[2]);
        Assert.True(h.Ok_Button.activeSelf);
        Engine.Click(h.Ok_Button.GetComponent<Button>());
        Assert.False(s.gsh.homework_panel.activeSelf);
        Assert.True(s.gsh.fadeToBlack.activeSelf);
        s.CompletesAfter(1.9f, 0.2f);
    }

    [Fact]
    public void QuizWinsOnTheSixthRightAnswer()
    {
        GameScene s = Quiz(7);
        QuizScreenHandler q = s.quiz;
        // Each of the first five right answers shows AlertRight, hides the question for about 1 s
        // and updates the i/6 count. The sixth closes the panel, and the level completes 2.9–3.1 s
        // later.
        for (int i = 1; i <= 5; i++)
        {
            Engine.Click(Option(q, true));
            Assert.True(q.AlertRight.activeSelf);
            Assert.False(q.QuestionPanel.activeSelf);
            Engine.Run(1.05f);
            Assert.True(q.QuestionPanel.activeSelf);
            Assert.Equal("RIGHT ANSWERS " + i + "/6", q.RightAnwerByUserText.text);
        }
        Engine.Click(Option(q, true));
        Assert.False(s.gsh.maths_panel.activeSelf);
        s.CompletesAfter(2.9f, 0.2f);
    }

    [Fact]
    public void QuizFailsOnExactlyTheSecondWrongAnswer()
    {
        GameScene s = Quiz(11);
        QuizScreenHandler q = s.quiz;
        int vibrations = Handheld.vibrations;
        // The first wrong answer shows AlertWrong and vibrates once, and the count reads 1/6.
        Engine.Click(Option(q, false));
        Assert.True(q.AlertWrong.activeSelf);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Engine.Run(1.05f);
        Assert.Equal("WRONG ANSWERS 1/6", q.WrongAnswerByUserText.text);
        Engine.Click(Option(q, true));
        Engine.Run(1.05f);
        Assert.False(s.gsh.level_fail.activeSelf);
        // A right answer in between does not clear the first miss. The second wrong answer fails
        // the level even though the count shows /6.
        Engine.Click(Option(q, false));
        Assert.True(s.gsh.level_fail.activeSelf);
        Assert.False(s.gsh.maths_panel.activeSelf);
    }

    [Fact]
    public void ShoppingStallsCloseOnceBothItemsArePickedAndOpenTheNext()
    {
        GameScene s = GameScene.Load(2);
        BoxCollider mother = s.gsh.thirdPersonPlayer_Mother.Col();
        Shopping_Mall_Item_Selection p = s.picker;
        Action[] picks = Picks(p);
        // The joystick is stopped by hand, so the release after the first stall is visible.
        s.Joystick.stopMovement = true;
        for (int k = 0; k < 4; k++)
        {
            BoxCollider stall = s.stalls[k].GetComponent<BoxCollider>();
            // Stall k's picker is the parent of PurchasingItems[2k+1]. Picks 2k and 2k+1 buy its
            // two items, so stall 1 uses OnClickItem3 and OnClickItem4.
            GameObject picker2D = p.PurchasingItems[2 * k + 1].transform.parent.gameObject;
            Engine.Enter(s.gsh.Door[0].Col(), stall);
            Assert.False(picker2D.activeSelf);
            Engine.Enter(mother, stall);
            Assert.True(picker2D.activeSelf);
            Assert.True(p.gameObject.activeSelf);
            Engine.Stay(mother, stall);
            Assert.True(picker2D.activeSelf);
            picks[2 * k]();
            picks[2 * k + 1]();
            // The next Stay after both picks closes the picker and hides the stall's renderer. It
            // also shows child 2k+5 of the stall's parent.
            Engine.Stay(mother, stall);
            Assert.False(picker2D.activeSelf);
            Assert.False(stall.GetComponent<MeshRenderer>().enabled);
            Assert.True(stall.transform.parent.GetChild(2 * k + 5).gameObject.activeSelf);
            // Child 2 is hidden only after the first stall and is shown again by hand. The
            // joystick stays stopped only after stall 0.
            Assert.Equal(k == 0, !stall.transform.parent.GetChild(2).gameObject.activeSelf);
            if (k == 0) stall.transform.parent.GetChild(2).gameObject.SetActive(true);
            Assert.Equal(k < 1, s.Joystick.stopMovement);
        }
    }

    [Fact]
    public void MallPickerTakesEachItemOutOfTheBucketAndClosesAfterEight()
    {
        GameScene s = GameScene.Load(2);
        Shopping_Mall_Item_Selection p = s.picker;
        p.gameObject.SetActive(true);
        Action[] picks = Picks(p);
        for (int i = 1; i <= 8; i++)
        {
            Assert.True(p.gameObject.activeSelf);
            picks[i - 1]();
            // Picking item i hides Bucket[i] and PurchasingItems[i]. After the eighth pick the
            // picker closes and Bucket[0] shows.
            Assert.False(p.Bucket[i].activeSelf);
            Assert.False(p.PurchasingItems[i].activeSelf);
        }
        Assert.False(p.gameObject.activeSelf);
        Assert.True(p.Bucket[0].activeSelf);
    }

    [Fact]
    public void PersonLevelTransformsIntoTheFighter()
    {
        GameScene s = Play.Playing(2);
        LevelHandler h = s.levelModes;
        h.personLevel = true;
        h.hasTransformButton = true;
        GameObject mom = h.SimpleMom;
        Transform rig = mom.transform.parent;
        h.gameObject.SetActive(true);
        // Enabling a person level with a transform button shows the mom's rig and controls, keeps
        // vehicle controls off, puts the mom at Player, and starts with 3 targets.
        Assert.True(rig.gameObject.activeSelf && h.MomControls.activeSelf && !h.vehicleControls.activeSelf);
        Assert.Equal(3, h.RemainingTargets);
        Assert.Equal(h.Player.position, mom.transform.position);
        Assert.True(h.TransformButton.activeSelf);
        h.EnemyKilled();
        Assert.Equal(2, h.RemainingTargets);

        Engine.Click(h.TransformButton.GetComponent<Button>());
        Assert.False(s.gsh.gp_1.activeSelf);
        // Unity's == reports the destroyed SimpleMom as null. The fighter is placed 0.3 above
        // Player.
        Assert.True(mom == null);
        Assert.Equal(h.Player.position.y + 0.3f, h.FighterMom.transform.position.y);
        Assert.True(rig.GetChild(2).gameObject.activeSelf);
        // The rig's children show in order: child 2 at once, child 1's first at about 1 s and its
        // second at about 2 s.
        Engine.Run(1.05f);
        Assert.True(rig.GetChild(1).GetChild(0).gameObject.activeSelf);
        Engine.Run(1);
        Assert.True(rig.GetChild(1).GetChild(1).gameObject.activeSelf);
        Engine.Run(1.6f);
        // By about 3.6 s the fighter clone is the rig's last of its 3 children. The fight buttons
        // and gp_1 show about 0.2 s later.
        Assert.Equal("FighterMom(Clone)", rig.GetChild(rig.childCount - 1).name);
        Assert.Equal(3, rig.childCount);
        Transform buttons = h.MomControls.transform.GetChild(0);
        Assert.False(buttons.GetChild(2).gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.True(s.gsh.gp_1.activeSelf);
        Assert.True(buttons.GetChild(2).gameObject.activeSelf && buttons.GetChild(3).gameObject.activeSelf);
        h.DisableFightButton();
        Assert.False(buttons.GetChild(2).gameObject.activeSelf || buttons.GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void ShootingAndVehicleLevelsSetUpAndSwitchEngineMovesToThePerson()
    {
        GameScene s = GameScene.Load(2);
        LevelHandler h = s.levelModes;
        h.shootingLevel = true;
        h.personLevel = true;
        // With both shooting and person set, the FPS player and controls show at Player and the
        // mom's controls stay off.
        h.gameObject.SetActive(true);
        Assert.True(h.FPSControls.activeSelf && h.FPSPlayer.activeSelf);
        Assert.Equal(h.Player.position, h.FPSPlayer.transform.position);
        Assert.False(h.MomControls.activeSelf);

        s = GameScene.Load(2);
        h = s.levelModes;
        h.vehicleLevel = true;
        // A vehicle level keeps the target count set before it was enabled.
        h.RemainingTargets = 5;
        h.gameObject.SetActive(true);
        Assert.True(h.policeVehicle.activeSelf && h.vehicleControls.activeSelf);
        Assert.Equal(h.Player.position, h.policeVehicle.transform.GetChild(0).position);
        Assert.Equal(5, h.RemainingTargets);
        h.personLevel = true;
        // With personLevel now set, SwitchEngine hides the police vehicle, shows the mom and her
        // controls, and resets the count to 3. hasTransformButton was not set here, and its button
        // is hidden.
        h.SwitchEngine();
        Assert.False(h.policeVehicle.activeSelf || h.vehicleControls.activeSelf);
        Assert.True(h.MomControls.activeSelf && h.SimpleMom.transform.parent.gameObject.activeSelf);
        Assert.Equal(3, h.RemainingTargets);
        Assert.False(h.TransformButton.activeSelf);
    }
}
