using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Lays out its active children in rows of maxPerLine (0 means one row), left to right and
	/// then downward, cellWidth and cellHeight apart.
	/// </summary>
	public class UIGrid3D : MonoBehaviour
	{
		public float cellWidth = 0.1f;
		public float cellHeight = 0.1f;
		public int maxPerLine = 0;

		public void Reposition()
		{
			int index = 0;
			foreach (Transform child in transform)
			{
				if (!child.gameObject.activeSelf)
				{
					continue;
				}
				int x = maxPerLine > 0 ? index % maxPerLine : index;
				int y = maxPerLine > 0 ? index / maxPerLine : 0;
				child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
				index++;
			}
		}
	}
}
