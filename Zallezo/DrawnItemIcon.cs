/*
 * Shows an item's count as "x" plus the number, and one of three visuals chosen by type: a card
 * thumbnail for type 1, a pack texture for type 2, and a sprite named by GameWord.ItemSprite for
 * any other type.
 */
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Item, RefinePointの画像を表示する親スクリプト
	/// </summary>
	public class DrawnItemIcon : MonoBehaviour
	{
		// Widgets
		public UISprite		itemSprite;
		public UILabel		itemNum;
		public DrawnCardThumbnail cardThumb;
		public UITexture packTex;
		
		private ItemInfo	_info;
		
		public void Init(ItemInfo info)
		{
			_info = info;
			
			// Example: a num of 3 shows "x3".
			itemNum.text = "x" + info.num.ToString();
			
			if (info.type == 1)
			{
				itemSprite.gameObject.SetActive(false);
				cardThumb.gameObject.SetActive(true);
				// For type 1 the item id is used as the card id for the thumbnail.
				cardThumb.SetCardImage(info.id);
				packTex.gameObject.SetActive(false);
			}
			else if (info.type == 2)
			{
				itemSprite.gameObject.SetActive(false);
				cardThumb.gameObject.SetActive(false);
				packTex.gameObject.SetActive(true);
			}
			else
			{
				itemSprite.gameObject.SetActive(true);
				cardThumb.gameObject.SetActive(false);
				itemSprite.spriteName = GameWord.ItemSprite(info.type);
				packTex.gameObject.SetActive(false);
			}
		}
	}
}
