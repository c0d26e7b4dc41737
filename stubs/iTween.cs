// Working replacement for the iTween tween library, written from how src/ calls it: Hash, MoveBy,
// RotateTo and ValueTo. Each tween is a component on its object, so it advances by Time.deltaTime in
// that object's frames and stops with it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	float from, to, time, elapsed;
	string easeType, oncomplete;
	bool pingpong;
	Action<float> apply;

	/// <summary>Pairs keys and values; keys match whatever their case.</summary>
	public static Dictionary<string, object> Hash(params object[] args) {
		Dictionary<string, object> hash = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[(string)args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves the object by x and y.</summary>
	public static void MoveBy(GameObject target, Dictionary<string, object> args) {
		Transform t = target.transform;
		Vector3 start = t.position;
		float x = Number(args, "x"), y = Number(args, "y");
		Add(target, args, 0, 1, v => t.position = new Vector3(start.x + x * v, start.y + y * v, start.z));
	}

	/// <summary>Turns eulerAngles.z to z.</summary>
	public static void RotateTo(GameObject target, Dictionary<string, object> args) {
		Transform t = target.transform;
		Add(target, args, t.eulerAngles.z, Number(args, "z"), v => t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, v));
	}

	/// <summary>Runs a float from `from` to `to` and passes each value to the onupdate method.</summary>
	public static void ValueTo(GameObject target, Dictionary<string, object> args) {
		string onupdate = (string)args["onupdate"];
		Add(target, args, Number(args, "from"), Number(args, "to"), v => target.SendMessage(onupdate, v));
	}

	static float Number(Dictionary<string, object> args, string key) {
		object value;
		return args.TryGetValue(key, out value) ? Convert.ToSingle(value) : 0;
	}

	static void Add(GameObject target, Dictionary<string, object> args, float from, float to, Action<float> apply) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = from;
		tween.to = to;
		tween.time = Number(args, "time");
		tween.apply = apply;
		object value;
		tween.easeType = args.TryGetValue("easetype", out value) ? (string)value : "linear";
		tween.oncomplete = args.TryGetValue("oncomplete", out value) ? (string)value : null;
		tween.pingpong = args.TryGetValue("looptype", out value) && (string)value == "pingpong";
	}

	/// <summary>The first update gives exactly from, the last exactly to.</summary>
	void Update() {
		float p = Math.Min(elapsed / time, 1);
		apply(p == 1 ? to : from + (to - from) * Ease(p));
		elapsed += Time.deltaTime;
		if (p < 1)
			return;
		if (pingpong) {
			float turn = from;
			from = to;
			to = turn;
			elapsed = Time.deltaTime;
			return;
		}
		gameObject.components.Remove(this);
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}

	float Ease(float p) {
		switch (easeType) {
			case "easeInOutQuad":
				return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			case "easeOutQuint":
				return 1 - (float)Math.Pow(1 - p, 5);
			case "easeInQuint":
				return p * p * p * p * p;
			default:
				return p;
		}
	}
}
