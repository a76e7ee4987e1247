/*
 * Slides its object to goAt over one second with LeanTween, then destroys the object.
 */
using UnityEngine;


namespace Zallezo.Effects{
	public class AttackTrail : MonoBehaviour {
		
		public Vector3 goAt;
		private Vector3 startPosition;
		private float startTime;
			
		void Start () {
			startPosition = transform.position;
			startTime = Time.time;
			LeanTween.move(this.gameObject,goAt, 1);
			// Destruction at 1.2 seconds lets the one-second move finish first.
			Destroy(this.gameObject,1.2f);
		}
	}
}
