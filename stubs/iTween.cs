// Stand-in for the iTween animation library: Hash, ValueTo and MoveTo as the scripts call them.
// Each tween runs as a component on its target in the engine's frame time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	Vector3[] points;
	float elapsed;

	/// <summary>Keys are read case-insensitively.</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>Sends the eased value between "from" and "to" to the "onupdate" method each frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		target.AddComponent<iTween>().args = args;
	}

	/// <summary>Moves the object from where it is through the "path" points.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.points = new[] { target.transform.position }.Concat((Vector3[])args["path"]).ToArray();
	}

	void Update() {
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		elapsed += Time.deltaTime;
		float done = time > 0f ? Mathf.Min(elapsed / time, 1f) : 1f;
		// easeInQuad, which the scripts name, or the library's default, easeOutExpo.
		float eased = done >= 1f ? 1f : "easeInQuad".Equals(args["easetype"]) ? done * done : 1f - Mathf.Pow(2f, -10f * done);
		if (points != null) {
			transform.position = Along(eased);
		}
		else {
			gameObject.SendMessage((string)args["onupdate"], Mathf.Lerp(Convert.ToSingle(args["from"]), Convert.ToSingle(args["to"]), eased));
		}
		if (done >= 1f) {
			Destroy(this);
			if (args["oncomplete"] is string message) {
				((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message);
			}
		}
	}

	/// <summary>The point at this share of the path's length.</summary>
	Vector3 Along(float share) {
		float left = share * Enumerable.Range(1, points.Length - 1).Sum(i => (points[i] - points[i - 1]).magnitude);
		for (int i = 1; i < points.Length; i++) {
			float length = (points[i] - points[i - 1]).magnitude;
			if (left <= length && length > 0f) {
				return points[i - 1] + (points[i] - points[i - 1]) * (left / length);
			}
			left -= length;
		}
		return points[points.Length - 1];
	}
}
