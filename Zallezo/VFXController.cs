using System;
using System.Collections;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// One effect: after the delay it starts at fromPos and travels to toPos (an offset from
	/// toTrans when that is set) over duration, then removes itself. stShake only tells the
	/// caller how to shake the permanent it hits; the camera passed to Play is left as it is.
	/// </summary>
	public class VFXController : MonoBehaviour
	{
		/// <summary>
		/// How the permanent hit by this effect shakes, and when.
		/// </summary>
		[Serializable]
		public class ShakeParams
		{
			public float delay;
			public DirectionController3D.ShakeType shakeType = DirectionController3D.ShakeType.None;
		}

		public float duration = 1f;
		public Vector3 fromPos;
		public Vector3 toPos;
		public Transform toTrans;
		public ShakeParams stShake = new ShakeParams();

		public void Play(float delay = 0f, VFXCamera vfxCamera = null)
		{
			StartCoroutine(CoPlay(delay));
		}

		IEnumerator CoPlay(float delay)
		{
			transform.position = fromPos;
			yield return new WaitForSeconds(delay);
			transform.position = fromPos;
			Vector3 endPos = toTrans != null ? toTrans.position + toPos : toPos;
			LeanTween.move(gameObject, endPos, duration);
			yield return new WaitForSeconds(duration);
			Destroy(gameObject);
		}
	}
}
