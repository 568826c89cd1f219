// Stand-in for iTween, a free animation library that no package registry here serves: a small
// working replacement with the calls the game makes. Each tween is a component on the moved object
// that runs frame by frame, then sends "oncomplete" to "oncompletetarget" (the moved object by
// default).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeInOutBack }

	private string kind;
	private Hashtable args;
	private float elapsed;
	private bool begun;
	private Vector3 from, to;
	private Quaternion fromRotation;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves the object to the given x and/or y, the rest kept, over "time" after "delay".</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	/// <summary>Shakes the object by up to the given x, y and z for "time", then puts it back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakePosition", args); }

	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakeRotation", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	Vector3 Amount(Vector3 start)
	{
		return new Vector3(Number("x", start.x), Number("y", start.y), Number("z", start.z));
	}

	float Ease(float t)
	{
		object name = args["easetype"] ?? args["easeType"];
		EaseType ease = EaseType.easeOutExpo;
		if (name != null) Enum.TryParse(name.ToString(), out ease);
		if (ease == EaseType.linear) return t;
		if (ease == EaseType.easeOutExpo) return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
		float s = 1.70158f * 1.525f;
		t *= 2;
		if (t < 1) return 0.5f * t * t * ((s + 1) * t - s);
		t -= 2;
		return 0.5f * (t * t * ((s + 1) * t + s) + 2);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0), time = Number("time", 1);
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = transform.position;
			fromRotation = transform.localRotation;
			to = kind == "move" ? Amount(from) : Amount(Vector3.zero);
		}
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		float swing = (1 - t) * (Time.frameCount % 2 == 0 ? 1 : -1);
		if (kind == "move") transform.position = from + (to - from) * Ease(t);
		else if (kind == "shakePosition") transform.position = from + to * swing;
		else transform.localRotation = fromRotation * Quaternion.Euler(to * swing);
		if (t < 1) return;
		gameObject.components.Remove(this);
		destroyed = true;
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
