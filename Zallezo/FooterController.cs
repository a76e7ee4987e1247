/*
 * Singleton footer that fades itself in and out through isVisible and shows a set of widgets
 * chosen per scene type. ChangeFooterContents records the new scene type and fades the contents
 * out. The matching widgets are laid out and faded in only when ShowFooterContents runs, which
 * setting isVisible to true does. FooterUpdate refreshes all four status controllers, and
 * UpdateItem refreshes only the two item ones.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// フッタのコントローラー
	/// </summary>
	public class FooterController : MonoBehaviourSingleton<FooterController>
	{
		UIPanel ___thisPanel;
		SSType currentFooterSceneType;

		[System.Serializable]
		public class FooterWidgets
		{
			public SSType			sceneType;
			public List<UIWidget> 	drawFooter;
		}

		public UIPanel contentsPanel;

		public UIWidget bgWidget;

		public List<UIWidget> drawFooterList = new List<UIWidget>();

		public List<FooterWidgets> footerWidgets = new List<FooterWidgets>();
		
		public RatingController rating;
		public InsightController insight;
		public LadonHeartController ladonHeart;
		public ItemInsightController itemInsight;
		
		/// <summary>
		/// Looks up the panel on first use and keeps it.
		/// </summary>
		UIPanel _thisPanel { get { if (___thisPanel == null) ___thisPanel = gameObject.GetComponent<UIPanel>(); return ___thisPanel; } }
		
		private bool _isVisible;
		
		/// <summary>
		/// コントローラー自身を表示・非表示にする
		/// </summary>
		public bool isVisible
		{
			get { return _isVisible; }
			set { _isVisible = value; ChangeVisible(); }
		}
		
		public override void Awake()
		{
			base.Awake();

			// Starts hidden, both in panel alpha and in the flag, without going through
			// ChangeVisible.
			HideFooterContents();
			_thisPanel.alpha = 0.0f;
			_isVisible = false;
		}
		
		// ゲーム開始時、各ページ遷移時にフッタのステータスを更新する
		public void FooterUpdate()
		{
			rating.UpdateRating();
			insight.UpdateStamina();
			ladonHeart.UpdateLadonHeart();
			itemInsight.UpdateItemInsight();
		}

		public void UpdateItem() {
			ladonHeart.UpdateLadonHeart();
			itemInsight.UpdateItemInsight();
		}

		public void ChangeFooterContents(SSType type) {
			// Ignored until user info exists and during the battle tutorial; a repeated type is
			// also ignored so the contents do not fade out again.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo == null) {
				return;
			}

			if (MonoBehaviourSingleton<ApplicationModel>.Instance.battleTutorial) {
				return;
			}

			if (type == currentFooterSceneType) {
				return;
			}

			currentFooterSceneType = type;

			HideFooterContents();
		}

		private void DrawFooter(List<UIWidget> contList) {
			// Widgets are placed right to left from the panel center: each sits at the current x,
			// then x moves left by that widget's width.
			float center = contentsPanel.width/2;

			Vector3 bgLocalPosition = new Vector3(center, bgWidget.transform.localPosition.y, bgWidget.transform.localPosition.z);
			bgWidget.transform.localPosition = bgLocalPosition;

			float width = 0;

			// 初期化
			foreach(UIWidget disableWidgets in drawFooterList) {
				// Hides the widgets of the previous layout before the new set is shown.
				disableWidgets.alpha = 0;
			}

			foreach(UIWidget widget in contList) {
				Vector3 localPosition = widget.transform.localPosition;
				localPosition.x = center;
				widget.transform.localPosition = localPosition;
				
				// Example: with panel width 800 and widgets 100 and 150 wide, they sit at x=400
				// and x=300, and the background width becomes 250+70=320.
				center -= widget.localSize.x;

				width += widget.localSize.x;
				widget.alpha = 1;
			}

			bgWidget.width = (int)(width + 70);

			// Remembered so the next layout can hide these.
			drawFooterList = contList;
		}

		public void ShowFooterContents() {
			FooterWidgets drawFooter = footerWidgets.Find(delegate(FooterWidgets a){
				return a.sceneType == currentFooterSceneType;
			});

			// A scene type with no entry leaves the contents faded out.
			if(drawFooter != null){
				DrawFooter(drawFooter.drawFooter);
				UITweenManager.SimpleInAlpha(contentsPanel.gameObject);
			}
		}

		private void HideFooterContents() {
			UITweenManager.SimpleOutAlpha(contentsPanel.gameObject);
		}
		
		private void ChangeVisible()
		{
			if (_isVisible) {
				ShowFooterContents();
				UITweenManager.SimpleInAlpha(gameObject);
			} else {
				UITweenManager.SimpleOutAlpha(gameObject);
			}
		}
	}
}
