/*
 * Holds references for a card list area, including its drawn cards and 3D grid; Awake only creates
 * the empty drag point list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
public class CardListArea : MonoBehaviour {
	
	public UnityEngine.Renderer cutoffBlackPlaneRend;

	[HideInInspector]
	public List<DrawnCard> drawnCardList = new List<DrawnCard>();

	private List<Vector2> dragPoint;

	int initCount;

    public UIGrid3D grid3D;

	void Awake()
	{
		dragPoint = new List<Vector2> ();
	}
}
}
