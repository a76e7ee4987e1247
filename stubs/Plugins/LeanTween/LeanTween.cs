// Stand-in for LeanTween: tweens of position, rotation, scale, alpha, colour and plain values,
// and delayed calls. A hidden runner object (made on first use, kept across scene loads) steps
// every tween by Time.deltaTime in the engine's frames; a tween reaches its end value after its
// time, then its onComplete runs. A tween whose object has been destroyed is dropped; a move, turn or scale asked
// for no object is not made (null comes back), as LeanTween does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();
	static LeanTweenRunner runner;

	static LTDescr Add(GameObject go, float time)
	{
		if (runner == null)
		{
			// A new runner (first use, or after the engine ended every object) starts with no tweens.
			tweens.Clear();
			GameObject host = new GameObject("~LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(host);
			runner = host.AddComponent<LeanTweenRunner>();
		}
		LTDescr d = new LTDescr(go, time);
		tweens.Add(d);
		return d;
	}

	internal static void StepAll(float dt)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.cancelled) continue;
			if (d.tracked && d.trackObj == null)
			{
				d.cancelled = true;
				tweens.Remove(d);
				continue;
			}
			if (!d.Step(dt)) continue;
			d.cancelled = true;
			tweens.Remove(d);
			d.Complete();
		}
	}

	static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(LerpAngle(a.x, b.x, t), LerpAngle(a.y, b.y, t), LerpAngle(a.z, b.z, t));
	}

	static float LerpAngle(float a, float b, float t)
	{
		float d = ((b - a) % 360f + 540f) % 360f - 180f;
		return a + d * t;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return a + (b - a) * t;
	}

	static Color Lerp(Color a, Color b, float t)
	{
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	/// <summary>A tween of a Vector3 read when it starts (unless setFrom gave it) and written each frame.</summary>
	static LTDescr Vector(GameObject go, float time, Vector3 to, Func<Vector3> get, Action<Vector3> set, bool angles)
	{
		LTDescr d = Add(go, time);
		d.init = () => { if (!d.hasFrom) d.from = get(); };
		d.apply = t =>
		{
			Vector3 v = angles ? LerpAngles(d.from, to, t) : Lerp(d.from, to, t);
			set(v);
			d.UpdateVector3(v);
		};
		return d;
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(null, delayTime).setOnComplete(callback);
	}

	/// <summary>A delayed call handed the setOnCompleteParam value. (Generic, so that a callback
	/// taking no argument, e.g. `delegate { }`, can only mean the form above.)</summary>
	public static LTDescr delayedCall<T>(float delayTime, Action<T> callback)
	{
		return Add(null, delayTime).setOnComplete((object param) => callback((T)param));
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		return Add(gameObject, delayTime).setOnComplete(callback);
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		if (gameObject == null) return null;
		Transform t = gameObject.transform;
		return Vector(gameObject, time, to, () => t.position, v => t.position = v, false);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		if (gameObject == null) return null;
		Transform t = gameObject.transform;
		return Vector(gameObject, time, to, () => t.localPosition, v => t.localPosition = v, false);
	}

	/// <summary>A tween of one coordinate of a position.</summary>
	static LTDescr Axis(GameObject go, float to, float time, int axis, bool local)
	{
		if (go == null) return null;
		Transform t = go.transform;
		LTDescr d = Add(go, time);
		float from = 0f;
		d.init = () => { from = Coordinate(d.hasFrom ? d.from : local ? t.localPosition : t.position, axis); };
		d.apply = r =>
		{
			Vector3 p = local ? t.localPosition : t.position;
			float v = from + (to - from) * r;
			if (axis == 0) p.x = v;
			else if (axis == 1) p.y = v;
			else p.z = v;
			if (local) t.localPosition = p;
			else t.position = p;
			d.UpdateFloat(v);
		};
		return d;
	}

	static float Coordinate(Vector3 v, int axis)
	{
		return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 0, true); }

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 1, true); }

	public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 2, true); }

	public static LTDescr moveY(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 1, false); }

	public static LTDescr moveZ(GameObject gameObject, float to, float time) { return Axis(gameObject, to, time, 2, false); }

	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		if (gameObject == null) return null;
		Transform t = gameObject.transform;
		return Vector(gameObject, time, to, () => t.eulerAngles, v => t.eulerAngles = v, true);
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		if (gameObject == null) return null;
		Transform t = gameObject.transform;
		return Vector(gameObject, time, to, () => t.localEulerAngles, v => t.localEulerAngles = v, true);
	}

	/// <summary>Turns by `add` degrees about the axis, in world space or in the object's own space.</summary>
	static LTDescr Around(GameObject go, Vector3 axis, float add, float time, bool local)
	{
		if (go == null) return null;
		Transform t = go.transform;
		LTDescr d = Add(go, time);
		Quaternion start = Quaternion.identity;
		d.init = () => { start = local ? t.localRotation : t.rotation; };
		d.apply = r =>
		{
			Quaternion turn = Quaternion.AngleAxis(add * r, axis);
			if (local) t.localRotation = start * turn;
			else t.rotation = turn * start;
			d.UpdateFloat(add * r);
		};
		return d;
	}

	public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) { return Around(gameObject, axis, add, time, false); }

	public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time) { return Around(gameObject, axis, add, time, true); }

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		if (gameObject == null) return null;
		Transform t = gameObject.transform;
		return Vector(gameObject, time, to, () => t.localScale, v => t.localScale = v, false);
	}

	/// <summary>A tween of the material colour of the object's renderers (its own and its children's).</summary>
	static LTDescr MaterialColor(GameObject go, float time, Func<Color, Color> target)
	{
		LTDescr d = Add(go, time);
		Renderer[] renderers = null;
		Color[] from = null;
		d.init = () =>
		{
			renderers = go.GetComponentsInChildren<Renderer>();
			from = new Color[renderers.Length];
			for (int i = 0; i < renderers.Length; i++) from[i] = renderers[i].material.color;
		};
		d.apply = r =>
		{
			for (int i = 0; i < renderers.Length; i++)
			{
				if (renderers[i] == null) continue;
				Color c = Lerp(from[i], target(from[i]), r);
				renderers[i].material.color = c;
				d.UpdateColor(c);
			}
		};
		return d;
	}

	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		return MaterialColor(gameObject, time, c => new Color(c.r, c.g, c.b, to));
	}

	public static LTDescr color(GameObject gameObject, Color to, float time)
	{
		return MaterialColor(gameObject, time, c => to);
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		LTDescr d = Add(gameObject, time);
		d.apply = r => d.UpdateFloat(from + (to - from) * r);
		return d;
	}

	public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time)
	{
		LTDescr d = Add(gameObject, time);
		d.apply = r => d.UpdateVector3(Lerp(from, to, r));
		return d;
	}

	public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
	{
		LTDescr d = Add(gameObject, time);
		d.apply = r => d.UpdateColor(Lerp(from, to, r));
		return d;
	}

	public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
	{
		return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
	}

	/// <summary>Whether a tween or delayed call tied to the object is still running.</summary>
	public static bool isTweening(GameObject gameObject)
	{
		return tweens.Exists(d => d.tracked && d.trackObj == gameObject);
	}

	/// <summary>Stops every tween and delayed call tied to the object.</summary>
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.tracked && d.trackObj == gameObject) Drop(d);
		}
	}

	/// <summary>Stops the tween with that id when it is tied to the object.</summary>
	public static void cancel(GameObject gameObject, int id)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.id == id && d.trackObj == gameObject) Drop(d);
		}
	}

	/// <summary>Stops every tween; with callComplete their onComplete callbacks run.</summary>
	public static void cancelAll(bool callComplete)
	{
		LTDescr[] all = tweens.ToArray();
		foreach (LTDescr d in all) Drop(d);
		if (!callComplete) return;
		foreach (LTDescr d in all) d.Complete();
	}

	static void Drop(LTDescr d)
	{
		d.cancelled = true;
		tweens.Remove(d);
	}
}

/// <summary>The hidden object that steps LeanTween's tweens each frame.</summary>
class LeanTweenRunner : MonoBehaviour
{
	void Update()
	{
		LeanTween.StepAll(Time.deltaTime);
	}
}
