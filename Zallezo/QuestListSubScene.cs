/*
 * Requests the quest list on Start while a loading circle plays. When a QuestListSerivice response
 * arrives, it stores the recommended quests in ApplicationModel, builds the basic and event lists
 * through questlistManager, and shows the close button only when this is not the first login. An
 * error only stops the circle and logs.
 */
using UnityEngine;
using Zallezo;
using Zallezo.data;
using Zallezo.ProtocolService;

namespace Zallezo {
	public class QuestListSubScene : SubScene {
		
		public UISprite closeBtn;
		public QuestListManager questlistManager;
		
		public override void Awake() {
			base.Awake();
		}
		
		public override void Start() {
			base.Start();
			GetListRequest();
		}
		
		public void GetListRequest () {
			LoadingCircle.Play();
			QuestListSerivice service = new QuestListSerivice();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			ProtocolManager.Request(service);
		}
		
		public void OnReceiveResponse (ProtocolServiceBase service) {
			// Any other response type is ignored, and the loading circle keeps playing.
			if(service.responseObject is QuestListSerivice.Response) {
				QuestListSerivice.Response response = (QuestListSerivice.Response)service.responseObject;
				Debug.Log("ProtocolService.QuestListSerivice.Response result=" + response.result);
				
				MonoBehaviourSingleton<ApplicationModel>.Instance.recommendQuestList = response.recommendQuestList;
				
				// here for first login header hide
				bool isFirstLogin = MonoBehaviourSingleton<ApplicationModel>.Instance.isFirstLogin;	
				// The first argument, like the close button's visibility, is the opposite of
				// isFirstLogin.
				questlistManager.CreateInit(!isFirstLogin, response.basicQuestList, response.eventQuestList);
				closeBtn.gameObject.SetActive(!isFirstLogin);
				
				LoadingCircle.Stop();
			}
		}
		
		public void OnReceiveResponseError (ProtocolServiceBase service) {
			LoadingCircle.Stop();
			Debug.Log("OnReceiveResponseError");
		}
		
		public void OnCloseBtnClick() {
			MonoBehaviourSingleton<HeaderController>.Instance.MainMenuIconTweenIn();
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
		}
	}
}
