/*
 * Builds a grid of CardPackBase items from packPrefab, one per SellItemInfo, with ItemInfo entries
 * wrapped into SellItemInfo first. Each build destroys the previous items. Clicks arrive through
 * each item's UIEventTrigger and are passed on to act_onSelectPack. Setting visType restyles every
 * current item. The information area starts transparent and is filled and faded by
 * SetInformationVisible.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo {
	public class PackListPanel : MonoBehaviour
	{
		[Serializable]
		public class InformationArea
		{
			public UIPanel panel;
			public UILabel packNameLabel;
			public UILabel packInfoLabel;
			public UILabel packNumLabel;
		};
		
		public UIGrid grid;
		public UIScrollView scrollView;
		public GameObject packPrefab;
		public bool preSelectFirst;
		public Action<CardPackBase> act_onSelectPack;
		
		public InformationArea infoArea;
		
		/// <summary>
		/// Holds every pack this panel created. ResetList destroys their GameObjects and empties
		/// it.
		/// </summary>
		private List<CardPackBase> packList = new List<CardPackBase>();
		
		private CardPackBase.VisualType _visType;
		public CardPackBase.VisualType visType
		{
			get
			{
				return _visType;
			}
			set
			{
				_visType = value;
				ToggleVisual();
			}
		}
		

		public void Start()
		{
			infoArea.panel.alpha = 0f;
		}
		
		/// <summary>
		/// リストを生成する
		/// </summary>
		public void CreateList(List<SellItemInfo> sellItemList)
		{
			// Clearing happens before the null check, so passing null empties the grid.
			ResetList();
			
			if (sellItemList == null)
			{
				return;
			}
			
			foreach (SellItemInfo info in sellItemList)
			{
				CardPackBase script = CreatePack(info);
				packList.Add(script);
			}
			
			// Lays out the new children once, after all of them are added.
			grid.Reposition();
		}
		
		/// <summary>
		/// リストを生成する
		/// </summary>
		public void CreateList(List<ItemInfo> itemList)
		{
			ResetList();
			
			if (itemList == null)
			{
				return;
			}
			
			foreach (ItemInfo info in itemList)
			{
				CardPackBase script = CreatePack(new SellItemInfo(info));
				packList.Add(script);
			}
			
			grid.Reposition();
		}
		
		/// <summary>
		/// リストで使用したオブジェクトを破棄する
		/// </summary>
		private void ResetList()
		{
			foreach (CardPackBase pack in packList)
			{
				NGUITools.Destroy(pack.gameObject);
			}
			packList.Clear();
		}
		
		/// <summary>
		/// パックを生成する
		/// </summary>
		private CardPackBase CreatePack(SellItemInfo info)
		{
			// Parents the new instance under the grid, so Reposition arranges it. The prefab must
			// carry a CardPackBase component.
			GameObject obj = NGUITools.AddChild(grid.gameObject, packPrefab);
			obj.name = info.name;
			CardPackBase script = obj.GetComponent<CardPackBase>();
			script.Init(info);
			// New packs start with the current visType; setting visType later
			// restyles every existing pack.
			script.visualType = visType;

			// UIEventTrigger
			UIEventTrigger eventTrigger = script.GetComponent<UIEventTrigger>();
			// A pack without a UIEventTrigger still shows, but clicking it does nothing.
			if (eventTrigger != null)
			{
				EventDelegate.Add(eventTrigger.onClick, OnClickPack);
			}

			return script;
		}
		
		private void OnClickPack()
		{
			// UIEventTrigger.current is the trigger that is firing, which lets this one handler
			// serve every pack.
			GameObject obj = UIEventTrigger.current.gameObject;
			CardPackBase script = obj.GetComponent<CardPackBase>();
			
			if (act_onSelectPack != null && script != null)
			{
				act_onSelectPack(script);
			}
		}
		
		private void ToggleVisual()
		{
			foreach (CardPackBase pack in packList)
			{
				pack.visualType = visType;
			}
		}
		
		public void SetInformationVisible(bool vis, ItemInfo iInfo)
		{
			SetInformationVisible(vis, new SellItemInfo(iInfo));
		}
		public void SetInformationVisible(bool vis, SellItemInfo siInfo)
		{
			// With null info, the labels keep their previous text but the fade still runs.
			if (siInfo != null)
			{
				infoArea.packNameLabel.text = siInfo.name;
				infoArea.packInfoLabel.text = siInfo.comment;
				infoArea.packNumLabel.text = "x" + siInfo.objectNum.ToString();
			}
			
			if (vis == true)
			{
				UITweenManager.SimpleInAlpha(infoArea.panel.gameObject);
			}
			else
			{
				UITweenManager.SimpleOutAlpha(infoArea.panel.gameObject);
			}
		}
	}
}
