/*
 * Drives the loading overlay shown while the battle stage scene loads. Start slides the two window
 * panels inward. When that tween completes, OnTransInFinish reveals the progress bar and label and
 * starts a coroutine that destroys the previous scene objects and begins an additive scene load.
 * Update then shows load progress each frame until the load finishes. OnDoneInit fills the bar and
 * slides the panels out, and the completion of that outro tween destroys this overlay.
 */
using UnityEngine;
using System.Collections;

namespace Zallezo {
	public class BattleLoadingSceneWorker : SceneWorker {

		///<sumarry>loading scene</sumarry>
		const int LOADING_SCENE = 0;

		///<sumarry>init data</sumarry>
		const int INIT_DATA = 1;

		public GameObject windowAbove;

		public GameObject windowBelow;

		public UIProgressBar progressBar;

		public UILabel loadingLabel;
		
		string tailLabel = string.Empty;

		/// <summary>
		/// Frame counter whose only use is cycling the trailing dots on the label.
		/// </summary>
		int count = 0;

		BattleStage battleStage;

		public override void Start() {
			base.Start();
			NGUITools.BringForward(this.gameObject);

			asyncOpration = null;
			LeanTween.moveLocalY(windowAbove, 187.0f, 1.0f).setEase(LeanTweenType.easeOutCubic);
			LeanTween.moveLocalY(windowBelow, -187.0f, 1.0f).setEase(LeanTweenType.easeOutCubic).setOnComplete(OnTransInFinish);
		}

		AsyncOperation asyncOpration = null;
		/// <summary>
		/// Holds LOADING_SCENE or INIT_DATA, and Update only acts while it is LOADING_SCENE.
		/// </summary>
		int state = 0;

		public override void Update() {
			// Stays null until LoadBattle starts the load, so nothing updates during the intro
			// slide.
			if (asyncOpration == null) {
				return;
			}

			count++;
			if (state == LOADING_SCENE) {
				// Scene loading fills at most three quarters of the bar, so a progress of 0.8
				// shows 0.6. OnDoneInit later sets the final value of 1.
				progressBar.value = asyncOpration.progress * (3.0f / 4.0f);
				if (!asyncOpration.isDone) {
					loadingLabel.text = "Loading scene " + GetTailLabel(count);
				} else {
					// Once the state switches, Update no longer changes the bar or the label.
					state = INIT_DATA;
					loadingLabel.text = "Init data " + GetTailLabel(count);
				}
			}
		}

		public IEnumerator OnDoneInit() {
			this.progressBar.value = 1;
			this.loadingLabel.text = "Done!";

			yield return new WaitForSeconds(0.2f);

			LeanTween.moveLocalY(windowAbove, 560.0f, 1.0f).setEase(LeanTweenType.easeOutCubic);
			LeanTween.moveLocalY(windowBelow, -574.0f, 1.0f).setEase(LeanTweenType.easeOutCubic).setOnComplete(OnTransOutFinish);
			progressBar.gameObject.SetActive(false);
			loadingLabel.gameObject.SetActive(false);

			battleStage = GameObject.Find("BattleStage").GetComponent<BattleStage>();
		}

		public void OnTransInFinish() {
			progressBar.gameObject.SetActive(true);
			loadingLabel.gameObject.SetActive(true);
			StartCoroutine(doProcess());
		}

		IEnumerator doProcess() {
			RemoveOldScene();
			yield return StartCoroutine(LoadBattle());
		}

		public void OnTransOutFinish() {
            Destroy(this.gameObject);
		}

		IEnumerator LoadBattle() {
			asyncOpration = Application.LoadLevelAdditiveAsync (SceneName.GetName(ScenePattern.BattleStage));
			yield return asyncOpration;

		}

		/// <summary>
		/// Cycles one, two and three dots as count grows, so 4 % 3 = 1 gives two dots. A negative
		/// count gives a negative remainder such as -1, which matches no case and falls to the
		/// final three-dot return.
		/// </summary>
		string GetTailLabel(int count){
			count %= 3;
			switch(count){
			case 0: return ".";
			case 1: return "..";
			case 2: return "...";
			}
			return "...";
		}

		public void RemoveOldScene() {
			GameObject main = GameObject.Find ("Main");
			if(main != null){
				Destroy(main);
			}
			if (MonoBehaviourSingleton<SubSceneManager>.Instance != null) {
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.None, 0.5f, false);
				Destroy(MonoBehaviourSingleton<SubSceneManager>.Instance.gameObject);
			}
		}
	}
}
