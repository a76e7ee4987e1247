/*
 * Singleton that writes the owned count of item 6 from ApplicationModel into a label on request,
 * and opens an item purchase dialog tagged "Ladon" from its purchase button.
 */
using UnityEngine;

namespace Zallezo {
	public class LadonHeartController : MonoBehaviourSingleton<LadonHeartController>
	{
		public UILabel ladonHeartNum;
		
		public void UpdateLadonHeart()
		{
			ladonHeartNum.text = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemNum(6).ToString();
		}
		
		public void OnClickPurchaseBtn()
		{
			DialogItemPurchase.Create(ClientTextDefs.ItemPurchase_Ladon_Title, ClientTextDefs.ItemPurchase_Ladon_Message, "Ladon", null);
		}
	}
}
