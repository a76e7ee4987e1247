/*
 * Runs the ranked match screen. On start it registers itself as the battle menu to return to and
 * fills the deck list. Starting a search writes the selected deck into the shared battle info,
 * then has the MatchingWorker on the same GameObject send a request with condition 1. Once the
 * worker reports a connection, a coroutine resends the request with condition 0 after five
 * seconds. Cancelling unhooks both worker events and calls the DialogManager; it can come from the
 * cancel button, from the waiting dialog's count reaching zero, or from the worker's wait
 * coroutine, which is given OnClickCancel as its callback.
 */
using UnityEngine;
using System.Collections;
using Zallezo.ProtocolService;


namespace Zallezo
{
	public class NormalMatchSubScene : SubScene
	{
		public GameObject MatchingPanel;             // マッチングしてる最中に表示されるパネル
		public UISprite NowFindingSprite; 				// NowFinding anim
		private bool isFinding; 						// 探してる最中のフラグ
		private DialogWaitingWithButton countdialog;			// 対戦相手を探してる最中のダイアログ
		private MatchingWorker mWorker;
		private float timer = 0f;

		public int userDeckCount = 5;
		public int selectDeckId = -1;
		public DeckListPanel deckListPanel;
		public UILabel Rating;

		public override void Awake ()
		{
			// The worker must be a component on this same GameObject, because every search, resend
			// and cancel goes through this reference.
			mWorker = gameObject.GetComponent<MatchingWorker> ();
		}

		public override void Start ()
		{
			base.Start ();
			MonoBehaviourSingleton<SubSceneManager>.Instance.returnBattleMenuSubSceneType = SSType.NormalMatch;
			MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM (BgmPlayType.NormalMain);
			Rating.text = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.rating.ToString();
			// The key is written before the dialog opens, so the first-visit dialog appears only
			// while the preference is absent.
			if(!PlayerPrefs.HasKey(PPKey.VisitNormalMatch))
			{
				PlayerPrefs.SetInt(PPKey.VisitNormalMatch,1);
				DialogBelt.Create(ClientTextDefs.VisitNormalMatch,null,"OK");
			}
			// Coming back from the deck editor, the list is rebuilt here in Start and StartUI only
			// animates it; from any other screen StartUI rebuilds and animates it itself.
			if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckSelectForEdit)
			{
				deckListPanel.InitListByApplicationModel();
			}
		}
		
		public override void StartUI ()
		{
			base.StartUI ();
			if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckSelectForEdit)
			{
				deckListPanel.StartAnimation();
			}
			else
			{
				deckListPanel.InitListByApplicationModel();
				deckListPanel.StartAnimation();
			}
		}
		
		void Update()
		{
			// Polled every frame: when the waiting dialog's count reaches zero or below, the
			// search is cancelled as if the user had pressed cancel. OnClickCancel clears
			// countdialog, so this check does not fire again on the next frame.
			if(countdialog != null)
			{
				if(countdialog.count <= 0)
				{
					OnClickCancel();
				}
			}
		}


		#region Transit アプリケーション遷移

		
		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.PlayMenu, 0.5f);
		}

		public void onClickGoBattle()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.BattleStage, 0.5f);
		}

		public void onClickGoDeckEditor(){
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit,0.5f);
		}

		#endregion


		#region Response ロード通信

		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if(service.responseObject is LoginService.Response)
			{
				LoginService.Response res = (LoginService.Response)service.responseObject;
				Debug.Log("ProtocolService.LoginService.Response result=" + res.result );
			}
		}


		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");

		}

		#endregion


		#region Buttons ボタン

		public void OnClickStart()
		{
			// With no deck selected nothing happens, since SetBattleInfo reads the deck's id,
			// custom flag and champion.
			if(deckListPanel.selectedDeck == null)return;
			SetBattleInfo();
			// OnClickCancel removes both handlers again, while OnConnectSuccess and
			// OnCancelConnection each remove their own handler once it fires.
			mWorker.onConnectionError += new SocketWorker.OnConnectionError(OnCancelConnection);
			mWorker.connectSuccess += new SocketWorker.OnConnectSuccess(OnConnectSuccess);
			mWorker.condition = 1;

			mWorker.SendMatching();		// 通信開始
			countdialog = DialogWaitingWithButton.Create(new  EventDelegate.Callback(OnClickCancel),"NOW FINDING...");			// カウントダイアログ
			Analytics.SendMatchSearchStart();
			mWorker.matchingComplete = false;

			// The wait coroutine is started on the worker and kept in workMatchingWait, so it
			// belongs to the worker and not to this scene.
			mWorker.workMatchingWait = mWorker.WorkMatchingWait(OnClickCancel);
			mWorker.StartCoroutine(mWorker.workMatchingWait);
		}

		public void OnClickCancel()
		{
			mWorker.matchingComplete = true;
			countdialog = null;		// カウントダイアログを閉じる
			mWorker.CancelMatching();
			// The string form here matches the string form used in OnConnectSuccess, so a resend
			// that is still waiting out its five seconds is dropped.
			StopCoroutine("CoResendMatchingWithoutRating");
			mWorker.connectSuccess -= new SocketWorker.OnConnectSuccess(OnConnectSuccess);
			mWorker.onConnectionError -= new SocketWorker.OnConnectionError(OnCancelConnection);
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}

		#endregion


		#region Search

		void OnConnectSuccess()
		{
			mWorker.connectSuccess -= new SocketWorker.OnConnectSuccess(OnConnectSuccess);
			// The handler unsubscribes before the resend is scheduled, so a later connection
			// success cannot schedule a second resend.
			StartCoroutine("CoResendMatchingWithoutRating");
		}

		void OnCancelConnection()
		{
			mWorker.onConnectionError -= new SocketWorker.OnConnectionError(OnCancelConnection);
			StopCoroutine("CoResendMatchingWithoutRating");
		}

		/// <summary>
		/// Waits five seconds, then sends a second request with condition 0 through the same
		/// worker. A connection error or a cancel during the wait stops it before it sends.
		/// </summary>
		IEnumerator CoResendMatchingWithoutRating()
		{
			yield return new WaitForSeconds(5.0f);	// いったん5秒
			mWorker.condition = 0;
			mWorker.SendMatching();		// 通信開始
		}

		#endregion

		#region NPC

		public void OnNPCClick(GameObject go)
		{
			NPCListItem click_item = go.GetComponent<NPCListItem>();

			// As with a ranked search, no practice match starts without a selected deck.
			if(deckListPanel.selectedDeck == null)return;
			SetBattleInfo();

			// Unlike OnClickStart, this path subscribes to no worker events and does not keep the
			// dialog in countdialog, so the countdown check in Update does not cover it.
			mWorker.npc_id = click_item.Info.npcId;
			mWorker.SendPracticeMatching();

			// dialogの開く順番。
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();

			DialogWaitingWithButton.Create(new EventDelegate.Callback(OnClickCancel),"NOW FINDING...");
			Analytics.SendMatchSearchStart();

			mWorker.matchingComplete = false;

			mWorker.workMatchingWait = mWorker.WorkMatchingWait(OnClickCancel);
			mWorker.StartCoroutine(mWorker.workMatchingWait);
			
			
		}

		#endregion

		/// <summary>
		/// Copies the selected deck's id and custom flag into the shared battle info and clears the
		/// replay fields, so replay state from an earlier battle is not carried into this match.
		/// The deck's champion goes to TempData with level 0. Callers check that selectedDeck is
		/// not null first.
		/// </summary>
		public void SetBattleInfo(){
			BattleInfo b = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			b.isDummy = false;
			b.deckNo = deckListPanel.selectedDeck.deckId;
			b.isCustom = deckListPanel.selectedDeck.isCustom;
			b.isReplay = false;
			b.replayData = null;
			b.battle_type = BattleType.NormalMatch;
			TempData.currentChampionMid = deckListPanel.selectedDeck.champion.championMid;
			TempData.currentChampionLevel = 0;
		}

		private void OnDestroy()
		{
			// バトル中に戻ってきた場合のダイアログの重複対策
			if(MonoBehaviourSingleton<DialogManager>.Instance != null)
			{
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			}

		}
		
	}
}
