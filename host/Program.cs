// The host stands in for the Unity player: it builds the scenes in code and turns typed commands
// into clicks, drags and passing time. An optional argument seeds Random.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
Scenes.Register();
SceneManager.LoadScene("MenuScene");
PlayerLoop.Frame(Host.FrameTime);
Console.WriteLine("Commands: show, click NAME, drag FROM TO, wait SECONDS, quit.");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Host.Run(line);
}
