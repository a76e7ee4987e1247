using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Shakes the camera it sits on for effects.
	/// </summary>
	public class VFXCamera : MonoBehaviour
	{
		/// <summary>
		/// Moves the camera by up to range, scaled by curve over the duration, and puts it back
		/// where it was at the end.
		/// </summary>
		public void Shake(float duration, float range, AnimationCurve curve)
		{
			LeanTween.cancel(gameObject);
			Vector3 basePos = transform.localPosition;
			LeanTween.value(gameObject, 0f, 1f, duration).setOnUpdate((float val) =>
			{
				float power = curve != null ? curve.Evaluate(val) : 1f - val;
				transform.localPosition = basePos + new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f) * power;
			}).setOnComplete(() =>
			{
				transform.localPosition = basePos;
			});
		}
	}
}
