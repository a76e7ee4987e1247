using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// The velvet case of the deck editor: it holds one gem (a DrawnCard inside its CommonCard holder)
	/// for each copy of a card in the deck being edited.
	/// </summary>
	public class GemCaseVelvet : MonoBehaviour
	{
		/// <summary>
		/// Touches on any gem in the case; static like DeckRotateGrid.cardEvent, so a handler must be
		/// removed by whoever added it.
		/// </summary>
		public static event DrawnCard.EventHandler cardEvent;

		/// <summary>
		/// Whether the case stands at the left border of the screen.
		/// </summary>
		public bool onLeftBorder;

		private List<DrawnCard> gems = new List<DrawnCard>();

		/// <summary>
		/// Number of cards in the case (one gem per copy).
		/// </summary>
		public int gemsNum
		{
			get { return gems.Count; }
		}

		/// <summary>
		/// Fills the case from a deck's card list: info.num gems for each mid.
		/// </summary>
		public void Init(CardInfo[] cardInfoList)
		{
			Flush();
			foreach (CardInfo info in cardInfoList)
			{
				CardInfo card = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(info.mid);
				for (int i = 0; i < info.num; i++)
				{
					GameObject holder = new GameObject(card.mid.ToString());
					holder.transform.parent = transform;
					holder.layer = gameObject.layer;
					CommonCard commonCard = holder.AddComponent<CommonCard>();
					commonCard.Init(card);
					if (commonCard.drawnCard.GetComponent<DeckCardBehavior>() == null)
						commonCard.drawnCard.gameObject.AddComponent<DeckCardBehavior>();
					Add(commonCard.drawnCard, false);
				}
			}
		}

		/// <summary>
		/// Puts a gem in the case; its holder (the card's parent) moves into the case with it. The gem is
		/// marked as in the deck, which the card detail reads to offer Remove instead of Add.
		/// </summary>
		public void Add(DrawnCard dc, bool playSE)
		{
			dc.transform.parent.parent = transform;
			gems.Add(dc);
			dc.GetComponent<DeckCardBehavior>().isCardOnDetail = true;
			dc.drawnCardEvent += OnCardEvent;
			if (playSE)
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA08_Deck_Gem_Appear, SePlayType.Once);
			Reposition();
		}

		/// <summary>
		/// Takes a gem out of the case with its holder; the caller decides where the gem goes next.
		/// </summary>
		public void Remove(DrawnCard dc, bool playSE)
		{
			if (!gems.Remove(dc))
				return;
			dc.transform.parent.parent = null;
			dc.GetComponent<DeckCardBehavior>().isCardOnDetail = false;
			dc.drawnCardEvent -= OnCardEvent;
			if (playSE)
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA09_Deck_Gem_Disappear, SePlayType.Once);
			Reposition();
		}

		/// <summary>
		/// Empties the case, destroying every gem with its holder.
		/// </summary>
		public void Flush()
		{
			foreach (DrawnCard dc in gems)
			{
				dc.drawnCardEvent -= OnCardEvent;
				// Hidden at once so that a layout in the same frame no longer counts it.
				dc.transform.parent.gameObject.SetActive(false);
				Destroy(dc.transform.parent.gameObject);
			}
			gems.Clear();
		}

		public List<DrawnCard> GetInDeckGemListByMid(int mid)
		{
			return gems.FindAll(a => a.mid == mid);
		}

		/// <summary>
		/// The deck as the server takes it: one entry per mid, in the order the mids first appear.
		/// </summary>
		public List<SendCardData> GetSendCardList()
		{
			List<SendCardData> list = new List<SendCardData>();
			foreach (DrawnCard dc in gems)
			{
				SendCardData data = list.Find(a => a.mid == dc.mid);
				if (data == null)
				{
					data = new SendCardData();
					data.mid = dc.mid;
					list.Add(data);
				}
				data.num++;
			}
			return list;
		}

		private void Reposition()
		{
			UIGrid3D grid = GetComponent<UIGrid3D>();
			if (grid != null)
				grid.Reposition();
		}

		private void OnCardEvent(object sender, DrawnCardEventArgs e)
		{
			if (cardEvent != null) cardEvent(sender, e);
		}
	}
}
