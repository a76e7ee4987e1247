/*
 * A CommonCard for deck lists that makes sure its drawn card carries a DeckCardBehavior. When
 * destroyed, it asks the parent 3D grid to lay itself out again.
 */
using UnityEngine;

namespace Zallezo
{
	public class DeckCard : CommonCard
	{
		public TextMesh cardNumber;

		public DeckCardBehavior cardBehavior;

		/// <summary>
		/// Forwards to the behavior, so it only works after Init has set cardBehavior.
		/// </summary>
		public bool isCardDetail
		{
			get
			{
				return cardBehavior.isCardOnDetail;
			}
			set
			{
				cardBehavior.isCardOnDetail = value;
			}
		}

		public override void Init(CardInfo info)
		{
			base.Init(info);
			cardBehavior = drawnCard.GetComponent<DeckCardBehavior>();
			// Reuses an existing behavior and never adds a second one to the drawn card.
			cardBehavior = ((cardBehavior == null) ? drawnCard.gameObject.AddComponent<DeckCardBehavior>() : cardBehavior);
		}

		public void HideNumberInDeck()
		{
			cardNumber.gameObject.SetActive(false);
		}

		/// <summary>
		/// Repositions the parent grid so the remaining cards close the gap.
		/// </summary>
		private void OnDestroy()
		{
			UIGrid3D componentInParent = GetComponentInParent<UIGrid3D>();
			if (componentInParent != null)
			{
				componentInParent.Reposition();
			}
		}
	}
}
