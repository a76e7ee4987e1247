// Stand-in for NGUI's UIGrid: Reposition places the active children in rows of maxPerLine cells
// (one row when maxPerLine is 0), cellWidth apart across and cellHeight apart down, starting at
// the grid's origin. repositionNow asks for that on the next frame.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	public void Reposition()
	{
		repositionNow = false;
		int x = 0;
		int y = 0;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) children.Add(t);
		}
		foreach (Transform t in children)
		{
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}

	void Update()
	{
		if (repositionNow) Reposition();
	}
}
