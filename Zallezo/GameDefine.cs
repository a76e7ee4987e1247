namespace Zallezo
{
	/// <summary>
	/// Values of the card fields, as the master data and the server give them.
	/// </summary>
	public static class GameDefine
	{
		/// <summary>
		/// enableFlag: 1 for a card the player may use.
		/// </summary>
		public enum ExistenceFlag
		{
			EXIST = 1
		}

		/// <summary>
		/// rarity: 1 is the plain rarity the views fall back to.
		/// </summary>
		public enum CardRarity
		{
			NORMAL = 1
		}

		public enum EffectSpellType
		{
			NONE = (int)SpellType.None
		}

		public enum CardFaction
		{
			NEUTRAL = (int)FactionType.Neutral
		}

		public enum CardSeriesType
		{
			NONE = (int)SeriesType.None
		}

		/// <summary>
		/// newFlag: 0 for a card that is not new.
		/// </summary>
		public enum NewCard
		{
			CARD_NONE = 0
		}

		/// <summary>
		/// iconType: the ability lamps a card shows, numbered as AbilityIconType.
		/// </summary>
		public enum EffectAbilityIconType
		{
			NORMAL = (int)AbilityIconType.Static,
			ADDITIONAL = (int)AbilityIconType.Activated,
			BOTH = (int)AbilityIconType.Both
		}
	}
}
