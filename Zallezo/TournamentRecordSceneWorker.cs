using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    /// <summary>
    /// Unlike the subscenes, this worker changes whole scenes through SceneManager, not subscenes.
    /// </summary>
    public class TournamentRecordSceneWorker : SceneWorker
        {

			// Update is called once per frame
			public override void Update ()
				{
	
			}

			public void onClickGoMenu()
				{
					MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Menu);
				}

       /// <summary>
       /// Changes to the login scene; nothing shown here clears user data first.
       /// </summary>
       public void onClickLogout()
				{
           Debug.Log("scene change!!");
					MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.LoginZalleZo);
				}

 			public void onClickGoBattle()
				{
                    Debug.Log("scene change!!");
					MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Battle);
				}

       public void onClickGoReplay()
				{ 
           Debug.Log("scene change!!");
					MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Replay);
				}

        /// <summary>
        /// Logs login responses only; any other response is ignored.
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
