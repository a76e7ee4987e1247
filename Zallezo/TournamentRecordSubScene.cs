using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    /// <summary>
    /// Record screen whose only navigation goes back to the main menu.
    /// </summary>
    public class TournamentRecordSubScene : SubScene
    {

         public void onClickGoMenu()
        {
        	MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
			}

        /// <summary>
        /// Logs login responses only; no other response type is handled.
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
