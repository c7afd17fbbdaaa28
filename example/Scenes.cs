// The engine's data for the car-parking game, built in code: the prefabs that the scenes' fields
// point at, scene 0 (the menu) and scene 1 (a level). The tests build on the same scenes.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static GameObject Ui(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.AddComponent<RectTransform>();
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Button(string label, Transform parent)
	{
		var go = Ui(label, parent);
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		Ui("Text", go.transform).AddComponent<Text>().text = label;
		return go;
	}

	public static Mesh Box(Vector3 size)
	{
		var m = new Mesh();
		var v = new Vector3[8];
		for (int i = 0; i < 8; i++) v[i] = Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
		m.vertices = v;
		m.RecalculateBounds();
		return m;
	}

	// A car: a body 2 wide and 4 long with a wheel at each corner, an engine sound and a dentable mesh.
	public static GameObject Car(string name)
	{
		return Host.Prefab(name, go =>
		{
			go.AddComponent<Rigidbody>().mass = 1000;
			go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
			go.AddComponent<MeshFilter>().sharedMesh = Box(new Vector3(2, 1, 4));
			go.AddComponent<carDamage>();
			go.AddComponent<AudioSource>();
			for (int i = 0; i < 4; i++)
			{
				var w = new GameObject("wheel" + i);
				w.transform.parent = go.transform;
				w.transform.localPosition = new Vector3(i % 2 == 0 ? -0.9f : 0.9f, -0.3f, i < 2 ? 1.4f : -1.4f);
				w.AddComponent<WheelCollider>().radius = 0.35f;
			}
		});
	}

	public static GameObject[] cars;
	public static GameObject engel, parkingspot;

	public static void Register()
	{
		cars = new[] { Car("car1"), Car("car2") };
		engel = Host.Prefab("engel", go =>
		{
			go.AddComponent<MeshFilter>().sharedMesh = Box(new Vector3(2, 1, 0.5f));
			go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.5f);
		});
		parkingspot = Host.Prefab("parkingspot", go =>
		{
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(5, 2, 3);
			box.isTrigger = true;
			go.AddComponent<checkpark>();
		});
		Host.Scene(0, "Menu", Menu);
		Host.Scene(1, "Game", Game);
	}

	static GameObject CameraAndCanvas()
	{
		var cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<carmgec>();
		var canvas = Ui("Canvas", null);
		canvas.AddComponent<Canvas>();
		return canvas;
	}

	// The menu opened and its level button clicked with the level given, as a player starts a level.
	public static void StartLevel(string level)
	{
		Register();
		Host.Open(0);
		Host.Frame();
		var button = GameObject.Find("level");
		button.GetComponentInChildren<Text>().text = level;
		Host.Click(button);
	}

	// Scene 0: the car choice at "arabapos" and the grid's first level button.
	static void Menu()
	{
		new GameObject("arabapos").transform.position = new Vector3(0, 0, 5);
		new GameObject("arabacampos");
		var canvas = CameraAndCanvas();
		var menu = canvas.AddComponent<parkinginput>();
		menu.secilcekarabalar = cars;
		menu.locked = Ui("locked", canvas.transform).AddComponent<Text>();
		menu.play = Button("Play", canvas.transform).GetComponent<Button>();
		var level = Button("1", canvas.transform);
		level.name = "level";
		var load = level.AddComponent<loadparklevel>();
		level.GetComponent<Button>().onClick.AddListener(load.load);
	}

	// Scene 1: a level. The Canvas holds handleinput, its panels (activables 0 to 17; 17 is the
	// stars' backdrop) and the pedals; "createmap" builds the map.
	static void Game()
	{
		var canvas = CameraAndCanvas();
		canvas.AddComponent<handleinput>().packagename = "com.example.parking";
		for (byte i = 0; i < 18; i++)
		{
			var panel = Ui("panel" + i, canvas.transform);
			panel.AddComponent<activable>().type = i;
			if (i == 17) panel.AddComponent<Image>();
			if (i == 17) for (int s = 0; s < 3; s++) Ui("star" + s, panel.transform).AddComponent<Image>();
			panel.SetActive(i != 0 && i != 12 && i != 13);
		}
		foreach (var pedal in new[] { "gas", "brake", "handbrake" }) Ui(pedal, canvas.transform).AddComponent<inputgelcek>().downangle = 20;
		var map = new GameObject("createmap").AddComponent<MapParser>();
		map.engel = engel;
		map.parkingspot = parkingspot;
	}
}
