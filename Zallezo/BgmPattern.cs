/*
 * Music tracks: None is 0 and the GLM tracks run from 4 to 15, so 1 to 3 name nothing.
 */
namespace Zallezo
{
	public enum BgmPattern
	{
		None,
		GLM01_Main_Title_A_Intro = 4,
		GLM01_Main_Title_B_Loop_Intro,
		GLM01_Main_Title_C_Loop,
		GLM02_Battle_A_Intro,
		GLM02_Battle_B_Loop,
		GLM03_Shop_A_Intro,
		GLM03_Shop_B_Loop,
		GLM04_Deck_Editor,
		/// <summary>
		/// This member is 12 here, while SePattern's GLM04_Lose is 9004.
		/// </summary>
		GLM04_Lose,
		GLM05_Victory,
		GLM07_Battle_End_A_Intro,
		GLM07_Battle_End_B_Loop
	}
}
