namespace Zallezo
{
	/// <summary>
	/// BattleInfo.tutorialFlag values; the battle tutorial runs with flag 1.
	/// </summary>
	public enum TUTORIAL_TYPE
	{
		DREAM_STACK = 1
	}
}
