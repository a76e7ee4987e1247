namespace Zallezo
{
	/// <summary>
	/// The gambit stage screen (SSType.GamBit). A stage button (TutorialParam) pushes the picked
	/// stage's values here when it is clicked.
	/// </summary>
	public class GamBitSubScene : SubScene
	{
		public int currentStageNumber;
		public int stamina;
		public string comment;
		public string stageName;
	}
}
