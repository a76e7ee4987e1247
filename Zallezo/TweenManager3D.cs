/*
 * Scene singleton holding easing curves that can be edited in the inspector, such as InOut1 and
 * InOutBound, which TimeBoardController uses for its tweens.
 */
namespace Zallezo{
using UnityEngine;
public class TweenManager3D : MonoBehaviourSingleton<TweenManager3D> {

	public AnimationCurve InOut1 = new AnimationCurve ();
	public AnimationCurve Out1 = new AnimationCurve ();
	public AnimationCurve In1 = new AnimationCurve ();
	public AnimationCurve Shake1 = new AnimationCurve ();
	public AnimationCurve InOutBound = new AnimationCurve ();

	public AnimationCurve PutGemCurve = new AnimationCurve ();
	public AnimationCurve UpDownGem = new AnimationCurve ();

	public AnimationCurve Shake2 = new AnimationCurve ();

	public static void CopyTrans ( Transform fromObj , Transform toObj , float time = 2  ){
		if (MonoBehaviourSingleton<TweenManager3D>.Instance == null)
		{
			return;
		}
		// Moves toObj to fromObj's world position and local rotation over time seconds, using
		// InOut1 easing; it does nothing when no instance exists.
		LeanTween.move ( toObj.gameObject , fromObj.position ,time ).setEase (MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
		LeanTween.rotateLocal ( toObj.gameObject , fromObj.localEulerAngles , time ).setEase (MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
	}

}
}
