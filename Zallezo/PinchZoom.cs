using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Two-finger pinch on the camera it sits on: spreading the fingers moves the camera forward,
	/// closing them moves it back, within maxZoom of where it started. Works only in focusMode
	/// (the camera focused on one creature).
	/// </summary>
	public class PinchZoom : MonoBehaviour
	{
		public bool focusMode;
		public float zoomSpeed = 0.01f;
		public float maxZoom = 1.0f;

		private Vector3 _startPosition;
		private float _zoom;

		void Awake()
		{
			_startPosition = transform.localPosition;
		}

		void Update()
		{
			if (!focusMode || Input.touchCount < 2)
			{
				return;
			}

			Touch touch0 = Input.GetTouch(0);
			Touch touch1 = Input.GetTouch(1);
			float distance = Vector2.Distance(touch0.position, touch1.position);
			float previousDistance = Vector2.Distance(touch0.position - touch0.deltaPosition, touch1.position - touch1.deltaPosition);

			_zoom = Mathf.Clamp(_zoom + (distance - previousDistance) * zoomSpeed, 0.0f, maxZoom);
			transform.localPosition = _startPosition + transform.localRotation * Vector3.forward * _zoom;
		}

		public void ResetZoom()
		{
			_zoom = 0.0f;
			transform.localPosition = _startPosition;
		}
	}
}
