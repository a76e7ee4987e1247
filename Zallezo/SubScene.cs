/*
 * Base behaviour for each screen that SubSceneManager loads. Start makes sure the ApplicationCore
 * scene is loading, takes main from the manager, hides the panel and calls Init. The default Init
 * hands StartUI to the manager, which runs it once the box cover move completes. StartUI then
 * shows the panel, header, footer and entrance tweens. The manager calls BringToBackGround and
 * BringToForeground when it stacks a screen under an overlay and later restores it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	public class SubScene : MonoBehaviourExtends
	{
		protected MainSceneWorker main;
		public bool isTitleReverse;

        /// <summary>
        /// FPSを下げられるか？
        /// true:下げる
        /// false: 60FPSのまま
        /// </summary>
        public bool useLowFpsMode = false;

		public string title = string.Empty;

		public List<RectTweenInfo> uiList = new List<RectTweenInfo>();
		public List<RectTweenInfo> headerUiList = new List<RectTweenInfo>();
		public bool showHeader = true;
		public bool showFooter = true;

        /// <summary>
        /// Start()の代わりにOverrideしないように。
        /// </summary>
        public virtual void Start()
		{
			// ApplicationCore がロードされてなかったらロード
			if(!GameObject.Find("ApplicationCore"))
			{
				// The additive load is asynchronous, so its objects are not yet present while the
				// rest of this method runs.
				Application.LoadLevelAdditiveAsync("ApplicationCore");
			}
			
			main = MonoBehaviourSingleton<SubSceneManager>.Instance.main;

			UIPanel panel = gameObject.GetComponent<UIPanel>();
			if(panel != null) {
				// The panel stays invisible until StartUI sets alpha back to 1.
				panel.alpha = 0;
			}

			Init();
		}

        /// <summary>
        /// Start()の代わりにOverrideして書き換えされる予定。
        /// Start()を呼んだらManagerが初期化したりするようになってます。
        /// </summary>
        public virtual void Init()
		{
			// An override that calls neither base.Init nor OnSubSceneInitDone never gets StartUI
			// through this path.
			MonoBehaviourSingleton<SubSceneManager>.Instance.OnSubSceneInitDone(StartUI);
		}
		
		public virtual void StartUI()
		{
			UIPanel panel = gameObject.GetComponent<UIPanel>();
			if(panel != null) {
				panel.alpha = 1;
			}
			
			if(showHeader) {
				MonoBehaviourSingleton<HeaderController>.Instance.isVisible = true;
				MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenIn(title, isTitleReverse);
			}

			if(showFooter) {
				MonoBehaviourSingleton<FooterController>.Instance.isVisible = true;
			}

			if(uiList.Count > 0 && uiList != null) {
				MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenIn(uiList);
			}
			// The header list is only handed to the tween manager here, not tweened in.
			if(headerUiList.Count > 0 && headerUiList != null) {
				MonoBehaviourSingleton<UITweenManager>.Instance.headerUiList = headerUiList;
			}

			// Cleared after use, so a reversed title applies only to the next StartUI.
			isTitleReverse = false;
            QualityManager.SetLowFpsMode(useLowFpsMode);
		}

		public virtual void Refresh()
		{
		}

		/// <summary>
		/// main.cs Widgets をセットする script
		/// </summary>
		/// <param name="main">Main.</param>
		public void SetMain(MainSceneWorker main)
		{
			this.main = main;
		}

		public virtual void BringToForeground()
		{
			MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenIn(title);

			if(uiList.Count > 0 && uiList != null) {
					// Restored screens tween in on FrontLayer, the layer that BringToBackGround
					// tweens out.
					MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenIn(uiList, "FrontLayer");
			}
		}
		
		public virtual void BringToBackGround()
		{
			MonoBehaviourSingleton<UITweenManager>.Instance.StandardRectTweenOut("FrontLayer");
		}

		public virtual void OnBoxInitDone()
		{
			
		}

		public virtual void ChangeSubScene(SSType name, float delay = 0.5f, bool isOverlay = false)
		{
			if(MonoBehaviourSingleton<SubSceneManager>.Instance == null)
			{
				return;
			}
			
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(name, delay, isOverlay);
		}

		public virtual void SendHeartBeat()
		{
			ApplicationCore.SendHeartBeat();
		}
	}
}
