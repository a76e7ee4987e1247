/*
 * Extension methods that turn TribeType and StatusKey values into display words, with optional
 * upper- or lower-casing through ConvertByUpper.
 */
using System;

namespace Zallezo
{
	public static class EnumExt
	{
        // types of tribe
        public static string GetWord(this TribeType type) {
            // The array is indexed by the enum's underlying int: index 0 is empty, 1 is Knight and
            // 28 is Elf. A value outside 0 to 28 throws IndexOutOfRangeException, and reordering
            // entries changes which word each value gets.
            var words = new[] { string.Empty, "Knight", "Therion", "Pawn", "Human", "Agathos", "Gryphon", "Seraphim", "Wolf", "Spirit", "Orc", "Gobling", "Dragon", "Troll", "Ghost", "Four_Horsemen", "Minion", "Guardian", "Attester", "Mal'ak", "Daemon", "Giant", "Archer", "Anchorite", "Wraith", "Dworg", "Grotesque", "Golem", "Elf" };
            return words[(int)type];
        }

		// Status Key
        public static string GetWord(this StatusKey key, UpperType upperType = (UpperType.None))
		{
			// None, SpecialStatus and any key without a case all yield the empty string.
			string str = string.Empty;
			switch (key)
			{
				case StatusKey.None:
					str = string.Empty;
					break;
				case StatusKey.Defender:
					str = "Bastion";
					break;
				case StatusKey.FirstAttack:
					str = "Preempt";
					break;
				case StatusKey.Flying:
					str = "Airborne";
					break;
				case StatusKey.SpeedAttack:
					str = "Quickwit";
					break;
				case StatusKey.RearAttack:
					// Unlike most entries, this one is a lowercase phrase; with UpperType.Upper it
					// becomes "ATTACK-CAPABLE FROM THE REAR LOCI".
					str = "attack-capable from the rear loci";
					break;
				case StatusKey.RearSummon:
					str = "Rear Summon";
					break;
				case StatusKey.DoubleAttack:
					str = "Twin Blade";
					break;
				case StatusKey.SpellImmune:
					str = "Shock-proof";
					break;
				case StatusKey.PoisonAttack:
					str = "Spite";
					break;
				case StatusKey.DivineShield:
					str = "First Light";
					break;
				case StatusKey.Collapse:
					str = "Slow Doom";
					break;
				case StatusKey.Silence:
					str = "Silence";
					break;
				case StatusKey.Hold:
					str = "impeded";
					break;
				case StatusKey.NoAttack:
					str = "No Attack";
					break;
				case StatusKey.NoMove:
					str = "non-displaceable; cannot be displaced";
					break;
				case StatusKey.NoActivate:
					str = "silenced";
					break;
				case StatusKey.Provoke:
					str = "taunted";
					break;
				case StatusKey.SpecialStatus:
					str = string.Empty;
					break;
			}
			return ConvertByUpper(str, upperType);
		}

        /// <summary>
        /// 文字列の大文字変換で、フォントに対応する文字になる処理を行う
        /// </summary>
        private static string ConvertByUpper(string str, UpperType upperType)
        {
            // Only Upper and Lower change the text; None and any other value return it unchanged.
            // ToUpper and ToLower use the current culture, so Flying with Upper gives "AIRBORNE".
            if (upperType == UpperType.Upper)
            {
                str = str.ToUpper();
            }
            else if (upperType == UpperType.Lower)
            {
                str = str.ToLower();
            }
            return str;
        }
	}
}
