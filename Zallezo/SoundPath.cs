/*
 * Static lookup tables map BgmPattern, SePattern and VoicePattern values to sound asset paths
 * under "Sound/". Getters return the path, or a shortened name, and null for any value with no
 * entry. The tables are static, so every caller shares one copy built when the type is first used;
 * the MonoBehaviour base plays no part in the lookups.
 */
using System.Collections.Generic;
using System;

namespace Zallezo
{
	public class SoundPath : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Music tracks, each at "Sound/GLM_Music/&lt;track folder&gt;/&lt;clip&gt;"; clips of one
		/// track share a folder, such as the three GLM01_Main_Title clips. A duplicate key in any
		/// initializer here throws ArgumentException during type initialization, after which every
		/// use of SoundPath fails with TypeInitializationException.
		/// </summary>
		private static Dictionary<BgmPattern, string> bgmPathDict = new Dictionary<BgmPattern, string>
		{
			{ BgmPattern.GLM01_Main_Title_A_Intro, "Sound/GLM_Music/GLM01_Main_Title/GLM01_Main_Title_A_Intro" },
			{ BgmPattern.GLM01_Main_Title_B_Loop_Intro, "Sound/GLM_Music/GLM01_Main_Title/GLM01_Main_Title_B_Loop_Intro" },
			{ BgmPattern.GLM01_Main_Title_C_Loop, "Sound/GLM_Music/GLM01_Main_Title/GLM01_Main_Title_C_Loop" },
			{ BgmPattern.GLM02_Battle_A_Intro, "Sound/GLM_Music/GLM02_Battle/GLM02_Battle_A_Intro" },
			{ BgmPattern.GLM02_Battle_B_Loop, "Sound/GLM_Music/GLM02_Battle/GLM02_Battle_B_Loop" },
			{ BgmPattern.GLM03_Shop_A_Intro, "Sound/GLM_Music/GLM03_Shop/GLM03_Shop_A_Intro" },
			{ BgmPattern.GLM03_Shop_B_Loop, "Sound/GLM_Music/GLM03_Shop/GLM03_Shop_B_Loop" },
			{ BgmPattern.GLM04_Deck_Editor, "Sound/GLM_Music/GLM04_Deck_Editor/GLM04_Deck_Editor" },
			{ BgmPattern.GLM04_Lose, "Sound/GLM_Music/GLM04_Lose/GLM04_Lose" },
			{ BgmPattern.GLM05_Victory, "Sound/GLM_Music/GLM05_Victory/GLM05_Victory" },
			{ BgmPattern.GLM07_Battle_End_A_Intro, "Sound/GLM_Music/GLM07_Battle_End/GLM07_Battle_End_A_Intro" },
			{ BgmPattern.GLM07_Battle_End_B_Loop, "Sound/GLM_Music/GLM07_Battle_End/GLM07_Battle_End_B_Loop" },
		};

		/// <summary>
		/// Sound effects, placed in folders by prefix: GLA under GLA_SystemSFX, GLB under
		/// GLB_BattleSFX, and GLD, GLE and GLF under their spell folders. GLM04_Lose and
		/// GLM05_Victory point at the same files as the music table, so those clips can be fetched
		/// as either kind. The two GLA16 entries use file names that differ from their keys, so
		/// paths cannot be built from enum names and must come from this table.
		/// </summary>
		private static Dictionary<SePattern, string> sePathDict = new Dictionary<SePattern, string>
		{
			{ SePattern.GLA00_Opening_Background, "Sound/GLA_SystemSFX/GLA00_Opening_Background" },
			{ SePattern.GLA01_Box_Open, "Sound/GLA_SystemSFX/GLA01_Box_Open" },
			{ SePattern.GLA02_Box_Close, "Sound/GLA_SystemSFX/GLA02_Box_Close" },
			{ SePattern.GLA03_Box_Click, "Sound/GLA_SystemSFX/GLA03_Box_Click" },
			{ SePattern.GLA04_Box_Dismiss, "Sound/GLA_SystemSFX/GLA04_Box_Dismiss" },
			{ SePattern.GLA05_Box_Click_Big, "Sound/GLA_SystemSFX/GLA05_Box_Click_Big" },
			{ SePattern.GLA06_Deck_Rotation, "Sound/GLA_SystemSFX/GLA06_Deck_Rotation" },
			{ SePattern.GLA07_Deck_Click, "Sound/GLA_SystemSFX/GLA07_Deck_Click" },
			{ SePattern.GLA08_Deck_Gem_Appear, "Sound/GLA_SystemSFX/GLA08_Deck_Gem_Appear" },
			{ SePattern.GLA09_Deck_Gem_Disappear, "Sound/GLA_SystemSFX/GLA09_Deck_Gem_Disappear" },
			{ SePattern.GLA10_Deck_Open, "Sound/GLA_SystemSFX/GLA10_Deck_Open" },
			{ SePattern.GLA11_Shop_Merchant, "Sound/GLA_SystemSFX/GLA11_Shop_Merchant" },
			{ SePattern.GLA12_Shop_Box_Open, "Sound/GLA_SystemSFX/GLA12_Shop_Box_Open" },
			{ SePattern.GLA13_Shop_Merchant_Sign, "Sound/GLA_SystemSFX/GLA13_Shop_Merchant_Sign" },
			{ SePattern.GLA14_Shop_Merchant_Hand, "Sound/GLA_SystemSFX/GLA14_Shop_Merchant_Hand" },
			{ SePattern.GLA15_Shop_Merchant_Action, "Sound/GLA_SystemSFX/GLA15_Shop_Merchant_Action" },
			{ SePattern.GLA16_Shop_RevealGem_Legendary, "Sound/GLA_SystemSFX/GLA_tmp_RevealGem_Legendary" },
			{ SePattern.GLA16_Shop_RevealGem_Rare, "Sound/GLA_SystemSFX/GLA_tmp_RevealGem_Rare" },
			{ SePattern.GLB01_Gem_Draw, "Sound/GLB_BattleSFX/GLB01_Gem_Draw" },
			{ SePattern.GLB02_Gem_Select, "Sound/GLB_BattleSFX/GLB02_Gem_Select" },
			{ SePattern.GLB03_Gem_DeSelect, "Sound/GLB_BattleSFX/GLB03_Gem_DeSelect" },
			{ SePattern.GLB04_Gem_Float, "Sound/GLB_BattleSFX/GLB04_Gem_Float" },
			{ SePattern.GLB05_Counter, "Sound/GLB_BattleSFX/GLB05_Counter" },
			{ SePattern.GLB06_Turn_Start, "Sound/GLB_BattleSFX/GLB06_Turn_Start" },
			{ SePattern.GLB07_Statue_Summon, "Sound/GLB_BattleSFX/GLB07_Statue_Summon" },
			{ SePattern.GLB08_Statue_Move, "Sound/GLB_BattleSFX/GLB08_Statue_Move" },
			{ SePattern.GLB09_Statue_Attack, "Sound/GLB_BattleSFX/GLB09_Statue_Attack" },
			{ SePattern.GLB10_Statue_Destroyed, "Sound/GLB_BattleSFX/GLB10_Statue_Destroyed" },
			{ SePattern.GLB11_Counter_Stop, "Sound/GLB_BattleSFX/GLB11_Counter_Stop" },
			{ SePattern.GLB13_Counter_Flashes, "Sound/GLB_BattleSFX/GLB13_Counter_Flashes" },
			{ SePattern.GLB14_Gem_Set, "Sound/GLB_BattleSFX/GLB14_Gem_Set" },
			{ SePattern.GLB15_Counter_Set, "Sound/GLB_BattleSFX/GLB15_Counter_Set" },
			{ SePattern.GLB16_Battle_End_Box_Close, "Sound/GLB_BattleSFX/GLB16_Battle_End_Box_Close" },
			{ SePattern.GLB20_Battle_Opening_A_Box_Open, "Sound/GLB_BattleSFX/GLB20_Battle_Opening_A_Box_Open" },
			{ SePattern.GLB21_Battle_Opening_B_Gem_In, "Sound/GLB_BattleSFX/GLB21_Battle_Opening_B_Gem_In" },
			{ SePattern.GLB22_Battle_Opening_C_Counter_Float, "Sound/GLB_BattleSFX/GLB22_Battle_Opening_C_Counter_Float" },
			{ SePattern.GLB23_Battle_Opening_D_Dark, "Sound/GLB_BattleSFX/GLB23_Battle_Opening_D_Dark" },
			{ SePattern.GLB24_Battle_Opening_E_Slide, "Sound/GLB_BattleSFX/GLB24_Battle_Opening_E_Slide" },
			{ SePattern.GLB25_Battle_Opening_F_VS, "Sound/GLB_BattleSFX/GLB25_Battle_Opening_F_VS" },
			{ SePattern.GLB26_Battle_End_Statue_Disappear, "Sound/GLB_BattleSFX/GLB26_Battle_End_Statue_Disappear" },
			{ SePattern.GLD01_ACT_Gem, "Sound/GLD_SpellActivationSFX/GLD01_ACT_Gem" },
			{ SePattern.GLD02_ACT_Statue, "Sound/GLD_SpellActivationSFX/GLD02_ACT_Statue" },
			{ SePattern.GLD03_ACT_Enchant, "Sound/GLD_SpellActivationSFX/GLD03_ACT_Enchant" },
			{ SePattern.GLE01_TRL_Fire, "Sound/GLE_SpellTrailSFX/GLE01_TRL_Fire" },
			{ SePattern.GLE02_TRL_Thunder, "Sound/GLE_SpellTrailSFX/GLE02_TRL_Thunder" },
			{ SePattern.GLE03_TRL_Ice, "Sound/GLE_SpellTrailSFX/GLE03_TRL_Ice" },
			{ SePattern.GLE04_TRL_Poison, "Sound/GLE_SpellTrailSFX/GLE04_TRL_Poison" },
			{ SePattern.GLE05_TRL_Curse, "Sound/GLE_SpellTrailSFX/GLE05_TRL_Curse" },
			{ SePattern.GLE06_TRL_Plague, "Sound/GLE_SpellTrailSFX/GLE06_TRL_Plague" },
			{ SePattern.GLE07_TRL_ReLife, "Sound/GLE_SpellTrailSFX/GLE07_TRL_ReLife" },
			{ SePattern.GLE08_TRL_AddLife, "Sound/GLE_SpellTrailSFX/GLE08_TRL_AddLife" },
			{ SePattern.GLE09_TRL_AddST, "Sound/GLE_SpellTrailSFX/GLE09_TRL_AddST" },
			{ SePattern.GLE10_TRL_AddManna, "Sound/GLE_SpellTrailSFX/GLE10_TRL_AddManna" },
			{ SePattern.GLE11_TRL_SubGeneral, "Sound/GLE_SpellTrailSFX/GLE11_TRL_SubGeneral" },
			{ SePattern.GLE12_TRL_General, "Sound/GLE_SpellTrailSFX/GLE12_TRL_General" },
			{ SePattern.GLE13_TRL_PassEffect, "Sound/GLE_SpellTrailSFX/GLE13_TRL_PassEffect" },
			{ SePattern.GLF01_APR_Fire, "Sound/GLF_SpellEffectSFX/GLF01_APR_Fire" },
			{ SePattern.GLF02_APR_Explosion, "Sound/GLF_SpellEffectSFX/GLF02_APR_Explosion" },
			{ SePattern.GLF03_APR_Thunder, "Sound/GLF_SpellEffectSFX/GLF03_APR_Thunder" },
			{ SePattern.GLF04_APR_Ice_, "Sound/GLF_SpellEffectSFX/GLF04_APR_Ice_" },
			{ SePattern.GLF05_APR_Sword, "Sound/GLF_SpellEffectSFX/GLF05_APR_Sword" },
			{ SePattern.GLF06_APR_Curse, "Sound/GLF_SpellEffectSFX/GLF06_APR_Curse" },
			{ SePattern.GLF07_APR_Poison, "Sound/GLF_SpellEffectSFX/GLF07_APR_Poison" },
			{ SePattern.GLF08_APR_Plague, "Sound/GLF_SpellEffectSFX/GLF08_APR_Plague" },
			{ SePattern.GLF09_APR_General, "Sound/GLF_SpellEffectSFX/GLF09_APR_General" },
			{ SePattern.GLF10_APR_Guard, "Sound/GLF_SpellEffectSFX/GLF10_APR_Guard" },
			{ SePattern.GLF11_APR_DeSpell, "Sound/GLF_SpellEffectSFX/GLF11_APR_DeSpell" },
			{ SePattern.GLF12_APR_ReLife, "Sound/GLF_SpellEffectSFX/GLF12_APR_ReLife" },
			{ SePattern.GLF13_APR_AddLife, "Sound/GLF_SpellEffectSFX/GLF13_APR_AddLife" },
			{ SePattern.GLF14_APR_AddST, "Sound/GLF_SpellEffectSFX/GLF14_APR_AddST" },
			{ SePattern.GLF15_APR_AddManna, "Sound/GLF_SpellEffectSFX/GLF15_APR_AddManna" },
			{ SePattern.GLF16_APR_SubLive, "Sound/GLF_SpellEffectSFX/GLF16_APR_SubLive" },
			{ SePattern.GLF17_APR_SubST, "Sound/GLF_SpellEffectSFX/GLF17_APR_SubST" },
			{ SePattern.GLF18_APR_SubManna, "Sound/GLF_SpellEffectSFX/GLF18_APR_SubManna" },
			{ SePattern.GLF19_APR_DeFly, "Sound/GLF_SpellEffectSFX/GLF19_APR_DeFly" },
			{ SePattern.GLF20_APR_Mirage, "Sound/GLF_SpellEffectSFX/GLF20_APR_Mirage" },
			{ SePattern.GLF21_APR_Guard, "Sound/GLF_SpellEffectSFX/GLF21_APR_Guard" },
			{ SePattern.GLF22_APR_ReGuard, "Sound/GLF_SpellEffectSFX/GLF22_APR_ReGuard" },
			{ SePattern.GLF23_APR_Restrict, "Sound/GLF_SpellEffectSFX/GLF23_APR_Restrict" },
			{ SePattern.GLF24_APR_Release, "Sound/GLF_SpellEffectSFX/GLF24_APR_Release" },
			{ SePattern.GLM04_Lose, "Sound/GLM_Music/GLM04_Lose/GLM04_Lose" },
			{ SePattern.GLM05_Victory, "Sound/GLM_Music/GLM05_Victory/GLM05_Victory" },
		};

		/// <summary>
		/// Has no entries, so GetVoicePath returns null for every VoicePattern until entries are
		/// added here.
		/// </summary>
		private static Dictionary<VoicePattern, string> voicePathDict = new Dictionary<VoicePattern, string>()
		{
		};

		/// <summary>
		/// Returns the mapped path unchanged, or null when the pattern has no entry, so callers
		/// must handle null.
		/// </summary>
		public static string GetBgmPath(BgmPattern name)
		{
			string path;
			// TryGetValue avoids the KeyNotFoundException that the indexer would throw for an
			// unmapped pattern.
			if (bgmPathDict.TryGetValue(name, out path))
			{
				return path;
			}

			return null;
		}

		/// <summary>
		/// Returns the mapped path with every "Sound/BGM/" segment removed; Replace strips it
		/// anywhere in the string, not only at the start. All current entries start with
		/// "Sound/GLM_Music/", so they come back whole, e.g. GLM04_Deck_Editor yields
		/// "Sound/GLM_Music/GLM04_Deck_Editor/GLM04_Deck_Editor".
		/// </summary>
		public static string GetBgmName(BgmPattern name)
		{
			string path;
			if (bgmPathDict.TryGetValue(name, out path))
			{
				path = path.Replace("Sound/BGM/", string.Empty);
				return path;
			}

			// Null, not an empty string, signals a pattern with no entry.
			return null;
		}

		/// <summary>
		/// Same lookup as GetBgmPath against the sound-effect table.
		/// </summary>
		public static string GetSePath(SePattern name)
		{
			string path;
			if (sePathDict.TryGetValue(name, out path))
			{
				return path;
			}

			return null;
		}

		/// <summary>
		/// Removes every "Sound/SE/" segment from the mapped path. Current SE paths start with
		/// folders such as "Sound/GLB_BattleSFX/", so GLB01_Gem_Draw comes back as the full
		/// "Sound/GLB_BattleSFX/GLB01_Gem_Draw".
		/// </summary>
		public static string GetSeName(SePattern name)
		{
			string path;
			if (sePathDict.TryGetValue(name, out path))
			{
				path = path.Replace("Sound/SE/", string.Empty);
				return path;
			}

			return null;
		}

		/// <summary>
		/// Looks up the voice table; while it is empty, the result is null for every input.
		/// </summary>
		public static string GetVoicePath(VoicePattern name)
		{
			string path;
			if (voicePathDict.TryGetValue(name, out path))
			{
				return path;
			}

			return null;
		}
	}
}
