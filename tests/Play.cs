// Shared steps of the tests: the scene loaded and played as far as a test needs, and the console
// log (where the analytics and ad stand-ins write) read back. The engine stand-in keeps its state
// in statics, so the tests run one at a time, each from a fresh scene.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>The loading screen over and the objective typed.</summary>
    public static GameScene Started(int level, int unlocked = 1)
    {
        GameScene scene = GameScene.Load(level, unlocked);
        Engine.Run(4.5f);
        return scene;
    }

    /// <summary>Objective closed with OK and the level's opening over (but level 1's intro).</summary>
    public static GameScene Playing(int level, int unlocked = 1)
    {
        GameScene scene = Started(level, unlocked);
        scene.gsh.Ok_dailoug_pressed();
        Engine.Run(2.5f);
        return scene;
    }

    public static string Logged(Action action)
    {
        TextWriter console = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); } finally { Console.SetError(console); }
        return log.ToString();
    }

    /// <summary>The complete dialog is still hidden after the first wait and shown after the second.</summary>
    public static void CompletesAfter(this GameScene s, float hidden, float shown)
    {
        Engine.Run(hidden);
        Assert.False(s.gsh.level_complete.activeSelf);
        Engine.Run(shown);
        Assert.True(s.gsh.level_complete.activeSelf);
    }

    public static int Count(string log, string text) { return Regex.Matches(log, Regex.Escape(text)).Count; }

    public static string SecondaryText(this GameScene s) { return s.gsh.secObjective_dailoug.transform.GetChild(0).GetComponent<Text>().text; }
    public static Image JoystickImage(this GameScene s) { return s.Joystick.GetComponent<Image>(); }
    public static BoxCollider Col(this GameObject go) { return go.GetComponent<BoxCollider>(); }
}
