/*
 * Checks water rendering, texture atlas merging, UI effects, motion components, objects kept
 * across scene loads, sirens and lights, screenshots, debug drawing and the ad components. Each
 * test builds bare objects, steps frames through Host, some of fixed length such as 0.25 s, and
 * asserts on transforms, materials, shader keywords, files and counters.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VisualTests : World
{
	/// <summary>
	/// Creates the object unparented at the root.
	/// </summary>
	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
	/// <summary>
	/// Tolerance of 1e-3 on the distance; the message shows both vectors.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) { Assert.True((a - b).magnitude < 1e-3f, a + " != " + b); }
	/// <summary>
	/// One press takes two frames: held for one, released for the next.
	/// </summary>
	static void Key(KeyCode k) { Input.Hold(k, true); Host.Frame(); Input.Hold(k, false); Host.Frame(); }

	[Fact]
	public void water_tile_is_drawn_with_the_shared_material_and_a_mirrored_reflection()
	{
		var water = Add<PlanarReflection>("water");
		// The WaterBase is found without being added here, so it comes with PlanarReflection.
		var mat = water.GetComponent<WaterBase>().sharedMaterial = new Material();
		var tile = Add<WaterTile>("tile");
		tile.transform.parent = water.transform;
		tile.transform.position = new Vector3(0, 2, 0);
		tile.gameObject.AddComponent<MeshRenderer>();
		var cam = Add<Camera>("cam");
		cam.transform.position = new Vector3(1, 10, -10);
		cam.transform.rotation = Quaternion.Euler(30, 20, 0);
		Host.Frame();
		Assert.Same(mat, tile.renderer.sharedMaterial);
		var refl = GameObject.Find("reflection camera").camera;
		// The water is at y = 2 and the camera at y = 10, so the mirror is at 2 − (10 − 2) = −6,
		// with x and z unchanged and forward's y flipped.
		Near(new Vector3(1, -6, -10), refl.transform.position);
		Vector3 f = cam.transform.forward;
		Near(new Vector3(f.x, -f.y, f.z), refl.transform.forward);
		Assert.Same(refl.targetTexture, mat.GetTexture("_ReflectionTex"));
		// The reflection texture is bound to the shared material and rendered once in the frame.
		Assert.Equal(1, refl.targetTexture.renders);
	}

	[Fact]
	public void water_displacement_keywords_follow_enable_and_light_direction_is_written()
	{
		var water = Add<GerstnerDisplace>("water");
		var mat = water.GetComponent<WaterBase>().sharedMaterial = new Material();
		var light = new GameObject("sun").transform;
		light.rotation = Quaternion.Euler(50, -30, 0);
		water.gameObject.AddComponent<SpecularLighting>().specularLight = light;
		// The keywords switch on enable and disable without a frame; the light direction needs one
		// frame.
		Assert.Contains("WATER_VERTEX_DISPLACEMENT_ON", Shader.keywords);
		Assert.DoesNotContain("WATER_VERTEX_DISPLACEMENT_OFF", Shader.keywords);
		water.enabled = false;
		Assert.Contains("WATER_VERTEX_DISPLACEMENT_OFF", Shader.keywords);
		Assert.DoesNotContain("WATER_VERTEX_DISPLACEMENT_ON", Shader.keywords);
		Host.Frame();
		Near(light.forward, mat.GetVector("_WorldLightDir"));
	}

	static Texture2D Tex(Color c)
	{
		var t = new Texture2D(2, 2);
		t.SetPixels(Enumerable.Repeat(c, 4).ToArray());
		return t;
	}

	[Fact]
	public void atlas_packs_two_textures_remaps_uvs_and_merges_the_static_children()
	{
		// c0 and c1 are static and get merged; c2 is not static, so it stays separate and only has
		// its UVs and material changed.
		var root = Add<CombineMeshesAndTextures>("atlas");
		Texture2D red = Tex(Color.red), green = Tex(new Color(0, 1, 0));
		var kids = new[] { red, green, red }.Select((t, i) =>
		{
			var go = new GameObject("c" + i) { isStatic = i < 2 };
			go.transform.parent = root.transform;
			go.transform.position = new Vector3(5 * i, 0, 0);
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right }, uv = new[] { Vector2.zero, Vector2.one } };
			go.AddComponent<MeshRenderer>().material = new Material { mainTexture = t };
			return go;
		}).ToArray();
		Host.Frame();
		var mat = root.renderer.sharedMaterial;
		var atlas = (Texture2D)mat.mainTexture;
		// Two 2×2 textures side by side give width 4; red is stored once, and pixel (1, 2) above
		// them stays clear.
		Assert.Equal(4, atlas.width);
		Assert.Equal(Color.red, atlas.GetPixel(1, 1));
		Assert.Equal(new Color(0, 1, 0), atlas.GetPixel(2, 1));
		Assert.Equal(Color.clear, atlas.GetPixel(1, 2));
		var merged = root.GetComponent<MeshFilter>().mesh;
		// Merged vertices are in world space: c1 sits at x = 5, so its right vertex is at 6.
		Assert.Equal(new[] { Vector3.zero, Vector3.right, new Vector3(5, 0, 0), new Vector3(6, 0, 0) }, merged.vertices);
		// Red maps to the lower-left quarter (x 0–0.5) and green to x 0.5–1, both at y 0–0.5.
		Assert.Equal(new[] { 0, 0.5f, 0.5f, 1 }, merged.uv.Select(u => u.x));
		Assert.Equal(new[] { 0, 0.5f, 0, 0.5f }, merged.uv.Select(u => u.y));
		Assert.Equal(new[] { Vector2.zero, Vector2.one * 0.5f }, kids[2].GetComponent<MeshFilter>().mesh.uv);
		Assert.Same(mat, kids[2].renderer.sharedMaterial);
		// Only the merged static children are hidden; c2 stays drawn with the atlas material.
		Assert.Equal(new[] { false, false, true }, kids.Select(k => k.renderer.enabled));
	}

	[Fact]
	public void uifx_pulse_shake_dots_slide_and_count()
	{
		var img = Add<Image>("pulse");
		img.gameObject.AddComponent<alphasilici>();
		var shake = Add<Text>("shake");
		shake.transform.position = new Vector3(100, 50, 0);
		shake.gameObject.AddComponent<hareketliyazi>();
		var dots = Add<Text>("dots");
		dots.text = "Loading";
		dots.gameObject.AddComponent<loadingdot>();
		var slide = Add<RectTransform>("slide");
		slide.position = new Vector3(600, 300, 0);
		slide.gameObject.AddComponent<kenardangel>();
		var count = Add<Text>("count");
		count.gameObject.AddComponent<smoothsayi>().target = 100;
		Host.Frame(0.25f);
		// Alpha follows (sin(3t) + 1) / 2 at the current time.
		Assert.Equal((Mathf.Sin(Time.time * 3) + 1) / 2, img.color.a, 4);
		// After 0.25 s the slide is halfway from −300 to 600 and the counter reads 25.00 of 100.
		Assert.Equal(-300 + 900 * 0.5f, slide.position.x, 3);
		Assert.Equal("25.00", count.text);
		var seen = Enumerable.Range(0, 8).Select(i => { Host.Frame(0.25f); return shake.transform.position; }).ToList();
		// Shaking stays within 5 units of (100, 50) on x and y, keeps z at 0, and moves at least
		// once over eight frames.
		Assert.All(seen, p => Assert.True(Mathf.Abs(p.x - 100) <= 5 && Mathf.Abs(p.y - 50) <= 5 && p.z == 0));
		Assert.True(seen.Distinct().Count() > 1);
		Assert.Equal("Loading...", dots.text);
		Host.Frames(12, 0.25f);
		// After 12 more quarter-second frames the dots are back to one.
		Assert.Equal("Loading.", dots.text);
		Host.Run(5);
		Assert.Equal(600, slide.position.x, 1);
		Assert.Equal(300, slide.position.y, 3);
	}

	[Fact]
	public void uifx_canvas_fits_the_screen_and_scroll_and_animator_start()
	{
		Screen.width = 1920; Screen.height = 1080;
		var canvas = Add<scalecanvas>("Canvas");
		var scroll = Add<ScrollRect>("scroll");
		scroll.gameObject.AddComponent<ScrollbarStartTop>();
		var anim = Add<Animator>("anim");
		anim.gameObject.AddComponent<animationscale>();
		Host.Frame();
		var rt = (RectTransform)canvas.transform;
		// 1920×1080 against 1280×720 gives 1920 / 1280 = 1080 / 720 = 1.5.
		Assert.Equal(1.5f, canvas.GetComponent<Canvas>().scaleFactor);
		Assert.Equal(new Vector2(1280, 720), rt.sizeDelta);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), rt.localScale);
		Assert.Equal(-10000, scroll.velocity.y);
		Assert.Equal(0.05f, anim.speed);
	}

	[Fact]
	public void motion_followers_and_spinners_move_by_time()
	{
		var cam = Add<carmgec>("cam");
		cam.target = new GameObject("spot").transform;
		cam.target.position = new Vector3(10, 2, 4);
		cam.target.rotation = Quaternion.Euler(0, 90, 0);
		var fx = Add<followtargetx>("fx");
		fx.transform.position = new Vector3(0, 3, -7);
		fx.target = cam.target.gameObject;
		var auto = Add<MC_AutoRotate>("auto");
		auto.rotation = new Vector3(0, 45, 0);
		auto.transform.rotation = Quaternion.Euler(30, 0, 0);
		var rot = Add<rotate>("rot");
		var orbit = Add<kamerayıdöndür>("orbit");
		orbit.transform.position = new Vector3(10, 1, 0);
		// After 60 frames the follower takes only the target's x, auto turns 45° in yaw, rot
		// reaches −12°, and the orbit has turned 10° about the origin.
		Host.Frames(60);
		Assert.Equal(new Vector3(10, 3, -7), fx.transform.position);
		Assert.Equal(45, auto.transform.eulerAngles.y, 2);
		Assert.Equal(360 - 12, rot.transform.eulerAngles.y, 2);
		Near(new Vector3(10 * Mathf.Cos(10 * Mathf.Deg2Rad), 1, -10 * Mathf.Sin(10 * Mathf.Deg2Rad)), orbit.transform.position);
		// The camera is still on its way after 60 frames, and after 5 more seconds it sits on the
		// target and matches its 90° yaw.
		Assert.InRange(Vector3.Distance(cam.transform.position, cam.target.position), 0.1f, 10);
		Host.Run(5);
		Assert.True(Vector3.Distance(cam.transform.position, cam.target.position) < 0.01f);
		Assert.Equal(90, cam.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void motion_kept_object_goes_to_its_spot_on_load_and_away_in_scene_0()
	{
		Host.Scene(0, "menu", () => { });
		Host.Scene(1, "level", () => new GameObject("start").transform.position = new Vector3(3, 0, 8));
		var go = new GameObject("player");
		go.AddComponent<dontdeleteonload>();
		go.AddComponent<GoOnStart>().togo = "start";
		Application.LoadLevel(1);
		Host.Frame();
		// Unity's bool check on the object: it survives the load to scene 1 and is moved to
		// "start", then loading scene 0 destroys it within two frames.
		Assert.True(go);
		Assert.Equal(new Vector3(3, 0, 8), go.transform.position);
		Application.LoadLevel(0);
		Host.Frames(2);
		Assert.False(go);
	}

	[Fact]
	public void motion_siren_toggles_its_sound_and_isiklar_its_lights()
	{
		var s = Add<siren>("siren");
		s.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 100 };
		// Each cal call toggles the siren sound.
		s.cal();
		Assert.True(s.audio.isPlaying);
		s.cal();
		Assert.False(s.audio.isPlaying);
		var lamps = Add<isiklar>("lamps");
		var bulbs = new[] { Add<Light>("l1"), Add<Light>("l2") };
		foreach (var b in bulbs) b.transform.parent = lamps.transform;
		// setactive switches the enabled flag of every child Light and sets isactive.
		lamps.setactive(false);
		Assert.All(bulbs, b => Assert.False(b.enabled));
		Host.Frame();
		lamps.setactive(true);
		Assert.All(bulbs, b => Assert.True(b.enabled));
		Assert.True(lamps.isactive);
	}

	[Fact]
	public void screenshot_e_saves_the_next_free_caps_file()
	{
		// With dataPath under dir, the shots are written to dir/oyunlar/park; each press takes the
		// next unused caps number.
		Application.dataPath = Path.Combine(dir, "Assets");
		string folder = Path.Combine(dir, "oyunlar", "park");
		Directory.CreateDirectory(folder);
		Add<resimshorcut>("shots").packagename = "park";
		Key(KeyCode.E);
		Key(KeyCode.E);
		Assert.Equal(new[] { "caps0.png", "caps1.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
	}

	// Keeps whether wireframe was on when its renderer was drawn.
	class Wire : MonoBehaviour { public bool on; void OnWillRenderObject() { on = GL.wireframe; } }

	[Fact]
	public void aids_waypoint_gizmo_and_wireframe_while_its_camera_renders()
	{
		Add<waypoint>("wp").transform.position = new Vector3(1, 2, 3);
		var cam = Add<Camera>("cam");
		// With the camera off, the object renders without wireframe; once it is on, wireframe is
		// set during its render and cleared again afterwards.
		cam.enabled = false;
		cam.gameObject.AddComponent<wireframe>();
		var seen = Add<MeshRenderer>("seen").gameObject.AddComponent<Wire>();
		Host.Frame();
		// The waypoint draws one gizmo of size 5 at its position.
		Assert.Equal((new Vector3(1, 2, 3), 5f), Gizmos.drawn.Single());
		Assert.False(seen.on);
		cam.enabled = true;
		Host.Frame();
		Assert.True(seen.on);
		Assert.False(GL.wireframe);
	}

	[Fact]
	public void ads_airpush_keeps_one_copy_shows_the_wall_and_quits_on_no_ad()
	{
		Host.Scene(1, "level", () => Add<CallAirpush>("ads"));
		var old = Add<CallAirpush>("ads");
		int banners = AirScript.banners, shown = UnityAndroid.MobilecoreAndroid.interstitials;
		Host.Frame();
		// One CallAirpush adds two banners on its first frame.
		Assert.Equal(banners + 2, AirScript.banners);
		Application.LoadLevel(1);
		Host.Frame();
		// The old copy outlives the load by one frame, then only the copy from the new scene
		// remains.
		Assert.True(old);
		Host.Frame();
		var ads = Object.FindObjectsOfType<CallAirpush>();
		Assert.NotSame(old, ads.Single());
		// Escape quits on the following frame without showing an interstitial.
		Key(KeyCode.Escape);
		Assert.False(Host.quit);
		Host.Frame();
		Assert.True(Host.quit);
		Assert.Equal(shown, UnityAndroid.MobilecoreAndroid.interstitials);
		// With mobilcore set, the two error messages together show one interstitial.
		ads[0].mobilcore = true;
		ads[0].SendMessage("onAdError", "e");
		ads[0].SendMessage("onErrorListener", "e");
		Assert.Equal(shown + 1, UnityAndroid.MobilecoreAndroid.interstitials);
	}

	[Fact]
	public void ads_mobilecore_runs_only_where_no_callairpush_is()
	{
		int shown = UnityAndroid.MobilecoreAndroid.interstitials;
		var made = runitalways.mMobilecoreAndroid;
		var ads = Add<CallAirpush>("ads");
		ads.gameObject.AddComponent<runmobilecore>();
		ads.gameObject.AddComponent<runitalways>();
		Host.Frame();
		// Next to a CallAirpush, runmobilecore shows nothing and leaves mMobilecoreAndroid
		// unchanged; alone, it shows two interstitials and replaces it.
		Assert.Equal(shown, UnityAndroid.MobilecoreAndroid.interstitials);
		Assert.Same(made, runitalways.mMobilecoreAndroid);
		Object.DestroyImmediate(ads.gameObject);
		Add<runmobilecore>("mc").gameObject.AddComponent<runitalways>();
		Host.Frame();
		Assert.Equal(shown + 2, UnityAndroid.MobilecoreAndroid.interstitials);
		Assert.NotSame(made, runitalways.mMobilecoreAndroid);
	}
}
