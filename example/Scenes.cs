// The example plays the engine's part: with no scene files here, it builds each scene's objects in
// code, with the names, tags, components and fields that the scripts look up, and blank art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Install hands Build to PlayerLoop, and the methods below create each scene's objects, names and
/// wiring in code.
/// </summary>
public static class Scenes
{
	public const string CarSelection = "Car Selection Scene";

	/// <summary>Build settings: the main menu, the two selection screens, a slot, then Level1 to Level20 at 4 to 23.</summary>
	public static void Install()
	{
		// Index 3 is null, so no name can load it. The array order fixes every build index: Level7
		// is 4 + 6 = 10.
		PlayerLoop.levels = new[] { "Main Menu", "Level Selection Scene", CarSelection, null }
			.Concat(Enumerable.Range(1, 20).Select(i => "Level" + i)).ToArray();
		PlayerLoop.sceneBuilder = Build;
	}

	static void Build(int index, string name)
	{
		// Every index from 4 to 23 gets the same generic level, whatever its number. 'dialog X'
		// names come from the dialog command. Anything else, including the main menu and level
		// selection, only prints a notice.
		if (name == CarSelection) BuildCarSelection();
		else if (index >= 4 && index <= 23) BuildLevel();
		else if (name != null && name.StartsWith("dialog ")) BuildDialog(name.Substring(7));
		else PlayerLoop.Print("scene " + index + " \"" + name + "\" is not in this code: an empty scene runs; use 'scene' to go on");
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z, float size = 1)
	{
		GameObject o = new GameObject(name);
		// The parent is set before localPosition and localScale, so both count from the parent.
		// With a null parent they are world values.
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(size, size, size);
		return o;
	}

	static T Load<T>(string path) where T : UnityEngine.Object
	{
		return (T)Resources.Load(path, typeof(T));
	}

	static Sprite SpriteOf(string path)
	{
		// Every sprite gets a 100x100 rect with a centred pivot, and takes its name from the
		// texture.
		return Sprite.Create(Load<Texture2D>(path), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
	}

	/// <summary>A camera tagged MainCamera at (0, 1000, 0) looking along z, 20 units from its centre to the top edge.</summary>
	static Transform MainCamera(string name)
	{
		// At y 1000 the camera and the objects placed in its view sit far above the level objects
		// built near y 0.
		GameObject cam = Make(name, null, 0, 1000, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 20;
		return cam.transform;
	}

	/// <summary>A point of the main camera's view, in pixels from the top left of an 800x480 screen.</summary>
	static GameObject InView(string name, Transform cam, float px, float py, float size = 1)
	{
		// half is the view's half-width in world units for the screen's aspect: 20 × 800 / 480 ≈
		// 33.3 on an 800x480 screen.
		float half = 20f * Screen.width / Screen.height;
		// Pixels map onto the camera's local plane 10 units ahead, with y flipped. (730, 380) on
		// 800x480 gives x = 0.825 × 33.3 ≈ 27.5 and y = (1 − 1.583) × 20 ≈ −11.7.
		return Make(name, cam, (px / Screen.width * 2 - 1) * half, (1 - py / Screen.height * 2) * 20, 10, size);
	}

	static void BuildCarSelection()
	{
		Transform cam = MainCamera("Main Camera");
		// taxi1 to taxi4 go to script.cars in this order.
		GameObject[] cars = Enumerable.Range(1, 4).Select(i => Make("taxi" + i, null, 0, 0, 0)).ToArray();
		foreach (GameObject car in cars) car.AddComponent<CarRotationScript>();
		GameObject loading = InView("texture_loading", cam, 400, 240);
		loading.SetActive(false);
		GameObject loading2 = InView("texture_loading2", cam, 400, 240);
		// Only the third child, index 2, gets a TextMesh, so GetChild(2) relies on the three
		// children being added in this order.
		for (int i = 0; i < 3; i++) Make("loading_part" + i, loading2.transform, 0, 0, 0);
		loading2.transform.GetChild(2).gameObject.AddComponent<TextMesh>();
		Make("Timer", null, 0, 0, 0).AddComponent<Timer>();
		// The background sits at 0.5, 0.5, is tagged bg1 and shows the same texture that the
		// script's texture_background is given.
		GameObject bg = Make("background", null, 0.5f, 0.5f, 0);
		bg.tag = "bg1";
		bg.AddComponent<GUITexture>().texture = Load<Texture2D>("Car Selection/background");
		bg.AddComponent<CarSelectionSceneMultiresolution>();

		GameObject screen = Make("CarSelection", null, 0, 0, 0);
		screen.AddComponent<AudioSource>();
		// The script's public fields are set right after AddComponent, before any frame can run
		// its Start.
		CarSelectionSceneScript script = screen.AddComponent<CarSelectionSceneScript>();
		script.skin_button_prev = Load<GUISkin>("GUISkins/Selection Screens/Button_Prev");
		script.skin_button_next = Load<GUISkin>("GUISkins/Selection Screens/Button_Next");
		script.skin_button_back = Load<GUISkin>("GUISkins/Selection Screens/Button_Back");
		script.skin_button_play = Load<GUISkin>("GUISkins/Selection Screens/Button_Play");
		script.skin_tapToUnlock = Load<GUISkin>("GUISkins/Selection Screens/Button_TapToUnlock");
		script.texture_lock = Load<Texture2D>("Car Selection/lock");
		script.texture_carselect = Load<Texture2D>("Car Selection/carselect");
		script.texture_background = Load<Texture2D>("Car Selection/background");
		script.cars = cars;
		script.texture_loading = loading;
		script.texture_loading2 = loading2;
		script.sound_touch = Load<AudioClip>("Sounds/click");
		script.sound_carselect = Load<AudioClip>("Sounds/carselect");
	}

	static void BuildLevel()
	{
		// The controls, where CarController looks for them, in the main camera's view.
		Transform hcamera = MainCamera("hcamera");
		GameObject gas = InView("Gas", hcamera, 730, 380);
		GameObject pedal = InView("Break", hcamera, 620, 380);
		GameObject gear = InView("gear", hcamera, 720, 220);
		// The lever sits 1 unit nearer the camera than the gear (local z −1), and the base 1 unit
		// farther (+1), so along the view the lever lies in front of its base.
		GameObject lever = Make("Gearlevel", gear.transform, 0, 0, -1);
		lever.transform.localScale = new Vector3(3, 5, 1);
		lever.AddComponent<Animation>();
		GameObject gearBase = InView("Gear_Base", hcamera, 720, 220);
		gearBase.transform.localPosition += new Vector3(0, 0, 1);
		gearBase.transform.localScale = new Vector3(4, 6, 1);
		foreach (GameObject control in new[] { gas, pedal, gear, lever, gearBase }) control.AddComponent<BoxCollider>();

		// The play camera: pause dialog sprites in the main camera's view, and the loading panel.
		GameObject pausedalog = InView("pausedalog", hcamera, 400, 240);
		// The dialog goes to the centre of the view at z 5, nearer than the controls at 10.
		pausedalog.transform.localPosition = new Vector3(0, 0, 5);
		string[] buttons = { "mainmenu", "restart", "resume" };
		GameObject[] sprites = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The pause buttons sit at 280, 400 and 520 pixels across and 260 down. Each is put
			// under the dialog and then moved 5 units along z.
			sprites[i] = InView(buttons[i], hcamera, 280 + 120 * i, 260);
			sprites[i].transform.parent = pausedalog.transform;
			sprites[i].transform.localPosition -= new Vector3(0, 0, 5);
			Dailogesbutton button = sprites[i].AddComponent<Dailogesbutton>();
			button.texture1 = SpriteOf("Dialogs/Pause/" + buttons[i]);
			button.texture2 = SpriteOf("Dialogs/Pause/" + buttons[i] + "_pressed");
			// Each renderer starts on texture1, the unpressed sprite.
			sprites[i].AddComponent<SpriteRenderer>().sprite = button.texture1;
		}
		// The pause dialog and the loading panel start inactive and reach GamePlayScript through
		// its fields.
		pausedalog.SetActive(false);
		GameObject loading = InView("loading", hcamera, 400, 240);
		loading.SetActive(false);
		GameObject play = Make("Play Camera", null, 0, 6, -30);
		play.AddComponent<Camera>();
		GamePlayScript gamePlay = play.AddComponent<GamePlayScript>();
		play.AddComponent<SmoothFollow>();
		play.AddComponent<AudioSource>();
		gamePlay.pausedalog = pausedalog;
		gamePlay.mainmenu = sprites[0];
		gamePlay.restart = sprites[1];
		gamePlay.resume = sprites[2];
		gamePlay.loading = loading;
		Make("Label", null, 0.5f, 0.5f, 0).AddComponent<GUITexture>();

		// The cars, on the ground at the start line; GamePlayScript keeps the chosen one.
		int[] mass = { 1500, 1600, 1700, 1800 };
		for (int n = 1; n <= 4; n++)
		{
			GameObject car = Make("taxi" + n, null, 0, 1, 0);
			car.tag = "Cars";
			car.transform.localScale = new Vector3(2, 1, 4);
			car.AddComponent<Rigidbody>().mass = mass[n - 1];
			car.AddComponent<BoxCollider>();
			CarController controller = car.AddComponent<CarController>();
			car.AddComponent<Rotation>();
			car.AddComponent<Detection>();
			GameObject roof = Make("roof", car.transform, 0, 0.6f, 0);
			roof.transform.localScale = new Vector3(0.9f, 0.2f, 0.5f);
			// The roof is tagged Collider2, apart from the car body's Cars tag.
			roof.tag = "Collider2";
			roof.AddComponent<BoxCollider>();
			controller.wheels = new Transform[4];
			controller.frdisks = new Transform[2];
			controller.tyre = new Transform[4];
			for (int w = 0; w < 4; w++)
			{
				// Even w is on the left (x −0.5) and odd w on the right. w 0 and 1 are at the
				// front (z 0.4), so frdisks fills from the two front wheels.
				GameObject wheel = Make("wheel" + w, car.transform, w % 2 == 0 ? -0.5f : 0.5f, -0.5f, w < 2 ? 0.4f : -0.4f);
				wheel.AddComponent<WheelCollider>();
				controller.wheels[w] = wheel.transform;
				controller.tyre[w] = Make("tyre" + w, wheel.transform, 0, 0, 0).transform;
				if (w < 2) controller.frdisks[w] = Make("disk" + w, wheel.transform, 0, 0, 0).transform;
			}
			// handle is an array of one transform; Rotation turns each transform in it by the
			// change in wheel angle.
			controller.handle = new[] { Make("handle", car.transform, -0.2f, 0.3f, 0.1f).transform };
			controller.lights = Make("lights", car.transform, 0, 0, -0.5f);
			controller.lights.SetActive(false);
		}

		// The ground is 400 by 400 with its centre half a unit down, and it is tagged Terrain.
		GameObject ground = Make("Terrain", null, 0, -0.5f, 0);
		ground.transform.localScale = new Vector3(400, 1, 400);
		ground.tag = "Terrain";
		ground.AddComponent<EasyRoads3DTerrainID>().terrainid = "terrain";
		ground.AddComponent<BoxCollider>();
		Trigger(Make("Parking", null, 0, 0.05f, 40), 4, 0.1f, 6);
		GameObject wall = Make("Wall", null, 10, 1, 10, 2);
		wall.tag = "Collider";
		wall.AddComponent<BoxCollider>();
		wall.AddComponent<ColliderScript>();
		wall.AddComponent<CollisionDetection>();
		// The coin is a 1x1x1 trigger inside CoinBox, which carries the Animation.
		GameObject coinBox = Make("CoinBox", null, 0, 1, 20);
		coinBox.AddComponent<Animation>();
		GameObject coin = Make("Coin", coinBox.transform, 0, 0, 0);
		Trigger(coin, 1, 1, 1);
		coin.AddComponent<CoinScript>().IsRotate = true;

		// The props: camera switch, hidden and shown passers-by, a bus and a walker.
		GameObject zone = Trigger(Make("ActiveCame", null, -30, 1, 0), 4, 4, 4);
		ActiveCame cams = zone.AddComponent<ActiveCame>();
		cams.carcam = Make("carcam", null, -30, 5, -10);
		cams.mancam = Make("mancam", null, -35, 5, -10);
		cams.guiCam = Make("guiCam", null, -30, 20, 0);
		// None of the three cameras is tagged MainCamera. carcam and mancam start inactive, and
		// guiCam stays active.
		foreach (GameObject c in new[] { cams.carcam, cams.mancam, cams.guiCam }) c.AddComponent<Camera>();
		cams.carcam.SetActive(false);
		cams.mancam.SetActive(false);
		HidePublic hide = Trigger(Make("HidePublic", null, -60, 1, 30), 6, 4, 4).AddComponent<HidePublic>();
		hide.HideMax = Make("public1", null, -64, 1, 30);
		hide.HideMax2 = Make("public2", null, -56, 1, 30);
		Publicmove show = Trigger(Make("Publicmove", null, -30, 1, 60), 6, 4, 4).AddComponent<Publicmove>();
		// people1 to people4 stand at x −33, −30, −27 and −24, z 66. All start inactive and fill
		// the four Publicmove fields in this order.
		GameObject[] people = Enumerable.Range(1, 4).Select(i => Make("people" + i, null, -36 + 3 * i, 1, 66)).ToArray();
		foreach (GameObject p in people) p.SetActive(false);
		show.maxActive = people[0];
		show.maxAcive2 = people[1];
		show.maxActive3 = people[2];
		show.maxAcive4 = people[3];
		GameObject bus = Make("bus1", null, -60, 1, 0);
		bus.transform.localScale = new Vector3(2, 2, 6);
		bus.tag = "DestryIt";
		bus.AddComponent<Rigidbody>().mass = 8000;
		bus.AddComponent<BoxCollider>();
		bus.AddComponent<MoveToBus>().speed = 0.1f;
		GameObject walker = Make("walker", null, 30, 0.5f, 0);
		walker.AddComponent<NavMeshAgent>();
		walker.AddComponent<Animation>();
		PatrolAgent patrol = walker.AddComponent<PatrolAgent>();
		patrol.navSpeed = 2;
		// The three patrol points form an L: (30, 4), (34, 4), (34, 0) on x and z, at the walker's
		// height of 0.5.
		patrol.patrolPoint = new[] { Make("point1", null, 30, 0.5f, 4).transform, Make("point2", null, 34, 0.5f, 4).transform, Make("point3", null, 34, 0.5f, 0).transform };
	}

	/// <summary>
	/// The object is scaled to the box size and given a trigger BoxCollider. The same object is
	/// returned, so the call can wrap a Make call and feed another.
	/// </summary>
	static GameObject Trigger(GameObject o, float x, float y, float z)
	{
		o.transform.localScale = new Vector3(x, y, z);
		o.AddComponent<BoxCollider>().isTrigger = true;
		return o;
	}

	/// <summary>A scene holding one dialog class, or the sprite Button, shown as the other scenes would, printing each event its buttons raise.</summary>
	static void BuildDialog(string className)
	{
		Transform cam = MainCamera("Main Camera");
		// The sprite Button is built apart from the rest, on its own sprite object, with only
		// TouchDown_Click_Event printing.
		if (className == "Button")
		{
			GameObject o = InView("Button", cam, 400, 240);
			Button button = o.AddComponent<Button>();
			button.texture1 = SpriteOf("Buttons/button");
			button.texture2 = SpriteOf("Buttons/button_pressed");
			o.AddComponent<SpriteRenderer>().sprite = button.texture1;
			button.TouchDown_Click_Event += () => PlayerLoop.Print("event TouchDown_Click_Event");
			return;
		}
		// Any other name goes to DialogHost, which throws ArgumentException when the class has no
		// public parameterless Show.
		Make("Dialog", null, 0, 0, 0).AddComponent<DialogHost>().Show(className);
	}
}

/// <summary>Shows one dialog class on its own: every event prints when raised.</summary>
public class DialogHost : MonoBehaviour
{
	/// <summary>
	/// The dialog is held as object because its class is picked by name; OnGUI reaches it through
	/// reflection.
	/// </summary>
	public object dialog;

	/// <summary>
	/// Fire fits a parameterless void delegate such as OnClickEvent. CreateDelegate throws for an
	/// event whose delegate takes arguments.
	/// </summary>
	class Printer
	{
		public string name;
		public void Fire() { PlayerLoop.Print("event " + name); }
	}

	public void Show(string className)
	{
		// The class is looked up by full name in the assembly holding GamePlayScript, so a class
		// inside a namespace must be named with it.
		Type type = typeof(GamePlayScript).Assembly.GetType(className);
		MethodInfo show = type == null ? null : type.GetMethod("Show", Type.EmptyTypes);
		if (show == null) throw new ArgumentException(className + " is not a dialog class that shows on its own");
		// Activator runs the public parameterless constructor. For UnlockCarDialog, that loads its
		// art and places its rect.
		object shown = Activator.CreateInstance(type);
		// Every public event gets its own printer, including those with custom add and remove such
		// as UnlockCar_Yes_OnClick, so every button the dialog raises finds a handler.
		foreach (EventInfo e in type.GetEvents())
			e.AddEventHandler(shown, Delegate.CreateDelegate(e.EventHandlerType, new Printer { name = e.Name }, "Fire"));
		// Show runs only after all the handlers are attached.
		show.Invoke(shown, null);
		// dialog is set last, so nothing is drawn if any step above throws.
		dialog = shown;
	}

	void OnGUI()
	{
		// Each GUI pass is forwarded to the dialog's own OnGUI, as a scene's owner script would
		// do.
		if (dialog != null) dialog.GetType().GetMethod("OnGUI").Invoke(dialog, null);
	}
}
