/*
 * Swaps between the normal and the selected renderer on press and release, and passes a click to
 * onClickMarker with itself as argument, doing nothing if no handler is set.
 */
using System;
using UnityEngine;

namespace Zallezo
{
	public class PlaceMarker : MonoBehaviour
	{
		public Renderer rendMarker;

		public Renderer rendMarkerSelected;

		public Action<PlaceMarker> onClickMarker;

		public void OnPressMarker()
		{
			this.rendMarker.enabled = false;
			this.rendMarkerSelected.enabled = true;
		}

		public void OnReleaseMarker()
		{
			this.rendMarker.enabled = true;
			this.rendMarkerSelected.enabled = false;
		}

		public void OnClickMarker()
		{
			if (this.onClickMarker == null)
			{
				return;
			}
			this.onClickMarker(this);
		}
	}
}
