/*
 * Xunit tests that build small Unity scenes by hand, run them through the Host frame loop and
 * check what the weapon, menu, demo, health and spawner components do. Each test derives from
 * World, so it starts from a reset host. The static helpers build the pieces: Go makes positioned
 * objects, Target a 4-unit box with a Rigidbody and Health, and Gun a camera head, a Weapon and a
 * silahates fire button. Shoot and Press then drive that button through EventSystems pointer
 * events, and Bomb and Missile register projectile prefabs. Targets sit on the +z axis because the
 * camera at the origin looks down +z.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Weapon.WeaponType;

public class WeaponTests : World
{
	static GameObject Go(string name, Vector3 at, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = at;
		return g;
	}

	// part: the collider on a child, the body and health on the target.
	static Health Target(Vector3 at, string tag = "Untagged", bool part = false)
	{
		// With part true the root keeps the Rigidbody and Health while a child holds the collider,
		// so a hit has to reach Health on a parent of the collider it struck.
		var g = Go("target", at, tag);
		var box = g;
		if (part) (box = Go("part", at)).transform.parent = g.transform;
		box.AddComponent<BoxCollider>().size = Vector3.one * 4;
		g.AddComponent<Rigidbody>();
		return g.AddComponent<Health>();
	}

	// A camera as the weapon's head, the weapon, and a fire button (silahates) on it.
	static Weapon Gun(Weapon.WeaponType type, GameObject bullet)
	{
		var cam = Go("cam", Vector3.zero, "MainCamera");
		cam.AddComponent<Camera>();
		var w = Go("gun", Vector3.zero).AddComponent<Weapon>();
		w.weaponType = type;
		// This relies on the enum order: GrenadeLauncher and every type declared after it fire
		// projectiles, and every type before it uses raycasts.
		w.ammoType = type >= GrenadeLauncher ? Weapon.AmmoType.Projectile : Weapon.AmmoType.Raycast;
		w.Head = cam;
		w.BulletPrefab = bullet;
		Go("fire", Vector3.zero).AddComponent<silahates>().silah = w;
		return w;
	}

	static void Press(bool down)
	{
		// Press finds the button by its name "fire", so each test should have only one Gun.
		var b = GameObject.Find("fire");
		if (down) ExecuteEvents.Execute<IPointerDownHandler>(b, new PointerEventData(), (h, e) => h.OnPointerDown(e));
		else ExecuteEvents.Execute<IPointerUpHandler>(b, new PointerEventData(), (h, e) => h.OnPointerUp(e));
	}

	/// <summary>
	/// The frame before the press and the frame between press and release give the weapon an update
	/// to see the button held; without the second frame a press and release would land in one step.
	/// </summary>
	static void Shoot() { Host.Frame(); Press(true); Host.Frame(); Press(false); }

	/// <summary>
	/// This counts objects by exact name, so spawned copies are matched by their "(Clone)" suffix.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

	static GameObject Bomb(string name, System.Action<Explosive> set)
	{
		return Host.Prefab(name, g =>
		{
			g.AddComponent<Rigidbody>();
			// The 0.2 box gives the grenade a small collider of its own for contact detonation and
			// for hitting other colliders.
			g.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
			set(g.AddComponent<Explosive>());
		});
	}

	static GameObject Missile(string name, System.Action<MissileGuidance> set = null)
	{
		return Host.Prefab(name, g =>
		{
			g.AddComponent<Rigidbody>();
			// Missiles get no collider here; their blast radius of 6 sets how close to a target
			// they go off.
			g.AddComponent<Explosive>().blastRadius = 6;
			var m = g.AddComponent<MissileGuidance>();
			set?.Invoke(m);
		});
	}

	static GUITexture Tex(string name, float x)
	{
		// The x is a viewport fraction: with the 640-pixel screen set in the menu test, 0.3 and
		// 0.7 fall at 192 and 448 pixels, which are the mouse positions used there.
		return Go(name, new Vector3(x, 0.5f, 0)).AddComponent<GUITexture>();
	}

	[Fact]
	public void menu_hover_focuses_and_a_click_loads_demo_or_opens_the_download_page()
	{
		Host.Scene(0, "Menu", () =>
		{
			var m = Go("menu", Vector3.zero).AddComponent<MenuGui>();
			m.ProWeapons = Tex("logo", 0.5f);
			m.demoUnfocus = Tex("demo", 0.3f); m.demoFocus = Tex("demo2", 0.3f);
			m.downloadUnfocus = Tex("get", 0.7f); m.downloadFocus = Tex("get2", 0.7f);
		});
		Host.Scene(1, "Demo", () => { });
		Screen.width = 640; Screen.height = 360;
		Host.Open(0);
		// 192 pixels equals 0.3 × 640, so the cursor rests over the demo buttons and not the
		// download buttons.
		Input.mousePosition = new Vector3(192, 180);
		Host.Run(3);
		var menu = Object.FindObjectOfType<MenuGui>();
		Assert.Equal(-41.5f, menu.demoFocus.pixelInset.x);
		Assert.True(menu.demoFocus.enabled);
		Assert.False(menu.demoUnfocus.enabled);
		Assert.False(menu.downloadFocus.enabled);
		// The download button that is not hovered is shown at half alpha.
		Assert.Equal(0.5f, menu.downloadUnfocus.color.a);
		// 448 equals 0.7 × 640, so the cursor is now over the download button, and a click there
		// records an opened page, not a level load.
		Input.mousePosition = new Vector3(448, 180);
		Input.Hold(KeyCode.Mouse0, true);
		Host.Frame();
		Assert.Equal(new[] { "https://www.assetstore.unity3d.com/en/#!/content/21871" }, Host.opened);
		// The button is released for one frame first, so the next click counts as a fresh press
		// and not as the old one still held.
		Input.Hold(KeyCode.Mouse0, false);
		Host.Frame();
		Input.mousePosition = new Vector3(192, 180);
		Input.Hold(KeyCode.Mouse0, true);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void demo_spawns_the_player_shows_its_weapon_sizes_fonts_and_escape_loads_menu()
	{
		var player = Host.Prefab("player", g =>
		{
			g.tag = "Player";
			var cam = new GameObject("cam") { tag = "MainCamera" };
			cam.AddComponent<Camera>();
			cam.transform.parent = g.transform;
			var w = new GameObject("MIRV");
			w.transform.parent = g.transform;
			g.AddComponent<WeaponController>().weapons = new[] { w };
		});
		Host.Scene(0, "Menu", () => { });
		Host.Scene(1, "Demo", () =>
		{
			Go("spawner", Vector3.zero).AddComponent<ProWeapons.PlayerSpawner>().prefab = player;
			var gui = Go("gui", Vector3.zero).AddComponent<DemoGui>();
			gui.weapon = gui.gameObject.AddComponent<GUIText>();
			gui.description = Go("desc", Vector3.zero).AddComponent<GUIText>();
			gui.animText = Go("note", Vector3.zero).AddComponent<GUIText>();
		});
		Screen.width = 640;
		Screen.lockCursor = false;
		Host.Open(1);
		Host.Frame();
		var demo = Object.FindObjectOfType<DemoGui>();
		// The spawner instantiated the player prefab, and the cursor is locked after one frame.
		Assert.True(Screen.lockCursor);
		Assert.Equal("MIRV", demo.weapon.text);
		Assert.Equal(Strings.weaponDesc[0], demo.description.text);
		// These are the font sizes of the weapon, description and note texts at a 640-pixel screen
		// width.
		Assert.Equal(new[] { 16, 10, 8 }, new[] { demo.weapon.fontSize, demo.description.fontSize, demo.animText.fontSize });
		Input.Hold(KeyCode.Escape, true);
		Host.Frame();
		// Escape is released before the check, so the menu loads after a full press and release.
		Input.Hold(KeyCode.Escape, false);
		Host.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void switch_scroll_cycles_the_weapons_both_ways_wrapping_with_one_active()
	{
		Go("cam", Vector3.zero, "MainCamera").AddComponent<Camera>();
		var c = Go("player", Vector3.zero).AddComponent<WeaponController>();
		c.weapons = new[] { Go("a", Vector3.zero), Go("b", Vector3.zero), Go("c", Vector3.zero) };
		Host.Frame();
		Camera.main.fieldOfView = 40;
		// Trace from index 0: scroll +1 wraps back to 2, then -1 wraps forward to 0, then -1 steps
		// to 1. Positive scroll moves down the list, and after each step only the chosen weapon is
		// active.
		foreach (var (scroll, now) in new[] { (1f, 2), (-1f, 0), (-1f, 1) })
		{
			Input.axes["Mouse ScrollWheel"] = scroll;
			Host.Frame();
			Assert.Equal(now, c.GetIndex());
			Assert.Equal(new[] { now == 0, now == 1, now == 2 }, c.weapons.Select(w => w.activeSelf));
		}
		// The 40 set before switching is back at 60, so a weapon switch resets the camera's field
		// of view.
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void hitscan_shotgun_ten_rays_damage_push_and_mark_the_target_with_sound_crosshair_and_zoom()
	{
		var hole = Host.Prefab("hole");
		var bullet = Host.Prefab("bullet", g => g.AddComponent<GenericBullet>().bulletHoleDecal = hole);
		var w = Gun(Shotgun, bullet);
		w.Damage = 5;
		w.zoomable = true;
		w.crosshairTexture = new Texture2D(64, 64);
		w.ShootingSounds = new[] { new AudioClip() };
		var t = Target(new Vector3(0, 0, 10), part: true);
		Shoot();
		Host.Frame();
		// Health starts at 100, and ten shotgun rays of 5 damage each leave 100 − 50 = 50.
		Assert.Equal(50, t.HP);
		Assert.True(t.GetComponent<Rigidbody>().velocity.z > 0);
		// Each of the ten rays leaves a decal as a direct child of the target's root, even though
		// the collider sits on the child part.
		Assert.Equal(10, t.transform.Cast<Transform>().Count(c => c.name == "hole(Clone)"));
		Assert.Contains(w.ShootingSounds[0], AudioSource.played);
		// The crosshair is 32 pixels wide and centred on x = 640, so its left edge is at 640 − 16.
		Assert.Contains(GUI.drawn, d => d.tex == w.crosshairTexture && d.rect.x == 640 - 16 && d.rect.width == 32);
		// Holding the right mouse button zooms the zoomable weapon to 40, and releasing it
		// restores 60.
		Input.Hold(KeyCode.Mouse1, true);
		Host.Frame();
		Assert.Equal(40, Camera.main.fieldOfView);
		Input.Hold(KeyCode.Mouse1, false);
		Host.Frame();
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void hitscan_semi_automatic_pistol_fires_once_per_press()
	{
		Gun(Pistol, null).Damage = 10;
		var t = Target(new Vector3(0, 0, 10));
		Host.Frame();
		Press(true);
		// Holding the button for a whole second deals only 10 damage (100 → 90), so a
		// semi-automatic weapon fires once per press.
		Host.Run(1);
		Assert.Equal(90, t.HP);
		Press(false);
		// A release and a new press in the same step still counts as a second shot (90 → 80).
		Press(true);
		Host.Frame();
		Assert.Equal(80, t.HP);
	}

	[Fact]
	public void projectile_timed_grenade_damages_pushes_craters_shakes_and_its_effect_goes()
	{
		var piece = Host.Prefab("piece", g => g.AddComponent<Rigidbody>());
		var fx = Host.Prefab("fx", g =>
		{
			var e = g.AddComponent<Explode>();
			e.BlastPiece = piece; e.amount = 4; e.scale = 1; e.lifetime = 10;
			g.AddComponent<DieTimer>().dieTime = 2;
		});
		var w = Gun(GrenadeLauncher, Bomb("grenade", x => { x.lifeTime = 1; x.blastRadius = 5; x.Effect = fx; }));
		w.launchForce = 5; w.Damage = 30;
		var t = Target(new Vector3(0, 0, 8));
		var ground = Go("ground", new Vector3(0, -1, 5));
		var mesh = ground.AddComponent<MeshFilter>();
		mesh.sharedMesh = Scenes.Box(new Vector3(10, 1, 10));
		ground.AddComponent<MeshCollider>();
		ground.AddComponent<TerrainDeformer>();
		Camera.main.gameObject.AddComponent<Shake>();
		Shoot();
		// The grenade's lifeTime is 1, so at 0.9 s nothing has happened yet and by 1.1 s it has
		// exploded for 30 damage (100 → 70).
		Host.Run(0.9f);
		Assert.Equal(100, t.HP);
		Host.Run(0.2f);
		Assert.Equal(70, t.HP);
		Assert.True(t.GetComponent<Rigidbody>().velocity.z > 0);
		// The ground box hangs one unit down, and its mesh now reaches below −0.6, so the blast
		// deformed it into a crater.
		Assert.True(mesh.mesh.bounds.min.y < -0.6f);
		Assert.Equal(4, Count("piece(Clone)"));
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		// The effect's DieTimer of 2 removes it within these 2 seconds, and the camera shake has
		// settled back to the origin.
		Host.Run(2);
		Assert.Equal(0, Count("fx(Clone)"));
		Assert.Equal(Vector3.zero, Camera.main.transform.position);
	}

	[Fact]
	public void projectile_impact_grenade_passes_a_bomb_and_goes_off_on_the_wall()
	{
		var w = Gun(GrenadeLauncher, Bomb("grenade", x => { x.detonation = Explosive.Detonation.CollisionBased; x.lifeTime = 10; x.blastRadius = 3; }));
		w.launchForce = 10; w.Damage = 30;
		// An object tagged "Bomb" sits in the flight path at z = 3. At 0.4 s the grenade still
		// exists, so passing it did not set the grenade off, and by 0.8 s it has burst on the
		// target's face.
		Go("bomb", new Vector3(0, 0, 3), "Bomb").AddComponent<BoxCollider>();
		var t = Target(new Vector3(0, 0, 8));
		Shoot();
		Host.Run(0.4f);
		Assert.Equal(1, Count("grenade(Clone)"));
		Host.Run(0.4f);
		Assert.Equal(0, Count("grenade(Clone)"));
		Assert.Equal(70, t.HP);
	}

	[Fact]
	public void missile_locks_a_tagged_target_draws_the_marker_turns_and_goes_off_near_it()
	{
		var w = Gun(MissileLauncher, Missile("missile"));
		w.lockTarget = true;
		w.enemyTags = new[] { "Enemy" };
		w.lockedTexture = new Texture2D(32, 32);
		var t = Target(new Vector3(0, 0, 30), "Enemy");
		Host.Frame();
		// The target at distance 30 carries the "Enemy" tag, so the lock marker is drawn within
		// one frame.
		Assert.Contains(GUI.drawn, d => d.tex == w.lockedTexture);
		// The target is moved sideways after the lock, so the missile has to turn toward +x to
		// reach it.
		t.transform.position = new Vector3(10, 0, 30);
		Shoot();
		var m = Object.FindObjectOfType<MissileGuidance>();
		Host.Run(0.3f);
		Assert.True(m.transform.forward.x > 0.1f);
		Assert.Equal(100, t.HP);
		Host.Run(1);
		// Unity's bool conversion is false for a destroyed object, so this checks that the missile
		// went off, and the target took 50 damage.
		Assert.False(m);
		Assert.Equal(50, t.HP);
	}

	[Fact]
	public void missile_no_lock_on_a_target_past_the_lock_distance()
	{
		var w = Gun(MissileLauncher, null);
		w.lockTarget = true;
		// The target is 30 units away, beyond the lock distance of 20, so after three frames no
		// lock marker has been drawn.
		w.lockDistance = 20;
		w.enemyTags = new[] { "Enemy" };
		w.lockedTexture = new Texture2D(32, 32);
		Target(new Vector3(0, 0, 30), "Enemy");
		Host.Frames(3);
		Assert.DoesNotContain(GUI.drawn, d => d.tex == w.lockedTexture);
	}

	[Fact]
	public void missile_mirv_splits_onto_each_tagged_target()
	{
		var sub = Missile("sub");
		var w = Gun(MissileLauncher, Missile("mirv", m =>
		{
			m.MIRV = true; m.subMissile = sub; m.amount = 2;
			// The two child transforms are the launch points for the two sub-missiles given by
			// amount.
			m.missilePositions = new[] { -1, 1 }.Select(x => new GameObject("pos").transform).ToArray();
			foreach (var p in m.missilePositions) p.parent = m.transform;
		}));
		w.enemyTags = new[] { "Enemy" };
		var a = Target(new Vector3(-20, 0, 60), "Enemy");
		var b = Target(new Vector3(20, 0, 60), "Enemy");
		Shoot();
		Host.Run(0.6f);
		Assert.Equal(0, Count("mirv(Clone)"));
		// After 0.6 s the carrier is gone and two guided missiles remain, one aimed at each tagged
		// target: a first, then b.
		Assert.Equal(new[] { a.gameObject, b.gameObject }, Object.FindObjectsOfType<MissileGuidance>().Select(g => g.target));
	}

	[Fact]
	public void health_dies_once_with_one_effect_under_a_shotgun_blast()
	{
		// Ten rays of 20 damage each add up to 200, far past the 100 health, yet Health dies only
		// once and spawns one effect.
		Gun(Shotgun, null).Damage = 20;
		var t = Target(new Vector3(0, 0, 10));
		t.destroyEffect = Host.Prefab("smoke");
		Shoot();
		Host.Frame();
		Assert.False(t);
		Assert.Equal(1, Count("smoke(Clone)"));
	}

	[Fact]
	public void spawner_keeps_up_to_max_amount_copies_around_it()
	{
		var s = Go("spawner", new Vector3(50, 0, 0)).AddComponent<ProWeapons.Spawner>();
		s.prefab = Host.Prefab("enemy", g => g.tag = "Enemy");
		// Three copies at most, one every second at most, within 5 units, scaled between 1 and 2.
		s.maxAmount = 3; s.maxInterval = 1; s.maxRadius = 5; s.maxScale = 2;
		Host.Run(8);
		Assert.Equal(3, s.transform.childCount);
		// The spawner sits at x = 50, so a radius of 5 keeps each copy between 45 and 55.
		Assert.All(s.transform.Cast<Transform>(), e => Assert.InRange(e.position.x, 45, 55));
		Assert.All(s.transform.Cast<Transform>(), e => Assert.InRange(e.localScale.x, 1, 2));
		Assert.Contains(s.transform.Cast<Transform>(), e => e.localScale.x > 1);
		// When one copy is destroyed, the spawner makes a replacement within 3 seconds and stops
		// again at 3.
		Object.Destroy(s.transform.GetChild(0).gameObject);
		Host.Run(3);
		Assert.Equal(3, s.transform.childCount);
	}
}
