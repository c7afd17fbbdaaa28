// The start: does the engine's part for the car-parking game and no more. It registers the menu
// and a level, clicks the level given as the argument (1 if none), runs frames and prints what the
// game built.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string level = args.Length > 0 ? args[0] : "1";
		Host.Reset(Path.Combine(Path.GetTempPath(), "parking-example"));
		Scenes.StartLevel(level);
		Host.Frames(12);
		Console.WriteLine("scene " + Application.loadedLevel + ", level " + FindLevel());
		foreach (Transform t in GameObject.Find("engeller").transform)
			Console.WriteLine(t.name + " at " + t.position + " turned " + t.eulerAngles.y.ToString("F0") + " scaled " + t.localScale);
		var car = GameObject.FindGameObjectWithTag("Player");
		Console.WriteLine("Player " + car.name + " at " + car.transform.position + " turned " + car.transform.eulerAngles.y.ToString("F0"));
	}

	static string FindLevel() { return (string)newscenesettings.GetPref().settings["level"]; }
}
