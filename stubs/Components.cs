// Stand-in for the Unity engine API (UnityEngine): the components and assets the game's scripts
// use. Nothing is rendered or simulated: art is a blank placeholder, sounds and animations are
// recorded and printed, a camera projects orthographically, a NavMeshAgent walks straight.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 100, height = 100;
	}

	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public enum FontStyle { Normal }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	/// <summary>Records and prints what it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop, playOnAwake = true;
		private float startsAt = -1;
		public List<string> played = new List<string>();

		public bool isPlaying { get { return startsAt >= 0 && Time.time >= startsAt && (loop || Time.time < startsAt + 1); } }

		void Record(AudioClip c, string how)
		{
			played.Add(c == null ? "" : c.name);
			PlayerLoop.Print("sound " + how + ": " + (c == null ? "(none)" : c.name) + " on " + name);
		}

		public void Play() { PlayDelayed(0); }
		public void Play(ulong delay) { PlayDelayed(delay / 44100f); }
		public void PlayDelayed(float delay) { startsAt = Time.time + delay; Record(clip, delay > 0 ? "in " + delay + " s" : "play"); }
		public void PlayOneShot(AudioClip c) { Record(c, "once"); }
		public void Stop() { startsAt = -1; PlayerLoop.Print("sound stop on " + name); }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Records the clip it plays and keeps a speed per clip.</summary>
	public class Animation : Behaviour
	{
		public string clip;
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool Play(string animation)
		{
			if (clip != animation) PlayerLoop.Print("animation " + animation + " on " + name);
			clip = animation;
			return true;
		}
	}

	/// <summary>
	/// Walks its object straight toward the destination at speed; remainingDistance is 0 on arrival.
	/// A new destination's path is found in the agent's step of the next frame: until then
	/// pathPending is true and remainingDistance reads 0.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool autoBraking, autoRepath;
		private Vector3 target;
		private bool hasTarget;
		private int askedAt;

		public Vector3 destination { get { return target; } set { target = value; hasTarget = pathPending = true; askedAt = Time.frameCount; } }
		public bool pathPending { get; private set; }
		public float remainingDistance { get { return hasTarget && !pathPending ? Vector3.Distance(transform.position, target) : 0; } }

		internal void Step()
		{
			if (pathPending && Time.frameCount > askedAt) pathPending = false;
			if (hasTarget && !pathPending) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}

	/// <summary>An orthographic camera: orthographicSize world units from the centre to the top edge.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get { return System.Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled); }
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / halfWidth + 1) / 2 * Screen.width, (l.y / orthographicSize + 1) / 2 * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * halfWidth, (s.y / Screen.height * 2 - 1) * orthographicSize, s.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
		}
	}
}
