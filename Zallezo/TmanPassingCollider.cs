/*
 * Takes drag-over and drag-out messages with the dragged object and leaves both unhandled.
 */
using UnityEngine;

namespace Zallezo
{
	public class TmanPassingCollider : MonoBehaviour
	{
		public void OnDragOver(GameObject go)
		{
		}

		public void OnDragOut(GameObject go)
		{
		}
	}

}
