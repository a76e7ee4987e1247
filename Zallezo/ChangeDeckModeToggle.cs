/*
 * Shows which of two deck modes is active by switching four widgets: each mode turns on its own
 * "On" sprite and the other mode's "Off" label. ChangeToggleSprite sets the look from the current
 * sub-scene, and ChangeDeckToggle flips a private flag and sets the look from that flag. The two
 * methods do not read each other, so the flag can differ from a look that ChangeToggleSprite set.
 */
using UnityEngine;

namespace Zallezo
{
	public class ChangeDeckModeToggle : MonoBehaviour
	{
		[System.Serializable]
		public class DeckWidgets
		{
			public UISprite deckCabalOnSprite;
			public UISprite deckAdamasOnSprite;
			public UILabel deckCabalOffLabel;
			public UILabel deckAdamasOffLabel;
		}
		
		/// <summary>
		/// Starts true, so the first ChangeDeckToggle call moves to the Adamas look and sets the
		/// flag to false.
		/// </summary>
		private bool isUser = true;
		public DeckWidgets deckWidgets = new DeckWidgets();
		
		public void ChangeToggleSprite()
		{
			// Any sub-scene other than these two leaves all four widgets as they were.
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.CardCollection) {
				deckWidgets.deckCabalOnSprite.gameObject.SetActive(false);
				deckWidgets.deckAdamasOnSprite.gameObject.SetActive(true);
				deckWidgets.deckCabalOffLabel.gameObject.SetActive(true);
				deckWidgets.deckAdamasOffLabel.gameObject.SetActive(false);
			} else if (MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.DeckSelectForEdit) {
				deckWidgets.deckCabalOnSprite.gameObject.SetActive(true);
				deckWidgets.deckAdamasOnSprite.gameObject.SetActive(false);
				deckWidgets.deckCabalOffLabel.gameObject.SetActive(false);
				deckWidgets.deckAdamasOffLabel.gameObject.SetActive(true);
			}
		}
		
		public void ChangeDeckToggle()
		{
			if (isUser) {
				isUser = false;
				deckWidgets.deckCabalOnSprite.gameObject.SetActive(false);
				deckWidgets.deckAdamasOnSprite.gameObject.SetActive(true);
				deckWidgets.deckCabalOffLabel.gameObject.SetActive(true);
				deckWidgets.deckAdamasOffLabel.gameObject.SetActive(false);
			} else {
				isUser = true;
				deckWidgets.deckCabalOnSprite.gameObject.SetActive(true);
				deckWidgets.deckAdamasOnSprite.gameObject.SetActive(false);
				deckWidgets.deckCabalOffLabel.gameObject.SetActive(false);
				deckWidgets.deckAdamasOffLabel.gameObject.SetActive(true);
			}
		}
	}
}
