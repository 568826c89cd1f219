// The host's side of the engine stand-in, the one piece that is not Unity API: the example and the
// tests call it to load a scene (the old objects destroyed, statics kept), to feed input, and to
// run one frame: Start for behaviours not yet started, Update, contacts, LateUpdate, the OnGUI
// passes, then a pending Application.LoadLevel.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		/// <summary>The loaded scene's objects, active or not.</summary>
		public static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<GUI.Pass, Vector2>> events = new List<KeyValuePair<GUI.Pass, Vector2>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		/// <summary>Scene names by build index.</summary>
		public static string[] levels = new string[0];
		/// <summary>Builds the scene asked for, given its build index (-1 when unknown) and name.</summary>
		public static Action<int, string> sceneBuilder;
		public static float frameTime = 1 / 30f;
		/// <summary>Every line printed, in order.</summary>
		public static List<string> lines = new List<string>();

		public static List<Drawn> screen { get { return GUI.drawn; } }
		public static IDictionary<string, object> prefs { get { return PlayerPrefs.values; } }

		public static void Print(string line)
		{
			lines.Add(line);
			Console.WriteLine(line);
		}

		public static RuntimePlatform platform { get { return Application.platform; } set { Application.platform = value; } }

		public static void LoadLevel(int index) { Load(index, null); }

		public static void LoadLevel(string name) { Load(-1, name); }

		static void Load(int index, string name)
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			touching.Clear();
			errors.Clear();
			GUI.hotIndex = -1;
			if (index < 0) index = Array.IndexOf(levels, name);
			if (name == null && index >= 0 && index < levels.Length) name = levels[index];
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.levelLoadedAt = Time.time;
			Print("scene " + index + " \"" + name + "\" loaded");
			sceneBuilder(index, name);
		}

		/// <summary>A mouse press at a screen point in pixels from the top left.</summary>
		public static void Press(float x, float y)
		{
			Move(x, y);
			Input.held = Input.down = true;
			events.Add(new KeyValuePair<GUI.Pass, Vector2>(GUI.Pass.Press, new Vector2(x, y)));
		}

		public static void Move(float x, float y) { Input.mouse = new Vector3(x, Screen.height - y, 0); }

		public static void Release()
		{
			Input.held = false;
			Input.up = true;
			events.Add(new KeyValuePair<GUI.Pass, Vector2>(GUI.Pass.Release, new Vector2(Input.mouse.x, Screen.height - Input.mouse.y)));
		}

		/// <summary>Begins a touch, or moves it, at a screen point in pixels from the top left.</summary>
		public static void Touch(int id, float x, float y)
		{
			int i = Input.touchList.FindIndex(t => t.fingerId == id);
			Touch touch = new Touch { fingerId = id, position = new Vector2(x, Screen.height - y), phase = i < 0 ? TouchPhase.Began : TouchPhase.Moved };
			if (i < 0) Input.touchList.Add(touch); else Input.touchList[i] = touch;
		}

		public static void Untouch(int id)
		{
			int i = Input.touchList.FindIndex(t => t.fingerId == id);
			if (i < 0) return;
			Touch touch = Input.touchList[i];
			touch.phase = TouchPhase.Ended;
			Input.touchList[i] = touch;
		}

		/// <summary>A key pressed for the next frame.</summary>
		public static void Key(KeyCode key) { Input.keys.Add(key); }

		static List<MonoBehaviour> Live()
		{
			return Object.FindObjectsOfType<MonoBehaviour>().ToList();
		}

		static void Each(string method, List<MonoBehaviour> behaviours)
		{
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Run(b, method);
		}

		static HashSet<string> errors = new HashSet<string>();

		/// <summary>As in Unity, an exception in a script is printed (once a scene) and the frame goes on.</summary>
		static void Run(MonoBehaviour b, string method)
		{
			try
			{
				b.Call(method);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				Exception inner = e;
				while (inner is System.Reflection.TargetInvocationException) inner = inner.InnerException;
				string line = "exception in " + b.GetType().Name + "." + method + ": " + inner.GetType().Name + ": " + inner.Message;
				if (errors.Add(line)) Print(line);
			}
		}

		public static void Frame()
		{
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			Time.frameCount++;
			foreach (MonoBehaviour b in Live())
			{
				if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Run(b, "Start");
			}
			Each("Update", Live());
			foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
				agent.Step();
			Contacts();
			Each("LateUpdate", Live());
			events.Add(new KeyValuePair<GUI.Pass, Vector2>(GUI.Pass.Repaint, new Vector2(Input.mouse.x, Screen.height - Input.mouse.y)));
			foreach (KeyValuePair<GUI.Pass, Vector2> e in events)
			{
				GUI.pass = e.Key;
				GUI.point = e.Value;
				if (e.Key == GUI.Pass.Repaint) GUI.drawn.Clear();
				foreach (MonoBehaviour b in Live().Where(b => b.started && b.enabled))
				{
					GUI.skin = null;
					GUI.enabled = true;
					GUI.owner = b;
					GUI.index = 0;
					Run(b, "OnGUI");
				}
				if (e.Key == GUI.Pass.Release) GUI.hotIndex = -1;
			}
			events.Clear();
			Input.down = Input.up = false;
			Input.keys.Clear();
			Input.touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < Input.touchList.Count; i++)
			{
				Touch t = Input.touchList[i];
				t.phase = TouchPhase.Stationary;
				Input.touchList[i] = t;
			}
			if (Application.pendingIndex != null || Application.pendingName != null)
			{
				int index = Application.pendingIndex ?? -1;
				string name = Application.pendingName;
				Application.pendingIndex = null;
				Application.pendingName = null;
				Load(index, name);
			}
		}

		/// <summary>Sends the contact messages of boxes that begin to overlap, stay overlapping or part.</summary>
		static void Contacts()
		{
			List<Collider> all = Physics.Active().ToList();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !a.Overlaps(b)) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) Contact(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
					else if (!a.isTrigger && !b.isTrigger) Contact(a, b, "OnCollisionStay");
				}
			foreach (Tuple<Collider, Collider> pair in touching.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
				Contact(pair.Item1, pair.Item2, "OnCollisionExit");
			touching = now;
		}

		static void Contact(Collider a, Collider b, string message)
		{
			foreach (Collider[] side in new[] { new[] { a, b }, new[] { b, a } })
			{
				object arg = side[1];
				if (message != "OnTriggerEnter")
					arg = new Collision { collider = side[1], contacts = new[] { new ContactPoint { thisCollider = side[0], otherCollider = side[1] } } };
				side[0].gameObject.SendMessage(message, arg);
				Rigidbody body = side[0].attachedRigidbody;
				if (body != null && body.gameObject != side[0].gameObject) body.gameObject.SendMessage(message, arg);
			}
		}
	}
}
