/*
 * Holds at most one card model as a child. Init first removes any earlier card, then creates one
 * for the card's spell type and hands it the card info; Reset destroys it.
 */
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// DrawnCard3Dをインスタンスして表示する
	/// </summary>
	public class CommonCard : MonoBehaviour
	{
		public DrawnCard3D drawnCard { get; set; }
		
		public virtual void Init (CardInfo info)
		{
			Reset();

			GameObject objCard = CommonAssets.CardInstance(info.spellType);
			objCard.transform.parent = transform;
			objCard.transform.ResetLocal();
			// Puts the card on this object's layer so it is drawn by the same camera.
			objCard.SetLayerRecursively(gameObject.layer);
			drawnCard = objCard.GetComponent<DrawnCard3D>();
			drawnCard.SetCardInfo(info);
			drawnCard.transform.localPosition = Vector3.zero;
			drawnCard.transform.localScale = Vector3.one;
		}
		
		public void Reset()
		{
			// Does nothing when no card exists, so Init can call it on the first use.
			if (drawnCard == null) return;
			
			Destroy(drawnCard.gameObject);
			drawnCard = null;
		}
	}
}
