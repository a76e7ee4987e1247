/*
 * Turns NGUI press and drag on the box floor into static events shared by all instances: a press
 * records firstTouchPoint, each drag raises onDragFloor, and a release raises onRelease.
 */
using UnityEngine;

namespace Zallezo
{
	public class BoxFloorEvent :MonoBehaviour {

		public static Vector2 firstTouchPoint;

		public	delegate void DragFloor(Vector2 delta);
		public static event DragFloor onDragFloor;
		public	delegate void ReleaseTouch();
		public	static event ReleaseTouch onRelease;

		void Start(){}

		public void OnDrag(Vector2 delta)
		{
			Vector2 currentPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			if (BoxFloorEvent.onDragFloor != null) {
				// Subscribers get the current pointer position, not the drag delta.
				BoxFloorEvent.onDragFloor(currentPoint);
			}
		}

		public void OnPress(bool isPress)
		{
			if(isPress )
			{
				firstTouchPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y) ;
			}else if (BoxFloorEvent.onRelease != null) {
				BoxFloorEvent.onRelease();
			}
		}
	}
}
