/*
 * Drives the play menu. Each navigation handler switches the sub-scene with a 0.5 second
 * transition, and each OnHold handler opens a dialog with that mode's text. LoadTournament
 * requests tournament data and moves to the tournament screen only when the response status is 0.
 * The central panel is hidden in Awake and shown in StartUI. When the application model flags the
 * battle tutorial, Start turns the six mode buttons into blank, disabled 100 by 100 placeholders
 * and points the tutorial arrow at the tutorial button.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
	//プレイメニュー画面の管理
	public class PlayMenuSubScene : SubScene
	{
		public UIPanel centralPanel;
		public GLStandardButton NormalB;
		public GLStandardButton DuelB;
		public GLStandardButton TornamentB;
		public GLStandardButton FriendB;
		public GLStandardButton EventB;
		public GLStandardButton PracticeB;
		public GLStandardButton TutorialB;

		public UISprite NormalSprite;
		public UISprite DuelSprite;
		public UISprite TornamentSprite;
		public UISprite FriendSprite;
		public UISprite EventSprite;
		public UISprite PracticeSprite;

		public UILabel ratingLabel;

		public UISprite NormalButtonScale;
		public UISprite DuelButtonScale;
		public UISprite TornamentButtonScale;
		public UISprite FriendButtonScale;
		public UISprite EventButtonScale;
		public UISprite PracticeButtonScale;
		public UISprite TutorialButtonScale;

		public Vector2 initialScale = new Vector2 (148, 168);

		public Transform tutorialArrowTarget;
		/// <summary>
		/// Vertical offset added to the arrow target's local position; tutorialActiveDelay is the
		/// wait in seconds before the arrow is placed and shown.
		/// </summary>
		public float tutorialDisplacePosiion;
		public float tutorialActiveDelay;

		public override void Awake ()
		{
			base.Awake ();
			centralPanel.gameObject.SetActive (false);
		}
		
		public override void Start ()
		{
			base.Start();
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.battleTutorial)
			{
				TutorialButtonState ();
			}

			ratingLabel.text = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.rating.ToString ();


			// Runs on every visit, after the tutorial branch, so the friend button is always
			// disabled and its sprite tinted half grey.
			FriendB.isEnabled = false;
			FriendSprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}

		public override void StartUI(){
			base.StartUI ();
			centralPanel.gameObject.SetActive (true);
		}


		/// <summary>
		/// Clears the labels, resizes the six mode buttons to 100 by 100, swaps their base sprite
		/// and hides their icons. Only TutorialB is made active.
		/// </summary>
		public void TutorialButtonState()
		{
			NormalB.SetText (string.Empty);
			DuelB.SetText (string.Empty);
			TornamentB.SetText (string.Empty);
			FriendB.SetText (string.Empty);
			EventB.SetText (string.Empty);
			PracticeB.SetText (string.Empty);

			NormalButtonScale.width = 100;
			NormalButtonScale.height = 100;
			
			DuelButtonScale.width = 100;
			DuelButtonScale.height = 100;
			
			TornamentButtonScale.width = 100;
			TornamentButtonScale.height = 100;
			
			FriendButtonScale.width = 100;
			FriendButtonScale.height = 100;
			
			EventButtonScale.width = 100;
			EventButtonScale.height = 100;

			PracticeButtonScale.width = 100;
			PracticeButtonScale.height = 100;

			NormalB.normalSprite = "play_btn_base_none";
			DuelB.normalSprite = "play_btn_base_none";
			TornamentB.normalSprite = "play_btn_base_none";		
			FriendB.normalSprite = "play_btn_base_none";
			EventB.normalSprite = "play_btn_base_none";
			PracticeB.normalSprite = "play_btn_base_none";


			NormalSprite.gameObject.SetActive (false);
			DuelSprite.gameObject.SetActive (false);
			TornamentSprite.gameObject.SetActive (false);
			FriendSprite.gameObject.SetActive (false);
			EventSprite.gameObject.SetActive (false);
			PracticeSprite.gameObject.SetActive (false);

			// This turns off the button components themselves; their GameObjects stay active and
			// still show the blank base sprite.
			NormalB.enabled  = false;
			DuelB.enabled  = false;
			TornamentB.enabled  = false;
			FriendB.enabled  = false;
			EventB.enabled = false;
			PracticeB.enabled = false;

			TutorialB.gameObject.SetActive (true);

			// The position is read now, not when the delayed call runs, and raised by the offset:
			// a target at y 200 with an offset of 80 puts the arrow at y 280.
			Vector3 arrowPosition = tutorialArrowTarget.transform.localPosition;
			arrowPosition.y += tutorialDisplacePosiion;
			LeanTween.delayedCall(tutorialActiveDelay,()=>{
				MonoBehaviourSingleton<TutorialController>.Instance.SetArrowPosition(arrowPosition, true);;
				MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(true);
			});
		}

		public void onClickGoNormalMatch()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.NormalMatch, 0.5f);
		}

		public void onClickGoDuel()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.Duel, 0.5f);
		}

		public void onClickGoPractice()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.PracticeBattle, 0.5f);
		}
		
		public void OnClickGoMenu(){

			// All tutorial UI is switched off before leaving, on both this path and the tutorial
			// path.
			MonoBehaviourSingleton<TutorialController>.Instance.TutorialAllActiveChange(false);
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
		}

		public void onClickGoTutorial()
		{
			MonoBehaviourSingleton<TutorialController>.Instance.TutorialAllActiveChange(false);
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.Tutorial, 0.5f);
		}

		public void onClickGoGamBit(){
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.GamBit, 0.5f);
		}


		public void LoadTournament(){
			TournamentService service = new TournamentService();
			service.onReceiveResponse += new ProtocolService.ProtocolServiceBase.OnReceiveResponse (OnReceiveResponse);
			service.onReceiveResponseError += new ProtocolService.ProtocolServiceBase.OnReceiveResponse (OnReceiveResponseError);	
			ProtocolManager.Request(service);
		}

		#region ServiceCallback
		
		
		
		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			
			if(service.responseObject is TournamentService.Response)
			{
				TournamentService.Response res = (TournamentService.Response)service.responseObject;
				
				// Only status 0 builds a TournamentInfo. Any other status, or a response of
				// another type, leaves the screen unchanged. The info is stored on the
				// ApplicationModel before the sub-scene change is requested.
				if(res.status == 0){
					TournamentInfo info = new TournamentInfo();
					info.tournamentId = res.tournamentId;
					info.term = res.term;
					info.information = res.information;
					info.entryFlag = res.entryFlag;
					info.joinType = res.joinType;
					info.worldHost = res.worldHost;
					info.worldPort = res.worldPort;
					info.dataURL = res.dataURL;
					MonoBehaviourSingleton<ApplicationModel>.Instance.tournament = info;

					MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene( SSType.Tournament, 0.5f);


				}					
			}
		}
		
		
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
			
		}
		
		#endregion

		/// <summary>
		/// Hides every mode button except the one that matches matchtype. The tournament button is
		/// tested against "Tournament".
		/// </summary>
		public void DecisionMoveWord(string matchtype){
			// Matches are exact and case-sensitive. A value that matches none of the six hides all
			// of them, and buttons are only ever hidden here, never re-shown. The tutorial button
			// is never touched.
			if (matchtype != "Normal") {
				NormalB.gameObject.SetActive (false);
			}

			if (matchtype != "Duel") {
				DuelB.gameObject.SetActive (false);
			}

			if (matchtype != "Tournament") {
				TornamentB.gameObject.SetActive (false);
			}

			if (matchtype != "Friend") {
				FriendB.gameObject.SetActive (false);
			}

			if (matchtype != "Event") {
				EventB.gameObject.SetActive (false);
			}

			if (matchtype != "Practice") {
				PracticeB.gameObject.SetActive (false);
			}
		}
	
		public void DescriptionDialogCreate()
		{
			DialogBelt.Create("Initial description",null,"OK",NGUIText.Alignment.Left);
		}

		public void OnHoldNormal()
		{
			DialogBelt.Create(ClientTextDefs.VisitNormalMatch,null,"OK");
		}
		
		public void OnHoldDuel()
		{
			DialogBelt.Create(ClientTextDefs.VisitDuel,null,"OK");
		}
		
		public void OnHoldPractice()
		{
			DialogBelt.Create(ClientTextDefs.VisitPractice,null,"OK");
		}
		
		public void OnHoldGambit()
		{
			DialogBelt.Create(ClientTextDefs.VisitGambit,null,"OK");
		}
		
	}
}
