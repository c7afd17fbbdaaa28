/*
 * Runs the driving game's scripts on the host, one scenario per test. Each test builds a scene,
 * either level 1 started from the menu or objects made by hand, then advances time with
 * Host.Frame, Host.Frames or Host.Run. It asserts on wheel torques, steer angles, velocities,
 * positions, PlayerPrefs values and which panels are active. The helpers start the level, ram a
 * car into the wall, clone cars, place objects at world positions and compute expected steer
 * angles.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : World
{
	// Level 1 started from the menu: the car waits at (0, 0, -8) facing +z, the spot is at (0, 0, 6).
	static GameObject Level()
	{
		Scenes.StartLevel("1");
		Host.Frames(12);
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// Tests index this array by position: the steering checks expect w[0] and w[1] to turn and
	/// w[2] to stay at 0, and the handbrake check expects only the last two wheels to brake.
	/// </summary>
	static WheelCollider[] Wheels(GameObject car) { return car.GetComponentsInChildren<WheelCollider>(); }

	// The car driven into the wall at x = 6 and back, after the wait given.
	static void Crash(GameObject car, int n, float wait = 0.4f)
	{
		var at = car.transform.position;
		for (int i = 0; i < n; i++)
		{
			Host.Run(wait);
			// Each hit is one frame at x = 5 and one back at the start. The wait before it
			// matters: the crash test expects a hit 0.1 s after the last one not to count, and a
			// hit 0.4 s after it to count.
			car.transform.position = new Vector3(5, 0, 0);
			Host.Frame(0.02f);
			car.transform.position = at;
			Host.Frame(0.02f);
		}
	}

	static GameObject Car(string name, Vector3 at)
	{
		var car = Object.Instantiate(Scenes.Car(name), at, Quaternion.identity);
		car.AddComponent<setcarinput>();
		return car;
	}

	static GameObject Child(string name, GameObject parent, Vector3 at)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		// Parenting comes first, so at is a world position: the position setter turns it into a
		// local one through the parent.
		go.transform.position = at;
		return go;
	}

	/// <summary>
	/// A box 2000 wide and deep and 1 thick, centred at y = -1.4, so its top is at y = -0.9.
	/// </summary>
	static void Ground() { Child("ground", null, new Vector3(0, -1.4f, 0)).AddComponent<BoxCollider>().size = new Vector3(2000, 1, 2000); }

	/// <summary>
	/// The x share of the unit direction to the target, times 35, is the steer angle expected from
	/// a car with identity rotation. From the origin to (10, 0, 10) it is 35 × 10 / 14.142 ≈ 24.75.
	/// </summary>
	static float Aim(Vector3 from, Vector3 to) { var n = to - from; return 35 * n.x / n.magnitude; }

	[Fact]
	public void controls_pedals_wheel_tilt_and_nitro_drive_the_car()
	{
		var car = Level();
		var w = Wheels(car);
		var gas = GameObject.Find("gas");
		Host.Press(gas, true);
		Assert.Equal(20, gas.transform.eulerAngles.z, 2);
		Assert.All(w, x => Assert.Equal(1500, x.motorTorque));
		Host.Press(gas, false);
		Host.Press(GameObject.Find("handbrake"), true);
		// The list is four motor torques and then four brake torques: with the handbrake held, no
		// wheel drives and only the last two wheels brake, at 5000.
		Assert.Equal(new float[] { 0, 0, 0, 0, 0, 0, 5000, 5000 }, w.Select(x => x.motorTorque).Concat(w.Select(x => x.brakeTorque)));
		Host.Press(GameObject.Find("brake"), true);
		Host.Press(GameObject.Find("handbrake"), false);
		Assert.All(w, x => Assert.Equal(3000, x.brakeTorque));

		var canvas = GameObject.Find("Canvas").transform;
		var wheel = Scenes.Ui("wheel", canvas);
		wheel.AddComponent<yeniwheel>();
		Host.Frame();
		Host.Drag(wheel, new Vector2(100, 0), new Vector2(0, 100));
		Assert.Equal(-7.875f, w[1].steerAngle, 3);
		Assert.Equal(0, w[2].steerAngle);
		Host.Press(wheel, false);
		Host.Run(3);
		Assert.Equal(0, w[0].steerAngle, 2);
		Object.Destroy(wheel);

		Input.acceleration = new Vector3(0.5f, 0, 0);
		Scenes.Ui("tilt", canvas).AddComponent<accelerometer>();
		Host.Frames(2);
		// Tilt steers by 35 times the x tilt: 0.5 × 35 = 17.5, the same factor that Aim uses.
		Assert.Equal(17.5f, w[1].steerAngle);

		var kit = Child("nitro", car, car.transform.position).AddComponent<nitrokontrol>();
		var flame = Child("flame", kit.gameObject, car.transform.position);
		flame.AddComponent<AudioSource>().clip = new AudioClip();
		flame.AddComponent<nitro>();
		// The flame starts inactive; pressing the nitro button is expected to start its sound, and
		// releasing it to hide the flame again.
		flame.SetActive(false);
		var button = Scenes.Ui("nitro button", canvas);
		button.AddComponent<nitrobul>();
		Host.Frame();
		Host.Press(button, true);
		Assert.True(flame.GetComponent<AudioSource>().isPlaying);
		Host.Frames(50);
		Host.Press(button, false);
		Assert.False(flame.activeSelf);
		Assert.Equal(50 * 0.7f * 0.02f, car.GetComponent<Rigidbody>().velocity.z, 3);
	}

	[Fact]
	public void park_at_rest_with_every_wheel_in_the_spot_gives_stars_by_crashes_and_the_next_level()
	{
		var car = Level();
		var game = Object.FindObjectOfType<handleinput>();
		Crash(car, 3);
		car.transform.position = new Vector3(0, 0, 7.5f);
		Host.Frame(0.02f);
		car.transform.position = new Vector3(0, 0, 6);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);
		Host.Frame(0.02f);
		Assert.False(game.getactivable(13).activeSelf);
		car.transform.position = new Vector3(0, 0, 6);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -2);
		Host.Frame(0.02f);
		Assert.False(game.getactivable(13).activeSelf);
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Frame(0.02f);
		Assert.False(game.getactivable(11).activeSelf);
		Assert.True(game.getactivable(13).activeSelf);
		Assert.Equal(new[] { Color.white, Color.white, Color.gray }, GameObject.Find("panel17").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().color));
		// s1 is expected to hold 2, the count of white stars left after three hits, and b2 to hold
		// 1.
		Assert.Equal(1, PlayerPrefs.GetInt("b2"));
		Assert.Equal(2, PlayerPrefs.GetInt("s1"));
	}

	[Fact]
	public void crash_past_8_hits_shows_the_fail_panel_and_close_hits_count_once()
	{
		var car = Level();
		var game = Object.FindObjectOfType<handleinput>();
		// After eight spaced hits the fail panel (activable 12) is expected to stay hidden. A
		// further hit 0.1 s later adds nothing. One more 0.4 s later shows the panel and hides
		// activable 11.
		Crash(car, 8);
		Crash(car, 1, 0.1f);
		Assert.False(game.getactivable(12).activeSelf);
		Crash(car, 1);
		Assert.False(game.getactivable(11).activeSelf);
		Assert.True(game.getactivable(12).activeSelf);
	}

	[Fact]
	public void damage_an_explosive_hitting_the_car_dents_it_at_each_contact_and_repaircar_mends_it()
	{
		var car = Level();
		// Reading mesh gives the filter its own copy, so start holds the car's shape from before
		// any dent.
		var mesh = car.GetComponent<MeshFilter>().mesh;
		var start = mesh.vertices;
		var bomb = new GameObject("bomb");
		bomb.transform.position = new Vector3(0, 0, -5);
		// The bomb starts at z = -5, 3 units ahead of the car at z = -8, and moves toward it at 50
		// per second, set to detonate on collision with no timer.
		bomb.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -50);
		bomb.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
		var ex = bomb.AddComponent<Explosive>();
		ex.detonation = Explosive.Detonation.CollisionBased;
		ex.enableTimer = false;
		ex.blastRadius = 5;
		Host.Frame(0.02f);
		Assert.False(bomb);
		var dented = start.Where((v, i) => v != mesh.vertices[i]).ToArray();
		// Exactly two vertices are expected to move, those that were at (-1, -0.5, 2) and (1,
		// -0.5, 2), with damage at 150. repaircar is expected to restore both and reset the damage
		// to 0.
		Assert.Equal(new[] { new Vector3(-1, -0.5f, 2), new Vector3(1, -0.5f, 2) }, dented);
		Assert.Equal(150, car.GetComponent<carDamage>().can, 3);
		Object.FindObjectOfType<handleinput>().repaircar();
		Assert.Equal(start, mesh.vertices);
		Assert.Equal(0, car.GetComponent<carDamage>().can);
	}

	[Fact]
	public void taxi_pickup_fast_driving_a_hit_and_dropoff_pay_time_times_reputation_until_the_timer_ends()
	{
		var cam = new GameObject("camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		var clock = new GameObject("clock").AddComponent<timemode>();
		clock.timeleft = clock.gameObject.AddComponent<Text>();
		clock.complete = new GameObject("complete");
		clock.complete.SetActive(false);
		new GameObject("money").AddComponent<Money>();
		var car = new GameObject("car") { tag = "Player" };
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>();
		car.AddComponent<CarObject>();
		var t = new GameObject("taxi").AddComponent<taxi>();
		for (int i = 1; i < 4; i++) Child("point", t.gameObject, new Vector3(0, 0, 100 * i));
		t.kisiler = new[] { Host.Prefab("man") };
		t.kisiprefab = Host.Prefab("mark", g => { g.AddComponent<BoxCollider>().isTrigger = true; g.AddComponent<taxikisi>(); });
		t.arrow = new GameObject("arrow");
		t.reputext = new GameObject("rep").AddComponent<Text>();
		t.guzel = t.kufur = new[] { new AudioClip() };
		Host.Frame(0.02f);
		var mark = Object.FindObjectOfType<taxikisi>();
		car.transform.position = mark.transform.position;
		while (mark) Host.Frame(0.02f);
		car.transform.position = Vector3.zero;
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 40);
		Host.Frame(0.02f);
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Run(1.1f);
		new GameObject("wall").AddComponent<BoxCollider>().transform.position = car.transform.position;
		Host.Frame(0.02f);
		Host.Run(1.1f);
		float rep = 1, left = clock.time;
		// The test keeps its own tally of reputation: 1 at the start, +0.1 after the frame at 40
		// per second and -0.2 after the wall hit, so 0.9 in all.
		rep = rep + 0.1f - 0.2f;
		car.transform.position = Object.FindObjectOfType<taxikisi>().transform.position;
		Host.Frame(0.02f);
		car.transform.position = new Vector3(50, 0, 0);
		// Pay is the time left times that tally, truncated: with 57.5 s left it would be
		// (int)(57.5 × 0.9) = (int)51.75 = 51.
		int paid = (int)(left * rep);
		Assert.Equal(paid, Money.GetMoney());
		Assert.Equal("Reputation:1.10", t.reputext.text);
		// Runs past the time still on the clock in 0.1 s steps; after that the complete panel is
		// expected on and the money earned saved.
		Host.Run(clock.time + 0.2f, 0.1f);
		Assert.True(clock.complete.activeSelf);
		Assert.Equal(paid, PlayerPrefs.GetInt("money"));
	}

	static smoothsayi Number(string name) { var go = new GameObject(name); go.AddComponent<Text>(); return go.AddComponent<smoothsayi>(); }

	[Fact]
	public void drift_sideways_slip_is_banked_after_a_second_and_a_layer_8_hit_drops_the_run()
	{
		Ground();
		var car = Car("car", Vector3.zero);
		car.tag = "Player";
		var d = new GameObject("drift").AddComponent<driftcounter>();
		d.currentdrift = Number("run");
		d.total = Number("total");
		d.bestscore = Number("best");
		Host.Run(0.7f);
		// A sideways slide at 13 per second for 50 frames, then a stop, is expected to bank 6.5 of
		// drift after the 1.1 s wait and to save 6.
		car.GetComponent<Rigidbody>().velocity = new Vector3(13, 0, 0);
		Host.Frames(50);
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Run(1.1f);
		Assert.Equal(6.5f, d.totaldrift, 3);
		Assert.Equal(6, PlayerPrefs.GetInt("driftpoint"));
		// A layer 8 wall 3.75 units to the car's side. The slide into it is expected to leave the
		// banked 6.5 unchanged.
		var wall = Child("wall", null, car.transform.position + new Vector3(3.75f, 0, 0));
		wall.AddComponent<BoxCollider>();
		wall.layer = 8;
		car.GetComponent<Rigidbody>().velocity = new Vector3(13, 0, 0);
		Host.Frames(30);
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Run(1.1f);
		Assert.Equal(6.5f, d.totaldrift, 3);
	}

	[Fact]
	public void ai_cars_chase_the_player_back_out_when_stuck_and_follow_the_race()
	{
		var player = new GameObject("player") { tag = "Player" };
		player.transform.position = new Vector3(10, 0, 10);
		var race = new GameObject("Race");
		Child("1", race, new Vector3(30, 0, 30));
		Child("2", race, new Vector3(-30, 0, 60));
		Child("3", race, new Vector3(0, 0, 200));
		new GameObject("pathlar");
		var chaser = Car("chaser", Vector3.zero).AddComponent<dusmanscript>().GetComponentsInChildren<WheelCollider>();
		var test = Car("test", new Vector3(0, 0, 50)).AddComponent<testai>().GetComponentsInChildren<WheelCollider>();
		var racer = Car("racer", new Vector3(-50, 0, 0));
		racer.AddComponent<checkpointgit>();
		var path = Car("path", new Vector3(50, 0, -50)).AddComponent<otopathgit>().GetComponentsInChildren<WheelCollider>();
		Host.Frames(3);
		Assert.Equal(1500, chaser[0].motorTorque);
		Assert.Equal(Aim(Vector3.zero, player.transform.position), chaser[0].steerAngle, 3);
		Assert.Equal(1500, test[0].motorTorque);
		Assert.Equal(Aim(new Vector3(0, 0, 50), player.transform.position), test[0].steerAngle, 3);
		// From the racer at (-50, 0, 0) to point 1 the offset is (80, 0, 30), so the expected
		// angle is 35 × 80 / 85.44 ≈ 32.77.
		Assert.Equal(Aim(racer.transform.position, new Vector3(30, 0, 30)), Wheels(racer)[0].steerAngle, 3);
		Assert.Equal(1500, path[0].motorTorque);
		racer.transform.position = new Vector3(30, 0, 25);
		Host.Frames(2);
		Assert.Equal(Aim(racer.transform.position, new Vector3(-30, 0, 60)), Wheels(racer)[0].steerAngle, 3);
		// After 110 more frames the chaser is expected to back out, with torque -1500 and steer
		// mirrored to about -24.75. After 100 frames more it should drive forward again.
		Host.Frames(110);
		Assert.Equal(-1500, chaser[0].motorTorque);
		Assert.Equal(-Aim(Vector3.zero, player.transform.position), chaser[0].steerAngle, 3);
		Host.Frames(100);
		Assert.Equal(1500, chaser[0].motorTorque);
	}

	[Fact]
	public void checkpoint_moves_to_the_next_race_point_when_the_car_comes_near()
	{
		var race = new GameObject("Race");
		for (int i = 1; i < 4; i++) Child("p", race, new Vector3(0, 0, 20 * i));
		var mark = new GameObject("checkpoint").transform;
		var car = Car("car", Vector3.zero);
		car.AddComponent<usercheckpoint>();
		Host.Frame();
		Assert.Equal(new Vector3(0, 0, 20), mark.position);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		// At 10 per second for 1.5 s the car covers 15 units, ending 5 short of point 1 at z = 20.
		// The test expects that to be near enough to move the marker on to z = 40.
		Host.Run(1.5f);
		Assert.Equal(new Vector3(0, 0, 40), mark.position);
	}

	[Fact]
	public void road_tiles_follow_the_car_with_one_lit_and_far_enemies_removed()
	{
		var tile = Host.Prefab("tile", g =>
		{
			g.AddComponent<BoxCollider>().size = new Vector3(10, 0.1f, 10);
			g.AddComponent<isiklar>();
			Child("light", g, Vector3.zero).AddComponent<Light>();
		});
		var enemy = Scenes.Car("enemy");
		enemy.AddComponent<setcarinput>();
		var car = new GameObject("car").AddComponent<Rigidbody>();
		car.velocity = new Vector3(50, 0, 0);
		var road = new GameObject("road").AddComponent<objeileri>();
		road.kopyalancak = tile;
		road.dusmanlar = new[] { enemy };
		road.takipedilcek = car.transform;
		road.olusturulcak = 5;
		Host.Frame();
		Assert.Equal(new[] { false, true, false, false, false }, road.GetComponentsInChildren<Light>().Select(x => x.enabled));
		Host.Run(10);
		var tiles = road.GetComponentsInChildren<isiklar>();
		Assert.Equal(5, tiles.Length);
		// After 10 s at 50 per second, 500 units on, five tiles are still expected, all within 30
		// units of the car along x, with just the active one lit.
		Assert.All(tiles, x => Assert.InRange(x.transform.position.x - car.transform.position.x, -30, 30));
		Assert.Equal(new[] { true }, tiles.Where(x => x.isactive).Select(x => x.GetComponentInChildren<Light>().enabled));
		var cars = Object.FindObjectsOfType<gecincesil>();
		Assert.NotEmpty(cars);
		Assert.All(cars, x => Assert.InRange(Vector3.Distance(x.transform.position, car.transform.position), 0, 300));
		Assert.All(cars, x => Assert.Equal(1500, x.GetComponentInChildren<WheelCollider>().motorTorque));
	}

	[Fact]
	public void heli_joystick_throttle_lifts_and_turns_the_rotor_and_tilt_leans_it()
	{
		var heli = new GameObject("heli");
		heli.AddComponent<Rigidbody>().mass = 100;
		heli.AddComponent<AudioSource>();
		var mast = Child("mast", heli, Vector3.zero);
		var main = Child("rotor", mast, Vector3.zero).AddComponent<heliengine>();
		var tail = Child("tail", heli, new Vector3(0, 0, -5)).AddComponent<heliengine>();
		tail.yanmotormu = true;
		var input = heli.AddComponent<helicopterinput>();
		input.anarotor = main;
		input.yanrotor = tail;
		var canvas = Scenes.Ui("Canvas", null).transform;
		var lift = Scenes.Ui("lift", canvas);
		lift.AddComponent<helijoystick>().yukarıasagi = true;
		var stick = Scenes.Ui("stick", canvas);
		stick.AddComponent<helijoystick>();
		Host.Frame();
		// An upward drag of 150 on the vertical joystick, then release. After a second the main
		// rotor is expected at kademe 4, climbing and turned, with audio pitch motorseysi / 5000 -
		// 0.15.
		Host.Drag(lift, Vector2.zero, new Vector2(0, 150));
		Host.Press(lift, false);
		Host.Run(1);
		Assert.Equal(4, main.kademe);
		Assert.True(heli.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Equal(main.motorseysi / 5000 - 0.15f, heli.GetComponent<AudioSource>().pitch, 4);
		Assert.NotEqual(0, main.transform.localEulerAngles.y);
		Host.Drag(stick, Vector2.zero, new Vector2(30, 0));
		Host.Frame(0.02f);
		// A 30 unit sideways drag on the stick is expected to tilt the mast 1 degree and set the
		// tail rotor's motorseysi to -200. Releasing the stick levels the mast at once.
		Assert.Equal(1, Quaternion.Angle(Quaternion.identity, mast.transform.localRotation), 2);
		Assert.Equal(-200, tail.motorseysi);
		Host.Press(stick, false);
		Assert.Equal(0, Quaternion.Angle(Quaternion.identity, mast.transform.localRotation), 2);
	}

	[Fact]
	public void body_helpers_right_push_hover_and_respawn()
	{
		Ground();
		var upright = Child("upright", null, Vector3.zero).AddComponent<Rigidbody>();
		upright.transform.rotation = Quaternion.Euler(0, 0, 30);
		upright.gameObject.AddComponent<stabilize>();
		var flat = Child("flat", null, new Vector3(20, 0, 0));
		flat.AddComponent<Rigidbody>().mass = 1000;
		flat.AddComponent<arabadüzlet>();
		// Placed at world (20, -0.5, 0.3) under flat at (20, 0, 0), so its local position is (0,
		// -0.5, 0.3), the centre of mass expected below.
		var com = Child("com", flat, new Vector3(20, -0.5f, 0.3f));
		flat.AddComponent<centermass>().com = com;
		var bot = Child("bot", null, new Vector3(40, 5, 0)).AddComponent<Rigidbody>();
		bot.drag = 2;
		bot.gameObject.AddComponent<BoxCollider>();
		var b = bot.gameObject.AddComponent<Bot>();
		b.thrusters = new[] { Child("thruster", bot.gameObject, bot.transform.position).transform };
		b.thrusterStrength = 100;
		b.thrusterDistance = 10;
		b.parachuteHeight = 3;
		var fall = new GameObject("fall").AddComponent<respawn>();
		fall.transform.position = new Vector3(0, -60, 0);
		Host.Frame(0.02f);
		Assert.Equal(new Vector3(0, -0.5f, 0.3f), flat.GetComponent<Rigidbody>().centerOfMass);
		Assert.Equal(0.8f, flat.GetComponent<Rigidbody>().angularVelocity.y, 2);
		Assert.Equal(new Vector3(177, 30, 352), fall.transform.position);
		// The thruster at y = 5 is 5.9 above the ground's top at -0.9, so with thrusterDistance 10
		// the expected rise is 100 × (1 - 0.59) × 0.02 × 0.02 = 0.0164.
		Assert.Equal(100 * (1 - 5.9f / 10) * 0.02f * 0.02f, bot.velocity.y, 5);
		Host.Run(0.5f);
		Assert.InRange(Vector3.Angle(upright.transform.up, Vector3.up), 1, 25);
		Assert.Equal(0, bot.drag);
		// At y = 2 the bot is 2.9 above the ground's top, under parachuteHeight 3, where drag is
		// expected back at 2 after being 0 higher up.
		bot.transform.position = new Vector3(40, 2, 0);
		Host.Frame(0.02f);
		Assert.Equal(2, bot.drag);
	}
}
