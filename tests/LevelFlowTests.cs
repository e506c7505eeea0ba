/*
 * Follows a level from its load to its end. It covers the timed loading screen and objective
 * typing, task steps, fades and cutscenes, pause, and the fail and complete paths. Tests capture
 * Console.Error through Play.Logged, where the analytics and ad messages land, and count matches
 * with Play.Count. They read PlayerPrefs and the active build index to check unlocks and scene
 * reloads. Timings are checked in pairs of runs, one just before and one just after each expected
 * delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A level's start, its tasks and its end.</summary>
public class LevelFlowTests
{
    [Fact]
    public void LevelStartLoadsThenTypesTheObjective()
    {
        GameScene s = null;
        // The load runs inside Logged so that the start message it writes can be checked.
        string log = Play.Logged(() => s = GameScene.Load(2));
        Gameplay_Script_Handler g = s.gsh;
        Assert.True(s.Level(2).activeSelf);
        Assert.False(s.Level(1).activeSelf);
        Assert.True(s.Task(2, 0).activeSelf);
        Assert.False(s.Task(2, 1).activeSelf);
        Assert.True(g.loadingScreenObject.activeSelf);
        Assert.Contains("User started playing : 2", log);
        Assert.True(s.sound.musicSource.isPlaying);
        Assert.Same(s.sound.gpSound, s.sound.musicSource.clip);

        // The loading screen is still up at 1.9 s and gone by 2.1 s. Its delay therefore lies
        // between the two.
        Engine.Run(1.9f);
        Assert.True(g.loadingScreenObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(g.loadingScreenObject.activeSelf);
        Assert.True(g.objective_dailoug.activeSelf);
        Text objective = g.objective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        // The objective is typed out. Right after the loading screen only one to three characters
        // show, and the full text is there 2 s later.
        Assert.InRange(objective.text.Length, 1, 3);
        Engine.Run(2);
        Assert.Equal("Level 2 objective", objective.text);
    }

    [Fact]
    public void OkStartsTimingAndLevelOnesIntro()
    {
        // Started leaves the objective dialog open. The timer must stay at 0 until OK is pressed.
        GameScene s = Play.Started(1);
        Gameplay_Script_Handler g = s.gsh;
        TimeScript timer = g.GetComponent<TimeScript>();
        Engine.Run(1);
        Assert.Equal(0, timer.elapsedTime);

        g.Ok_dailoug_pressed();
        Assert.False(g.objective_dailoug.activeSelf);
        Assert.True(g.Enviornment_City.activeSelf);
        Assert.True(g.Cutscene3.activeSelf);
        Assert.True(g.Cut_scene_cams[0].activeSelf);
        Assert.False(s.JoystickImage().enabled);
        Assert.False(g.gp_1.activeSelf);
        // 2.1 s after OK, the gp UI is back and the timer has passed 2 s, while the intro camera
        // is still on.
        Engine.Run(2.1f);
        Assert.True(g.gp_1.activeSelf && g.gp_2.activeSelf && g.gp_3.activeSelf);
        Assert.True(timer.elapsedTime > 2);
        Assert.True(g.Cut_scene_cams[0].activeSelf);

        // 2.1 + 27.2 = 29.3 s after OK, every intro camera and the cutscene are off. The father
        // stands at task 0's child 1, and the level's child 7 is shown.
        Engine.Run(27.2f);
        Assert.All(g.Cut_scene_cams, cam => Assert.False(cam.activeSelf));
        Assert.False(g.Cutscene3.activeSelf);
        Assert.True(s.JoystickImage().enabled);
        Assert.True(g.thirdPersonPlayer_father.activeSelf);
        Assert.Equal(s.Task(1, 0).transform.GetChild(1).position, g.thirdPersonPlayer_father.transform.position);
        Assert.True(s.Level(1).transform.GetChild(7).gameObject.activeSelf);
    }

    [Fact]
    public void TaskStepsOpenObjectivesFadeToTheNextTaskAndPlayCutscenes()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        // pickup_wireless shows secondary objective 0, which sits apart from the per-level indices
        // that taskHandler walks through.
        s.Trigger(2, 0, 4).GetComponent<LevelTaskHandler>().pickup_wireless();
        Assert.True(g.secObjective_dailoug.activeSelf);
        Assert.Equal("Secondary objective 0", s.SecondaryText());
        g.Ok_dailoug_pressedSec();
        Assert.False(g.secObjective_dailoug.activeSelf);

        // The fade shows at once. The task number rises after about 1 s and the fade hides about 1
        // s later.
        g.StartCoroutine(g.initFadeToBlack(1));
        Assert.True(g.fadeToBlack.activeSelf);
        Assert.Equal(0, g.gameTaskNo);
        Engine.Run(1.05f);
        Assert.Equal(1, g.gameTaskNo);
        Assert.False(s.Task(2, 0).activeSelf);
        Assert.True(s.Task(2, 1).activeSelf);
        Transform target = s.Task(2, 1).transform.GetChild(0);
        // The arrow is retargeted to child 0 of the new task during the fade.
        Assert.True(g.vehicleArrow.GetComponent<LookAtTargetController>().Target == target);
        Engine.Run(1);
        Assert.False(g.fadeToBlack.activeSelf);
        Vector3 facing = g.vehicleArrow.transform.TransformDirection(Vector3.forward);
        Vector3 toTarget = (target.position - g.vehicleArrow.transform.position).normalized;
        // Both vectors are unit length, so a difference under 0.001 means the arrow faces its
        // target.
        Assert.True((facing - toTarget).magnitude < 1e-3f);

        Transform cutscenes = s.Level(2).transform.GetChild(6);
        // Each TurnCutScene shows the next child of the level's child 6. The first one is gone
        // again after 1.6 s.
        g.TurnCutScene();
        Assert.True(cutscenes.GetChild(0).gameObject.activeSelf);
        Engine.Run(1.6f);
        Assert.False(cutscenes.GetChild(0).gameObject.activeSelf);
        g.TurnCutScene();
        Assert.True(cutscenes.GetChild(1).gameObject.activeSelf);
    }

    /// <summary>
    /// The rows give level, first objective index and step count. The indices run on without gaps:
    /// each first equals the previous first plus its steps, so 0+4=4, 4+2=6 and so on up to
    /// 21+2=23.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 4)]
    [InlineData(2, 4, 2)]
    [InlineData(3, 6, 4)]
    [InlineData(4, 10, 3)]
    [InlineData(5, 13, 2)]
    [InlineData(6, 15, 2)]
    [InlineData(7, 17, 2)]
    [InlineData(8, 19, 2)]
    [InlineData(9, 21, 2)]
    public void TaskHandlerShowsEachLevelsStepsThenKeepsTheLast(int level, int first, int steps)
    {
        GameScene s = Play.Playing(level);
        for (int i = 0; i < steps; i++)
        {
            s.gsh.taskHandler(level);
            Assert.Equal("Secondary objective " + (first + i), s.SecondaryText());
        }
        // After the dialog is closed, one more call reopens it on the last text. For level 4 that
        // is 10+3-1 = 12.
        s.gsh.Ok_dailoug_pressedSec();
        s.gsh.taskHandler(level);
        Assert.True(s.gsh.secObjective_dailoug.activeSelf);
        Assert.Equal("Secondary objective " + (first + steps - 1), s.SecondaryText());
    }

    /// <summary>
    /// A fatherMarker of -1 means the father is not moved and the joystick stays stopped. With 1 or
    /// 2 the father moves to that child of task 2 and the joystick is released. With 2 the
    /// helicopter is also hidden.
    /// </summary>
    [Theory]
    [InlineData(1, true, 1)]
    [InlineData(2, true, -1)]
    [InlineData(3, false, -1)]
    [InlineData(4, true, 1)]
    [InlineData(5, false, 2)]
    [InlineData(6, true, -1)]
    [InlineData(7, true, 1)]
    [InlineData(8, true, -1)]
    [InlineData(9, false, 2)]
    public void SetNextGameTaskSetsUpEachLevel(int level, bool arrow, int fatherMarker)
    {
        // Load, not Playing, so the task starts at 0 and two calls reach task 2.
        GameScene s = GameScene.Load(level);
        Gameplay_Script_Handler g = s.gsh;
        // The father, the helicopter and the joystick are put in known states first, so any change
        // made by setNextGameTask is detectable.
        var away = new Vector3(-1, -1, -1);
        g.thirdPersonPlayer_father.transform.position = away;
        g.helicopterModel.SetActive(true);
        s.Joystick.stopMovement = true;
        g.setNextGameTask();
        Assert.Equal(arrow, g.vehicleArrow.GetComponent<LookAtTargetController>().Target == s.Task(level, 1).transform.GetChild(0));
        g.setNextGameTask();
        Assert.True(s.Task(level, 2).activeSelf && !s.Task(level, 1).activeSelf);
        Vector3 expected = fatherMarker < 0 ? away : s.Task(level, 2).transform.GetChild(fatherMarker).position;
        Assert.Equal(expected, g.thirdPersonPlayer_father.transform.position);
        // For level 5, with marker 2, the father lands on task 2's child 2, the joystick is
        // released and the helicopter hides.
        Assert.Equal(fatherMarker < 0, s.Joystick.stopMovement);
        Assert.Equal(fatherMarker == 2, !g.helicopterModel.activeSelf);
    }

    [Fact]
    public void TaskSpotsAdvanceOpenTheNextSpotAndComplete()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        GameObject next = s.Task(2, 0).transform.GetChild(5).gameObject;
        // The door's entry counts for nothing: no dialog opens and the next spot stays hidden.
        Engine.Enter(g.Door[0].Col(), s.Trigger(2, 0, 4));
        Assert.False(g.secObjective_dailoug.activeSelf);
        Assert.False(next.activeSelf);

        Engine.Enter(g.thirdPersonPlayer_father.Col(), s.Trigger(2, 0, 4));
        Assert.Equal("Secondary objective 4", s.SecondaryText());
        Assert.True(next.activeSelf);
        // A second entry by the father leaves objective 4 in place, so the spot counts only once.
        Engine.Enter(g.thirdPersonPlayer_father.Col(), s.Trigger(2, 0, 4));
        Assert.Equal("Secondary objective 4", s.SecondaryText());
        // One step lets the newly shown spot settle before the helicopter enters it. That entry
        // shows objective 5, hides gp_1 and completes the level 1.1–1.4 s later.
        Engine.Step(0.1f);
        Engine.Enter(g.helicopterModel.Col(), next.Col());
        Assert.Equal("Secondary objective 5", s.SecondaryText());
        Assert.False(g.gp_1.activeSelf);
        s.CompletesAfter(1.1f, 0.3f);
    }

    [Fact]
    public void LevelFoursFinalSpotCompletesAfterTwoSeconds()
    {
        GameScene s = Play.Playing(4);
        GameObject spot = s.Task(4, 0).transform.GetChild(5).gameObject;
        // The final spot is shown by hand. Completion then comes between 2.9 and 3.1 s after
        // entry.
        spot.SetActive(true);
        Engine.Step(0.1f);
        Engine.Enter(s.gsh.thirdPersonPlayer_father.Col(), spot.Col());
        s.CompletesAfter(2.9f, 0.2f);
    }

    [Fact]
    public void EscapePausesWalkingAndTimeAndResumeRestoresThem()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        // One step after Escape, the pause dialog shows, the joystick stops and the music pauses.
        // Within 0.6 s the time scale falls to about 0 and the pause ad message is logged.
        Input.Press(KeyCode.Escape);
        Engine.Step(0.1f);
        Assert.True(g.pause_dailoug.activeSelf);
        Assert.True(s.Joystick.stopMovement);
        Assert.False(s.sound.musicSource.isPlaying);
        string log = Play.Logged(() => Engine.Run(0.6f));
        Assert.True(Time.timeScale < 1e-6f);
        Assert.Contains("placement 3", log);

        g.resume_game_play();
        Assert.Equal(1, Time.timeScale);
        Assert.False(s.Joystick.stopMovement);
        Assert.True(s.sound.musicSource.isPlaying);
        Assert.False(g.pause_dailoug.activeSelf);

        // Resuming right after pausing must keep any pending time stop from landing. The time
        // scale is still 1 after 0.6 s.
        g.pause_game_play();
        g.resume_game_play();
        Engine.Run(0.6f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseLeavesVehicleInputAlone()
    {
        GameScene s = Play.Playing(2);
        // With the walking camera off, pause does not stop the joystick and resume does not
        // release it.
        s.gsh.thirdPersonPlayerCam.SetActive(false);
        s.gsh.pause_game_play();
        Assert.False(s.Joystick.stopMovement);
        s.Joystick.stopMovement = true;
        s.gsh.resume_game_play();
        Assert.True(s.Joystick.stopMovement);
    }

    [Fact]
    public void LevelFailShowsTheDialogAndStopsTime()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        int vibrations = Handheld.vibrations;
        // The fail flag is consumed within one step: it is reset, and the fail dialog, sound,
        // vibration and log all follow.
        string log = Play.Logged(() => { g.level_fail_test = true; Engine.Step(0.1f); });
        Assert.False(g.level_fail_test);
        Assert.True(g.level_fail.activeSelf);
        Assert.False(s.Level(2).activeSelf);
        Assert.Same(s.sound.levelFail, s.sound.levelEndSource.clip);
        Assert.True(s.sound.levelEndSource.isPlaying);
        Assert.False(s.sound.musicSource.isPlaying);
        Assert.False(s.sound.GetComponent<AudioListener>().enabled);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Assert.Contains("User Failed LevelNo : 2", log);
        log = Play.Logged(() => Engine.Run(1.1f));
        Assert.True(Time.timeScale < 1e-6f);
        // About 1.1 s after failing, time stops and the ad message is logged exactly once.
        Assert.Equal(1, Play.Count(log, "placement 2"));
    }

    [Fact]
    public void OnlyTheFirstEndOfALevelIsHandled()
    {
        // Fail, complete and fail again in a row: only the first is handled. The unlock stays at
        // 2, one fail is logged and no completion.
        GameScene s = Play.Playing(2, 2);
        string log = Play.Logged(() =>
        {
            s.gsh.level_fail_dailoug();
            s.gsh.level_complete_dailoug(0);
            s.gsh.level_fail_dailoug();
            Engine.Run(1.2f);
        });
        Assert.False(s.gsh.level_complete.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(1, Play.Count(log, "User Failed"));
        Assert.Equal(0, Play.Count(log, "User Completed"));
        Assert.Equal(1, Play.Count(log, "placement 2"));
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAfterItsDelay()
    {
        GameScene s = Play.Playing(2, 2);
        Gameplay_Script_Handler g = s.gsh;
        // The complete dialog is hidden at 0.95 s and shown by 1.15 s. Finishing level 2 with 2
        // unlocked raises the unlock to 3, both in PlayerPrefs and in the handler.
        string log = Play.Logged(() => { g.level_complete_test = true; Engine.Run(0.95f); });
        Assert.False(g.level_complete.activeSelf);
        log += Play.Logged(() => Engine.Run(0.2f));
        Assert.True(g.level_complete.activeSelf);
        Assert.False(g.rate_us_dialoug.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(3, g.unlockedLevel_Prefs);
        Assert.False(s.Level(2).activeSelf);
        Assert.Same(s.sound.levelComplete, s.sound.levelEndSource.clip);
        Assert.Contains("User Completed LevelNo : 2", log);
        log = Play.Logged(() => Engine.Run(1.1f));
        Assert.True(Time.timeScale < 1e-6f);
        Assert.Equal(1, Play.Count(log, "placement 2"));
    }

    [Fact]
    public void ReplayingALowerLevelUnlocksNothing()
    {
        // With 5 unlocked, finishing level 2 leaves the unlock at 5.
        GameScene s = Play.Playing(2, 5);
        s.gsh.level_complete_dailoug(0);
        Engine.Run(0.2f);
        Assert.True(s.gsh.level_complete.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("unlockLevel"));
    }

    [Fact]
    public void FirstCompletionOfLevelThreeAsksForARating()
    {
        // The first completion of level 3 shows the rating dialog in place of the complete dialog.
        // "Not now" swaps them back.
        GameScene s = Play.Playing(3, 3);
        Gameplay_Script_Handler g = s.gsh;
        g.level_complete_dailoug(0);
        Engine.Run(0.2f);
        Assert.True(g.rate_us_dialoug.activeSelf);
        Assert.False(g.level_complete.activeSelf);
        g.not_now_rate();
        Assert.False(g.rate_us_dialoug.activeSelf);
        Assert.True(g.level_complete.activeSelf);

        ConsoliDLL.ConsoliAds.Instance.rateUsURL = "market://details?id=test.app";
        // The rate button opens ConsoliAds' rateUsURL and logs the rating.
        string log = Play.Logged(g.rateUSButton);
        Assert.Equal("market://details?id=test.app", Application.openedURLs[Application.openedURLs.Count - 1]);
        Assert.Contains("User Rated from Gameplay", log);

        s = Play.Playing(3, 3);
        // rateDialoug_show set to 1 suppresses the rating dialog, so the complete dialog shows
        // directly.
        PlayerPrefs.SetInt("rateDialoug_show", 1);
        s.gsh.level_complete_dailoug(0);
        Engine.Run(0.2f);
        Assert.False(s.gsh.rate_us_dialoug.activeSelf);
        Assert.True(s.gsh.level_complete.activeSelf);
    }

    [Fact]
    public void NextReloadsTheSceneWithTheFollowingLevel()
    {
        GameScene s = Play.Playing(2, 2);
        s.gsh.level_complete_dailoug(0);
        Engine.Run(0.2f);
        // Next stores level 3 and reloads build index 1. The static handler is cleared, while the
        // sound manager instance survives with its end sound stopped.
        s.gsh.next_button_pressed();
        Assert.Equal(3, PlayerPrefs.GetInt("Selected_level"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Gameplay_Script_Handler.gsh == null);
        Assert.True(SoundManager_Script._instance == s.sound);
        Assert.False(s.sound.levelEndSource.isPlaying);
    }

    [Fact]
    public void NextAfterTheLastLevelRestartAndHomeLoadTheirScenes()
    {
        // Level 9 is the last one, so Next goes to scene 0 and leaves Selected_level at 9.
        GameScene s = Play.Playing(9, 9);
        s.gsh.next_button_pressed();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(9, PlayerPrefs.GetInt("Selected_level"));
        Assert.Equal("Yes", PlayerPrefs.GetString("Coming_From_GP"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChartBoastPart"));

        s = Play.Playing(2);
        InvectorJoystick joystick = s.Joystick;
        // Restart from a paused, time-stopped state puts the time scale back to 1, releases the
        // joystick and reloads scene 1 on the same level.
        s.gsh.pause_game_play();
        Engine.Run(0.6f);
        s.gsh.restart_game_play();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("Selected_level"));
        Assert.False(joystick.stopMovement);
        Assert.True(Gameplay_Script_Handler.gsh == null);

        s = Play.Playing(2);
        s.gsh.home();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CompleteTriggerCelebratesThenCompletes()
    {
        GameScene s = Play.Playing(2);
        Gameplay_Script_Handler g = s.gsh;
        // The complete trigger is the level's child 8. A door entry leaves its renderer on. The
        // father's entry freezes the father and hides the renderer.
        g.enableLevelCompleteTrigger();
        Transform trigger = s.Level(2).transform.GetChild(8);
        Assert.True(trigger.gameObject.activeSelf);
        Engine.Enter(g.Door[0].Col(), trigger.gameObject.Col());
        Assert.True(trigger.GetComponent<MeshRenderer>().enabled);

        Engine.Enter(g.thirdPersonPlayer_father.Col(), trigger.gameObject.Col());
        Assert.True(g.thirdPersonPlayer_father.GetComponent<Rigidbody>().isKinematic);
        Assert.False(trigger.GetComponent<MeshRenderer>().enabled);
        // The celebration child shows by 2.6 s and is gone 1.5 s later. The complete dialog
        // follows 0.8–1.0 s after that.
        Engine.Run(2.6f);
        Assert.True(trigger.GetChild(0).gameObject.activeSelf);
        Assert.False(g.gp_2.activeSelf);
        Engine.Run(1.5f);
        Assert.False(trigger.GetChild(0).gameObject.activeSelf);
        s.CompletesAfter(0.8f, 0.2f);
    }

    [Fact]
    public void SoundFollowsTheHandlers()
    {
        // Started leaves the objective open, so OK is what plays the click sound here.
        GameScene s = Play.Started(2, 2);
        SoundManager_Script sound = s.sound;
        Assert.Same(sound.gpSound, sound.musicSource.clip);
        Assert.True(sound.musicSource.isPlaying);
        Assert.False(sound.clickSource.isPlaying);
        s.gsh.Ok_dailoug_pressed();
        Assert.Same(sound.clickSound, sound.clickSource.clip);
        Assert.True(sound.clickSource.isPlaying);
        s.gsh.pause_game_play();
        Assert.False(sound.musicSource.isPlaying);
        s.gsh.resume_game_play();
        Assert.True(sound.musicSource.isPlaying);
        s.gsh.level_complete_dailoug(0);
        Engine.Step(0.1f);
        Assert.False(sound.musicSource.isPlaying);
        Assert.True(sound.levelEndSource.isPlaying);
        s.gsh.next_button_pressed();
        Assert.False(sound.levelEndSource.isPlaying);
    }
}
