/*
 * Static lookups from the integer codes for card type, faction, tribe, item and series to display
 * words and sprite names, each optionally cased through ConvertByUpper. The word methods index a
 * literal array with the code, so a code outside the array throws IndexOutOfRangeException instead
 * of returning empty.
 */
using System;
using Zallezo;

namespace Zallezo
{
    public class GameWord
    {
        public static string CardType(int type, UpperType upperType = (UpperType.None)) {
			// Codes 0 and 4 map to empty, 1 to Creature and 5 to Aspiroi; ShortCardType uses the
			// same codes and differs only in giving Enchant.
			string[] strArray = new string[] { string.Empty, "Creature", "Sorcery", "Enchantment", string.Empty, "Aspiroi" };
			string str = strArray[type];

            return ConvertByUpper(str, upperType);
		}

		public static string ShortCardType(int type, UpperType upperType = (UpperType.None)) {
			string[] strArray = new string[] { string.Empty, "Creature", "Sorcery", "Enchant", string.Empty, "Aspiroi" };
			string str = strArray[type];

            return ConvertByUpper(str, upperType);
		}

		public static string Faction(int type, UpperType upperType = (UpperType.None)) {
			string[] strArray = new string[] { string.Empty, "Lawful", "Chaotic", "Feral", "Sepient" };
			string str = strArray[type];

            return ConvertByUpper(str, upperType);
		}

		public static string Tribe(int type, UpperType upperType = (UpperType.None)) {
			// The int is cast straight to TribeType and passed to EnumExt.GetWord, so Tribe has
			// the same valid range of 0 to 28.
			string str = EnumExt.GetWord((TribeType) type);

            return ConvertByUpper(str, upperType);
		}

		public static string Item(int type, UpperType upperType = (UpperType.None)) {
			// Codes 3 to 5 are empty; 6 and 8 are the same codes that ItemSprite treats specially.
			string[] strArray = new string[] { string.Empty, "Gem", "Pack", string.Empty, string.Empty, string.Empty, "Ladon's Heart", "Cabal", "Fruit of Rhoa" };
            string str = strArray[type];

            return ConvertByUpper(str, upperType);
        }

        public static string ItemSprite(int type)
        {
            string str = "img_item";
            // Any code other than 8 yields img_item, including 6, whose case assigns the default
            // again.
            switch (type)
            {
                // ladonShardItem
                case 6:
                    str = "img_item";
                    break;
                // insightItem
                case 8:
                    str = "img_item_insight";
                    break;
            }
            return str;
        }

		public static string BasicDeckName(int deck_id) {
            // Only deck ids 1 and 2 have names; any other id returns the empty string rather than
            // throwing.
            string str = string.Empty;
            if (deck_id == 1)
            {
                str = "LawfulDeck";
            }
            else if (deck_id == 2)
            {
                str = "ChaoticDeck";
            }
			return str;
		}

		public static string Series(int type, UpperType upperType = (UpperType.None)) {
			string[] strArray = new string[] { string.Empty, "Core" };
			string str = strArray[type];
            return ConvertByUpper(str, upperType);
        }

        /// <summary>
        /// 文字列の大文字変換で、フォントに対応する文字になる処理を行う
        /// </summary>
        private static string ConvertByUpper(string str, UpperType upperType)
        {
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
