using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// One row of the replay deck list: the card's mana cost and name.
	/// </summary>
	public class ReplayDeckCardOperation : MonoBehaviour
	{
		public UILabel manaLabel;
		public UILabel nameLabel;

		public void CardParamSet(int mid)
		{
			CardInfo card = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid);
			if (card == null)
			{
				return;
			}
			manaLabel.text = card.manaCost.ToString();
			nameLabel.text = card.name;
		}
	}
}
