/*
 * In Awake, finds the child objects named championSprite and deckName, and exposes their sprite
 * and label.
 */
using UnityEngine;

namespace Zallezo
{
	public class SelectedDeck : MonoBehaviour {

		public UISprite sprite{ get; set;}

		public UILabel deckName{ get; set;}
		void Awake()
		{
			sprite = transform.Find("championSprite").GetComponent<UISprite>();
			deckName = transform.Find("deckName").GetComponent<UILabel>();
		}
	}
}
