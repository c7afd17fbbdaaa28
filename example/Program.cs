// The start: does the engine's part for the car-parking game and no more. It registers the menu
// and a level, clicks the level given as the argument (1 if none), runs frames and prints what the
// game built; then presses gas and parks the car, printing the wheels' torque and the stars won.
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

		// Gas pressed on the pedal, then the car rolled into the parking spot and stopped there.
		var gas = GameObject.Find("gas");
		Host.Press(gas, true);
		foreach (var w in car.GetComponentsInChildren<WheelCollider>())
			Console.WriteLine("gas: " + w.name + " motor torque " + w.motorTorque);
		Host.Press(gas, false);
		var spot = GameObject.Find("parkingspot(Clone)").transform.position;
		var body = car.GetComponent<Rigidbody>();
		body.velocity = (spot - car.transform.position) / 2;
		Host.Run(2, 0.02f);
		body.velocity = Vector3.zero;
		Host.Frame(0.02f);
		string next = (int.Parse(FindLevel()) + 1).ToString();
		bool parked = UnityEngine.Object.FindObjectOfType<handleinput>().getactivable(13).activeSelf;
		Console.WriteLine((parked ? "parked" : "not parked") + " at " + car.transform.position + ": " + PlayerPrefs.GetInt("s" + FindLevel()) + " stars, level " + next + (PlayerPrefs.GetInt("b" + next) == 1 ? " unlocked" : " locked"));
	}

	static string FindLevel() { return (string)newscenesettings.GetPref().settings["level"]; }
}
