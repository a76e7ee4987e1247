/*
 * Disable choices after a tween: DoNotDisable 0, DisableAfterForward 1, DisableAfterReverse -1;
 * the nonzero values equal Forward and Reverse in Direction.
 */
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DoNotDisable,
		DisableAfterForward,
		DisableAfterReverse = -1
	}
}
