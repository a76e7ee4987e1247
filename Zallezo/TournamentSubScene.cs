using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    /// <summary>
    /// シーン：トーナメント
    /// </summary>
    public class TournamentSubScene : SubScene
    {
        /// <summary>
        /// Initialised from Start, which calls tmView.init, so this reference must be assigned
        /// before the scene starts.
        /// </summary>
        public TournamentView tmView;
        public GameObject matchList;
        private bool _isMatchList = false;

			// Use this for initialization
			public override void Start ()
				{
        base.Start();
        tmView.init();
			}
	
			// Update is called once per frame
			public void Update ()
				{
	
			}

    public void onClickGoMenu()
        {
        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
			}

    public void onClickGoBattle()
        {
        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.TournamentMatch, 0.5f);
			}


    /// <summary>
    /// Sends a join request for the tournament held in ApplicationModel; the outcome arrives in
    /// OnReceiveResponse, not here.
    /// </summary>
    public void onClickJoinTournament()
    {
        Debug.Log("ok");

        TournamentJoinService service = new TournamentJoinService();
        service.onReceiveResponse += OnReceiveResponse;
        service.onReceiveResponseError += OnReceiveResponseError;

        service.request.tournamentId = MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.tournamentId;
        // Join type 1 is the same value JoinSuccess stores and TournamentView.init checks to show
        // the button as already joined.
        service.request.joinType = 1;
        ProtocolManager.Request(service);
        }

    public void OnClickMatchList() {
        Debug.Log("click match list");
        matchList.GetComponent<BattleList>().Show();

    }

    public void OnReceiveResponse(ProtocolServiceBase service)
        {
        // Both protocol callbacks are shared by every service this scene subscribes to, so the
        // response is told apart by its type.
        if (service.responseObject is LoginService.Response)
            {
            LoginService.Response response = (LoginService.Response)service.responseObject;
            Debug.Log("ProtocolService.LoginService.Response result=" + response.result);
            }
        //オブジェクトがTournamentJoinService.Responseだったら
        else if (service.responseObject is TournamentJoinService.Response)
            {
            TournamentJoinService.Response response = (TournamentJoinService.Response)service.responseObject;
            var data = new DialogData();

            // Status 0 is the only success value; any other status only shows the failure belt and
            // leaves the model unchanged.
            if(response.status == 0) {
                DialogBelt.Create("Join Success", new EventDelegate.Callback(JoinSuccess), string.Empty, NGUIText.Alignment.Left);
            }
            else {
                DialogBelt.Create("Can not join", null, string.Empty, NGUIText.Alignment.Left);
            }
            }

        }
    //プロトコルエラー
    public void OnReceiveResponseError(ProtocolServiceBase service)
        {
        Debug.Log("OnReceiveResponseError");
        }

    /// <summary>
    /// Runs when the success belt is dismissed; the model is updated first so a later init also
    /// shows the joined state.
    /// </summary>
    public void JoinSuccess() {
        MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.joinType = 1;
        tmView.SetTournamentJoin();
    }
    }

}
