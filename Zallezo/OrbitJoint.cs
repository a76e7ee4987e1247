using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Turns its object around the vertical axis by angle degrees from the rotation it started
	/// with; BattleOrbitController sets the angle while the ground is dragged.
	/// </summary>
	public class OrbitJoint : MonoBehaviour
	{
		public float angle;

		private Vector3 baseEulerAngles;

		void Awake()
		{
			baseEulerAngles = transform.localEulerAngles;
		}

		void LateUpdate()
		{
			transform.localEulerAngles = baseEulerAngles + new Vector3(0f, angle, 0f);
		}
	}
}
