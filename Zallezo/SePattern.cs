/*
 * Sound effect ids grouped by number range. None is 0, and most GLA, GLB, GLD, GLE and GLF entries
 * fall between 1 and 60. Later GLA entries are 1000 plus their number, later GLB entries are 2000
 * plus theirs, and the GLM entries are 9000 plus theirs.
 */
namespace Zallezo
{
	public enum SePattern
	{
		None = 0,
		/// <summary>
		/// This is 1000, while GLA01 to GLA07 below take 1 to 7.
		/// </summary>
		GLA00_Opening_Background = 1000,
		GLA01_Box_Open = 1,
		GLA02_Box_Close = 2,
		GLA03_Box_Click = 3,
		GLA04_Box_Dismiss = 4,
		GLA05_Box_Click_Big = 5,
		GLA06_Deck_Rotation = 6,
		GLA07_Deck_Click = 7,
		/// <summary>
		/// Set to 1008 explicitly; each member after it counts up by one, up to 1017.
		/// </summary>
		GLA08_Deck_Gem_Appear = 1008,
		GLA09_Deck_Gem_Disappear,
		GLA10_Deck_Open,
		GLA11_Shop_Merchant,
		GLA12_Shop_Box_Open,
		GLA13_Shop_Merchant_Sign,
		GLA14_Shop_Merchant_Hand,
		GLA15_Shop_Merchant_Action,
		GLA16_Shop_RevealGem_Legendary,
		/// <summary>
		/// Implicitly 1017, one past Legendary, even though its name also carries 16.
		/// </summary>
		GLA16_Shop_RevealGem_Rare,
		/// <summary>
		/// Set to 9; the values 8, 10 and 11 have no member.
		/// </summary>
		GLB01_Gem_Draw = 9,
		GLB02_Gem_Select = 12,
		GLB03_Gem_DeSelect = 13,
		GLB04_Gem_Float = 14,
		GLB05_Counter = 15,
		GLB06_Turn_Start = 16,
		GLB07_Statue_Summon = 17,
		GLB08_Statue_Move = 18,
		GLB09_Statue_Attack = 19,
		GLB10_Statue_Destroyed = 20,
		/// <summary>
		/// From here each GLB value is 2000 plus the number in its name; 2012 and 2017 to 2019 have
		/// no member.
		/// </summary>
		GLB11_Counter_Stop = 2011,
		GLB13_Counter_Flashes = 2013,
		GLB14_Gem_Set = 2014,
		GLB15_Counter_Set = 2015,
		GLB16_Battle_End_Box_Close = 2016,
		GLB20_Battle_Opening_A_Box_Open = 2020,
		GLB21_Battle_Opening_B_Gem_In = 2021,
		GLB22_Battle_Opening_C_Counter_Float = 2022,
		GLB23_Battle_Opening_D_Dark = 2023,
		GLB24_Battle_Opening_E_Slide = 2024,
		GLB25_Battle_Opening_F_VS = 2025,
		GLB26_Battle_End_Statue_Disappear = 2026,
		/// <summary>
		/// The GLD, GLE and GLF entries then run from 21 to 60 with no gaps.
		/// </summary>
		GLD01_ACT_Gem = 21,
		GLD02_ACT_Statue = 22,
		GLD03_ACT_Enchant = 23,
		GLE01_TRL_Fire = 24,
		GLE02_TRL_Thunder = 25,
		GLE03_TRL_Ice = 26,
		GLE04_TRL_Poison = 27,
		GLE05_TRL_Curse = 28,
		GLE06_TRL_Plague = 29,
		GLE07_TRL_ReLife = 30,
		GLE08_TRL_AddLife = 31,
		GLE09_TRL_AddST = 32,
		GLE10_TRL_AddManna = 33,
		GLE11_TRL_SubGeneral = 34,
		GLE12_TRL_General = 35,
		GLE13_TRL_PassEffect = 36,
		GLF01_APR_Fire = 37,
		GLF02_APR_Explosion = 38,
		GLF03_APR_Thunder = 39,
		GLF04_APR_Ice_ = 40,
		GLF05_APR_Sword = 41,
		GLF06_APR_Curse = 42,
		GLF07_APR_Poison = 43,
		GLF08_APR_Plague = 44,
		GLF09_APR_General = 45,
		GLF10_APR_Guard = 46,
		GLF11_APR_DeSpell = 47,
		GLF12_APR_ReLife = 48,
		GLF13_APR_AddLife = 49,
		GLF14_APR_AddST = 50,
		GLF15_APR_AddManna = 51,
		GLF16_APR_SubLive = 52,
		GLF17_APR_SubST = 53,
		GLF18_APR_SubManna = 54,
		GLF19_APR_DeFly = 55,
		GLF20_APR_Mirage = 56,
		GLF21_APR_Guard = 57,
		GLF22_APR_ReGuard = 58,
		GLF23_APR_Restrict = 59,
		GLF24_APR_Release = 60,
		/// <summary>
		/// Each is 9000 plus the number in its name; BgmPattern's GLM04_Lose and GLM05_Victory are
		/// 12 and 13.
		/// </summary>
		GLM04_Lose = 9004,
		GLM05_Victory = 9005
	}
}
