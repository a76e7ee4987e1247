/*
 * Singleton header that fades in and out through isVisible and forwards deck mode change clicks to
 * the deck editor. It also tweens the deck mode toggle panel and the main menu items in or out
 * depending on the sub-scene.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// ヘッダのコントローラー
	/// </summary>
	public class HeaderController : MonoBehaviourSingleton<HeaderController>
	{
		UIPanel ___thisPanel;
		
		public UIPanel MainHeaderBotton;
		public DeckEditor _deckEditor;

		public List<RectTweenInfo> MainMenuUiList = new List<RectTweenInfo>();
		public RectTweenInfo MainMenuUiListPanel = new RectTweenInfo();

		[System.Serializable]
		public class DeckWidgets
		{
			public UIPanel togglePanel;
			public ChangeDeckModeToggle deckMode;
			public UISprite deckModeChangeIcon;

			public bool isClickPossible;
		}
		
		public DeckWidgets deckWidgets;
		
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
			// Starts transparent and flagged hidden without going through ChangeVisible.
			_thisPanel.alpha = 0.0f;
			_isVisible = false;
		}

		public void OnClickDeckModeChange() {
			// Ignored during the deck editor tutorial. isClickPossible is cleared here and never
			// set back in this class, so each click is used up until other code sets it again.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial) {
				return;
			}
			if (_deckEditor != null
			    && deckWidgets.isClickPossible) {
				deckWidgets.isClickPossible = false;
				_deckEditor.ChangeDeckMove();
			}
		}

		public void DeckModeIconTweenIn() {
			// Fades the toggle panel in only when entering deck editing or card collection from a
			// scene other than card collection, so a move that starts from card collection leaves
			// the panel as it is.
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.nextSSType == SSType.DeckSelectForEdit
			    || MonoBehaviourSingleton<SubSceneManager>.Instance.nextSSType == SSType.CardCollection) {
				if (MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType != SSType.CardCollection) {
					MonoBehaviourSingleton<UITweenManager>.Instance.RectTweenFadeIn(deckWidgets.togglePanel);
				}
			}
		}
		
		public void DeckModeIconTweenOut() {
			// Fades out only when the icon is active and the current scene is one of the two deck
			// scenes.
			if (deckWidgets.deckModeChangeIcon.gameObject.activeSelf) {
				if (MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.DeckSelectForEdit 
				    || MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.CardCollection)  {
					MonoBehaviourSingleton<UITweenManager>.Instance.RectTweenFadeOut(deckWidgets.togglePanel, 0.0f);
				}
			}
		}

		public void MainMenuIconTweenIn(){
			if (MainMenuUiList != null) {
				MonoBehaviourSingleton<UITweenManager>.Instance.MainMenuStandardRectTweenIn(MainMenuUiList,string.Empty);
				MainHeaderBotton.gameObject.SetActive(true);
			}
		}

		public void MainMenuIconTweenOut(){
			if (MainMenuUiList != null) {
				MonoBehaviourSingleton<UITweenManager>.Instance.HeaderRectTweenOut(MainMenuUiList);
				// The header button is hidden 0.5 s later, so it stays visible while the tween out
				// starts.
				LeanTween.delayedCall(0.5f, () => {
					MainHeaderBotton.gameObject.SetActive(false);
				});
			}
		}
		
		private void ChangeVisible()
		{
			if (_isVisible){
				UITweenManager.SimpleInAlpha(gameObject); 
			} else {
				UITweenManager.SimpleOutAlpha(gameObject);
			}
		}
	}
}
