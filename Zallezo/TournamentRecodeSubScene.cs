using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    /// <summary>
    /// Navigation hub for the battle log, replays, tournament record and pack opening; each button
    /// swaps the subscene over 0.5 seconds.
    /// </summary>
    public class TournamentRecodeSubScene : SubScene
    {

			// Use this for initialization
			public override void Start ()
				{
        base.Start();
			}
	
			// Update is called once per frame
			public void Update ()
				{
	
			}

    public void onClickGoLog()
        {
        	MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleLog, 0.5f);
			}

    public void onClickGoReplay()
        {
        	MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Replay, 0.5f);
			}

    public void onClickGoTournamentRecord()
        {
        	MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.TournamentRecord, 0.5f);
			}
    public void onClickOpenPack()
        {
        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.OpenPack, 0.5f);
			}

        /// <summary>
        /// Only login responses are logged; every other response type is ignored without any
        /// effect.
        /// </summary>
        public void OnReceiveResponse(ProtocolServiceBase service)
            {
             if (service.responseObject is Zallezo.ProtocolService.LoginService.Response)
            {
                Zallezo.ProtocolService.LoginService.Response response = (Zallezo.ProtocolService.LoginService.Response)service.responseObject;
                        Debug.Log("ProtocolService.LoginService.Response result=" + response.result);
            }


            }


        //プロトコルエラー
        public void OnReceiveResponseError(ProtocolServiceBase service)
            {
               Debug.Log("OnReceiveResponseError");

            }
    }

}
