/*
 * Setting num relabels the badge. A value above maxNum shows maxNum followed by "+", so 150 with
 * the default 99 shows "99+". With hideWhenZero, a value of zero or below hides the base sprite;
 * otherwise the sprite is shown.
 */
using UnityEngine;

namespace Zallezo {
	public class NumberBadge : MonoBehaviour
	{
		public UISprite baseSprite;
		public UILabel numLabel;
		
		private int _num;
		public int num
		{
			get
			{
				return _num;
			}
			set
			{
				_num = value;
				UpdateNumLabel();
			}
		}
		
		public int maxNum = 99;
		public bool hideWhenZero = true;
		
		private void UpdateNumLabel()
		{
			int calcNum = num;
			
			// 表示できる最大を超える場合は最大値に+を付ける //
			if (num > maxNum)
			{
				calcNum = maxNum;
				numLabel.text = calcNum.ToString() + "+";
			}
			else
			{
				numLabel.text = calcNum.ToString();
			}
				
			// ０の時は非表示 //
			if (hideWhenZero && num <= 0)
			{
				baseSprite.gameObject.SetActive(false);
			}
			else
			{
				baseSprite.gameObject.SetActive(true);
			}
		}
	}
}
