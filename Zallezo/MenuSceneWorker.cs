/*
 * Runs the main menu scene. Start caches the InviteBattleWorker on the same GameObject, sends a
 * heartbeat request and destroys the object named "Label_UID". Most buttons only switch scenes
 * through the SceneManager singleton. Heartbeat, invite and tournament requests all send their
 * replies to one OnReceiveResponse, which picks a branch by the runtime type of responseObject. A
 * tournament success stores a TournamentInfo on ApplicationModel and then changes scene. An invite
 * success stores the opponent id and opens an Accept/Cancel dialog that forwards to battleWorker.
 * Errors are only logged.
 */
using UnityEngine;
using UnityEngine.UI;
using Zallezo;
using Zallezo.ProtocolService;
using System.IO;

namespace Zallezo
{
	public class MenuSceneWorker : SceneWorker
	{	
		public UILabel name;
		public UILabel gold;
		public UILabel packnum;
		public GameObject PopupPanel;
		public GameObject	inviteIcon;


		/// <summary>
		/// Set in Start and read by the invite handlers below, so those handlers depend on Start
		/// having run with an InviteBattleWorker on this GameObject.
		/// </summary>
		private InviteBattleWorker	battleWorker = null;
		
		public override void Start(){

			// Cached before any request goes out, so the invite branch of OnReceiveResponse can
			// use it when a reply arrives.
			this.battleWorker	= GetComponent<InviteBattleWorker>();
			this.CheckHaveInviteBattle();

			MonoBehaviourSingleton<AdSDKManager>.Instance.UpdateUserId ();
			UserInfo user = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo;
			
			GrowthPushManager.SetEvent("Login");
			GameObject uidlabel = GameObject.Find("Label_UID");
			Object.Destroy(uidlabel);
			
		}

		public override void Update(){
		}
		
		/// <summary>
		/// 招待者から、招待IDを受け取ったかどうかをチェックする
		/// </summary>
		public void	CheckHaveInviteBattle()
		{
			// Each call builds a new service and subscribes this worker's two handlers, so the
			// reply is routed through the shared type checks in OnReceiveResponse.
			HeartBeatService service	= new HeartBeatService();
			service.onReceiveResponse		+=	this.OnReceiveResponse;
			service.onReceiveResponseError	+=	this.OnReceiveResponseError;
			ProtocolManager.Request( service );	
		}
		
		/// <summary>
		/// 対戦依頼
		/// </summary>
		public void OnInviteBattleClick()
		{
			InviteBattleService service		= new InviteBattleService();
			service.onReceiveResponse		+=	this.OnReceiveResponse;
			service.onReceiveResponseError	+=	this.OnReceiveResponseError;
			ProtocolManager.Request( service );	
		}

		public void	OnAcceptInviteBattle()
		{
			// Called from the Accept button of the dialog opened in OnReceiveResponse; enermyId
			// has already been set before that dialog opens.
			this.battleWorker.SendConfirmOK();	
		}
		
		public void	OnCancelInviteBattle()
		{
			this.battleWorker.SendConfirmNO();	
		}





		public void onClickLogout(){
	 		MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.LoginZalleZo);
		}

		public void onClickMessage(){
	 		MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.WindowTransition);
		}

		public void onClickGoShop(){
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Shop);
		}
		public void onClickGoOpenDeck(){
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.OpenPack);
		}
		public void onClickGoTodayQuest(){
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.TodaysQuest);
		}
		
		public void onClickGoNormalMatch(){
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.NormalMatch);
		}

		public void onClickGoDuel(){
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.GPSMatch);
		}

		public void onClickGoTournament(){
		  // The tournament button does not change scene here; the scene changes only after the
		  // server answers with status 0.
		  LoadTournament();

		}
		public void onClickGoAcademy(){
		}

		public void onClickGoDeckEditor(){
			// Opens the deck editor as a sub-scene through SubSceneManager rather than replacing
			// the whole scene.
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit , 0.5f , false);
		}
		public void OnSNSClick(){
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.LoginSocial);
		}

		public void TrueActivePopupPanel(){
			// Looks up direct children by name, shows the "Sprite" child and resets the
			// PopupWindow scale to 1 on every axis.
			PopupPanel.transform.FindChild("Sprite").gameObject.SetActive(true);
			PopupPanel.transform.Find("PopupWindow").localScale = new Vector3(1, 1, 1);
		}

		public void FalseActivePopupPanel(){
			PopupPanel.transform.FindChild("Sprite").gameObject.SetActive(false);
		}

		public void  LoadTournament(){
			TournamentService service						= new TournamentService();
			service.onReceiveResponse		+=	this.OnReceiveResponse;
			service.onReceiveResponseError	+=	this.OnReceiveResponseError;
			ProtocolManager.Request( service );	
		}

		public void onClickGoMarket(){
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Market);
		}

		/// <summary>
		/// Tests each known response type in turn with separate if blocks, so one handler serves
		/// every request this worker sends.
		/// </summary>
		public void OnReceiveResponse( Zallezo.ProtocolService.ProtocolServiceBase service )
		{
			if(service.responseObject is Zallezo.ProtocolService.LoginService.Response){
				Zallezo.ProtocolService.LoginService.Response response = (Zallezo.ProtocolService.LoginService.Response)service.responseObject;

				Debug.Log ( "ProtocolService.LoginService.Response result=" + response.result );
			}

			if(service.responseObject is Zallezo.ProtocolService.TournamentService.Response){
				Zallezo.ProtocolService.TournamentService.Response response = (Zallezo.ProtocolService.TournamentService.Response)service.responseObject;
				// Only status 0 is treated as success; any other status falls through with no
				// feedback.
				if (response.status == 0) {
					TournamentInfo	tournament 	= new TournamentInfo();
					tournament.tournamentId		= response.tournamentId;
					tournament.term				= response.term;
					tournament.information		= response.information;
					tournament.entryFlag		= response.entryFlag;
					tournament.joinType			= response.joinType;
					tournament.worldHost		= response.worldHost;
					tournament.worldPort		= response.worldPort;
					tournament.dataURL			= response.dataURL;
					
					// Stored before the scene change so the tournament scene can read it from
					// ApplicationModel.
					MonoBehaviourSingleton<ApplicationModel>.Instance.tournament	= tournament;
					MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Tournament);
				}
			}
			if(service.responseObject is Zallezo.ProtocolService.HeartBeatService.Response){
				Zallezo.ProtocolService.HeartBeatService.Response response = (Zallezo.ProtocolService.HeartBeatService.Response)service.responseObject;
				if (response.status == 0) {

				}
			}

			if(service.responseObject is Zallezo.ProtocolService.InviteBattleService.Response){
				Zallezo.ProtocolService.InviteBattleService.Response response = (Zallezo.ProtocolService.InviteBattleService.Response)service.responseObject;
				if (response.status == 0) {
					
					int uid	= response.battleUid;
					string name = response.battleName;
					// Set before the dialog is created so that SendConfirmOK and SendConfirmNO act
					// on this opponent.
					this.battleWorker.enermyId	=	uid;

					string title	= string.Format( "{0} invited you to battle", uid );
					DialogTwoButton.Create(title, "Accept", "Cancel", OnAcceptInviteBattle, OnCancelInviteBattle);

				}
			}

		}

		public void OnReceiveResponseError( Zallezo.ProtocolService.ProtocolServiceBase service )
		{
			Debug.Log ( "OnReceiveResponseError" );
		}

		public void OnClickTest()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.MovieTest);
		}


	}
}
