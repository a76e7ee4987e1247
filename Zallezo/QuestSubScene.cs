/*
 * Sets up the quest sub-scene on Start. It asks the server to set assetDownloadFlag to 1 if the
 * model's flag is 0. It hides the header and picks the BGM by whether the previous sub-scene was
 * Tutorial. It then starts questManager.Init with true. When questManager invokes onInitDone,
 * OnQuestInitDone clears the first-login flag. Close shows the header again and returns to
 * MainMenu.
 */
using UnityEngine;
using Zallezo;
using Zallezo.ProtocolService;

namespace Zallezo {
	public class QuestSubScene : SubScene {
		
		public UIButton okBtn;
		public UIButton closeBtn;
		public QuestManager questManager;
		
		public override void Awake() {
			base.Awake();
		}
		
		public override void Start() {
			base.Start();
			
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.assetDownloadFlag==0){
				UpdateAssetDownload();
			}
			
			main.SetHeaderActive(false);
			// The callback is assigned before Init starts, so it is in place when Init reports
			// completion.
			questManager.onInitDone = OnQuestInitDone;
			if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.Tutorial) {
				MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.NormalMain);
				// Coming from Tutorial marks this as the first login, and OnQuestInitDone clears
				// it again.
				MonoBehaviourSingleton<ApplicationModel>.Instance.isFirstLogin = true;
			}
			else {
				MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.FirstMain);
			}
			StartCoroutine (questManager.Init(true));
			okBtn.gameObject.SetActive(true);
		}
		
		public void OnCloseBtnClick() {
			main.SetHeaderActive(true);
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
		}
		
		public void OnQuestInitDone(int num) {
			bool isFirstLogin = MonoBehaviourSingleton<ApplicationModel>.Instance.isFirstLogin;
			if(isFirstLogin) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.isFirstLogin = false;
			}
		}
		
		private void UpdateAssetDownload () {
			UpdateAssetDownloadService service = new UpdateAssetDownloadService();
			service.request.assetDownloadFlag = 1;
			// Only the error handler is attached, and the local assetDownloadFlag is not changed
			// here.
			service.onReceiveResponseError += OnReceiveResponseError;
			ProtocolManager.Request(service);
		}
		
		public void OnReceiveResponseError (ProtocolServiceBase service) {
			Debug.Log("OnReceiveResponseError");
		}
	}
}
