/*
 * Shows a player's mana as a numeric label and a row of ManaFX orbs. Setting mana shows orbs below
 * the shown count and hides the rest. UpdateByPlayer sets manaMax before mana because the setter
 * reads manaMax.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	public class Mana3D : MonoBehaviour
	{
		public UILabel ManaNumLabel;

		private int _mana;

		public TextMesh specialMana;

		public List<ManaFX> manaObjList;

		Color normalColor = new Color(8.0f / 255.0f, 61.0f/255.0f, 138.0f/255.0f, 1f);
		Color usedColor = new Color(67.0f / 255.0f, 71.0f/255.0f, 77.0f/255.0f, 1f);

		public int manaMax;

		public int mana{
			set{
				_mana = value;
				int num = _mana;
				int fullNum = manaMax;
				// 10より大きな値が使われたら（マナ成長manaMaxとmanaがそれ以上になったら）、白丸を足す表現をする
				if( _mana >  10){
					num = _mana > 10 ? 10 : _mana;
					fullNum = manaMax >= 10 ? manaMax : manaMax + 1;
				}
				if(ManaNumLabel != null){
					ManaNumLabel.text = num.ToString() + "/" + fullNum.ToString();
				}

				for (int i = 0; i < manaObjList.Count; i++){
					if(i < num)
					{
						manaObjList[i].Appearance();
					}
					else if(i < fullNum)
					{
						manaObjList[i].Disappearance();
					}
					else
					{
						manaObjList[i].Disappearance();
					}
				}
			}
		}

		void Start ()
		{
			manaMax = 0;
			mana = 0;
		}

		private void ChangeColorTo( GameObject go, Color color ) {
			go.renderer.material.SetColor("_Color", color);
		}

		private void ScaleTo( Transform trans, Vector3 scale ) {
			if( IsScaled( trans, scale ) ) return;
			
			// Cancelling first stops an older tween on the same object from fighting the new
			// scale.
			LeanTween.cancel( trans.gameObject );
			LeanTween.scale( trans.gameObject, scale, 0.5f ).setEase(LeanTweenType.easeOutBack);
		}

		// ほぼ同じscaleになっているか
		private bool IsScaled( Transform trans, Vector3 scale ) {
			// The threshold is the squared length of (0.01, 0.01, 0.01), which is 0.0003, so
			// scales within about 0.017 count as reached.
			return (( trans.localScale - scale ).sqrMagnitude <= ( Vector3.one * 0.01f ).sqrMagnitude);
		}

		public void UpdateByPlayer( BattleStagePlayer player )
		{
			manaMax = player.manaMax;
			mana = player.mana;
		}

		public void ManaReset()
		{
			manaMax = 0;
			mana = 0;
		}
	}
}
