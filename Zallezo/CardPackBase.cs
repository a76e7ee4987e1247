/*
 * A card pack display. Init takes a SellItemInfo, or an ItemInfo that it wraps in a new
 * SellItemInfo. UpdateData then loads the pack texture and fills all five labels. Setting
 * visualType hides every label and shows only the ones for that mode, so the label data and which
 * labels are visible are set apart from each other. Init must come first, because packId, the
 * labels and LoadImage all read _sellItemInfo. LoadImage is virtual, so a subclass can load the
 * image from another source.
 */
using UnityEngine;
using Zallezo;

namespace Zallezo {
	public class CardPackBase : MonoBehaviour {
		
		#region 定数、列挙体宣言
		public enum VisualType {
			SeriesOfSell,	//シリーズ名、商品説明文
			NumOfSell,		//セット数、金額
			
			SeriesOfItem,	//シリーズ名、所持数
			NumOfItem		//セット数
		}
		[System.Serializable]
		public class VisualWgt{
			public UILabel packNameLabel;
			public UILabel selectNumLabel;
			public UILabel priceLabel;
			public UILabel haveNumLabel;
			public UILabel publicityLabel;
		}
		
		
		#endregion
		
		#region メンバ変数宣言
		private SellItemInfo _sellItemInfo;
		private VisualType _visualType;
		
		
		public VisualWgt visWgt;
		public UITexture packTex;
		
		#endregion
		
		
		#region プロパティ宣言
		public SellItemInfo sellItemInfo{
			get { return _sellItemInfo; } 
		}
		
		public ItemInfo itemInfo{
			get { 
				// Builds a new ItemInfo from the stored sell info each time the property is read.
				return new ItemInfo(sellItemInfo); 
			} 
		}
		
		public VisualType visualType{
			get { return _visualType; } 
			set {
				// The value is stored before ToggleVisual runs, because the switch reads
				// visualType.
				_visualType = value;
				ToggleVisual();
			}
		}
		
		public int packId {
			get { return _sellItemInfo.objectId; }
		}
		#endregion
		
		/// <summary>
		/// リソースロード後に呼び出す初期化処理 他の処理よりも先に呼ぶ
		/// </summary>
		/// <param name="siInfo">Si info.</param>
		public void Init(SellItemInfo	siInfo){
			_sellItemInfo = siInfo;
			UpdateData();
		}
		public void Init(ItemInfo iInfo){
			_sellItemInfo = new SellItemInfo(iInfo);
			UpdateData();
		}
		
		/// <summary>
		/// データの再セット、それぞれのゲームオブジェクトの表示データを更新する。
		/// </summary>
		public void UpdateData(){
			LoadImage();
			// Every space becomes a line break, so "Gem Pack" shows on two lines.
			visWgt.packNameLabel.text = _sellItemInfo.name.Replace(" ", "\n");
			visWgt.selectNumLabel.text = _sellItemInfo.objectNum.ToString();
			visWgt.priceLabel.text = _sellItemInfo.price;
			// Shows the same count as selectNumLabel with an "x" in front, so 3 shows as "x3".
			visWgt.haveNumLabel.text = "x" + _sellItemInfo.objectNum.ToString();
			visWgt.publicityLabel.text = _sellItemInfo.publicity;
			
		}
		
		/// <summary>
		/// 含んでいるゲームオブジェクトの表示を切り替える
		/// </summary>
		private void ToggleVisual () {
			visWgt.packNameLabel.gameObject.SetActive(false);
			visWgt.selectNumLabel.gameObject.SetActive(false);
			visWgt.priceLabel.gameObject.SetActive(false);
			visWgt.haveNumLabel.gameObject.SetActive(false);
			visWgt.publicityLabel.gameObject.SetActive(false);
			
			// NumOfItem shows one label and the other modes show two. A value outside the enum
			// leaves all five labels hidden.
			switch(visualType) {
			case VisualType.SeriesOfSell:
				visWgt.packNameLabel.gameObject.SetActive(true);
				visWgt.publicityLabel.gameObject.SetActive(true);
				break;
			case VisualType.NumOfSell:
				visWgt.selectNumLabel.gameObject.SetActive(true);
				visWgt.priceLabel.gameObject.SetActive(true);	
				break;
			case VisualType.SeriesOfItem:
				visWgt.packNameLabel.gameObject.SetActive(true);	
				visWgt.haveNumLabel.gameObject.SetActive(true);
				break;
			case VisualType.NumOfItem:
				visWgt.selectNumLabel.gameObject.SetActive(true);
				break;
			}
		}
		
		/// <summary>
		/// デフォルトでのパック画像読み込み処理
		/// </summary>
		protected virtual void LoadImage () {
			// The path comes from packId, so id 12 loads "Image/GemPack/pack_12". If no Texture
			// loads, the cast gives null.
			packTex.mainTexture = Resources.Load("Image/GemPack/pack_" + packId.ToString()) as Texture;
		}
		
	}
}
