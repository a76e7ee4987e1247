using UnityEngine;

namespace Zallezo.Effects{
	/// <summary>
	/// Camera controller script
	/// </summary>
	public class CameraController : MonoBehaviour {
		public float zoomSpeed = 5;       // zoom speed
		public float moveSpeed = 1;       // move speed
		public float rotateSpeed = 6;     // rotate speed

		private Vector3 movePosition;     // move position
		private Vector3 rotatePosition;

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update() {
			// camera zoom
			transform.Translate (new Vector3 (0, 0, zoomSpeed * Input.GetAxis ("Mouse ScrollWheel")));
			
			// move the camera with the middle key
			if (Input.GetMouseButtonDown (2))
				movePosition = Input.mousePosition;
			if( Input.GetMouseButton (2) ) {
				// Offset since the previous frame, as the reference is reset each frame; negated
				// below so the scene follows the drag.
				Vector3 pos = Input.mousePosition - movePosition;
				transform.Translate(-pos * moveSpeed * Time.deltaTime, Space.Self);
				movePosition = Input.mousePosition;
			}
					
			// rotate the camera with the right key
			if (Input.GetMouseButtonDown (1))
				rotatePosition = Input.mousePosition;
			if ( Input.GetMouseButton (1) ) {
				// Yaw turns about world up and pitch about local right, so horizontal drags never
				// roll the camera.
				Vector3 pos = Input.mousePosition - rotatePosition;
				// world
				transform.Rotate(new Vector3(0, pos.x, 0) * rotateSpeed * Time.deltaTime, Space.World);
				// local
				transform.Rotate(new Vector3(-pos.y, 0, 0) * rotateSpeed * Time.deltaTime, Space.Self);
				rotatePosition = Input.mousePosition;
			}
		}
	}
}
