/*
 * Holds one card's stats and display text, together with the num, inDeckNum and newFlag counters.
 * An instance is built empty, seeded from a master id with default stats, or copied from another
 * CardInfo. SetDataFromMaster then overwrites the master-derived fields from an
 * Entity_m_card.Param row. The name properties build bundle names by adding a suffix to
 * asset_name, and the icon properties sort iconType into its two kinds.
 */
namespace Zallezo
{
	public class CardInfo {
		public int num;
		public int inDeckNum;
		public int newFlag;
		
		public int mid;
		public string name;
		public int token;
		public int rarity;
		public int spellType;
		public int series;
		public int faction;
		public int manaCost;
		public int power;
		public int health;
		public int tribe;
		public string info;
		public string flavor;
		public string asset_name;
		public int creatorId;
		public int iconType;
		/// <summary>
		/// Defaults to EXIST.
		/// </summary>
		public int enableFlag = (int)GameDefine.ExistenceFlag.EXIST;
		
		public CardInfo() {

		}

		/// <summary>
		/// token is not set here, so it stays 0, and enableFlag keeps its EXIST default; manaCost
		/// starts at 1 while power and health start at 0.
		/// </summary>
		public CardInfo(int mid, int num, int newFlag = 0){
			this.mid = mid;
			this.num = num;
			// Assigns the field to itself, so inDeckNum stays 0.
			this.inDeckNum = inDeckNum;
			this.name = string.Empty;
			this.rarity = (int)GameDefine.CardRarity.NORMAL;
			this.spellType = (int)GameDefine.EffectSpellType.NONE;
			this.faction = (int)GameDefine.CardFaction.NEUTRAL;
			this.series = (int)GameDefine.CardSeriesType.NONE;
			this.manaCost = 1;
			this.power = 0;
			this.health = 0;
			this.tribe = 0;
			this.info = string.Empty;
			this.flavor = string.Empty;
			this.asset_name = string.Empty;
			this.creatorId = 0;
			this.iconType = 0;
			this.newFlag = newFlag;
		}

		/// <summary>
		/// Copies all twenty fields, token and enableFlag included, and throws
		/// NullReferenceException when info is null.
		/// </summary>
		public CardInfo (CardInfo info) {
			mid = info.mid;
			num = info.num;
			this.inDeckNum = info.inDeckNum;
			this.name = info.name;
			this.token = info.token;
			this.enableFlag = info.enableFlag;
			this.rarity = info.rarity;
			this.spellType = info.spellType;
			this.faction = info.faction;
			this.series = info.series;
			this.manaCost = info.manaCost;
			this.power = info.power;
			this.health = info.health;
			this.tribe = info.tribe;
			this.info = info.info;
			this.flavor = info.flavor;
			this.asset_name = info.asset_name;
			this.creatorId = info.creatorId;
			this.iconType = info.iconType;
			this.newFlag = info.newFlag;
		}

		/// <summary>
		/// Example: asset_name "c001" gives "c001_low".
		/// </summary>
		public string low_asset_name {
			get {
				return asset_name+"_low";
			}
		}

		public string high_asset_name{
			get{
				return asset_name+"_high";
			}
		}



		/// <summary>
		/// Example: asset_name "c001" gives "c001_high_LOD1".
		/// </summary>
		public string test_high_asset_name {
			get {
				return asset_name + "_high_LOD1";
			}
		}

		/// <summary>
		/// Does nothing on null; name and info always take the English columns, and num, inDeckNum
		/// and newFlag are left unchanged.
		/// </summary>
		public virtual void SetDataFromMaster(Entity_m_card.Param cparam) {
			if (cparam == null) {
				return;
			}
			// enableFlag is not read from the master row, so it keeps whatever value the instance
			// already had.
			mid = cparam.mid;
			token = cparam.token;
			rarity = cparam.rarity;
			spellType = cparam.spell_type;
			faction = cparam.faction;
			series = cparam.series;
			manaCost = cparam.mana_cost;
			power = cparam.power;
			health = cparam.health;
			tribe = cparam.tribe;
			asset_name = cparam.asset_name;
			flavor = cparam.flavor_text;
			creatorId = cparam.creator_id;
			iconType = cparam.icon_type;

			name = cparam.name_en;
			info = cparam.info_en;



		}
		
		/// <summary>
		/// True for ADDITIONAL or BOTH icon types.
		/// </summary>
		public bool hasActivatedIcon {
			get {
				// An iconType of BOTH makes this property and hasStaticIcon true together; any
				// other value outside the listed ones makes both false.
				if( iconType == (int)GameDefine.EffectAbilityIconType.ADDITIONAL || iconType == (int)GameDefine.EffectAbilityIconType.BOTH ) return true;
				return false;
			}
		}
		
		/// <summary>
		/// True for NORMAL or BOTH icon types.
		/// </summary>
		public bool hasStaticIcon {
			get {
				if( iconType == (int)GameDefine.EffectAbilityIconType.NORMAL || iconType == (int)GameDefine.EffectAbilityIconType.BOTH ) return true;
				return false;
			}
		}
	}
}
