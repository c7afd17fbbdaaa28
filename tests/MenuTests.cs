/*
 * Drives the menu, level grid, in-game buttons, settings, showroom, money and paint components by
 * building small scenes through Scenes and Host, stepping frames, and asserting on the resulting
 * objects, PlayerPrefs values and what Host recorded. The static helpers build UI objects and read
 * panel state: Panel tags an object with an activable type number, and On asks the scene's
 * handleinput for the panel of that type. Saved values such as stars, unlocks, money and sound are
 * written to PlayerPrefs before the components are created, so they are already in place when the
 * first frame runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	/// <summary>
	/// Returns the added component rather than the object so callers can set its fields in the same
	/// expression.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component { return Scenes.Ui(name, parent).AddComponent<T>(); }
	/// <summary>
	/// The object is named "p" plus the type, e.g. type 3 gives "p3"; the type number is what
	/// getactivable and the setit strings refer to.
	/// </summary>
	static GameObject Panel(byte type, Transform parent) { var p = Scenes.Ui("p" + type, parent); p.AddComponent<activable>().type = type; return p; }
	/// <summary>
	/// Reads activeSelf, so a panel counts as on even when a parent is hidden.
	/// </summary>
	static bool On(byte type) { return Object.FindObjectOfType<handleinput>().getactivable(type).activeSelf; }
	static Transform Canvas() { return Object.FindObjectOfType<Canvas>().transform; }

	// A level grid of 30 levels: the template is a button with a label and three star images.
	static Transform[] Grid(int levels = 30)
	{
		// Child order matters: the button's own Image comes first, then the Text that Label finds,
		// then three star images, so GetComponentsInChildren<Image> yields four colours with the
		// stars last.
		var parca = Host.Prefab("parca", g =>
		{
			g.AddComponent<Image>(); g.AddComponent<Button>();
			Add<Text>("Text", g.transform);
			for (int s = 0; s < 3; s++) Add<Image>("star", g.transform);
		});
		// A null parent leaves the grid at the scene root.
		var grid = Add<bolumolustur>("grid", null);
		grid.parca = parca;
		grid.bolumsayi = levels;
		// One frame lets bolumolustur build its buttons; they are returned in sibling order, so
		// index i is the i-th slot.
		Host.Frame();
		return grid.transform.Cast<Transform>().ToArray();
	}
	static string Label(Transform b) { return b.GetComponentInChildren<Text>().text; }
	static bool Open(Transform b) { return b.GetComponent<Button>().interactable; }

	[Fact]
	public void levelgrid_makes_24_buttons_with_locks_and_stars_and_pages_by_24()
	{
		// Level 1 gets two stars and level 26 is unlocked with three, so both pages show a known
		// star pattern.
		PlayerPrefs.SetInt("s1", 2);
		PlayerPrefs.SetInt("b26", 1);
		PlayerPrefs.SetInt("s26", 3);
		var b = Grid();
		// Thirty levels but only 24 slots, so one page holds 24 buttons.
		Assert.Equal(24, b.Length);
		Assert.Equal("24", Label(b[23]));
		Assert.True(Open(b[0]));
		// Level 2 has no b2 key, so its button is locked.
		Assert.False(Open(b[1]));
		// Button image, then two lit stars and one gray for the two stars saved under s1.
		Assert.Equal(new[] { Color.white, Color.white, Color.white, Color.gray }, b[0].GetComponentsInChildren<Image>().Select(i => i.color));
		// Paging forward starts at level 25 and wraps: slot 1 shows 26 and slot 6 shows 31, which
		// wraps to 1.
		Object.FindObjectOfType<bolumolustur>().set("1");
		Assert.Equal("26", Label(b[1]));
		Assert.Equal("1", Label(b[6]));
		Assert.True(Open(b[1]));
		Assert.All(b[1].GetComponentsInChildren<Image>(), i => Assert.Equal(Color.white, i.color));
	}

	[Fact]
	public void levelgrid_paging_below_the_first_page_wraps_to_the_last_levels()
	{
		PlayerPrefs.SetInt("b30", 1);
		var b = Grid();
		// Paging back from the first page shows the last 24 levels: slot 0 is 30 − 23 = 7 and slot
		// 23 is 30.
		Object.FindObjectOfType<bolumolustur>().set("-1");
		Assert.Equal("7", Label(b[0]));
		Assert.Equal("30", Label(b[23]));
		Assert.True(Open(b[23]));
		Assert.False(Open(b[0]));
		// A second grid with 10 levels fills only 10 slots, and paging it forward changes nothing;
		// it is reached through few[0].parent because FindObjectOfType could return the first
		// grid.
		var few = Grid(10);
		few[0].parent.GetComponent<bolumolustur>().set("1");
		Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), few.Select(Label));
	}

	[Fact]
	public void carchoice_puts_the_first_car_at_arabapos_and_cycles_locks_and_panels()
	{
		Scenes.Register();
		Host.Open(0);
		// A Player-tagged object made before the menu starts; the Single lookup below proves the
		// menu removed it and spawned exactly one car.
		new GameObject("old") { tag = "Player" };
		// Panels 1 to 4 must exist before the first frame so setit and setaccelactive have
		// something to swap.
		for (byte i = 1; i <= 4; i++) Panel(i, Canvas());
		Host.Frame();
		var menu = Object.FindObjectOfType<parkinginput>();
		var car = GameObject.FindGameObjectsWithTag("Player").Single();
		Assert.Equal("car1(Clone)", car.name);
		Assert.Equal(new Vector3(0, 0, 5), car.transform.position);
		// Stepping −1 from car1 lands on car2, which is locked: its unlock level is shown and Play
		// is hidden until stepping back to car1.
		menu.arabadegis("-1");
		Host.Frame();
		Assert.Equal("car2(Clone)", GameObject.FindGameObjectsWithTag("Player").Single().name);
		Assert.Equal("Locked Level: 76", menu.locked.text);
		Assert.False(menu.play.gameObject.activeSelf);
		menu.arabadegis("1");
		Host.Frame();
		Assert.Equal("car1(Clone)", GameObject.FindGameObjectsWithTag("Player").Single().name);
		Assert.True(menu.play.gameObject.activeSelf);
		Assert.False(menu.locked.gameObject.activeSelf);
		// Panel 2 is hidden first so that setit visibly turns it on; "1-2" hides panel 1, shows
		// panel 2 and moves the camera target to arabacampos.
		menu.getactivable(2).SetActive(false);
		menu.setit("1-2");
		Assert.False(menu.getactivable(1).activeSelf);
		Assert.True(menu.getactivable(2).activeSelf);
		Assert.Same(GameObject.Find("arabacampos").transform, Camera.main.GetComponent<carmgec>().target);
		menu.getactivable(4).SetActive(false);
		// "0-3" stores accel "0" and swaps panel 3 for panel 4; after setit("4-3") puts panel 3
		// back, "1-3" stores "1" and shows panel 4 again.
		menu.setaccelactive("0-3");
		Assert.Equal("0", GameObject.Find("bolumayarlari").GetComponent<newscenesettings>().settings["accel"]);
		Assert.False(menu.getactivable(3).activeSelf);
		Assert.True(menu.getactivable(4).activeSelf);
		menu.setit("4-3");
		menu.setaccelactive("1-3");
		Assert.Equal("1", GameObject.Find("bolumayarlari").GetComponent<newscenesettings>().settings["accel"]);
		Assert.True(menu.getactivable(4).activeSelf);
	}

	// Level 1 played from the menu, its panels all hidden.
	static handleinput Level(bool dent = false)
	{
		Scenes.StartLevel("1");
		// carDamage is added before any frame runs, so repaircar later has a damage state to
		// clear.
		if (dent) GameObject.FindGameObjectWithTag("Player").AddComponent<carDamage>();
		// Twelve frames are enough for the delayed load into scene 1, which lands after frame 10.
		Host.Frames(12);
		// All panels start hidden so each On check sees only what the button under test opened.
		foreach (var a in Object.FindObjectsOfType<activable>()) a.gameObject.SetActive(false);
		return Object.FindObjectOfType<handleinput>();
	}

	[Fact]
	public void ingame_buttons_pause_reset_repair_set_up_and_load()
	{
		var game = Level(true);
		var car = GameObject.FindGameObjectWithTag("Player");
		// pause toggles: the first call freezes time, pauses audio and shows panel 0, and the
		// second undoes all three.
		game.pause();
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(On(0));
		game.pause();
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(On(0));
		// Tilted and moving; resetcar lifts the car 3 units, stops it and keeps only its 90° yaw,
		// within 1°.
		car.transform.rotation = Quaternion.Euler(30, 90, 20);
		car.rigidbody.velocity = new Vector3(4, 0, 0);
		var at = car.transform.position;
		game.resetcar();
		Assert.Equal(at + Vector3.up * 3, car.transform.position);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
		Assert.Equal(0, Quaternion.Angle(Quaternion.Euler(0, 90, 0), car.transform.rotation), 1);
		var mesh = car.GetComponent<MeshFilter>().mesh;
		var whole = mesh.vertices;
		// Halving the vertices stands in for dents; repaircar restores the original vertex array
		// and clears the damage count.
		mesh.vertices = whole.Select(v => v * 0.5f).ToArray();
		car.GetComponent<carDamage>().can = 9;
		game.repaircar();
		Assert.Equal(whole, car.GetComponent<MeshFilter>().mesh.vertices);
		Assert.Equal(0, car.GetComponent<carDamage>().can);
		// startit opens panel 5, and settings opens panel 2; setaccel("0") then moves from panel 5
		// to 6, and "1-6" moves from 6 to 7 and stores accel "1".
		game.startit();
		Assert.True(On(5));
		game.down("settings");
		Assert.True(On(2));
		game.setaccel("0");
		Assert.False(On(5));
		Assert.True(On(6));
		game.setaccelactive("1-6");
		Assert.False(On(6));
		Assert.True(On(7));
		Assert.Equal("1", newscenesettings.GetPref().settings["accel"]);
		game.setaccel("0");
		Assert.Equal("0", newscenesettings.GetPref().settings["accel"]);
		game.rate();
		game.moregames();
		// Both store links are recorded in Host.opened in call order.
		Assert.Equal(new[] { "market://details?id=com.example.parking", "market://search?q=pub:\"Sample Studio\"" }, Host.opened);
		game.loadcurrentlevel();
		Host.Frame();
		// The old handleinput is read before game is reassigned, so this compares the instance
		// from before the reload with the one from after it.
		Assert.NotSame(game, game = Object.FindObjectOfType<handleinput>());
		Add<Money>("money", Canvas());
		Host.Frame();
		Money.AddMoney(7);
		// Loading from a paused game must unpause audio and save the money earned so far (7)
		// before the scene changes.
		game.pause();
		game.loadlevel("0");
		Assert.False(AudioListener.pause);
		Assert.Equal(7, PlayerPrefs.GetInt("money"));
		// The loader is parented to the canvas, and 12 frames later scene 0 is loaded and
		// bolumayarlari is gone.
		Assert.Equal(Canvas(), Object.FindObjectOfType<loadlevelnextframe>().transform.parent);
		Host.Frames(12);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("bolumayarlari"));
	}

	[Fact]
	public void settings_toggle_keys_one_instance_and_scene_from_pref()
	{
		// A saved sound value of 0 mutes the car when the level starts, and the savetoggle shows
		// off; each click flips both the pref and the mute.
		PlayerPrefs.SetInt("sound", 0);
		Level();
		var audio = GameObject.FindGameObjectWithTag("Player").audio;
		Assert.True(audio.mute);
		var sound = Add<Toggle>("Sound", Canvas());
		sound.gameObject.AddComponent<savetoggle>();
		Host.Frame();
		Assert.False(sound.isOn);
		Host.Click(sound.gameObject);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(audio.mute);
		Host.Click(sound.gameObject);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(audio.mute);
		var older = newscenesettings.GetPref();
		// A newer newscenesettings takes over as GetPref after one frame and the older one is
		// destroyed; == null uses Unity's destroyed-object equality, which Assert.Null would not
		// see.
		var pref = new GameObject("prefs").AddComponent<newscenesettings>();
		var key = Add<CreateSettingOnDown>("key", Canvas());
		key.key = "scene";
		key.value = "0";
		Host.Frame();
		Assert.Same(pref, newscenesettings.GetPref());
		Assert.True(older == null);
		Host.Click(key.gameObject);
		Assert.Equal("0", pref.settings["scene"]);
		// With usepref the "scene" setting of "0" wins over level 1.
		var load = new GameObject("load").AddComponent<loadlevelnextframe>();
		load.usepref = true;
		load.level = 1;
		Host.Frames(12);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void panels_switch_open_and_close_and_open_urls()
	{
		Scenes.Register();
		Host.Open(1);
		// The Button child "b" sits under the addonclick; clicking it at the end should create a
		// loader for level 1.
		Add<Button>("b", Add<addonclick>("add", Canvas()).transform);
		Object.FindObjectOfType<addonclick>().level = "1";
		var cam = new GameObject("cam12").AddComponent<Camera>();
		var game = Object.FindObjectOfType<handleinput>();
		game.getactivable(12).GetComponent<activable>().cam = cam;
		// Clicking this button, which sits under panel 1 with tomake 12, hides panel 1, shows 12
		// and aims the camera at panel 12's cam.
		var down = Add<SetActivableOnDown>("to12", game.getactivable(1).transform);
		down.tomake = 12;
		var anim = game.getactivable(13).AddComponent<Animation>();
		anim.AddClip(new AnimationClip(), "oyungir");
		var kapa = Add<animackapa>("kapa", Canvas());
		kapa.anim = anim;
		Host.Frame();
		Host.Click(down.gameObject);
		Assert.False(On(1));
		Assert.True(On(12));
		Assert.Same(cam.transform, Camera.main.GetComponent<carmgec>().target);
		// The first press plays "oyungir" over about 18 frames and leaves panel 13 on; the second
		// press plays again and then hides the panel.
		kapa.basilinca();
		Host.Frames(6);
		Assert.True(anim.isPlaying);
		Assert.True(anim["oyungir"].time < 1);
		Host.Frames(12);
		Assert.False(anim.isPlaying);
		Assert.True(On(13));
		kapa.basilinca();
		Host.Frames(6);
		Assert.True(On(13));
		Host.Frames(12);
		Assert.False(On(13));
		var sw = new GameObject("sw").AddComponent<playswitch>();
		sw.transform.position = new Vector3(1, 2, 3);
		sw.ycam = cam;
		sw.play = new GameObject("play");
		sw.ingame = new GameObject("ingame");
		sw.ingame.SetActive(false);
		// basildi moves ycam to the switch, hides play and the switch itself, and shows ingame.
		sw.basildi();
		Assert.Equal(sw.transform.position, cam.transform.position);
		Assert.False(sw.play.activeSelf || sw.gameObject.activeSelf);
		Assert.True(sw.ingame.activeSelf);
		var open = Add<openplay>("open", null);
		open.packagename = "com.x";
		Host.Click(open.gameObject);
		Host.Click(Add<moregames>("more", null).gameObject);
		sw.ratever();
		sw.moregames();
		sw.exit();
		// The four store links appear in click and call order, and exit sets Host.quit.
		Assert.Equal(new[] { "market://details?id=com.x", "market://search?q=pub:\"Sample Studio\"", "market://details?id=com.example.pickup4x4secrethillSimulator3d", "https://play.google.com/store/apps/developer?id=Example+Studio" }, Host.opened);
		Assert.True(Host.quit);
		Host.Click(GameObject.Find("b"));
		Assert.Equal(1, Object.FindObjectOfType<loadlevelnextframe>().level);
		// No assertion follows, so this only requires loadlevel not to throw.
		Add<Button>("sel", null).gameObject.AddComponent<selectorinput>().loadlevel();
	}

	// A showroom of three cars, the first one shown; the player has $500 saved.
	static CarSelector Showroom()
	{
		// $500 is saved; preload makes Money read it, so the prices 0, 300 and 900 give one free
		// car, one affordable car and one the player cannot afford.
		PlayerPrefs.SetInt("money", 500);
		Add<Money>("money", null).preload = true;
		var cars = new[] { 0, 300, 900 }.Select(p => Host.Prefab("car" + p, g => { var c = g.AddComponent<CarObject>(); c.price = p; c.name = "car" + p; }).GetComponent<CarObject>()).ToArray();
		var sel = new GameObject("sel").AddComponent<CarSelector>();
		sel.cars = cars;
		sel.carcost = Add<Text>("cost", null);
		sel.backtext = Add<Text>("back", null);
		// A Player-tagged copy of the first car plays the part of the car currently on show.
		Object.Instantiate(cars[0]).tag = "Player";
		Host.Frame();
		return sel;
	}
	/// <summary>
	/// Steps a frame first so a car swap triggered by the previous call has happened.
	/// </summary>
	static CarObject Shown() { Host.Frame(); return GameObject.FindGameObjectsWithTag("Player").Single().GetComponent<CarObject>(); }

	[Fact]
	public void showroom_steps_through_cars_and_buys_with_enough_money()
	{
		var sel = Showroom();
		// back from the first car wraps to the last, car900; two next calls go 900 → 0 → 300.
		sel.back();
		Assert.Equal("car900", Shown().name);
		Assert.Equal("$900", sel.carcost.text);
		sel.next();
		sel.next();
		Assert.Equal("car300", Shown().name);
		Assert.Equal("Buy", sel.backtext.text);
		Assert.True(sel.carcost.gameObject.activeSelf);
		// Buying car300 leaves 500 − 300 = 200, and the car stays shown; coming back to it later
		// shows Select with no price.
		sel.onbackbutton();
		Assert.Equal(200, Money.GetMoney());
		Assert.Equal("car300", Shown().name);
		sel.back();
		sel.next();
		Assert.Equal("Select", sel.backtext.text);
		Assert.False(sel.carcost.gameObject.activeSelf);
	}

	[Fact]
	public void showroom_buying_without_money_falls_back_to_the_first_car()
	{
		var sel = Showroom();
		sel.back();
		// car900 costs more than the $500 saved, so the purchase fails, the first car is shown and
		// the money is unchanged.
		sel.onbackbutton();
		Assert.Equal("car0", Shown().name);
		Assert.Equal(500, Money.GetMoney());
		Assert.Equal("Select", sel.backtext.text);
	}

	[Fact]
	public void money_preload_shows_saved_total_and_spending_saves_it()
	{
		PlayerPrefs.SetInt("money", 100);
		var text = Add<Text>("money", null);
		text.gameObject.AddComponent<Money>().preload = true;
		Host.Frame();
		Assert.Equal("$100", text.text);
		Money.AddMoney(50);
		Assert.Equal("$150", text.text);
		// 100 + 50 − 30 = 120; after Host.Reset the 5 added later is gone while 120 remains.
		Money.RemMoney(30);
		Assert.Equal(120, Money.GetMoney());
		Money.AddMoney(5);
		Host.Reset(dir);
		Assert.Equal(120, Money.GetMoney());
	}

	[Fact]
	public void money_earnings_are_added_to_the_saved_total()
	{
		PlayerPrefs.SetInt("money", 100);
		Add<Money>("money", null);
		Host.Frame();
		Money.AddMoney(40);
		// Without preload, GetMoney counts only this session's earnings, 40 rather than 140; Save
		// adds them to the saved total (100 + 40) and zeroes the earnings.
		Assert.Equal(40, Money.GetMoney());
		Money.Save();
		Assert.Equal(0, Money.GetMoney());
		Host.Reset(dir);
		Assert.Equal(140, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void paint_button_paints_every_car_and_carcolor_keeps_its_color()
	{
		var car = new GameObject("car");
		car.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		car.AddComponent<CarPaint>();
		var button = Add<Image>("red", null);
		button.color = Color.red;
		button.gameObject.AddComponent<PaintButton>();
		var kept = new GameObject("kept");
		kept.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		kept.AddComponent<CarColor>().carColor = Color.yellow;
		Host.Frame();
		// The button's own colour is painted onto the CarPaint object, while the CarColor object
		// keeps yellow.
		Host.Click(button.gameObject);
		Assert.Equal(Color.red, car.renderer.material.color);
		Assert.Equal(Color.yellow, kept.renderer.material.color);
	}
}
