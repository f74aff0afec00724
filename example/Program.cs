// The start: plays one run through the game's scripts, doing the engine's part (scenes, frames,
// tilt, a collision, the goal's trigger, typing a name), and prints what the screens show.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Drives the game through one run in a single process: the menu is built first, then each step
// changes the state by hand (a button call, tilt, a sent message, a typed name), runs frames so
// the scripts react, and reads the result back through Show. The save folder is a new, empty one
// under the temp path, so files that earlier runs saved elsewhere are not found there.
Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid())).FullName;
Scenes.Open("Menu");
Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ": level buttons " + GameObject.Find("LevelSelectionMenu").transform.childCount);

GameObject.Find("MainMenu").GetComponent<MainMenu>().PlayBtn();
// If the button loads a scene, that load is applied at the end of a frame and Start runs at the
// beginning of the next, so two frames pass before the new scene's scripts have started.
Engine.Frame();
Engine.Frame();
Show("Play pressed");

Input.acceleration = new Vector3(1, 0, 0);
// 500 frames of the default 0.02 s make 10 s of game time.
for (int i = 0; i < 500; i++)
    Engine.Frame();
Input.acceleration = new Vector3(0, 0, 0);
Show("Tilted right for 10 s");

GameObject body = GameObject.Find("body");
body.SendMessage("OnCollisionEnter2D", new Collision2D {
    gameObject = GameObject.Find("Rock"),
    relativeVelocity = new Vector2(-90, 0),
    contacts = new[] { new ContactPoint2D { normal = new Vector2(-1, 0) } }
});
Engine.Frame();
Show("Hit the rock at 90");

GameObject.Find("Goal").SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
Engine.Frame();
Show("Reached the goal");

GameObject.Find("PlayerInput").GetComponentInChildren<Text>().text = "Ada";
GameObject.Find("HighScore").GetComponent<HighScoreMenu>().ConfirmBtn();
Engine.Frame();
Show("Typed \"Ada\" and confirmed");
Console.WriteLine("High scores of " + SceneManager.GetActiveScene().name + ":\n" + GameControl.inst.gameData.GetCurrentLVL().HighScoreToString());

// GameObject.Find finds only active objects, so Timer and HealthBar must be active whenever this
// is called.
static void Show(string step)
{
    Console.WriteLine("== " + step + " (scene " + SceneManager.GetActiveScene().name + ")");
    Console.WriteLine("Timer: " + GameObject.Find("Timer").GetComponent<Text>().text);
    Slider health = GameObject.Find("HealthBar").GetComponent<Slider>();
    Console.WriteLine("Health: " + health.value + " / " + health.maxValue);
    Console.WriteLine("Distance: " + GameControl.inst.data.distance.ToString("0.00") + ", score " + GameControl.inst.data.highScore);
    UIManager ui = UIManager.inst;
    if (ui.playerInput.enabled) Console.WriteLine("Name input shown");
    if (ui.highScoreScreen.enabled) Console.WriteLine(ui.highScoreScreen.transform.GetChild(0).GetComponent<Text>().text);
}
