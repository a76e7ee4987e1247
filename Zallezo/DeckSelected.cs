/*
 * Shows one deck's card count as "n/30" and passes the deck to its DrawnDeck. Setting deckInfo
 * does all the work, and Start caches the shared deck editor.
 */
using UnityEngine;

namespace Zallezo
{
	public class DeckSelected : MonoBehaviour
	{
		private DeckInfo _deckInfo;
		public UILabel cardNumber;
		public DrawnDeck drawDeck;
		private DeckEditor _deckEditor;

		public DeckInfo deckInfo
		{
			get
			{
				return this._deckInfo;
			}
			set 
			{
				this._deckInfo = value;
				
				// A null card list counts as 0. For example, 12 cards read "12/30".
				int cardNum = this._deckInfo.cardInfoList == null ? 0:this._deckInfo.cardInfoList.Length;
				this.cardNumber.text = string.Format("{0}/30", cardNum);
				
				this.drawDeck.SetDeckInfo(this._deckInfo);
			}
		}
		
        public void Show(bool isShow)
        {
        }
		void Start()
		{
			_deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
		}

		// Update is called once per frame
		void Update()
		{
		}
	}
}
