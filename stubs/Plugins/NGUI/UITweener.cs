// Stand-in for NGUI's UITweener: the base of TweenAlpha, TweenPosition and TweenScale. Once
// enabled it waits `delay` seconds, then moves a factor from 0 to 1 (or back) over `duration`
// seconds of the engine's frames, samples its value at the factor passed through animationCurve
// (straight when the curve has no keys), and at the end disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve = new AnimationCurve();
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	bool mForward = true;
	float mWaited;

	protected abstract void OnUpdate(float factor, bool isFinished);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mForward = true;
		comp.mWaited = 0f;
		comp.enabled = true;
		return comp;
	}

	/// <summary>Ends a tween begun with no duration at once, as it has nothing to wait for.</summary>
	protected void FinishIfInstant()
	{
		if (duration <= 0f && delay <= 0f)
		{
			mFactor = 1f;
			Sample(1f, true);
			enabled = false;
		}
	}

	void Sample(float factor, bool isFinished)
	{
		float t = Mathf.Clamp01(factor);
		if (animationCurve != null && animationCurve.keys.Length > 0) t = animationCurve.Evaluate(t);
		OnUpdate(t, isFinished);
	}

	protected void Update()
	{
		float dt = Time.deltaTime;
		if (mWaited < delay)
		{
			mWaited += dt;
			if (mWaited < delay) return;
			dt = mWaited - delay;
		}
		float step = duration > 0f ? dt / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		bool finished = mForward ? mFactor >= 1f : mFactor <= 0f;
		Sample(mFactor, finished);
		if (!finished) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	public void Play(bool forward = true)
	{
		mForward = forward;
		mWaited = 0f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		mFactor = mForward ? 0f : 1f;
		mWaited = 0f;
		Sample(mFactor, false);
	}
}
