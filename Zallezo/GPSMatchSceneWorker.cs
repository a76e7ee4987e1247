/*
 * Scene buttons for GPS matching: navigation to menu, login, battle loading and deck editor, plus
 * starting and cancelling a search through the GPSMatchingWorker on the same object. OnClickStart
 * has the worker load the location and starts its wait coroutine with OnClickCancel as the
 * callback. Once the location is in, the worker calls FindingOn by SendMessage. FindingOn marks
 * the shared battle info as not dummy and shows a waiting dialog whose button also cancels.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
	public class GPSMatchSceneWorker : SceneWorker {

		GPSMatchingWorker mWorker;
		private float timer = 0.0f;
		
		public int userDeckCount = 5;
		public int selectDeckId = -1;
	
        public override void Awake()
		{
			// The worker must be on this same GameObject, since its SendMessage calls to FindingOn
			// and OnClickCancel only reach components here.
			mWorker = gameObject.GetComponent<GPSMatchingWorker>();
		}
		
		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Menu);
		}
		
		public void onClickLogout()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.LoginZalleZo);
		}
		
		public void onClickGoBattle()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.BattleLoading);
		}
		
		public void onClickGoDeckEditor()
        {
            MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f);
        }
		
		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if (service.responseObject is LoginService.Response)
			{
				LoginService.Response res = (LoginService.Response) service.responseObject;
				Debug.Log("ProtocolService.LoginService.Response result=" + res.result);
			}
		}
		
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
		}
		
		
		public void OnClickStart() {

			mWorker.GetLocationInfo();
			Analytics.SendMatchSearchStart();
			// Reset before the wait coroutine starts; OnClickCancel sets it back to true.
			mWorker.matchingComplete = false;
			mWorker.workMatchingWait = mWorker.WorkMatchingWait(OnClickCancel);
			mWorker.StartCoroutine(mWorker.workMatchingWait);
		}
		
		public void FindingOn()
		{
			SetBattleInfo(false);
            DialogWaitingWithButton.Create(OnClickCancel, "NOW FINDING...");
		}
		
		public void OnClickCancel()
		{
			// The flag is set before CancelMatching, which stops the worker's coroutines and sends
			// the cancel request. The open dialog is closed last.
			mWorker.matchingComplete = true;
			mWorker.CancelMatching();
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();	
		}
		
		public void SetBattleInfo(bool isDummy = true)
		{
			// Writes straight into the shared ApplicationModel battleInfo; the default marks it
			// dummy, and FindingOn passes false.
			BattleInfo binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			binfo.isDummy = isDummy;
		}
		
		//画面が破壊される時用意しておく
		void OnDestroy()
		{
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}
	}


}
