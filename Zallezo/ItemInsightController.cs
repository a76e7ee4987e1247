/*
 * Writes the owned count of item 8 from ApplicationModel into a label when UpdateItemInsight is
 * called, and opens an item purchase dialog from the purchase button.
 */
using UnityEngine;

namespace Zallezo {
	public class ItemInsightController : MonoBehaviour
	{
		public UILabel itemInsightNum;
		
		public void UpdateItemInsight()
		{
			itemInsightNum.text = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemNum(8).ToString();
		}
		
		public void OnClickPurchaseBtn()
		{
			DialogItemPurchase.Create(ClientTextDefs.ItemPurchase_Insight_Title, ClientTextDefs.ItemPurchase_Insight_Message, "Item", null);
		}
	}
}
