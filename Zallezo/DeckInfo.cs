/*
 * Deck record holding card entries, deck id, champion id and name. mid lazily resolves the
 * champion's master id through LocalMasterManager.
 */
using System.Collections.Generic;
using Zallezo.data;


namespace Zallezo
{
	public class DeckInfo {
		// Fields
		public CardInfo[] cardInfoList;
		public int deckId;
		public int championMid; //<! 後方互換のためにフィールド名championMidのままにしておくが、championIdを表します
		public int _mid;
		public string deckName;

		// Constructors
		public DeckInfo () {

		}
		
		/// <summary>
		/// Turns the replay's flat card id list into counted entries in order of first appearance.
		/// For example, [7, 7, 9] becomes mid 7 with num 2 and mid 9 with num 1.
		/// </summary>
		public DeckInfo(ReplayPlayerInfo rpInfo){
			this.championMid = rpInfo.championMid;
			List<CardInfo> listInfo = new List<CardInfo>();

			foreach(int cardMid in rpInfo.cardList){
				CardInfo temp = listInfo.Find(delegate(CardInfo a) {
					return a.mid == cardMid;
				});

				if(temp != null){
					temp.num++;
				} else {
					listInfo.Add(new CardInfo(cardMid, 1, (int)GameDefine.NewCard.CARD_NONE));
				}
			}
			this.cardInfoList = listInfo.ToArray();
		}

		public DeckInfo (DeckInfo baseDeck) {
			// The copy shares the same cardInfoList array and leaves _mid at 0, so mid is resolved
			// again on first read.
			cardInfoList = baseDeck.cardInfoList;
			deckId = baseDeck.deckId;
			championMid = baseDeck.championMid;
			deckName = baseDeck.deckName;
		}

		/// <summary>
		/// 0 means not yet resolved, so a champion whose mid is 0 is looked up on every read. It
		/// returns 0 without caching while no LocalMasterManager instance exists.
		/// </summary>
		public int mid {
			get {
				if (this._mid != 0) {
					return this._mid;
				}
				
				if (MonoBehaviourSingleton<LocalMasterManager>.Instance == null) {
					return 0;
				}
				this._mid = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(this.championMid).mid;
				return this._mid;
			}
			set {
				this._mid = value;
			}
		}
	}
}
