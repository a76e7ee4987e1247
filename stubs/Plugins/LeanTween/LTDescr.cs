// Stand-in for LeanTween's LTDescr: one running tween (or delayed call) with chaining setters.
// LeanTween's runner steps it each frame by Time.deltaTime.
using System;
using UnityEngine;

/// <summary>
/// One tween's state and chained settings: LeanTween steps it with Step each frame until Step
/// reports the end, then calls Complete to run its callbacks.
/// </summary>
public class LTDescr
{
	static int lastId;

	internal GameObject trackObj;
	internal bool tracked;
	internal float time;
	internal float passed;
	internal bool cancelled;
	internal Action init;
	internal Action<float> apply;

	AnimationCurve curve;
	LeanTweenType? easeType;
	int repeat = 1;
	int played;
	bool started;
	internal bool hasFrom;
	internal Vector3 from;

	Action<float> onUpdateFloat;
	Action<Vector3> onUpdateVector3;
	Action<Color> onUpdateColor;
	Action onComplete;
	Action<object> onCompleteObject;
	object onCompleteParam;

	internal LTDescr(GameObject go, float time)
	{
		id = ++lastId;
		trackObj = go;
		tracked = go != null;
		this.time = time;
	}

	public int id { get; private set; }

	public LTDescr setEase(AnimationCurve easeCurve)
	{
		curve = easeCurve;
		easeType = null;
		return this;
	}

	public LTDescr setEase(LeanTweenType type)
	{
		easeType = type;
		curve = null;
		return this;
	}

	public LTDescr setFrom(Vector3 from)
	{
		this.from = from;
		hasFrom = true;
		return this;
	}

	public LTDescr setRepeat(int repeat)
	{
		this.repeat = repeat;
		return this;
	}

	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		onUpdateFloat = onUpdate;
		return this;
	}

	public LTDescr setOnUpdate(Action<Vector3> onUpdate)
	{
		onUpdateVector3 = onUpdate;
		return this;
	}

	public LTDescr setOnUpdate(Action<Color> onUpdate)
	{
		onUpdateColor = onUpdate;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnComplete(Action<object> onComplete)
	{
		onCompleteObject = onComplete;
		return this;
	}

	public LTDescr setOnCompleteParam(object param)
	{
		onCompleteParam = param;
		return this;
	}

	internal void UpdateFloat(float v) { if (onUpdateFloat != null) onUpdateFloat(v); }

	internal void UpdateVector3(Vector3 v) { if (onUpdateVector3 != null) onUpdateVector3(v); }

	internal void UpdateColor(Color c) { if (onUpdateColor != null) onUpdateColor(c); }

	float Ease(float t)
	{
		if (curve != null && curve.keys.Length > 0) return curve.Evaluate(t);
		if (easeType == LeanTweenType.easeOutCubic) return 1f - (1f - t) * (1f - t) * (1f - t);
		if (easeType == LeanTweenType.easeOutBack)
		{
			const float s = 1.70158f;
			float u = t - 1f;
			return u * u * ((s + 1f) * u + s) + 1f;
		}
		// A shake swings about the start and settles back on it.
		if (easeType == LeanTweenType.easeShake) return Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
		return t;
	}

	/// <summary>Advances by dt; true once the tween has ended.</summary>
	internal bool Step(float dt)
	{
		if (!started)
		{
			started = true;
			if (init != null) init();
		}
		passed += dt;
		float ratio = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
		if (apply != null) apply(Ease(ratio));
		if (ratio < 1f) return false;
		// A negative count ends the tween after one play in this stub, unlike LeanTween, where
		// setRepeat(-1) loops forever.
		if (++played < repeat)
		{
			passed = 0f;
			return false;
		}
		return true;
	}

	internal void Complete()
	{
		if (onComplete != null) onComplete();
		if (onCompleteObject != null) onCompleteObject(onCompleteParam);
	}
}
