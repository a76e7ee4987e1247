using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Shortcuts to the shared tween curves held by TweenManager3D.
	/// </summary>
	public static class AnimCurves
	{
		public static AnimationCurve InOut1
		{
			get { return MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1; }
		}
	}
}
