// The start: does Unity's part for the gameplay scene (loads it, steps the frames, fires the
// triggers, passes on the presses) and plays level 2 from the loading screen to the complete
// dialog, printing what the player sees. Everything printed is the scripts' own state.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Level 2 is selected with two levels unlocked.
GameScene scene = GameScene.Load(2, 2);
Gameplay_Script_Handler g = scene.gsh;
Show("Scene loaded, level 2 of " + PlayerPrefs.GetInt("unlockLevel") + " unlocked");

// Run(2) steps 20 frames of 0.1 s each before the next Show.
Engine.Run(2);
Show("Loading screen over");
Engine.Run(2);
Show("Objective typed");

// SendMessage calls the handler's Ok_dailoug_pressed directly; no button is pressed.
g.gameObject.SendMessage("Ok_dailoug_pressed");
Engine.Run(2.5f);
Show("OK pressed");

// The father enters the mode trigger of level 2, task 0, which Modes entry "c" makes a car
// trigger.
Engine.Enter(g.thirdPersonPlayer_father.GetComponent<BoxCollider>(), scene.Trigger(2, 0, 3));
Engine.Run(3);
Show("Walked into the car");

// The car enters task 1's Spot and then its FinalSpot, in that order, and each entry is followed
// by the secondary OK.
Engine.Enter(g.playerCar.GetComponent<BoxCollider>(), scene.Trigger(2, 1, 4));
Show("Drove into the task spot");
g.gameObject.SendMessage("Ok_dailoug_pressedSec");

Engine.Enter(g.playerCar.GetComponent<BoxCollider>(), scene.Trigger(2, 1, 5));
Show("Drove into the next spot");
g.gameObject.SendMessage("Ok_dailoug_pressedSec");

Engine.Run(3);
Show("Level over");

void Show(string step)
{
    var controls = new List<string>();
    // Walking is reported from the joystick's Image, reached by the same path as
    // GameScene.Joystick.
    if (g.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled) controls.Add("walking");
    if (g.vehicleControl.activeSelf) controls.Add("car");
    if (g.helicopterControls.activeSelf) controls.Add("helicopter");
    if (g.gp_3.activeSelf) controls.Add("gameplay buttons");
    var shown = new List<string>();
    foreach (GameObject d in new[] { g.loadingScreenObject, g.objective_dailoug, g.secObjective_dailoug, g.pause_dailoug, g.level_fail, g.rate_us_dialoug, g.level_complete })
        if (d.activeSelf) shown.Add(d.name);
    Console.WriteLine("== " + step);
    Console.WriteLine("   shown:     " + (shown.Count > 0 ? string.Join(", ", shown) : "nothing"));
    // ObjectiveText is child 0 of Body, which is child 1 of the dialog.
    if (g.objective_dailoug.activeSelf)
        Console.WriteLine("   objective: " + g.objective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
    if (g.secObjective_dailoug.activeSelf)
        Console.WriteLine("   secondary: " + g.secObjective_dailoug.transform.GetChild(0).GetComponent<Text>().text);
    Console.WriteLine("   controls:  " + (controls.Count > 0 ? string.Join(", ", controls) : "none"));
    // With the default of 1, a missing unlockLevel key prints 1.
    Console.WriteLine("   task " + g.gameTaskNo + ", unlockLevel " + PlayerPrefs.GetInt("unlockLevel", 1));
}
