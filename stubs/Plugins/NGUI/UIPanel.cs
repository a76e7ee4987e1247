// Stand-in for NGUI's UIPanel: keeps its alpha, depth and clip size. Nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	float mWidth;
	float mHeight;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public float width { get { return mWidth; } }

	public float height { get { return mHeight; } }

	public void SetRect(float x, float y, float width, float height)
	{
		mWidth = width;
		mHeight = height;
	}
}
