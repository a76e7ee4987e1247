// Stand-in for NGUI's UIWidget: a rectangle that keeps its colour, alpha, depth, size and pivot.
// Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
