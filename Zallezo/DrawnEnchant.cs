namespace Zallezo
{
	/// <summary>
	/// Drawn enchant.
	/// 盤上のエンチャント枠. EnchantControllerが枠ごとに表示と除去を切り替えます.
	/// </summary>
	public class DrawnEnchant : DrawnPermanent
	{
		/// <summary>
		/// 詳細表示に使うカード情報.
		/// </summary>
		public CardInfo cardInfo;

		/// <summary>
		/// 持ち主のチャンピオンの勢力.
		/// </summary>
		public int factionType;

		public override void Awake()
		{
			permanentType = PermanentType.Enchant;
		}

		public override int masterMid
		{
			get { return cardInfo != null ? cardInfo.mid : 0; }
		}

		/// <summary>
		/// 枠に表示する. isYou is true for the player's own side.
		/// </summary>
		public virtual void ShowEnchant(bool isYou)
		{
			gameObject.SetActive(true);
		}

		/// <summary>
		/// 枠を空にする.
		/// </summary>
		public virtual void RemoveEnchant()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// 発動する. The slot is shown for the activation; its destroy effect follows from the stage.
		/// </summary>
		public virtual void ActivateEnchant(bool isYou)
		{
			ShowEnchant(isYou);
		}
	}
}
