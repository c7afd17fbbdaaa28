/*
 * Checks how levels get built and loaded: MapParser places obstacles and a parking spot under
 * "engeller" relative to createmap and moves the Player, and the loading paths reach scene 1 about
 * ten frames later with the same car and the chosen level built. Built lists the children of
 * "engeller" in sibling order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ParkingTests : World
{
	static Transform[] Built() { return GameObject.Find("engeller").transform.Cast<Transform>().ToArray(); }

	[Fact]
	public void map_builds_obstacles_player_and_spot_relative_to_createmap()
	{
		Scenes.Register();
		Host.Open(1);
		// Moving createmap to x = 100 shows that positions are offsets from it: the first obstacle
		// lands at 100 − 6 = 94, the spot at z = 6 and the player at z = −8.
		GameObject.Find("createmap").transform.position = new Vector3(100, 0, 0);
		// A bare Player-tagged object is enough for olusturmap to move.
		var player = new GameObject("car") { tag = "Player" };
		GameObject.Find("createmap").GetComponent<MapParser>().olusturmap("1");
		var built = Built();
		Assert.Equal(new[] { "engel(Clone)", "engel(Clone)", "engel(Clone)", "parkingspot(Clone)" }, built.Select(t => t.name));
		Assert.Equal(new Vector3(94, 0, 0), built[0].position);
		Assert.Equal(6, built[0].localScale.x, 3);
		Assert.Equal(90, built[0].eulerAngles.y, 1);
		Assert.Equal(new Vector3(100, 0, 10), built[2].position);
		Assert.Equal(180, built[2].eulerAngles.y, 1);
		Assert.Equal(new Vector3(100, 0, 6), built[3].position);
		Assert.Equal(new Vector3(100, 0, -8), player.transform.position);
	}

	[Fact]
	public void startlevel_loads_scene_1_after_ten_frames_and_builds_the_clicked_level_around_the_kept_car()
	{
		Scenes.StartLevel("2");
		var car = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal("Canvas", Object.FindObjectOfType<loadlevelnextframe>().transform.parent.name);
		// Still in scene 0 after 10 frames and in scene 1 after 12, so the load lands in frame 11
		// or 12.
		Host.Frames(10);
		Assert.Equal(0, Application.loadedLevel);
		Host.Frames(2);
		Assert.Equal(1, Application.loadedLevel);
		// The same car survives the load and is set up for level 2: five built children, a new
		// position and the setcarinput and crashcounter components.
		Assert.Same(car, GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(5, Built().Length);
		Assert.Equal(new Vector3(-2, 0, -9), car.transform.position);
		Assert.NotNull(car.GetComponent<setcarinput>());
		Assert.NotNull(car.GetComponent<crashcounter>());
		var game = Object.FindObjectOfType<handleinput>();
		Assert.False(game.getactivable(5).activeSelf);
		Assert.True(game.getactivable(6).activeSelf);
	}

	[Fact]
	public void startlevel_next_level_and_play_again_load_the_next_and_the_same_level()
	{
		Scenes.StartLevel("1");
		Host.Frames(12);
		// From level 1, LoadNextLevel gives level 2, and LoadAgain stays on level 2 with accel
		// still "1".
		Object.FindObjectOfType<handleinput>().LoadNextLevel();
		Host.Frames(12);
		Assert.Equal("2", Object.FindObjectOfType<handleinput>().level);
		Assert.Equal(5, Built().Length);
		Object.FindObjectOfType<handleinput>().LoadAgain();
		Host.Frames(12);
		Assert.Equal("2", Object.FindObjectOfType<handleinput>().level);
		Assert.Equal("1", newscenesettings.GetPref().settings["accel"]);
	}

	[Fact]
	public void startlevel_load_with_accel_after_the_menu_chose_controls_then_Loadparklevel()
	{
		Scenes.Register();
		Host.Open(0);
		var canvas = Object.FindObjectOfType<Canvas>().transform;
		// Panels 3 and 4 must exist for setaccelactive("0-3") to swap them.
		for (byte i = 3; i <= 4; i++) Scenes.Ui("p" + i, canvas).AddComponent<activable>().type = i;
		Host.Frame();
		Object.FindObjectOfType<parkinginput>().setaccelactive("0-3");
		// load(1) builds level 1's four children and leaves panel 5 hidden; Loadparklevel("2")
		// then switches to level 2.
		GameObject.Find("level").GetComponent<loadparklevel>().load(1);
		Host.Frames(12);
		var game = Object.FindObjectOfType<handleinput>();
		Assert.Equal("1", game.level);
		Assert.Equal(4, Built().Length);
		Assert.False(game.getactivable(5).activeSelf);
		game.Loadparklevel("2");
		Host.Frames(12);
		Assert.Equal("2", Object.FindObjectOfType<handleinput>().level);
		Assert.Equal(5, Built().Length);
	}

	[Fact]
	public void startlevel_loadlevelnextframe_keeps_the_car_and_sends_it_to_gotopos()
	{
		Scenes.Register();
		// Scene 2 has a "spawn" at (3, 0, 3); with dontdelete and gotopos the car survives the
		// load and is placed there.
		Host.Scene(2, "Garage", () => new GameObject("spawn").transform.position = new Vector3(3, 0, 3));
		Host.Open(0);
		Host.Frame();
		var car = GameObject.FindGameObjectWithTag("Player");
		var load = new GameObject("load").AddComponent<loadlevelnextframe>();
		load.level = 2;
		load.dontdelete = true;
		load.gotopos = "spawn";
		Host.Frames(12);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Same(car, GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(new Vector3(3, 0, 3), car.transform.position);
	}
}
