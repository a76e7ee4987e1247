// Stand-in for LeanTween's LeanTweenType: the named easings the project uses.
public enum LeanTweenType
{
	easeOutCubic,
	easeOutBack,
	easeShake,
}
