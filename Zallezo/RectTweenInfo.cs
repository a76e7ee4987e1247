/*
 * Serializable pairing of a UIRect with a delay and an alpha-only flag hidden from the inspector.
 */
using UnityEngine;

namespace Zallezo {
	[System.Serializable]
	public class RectTweenInfo
	{
		public UIRect rect;
		public float delay;
		[HideInInspector]
		public bool isOnlyAlpha;
	}
}
