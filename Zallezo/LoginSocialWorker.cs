/*
 * Sends a SocialService request carrying a social type and social id through ProtocolManager and
 * listens for its response. The handler is attached before the request is sent and is detached
 * once a SocialService response arrives.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    public class LoginSocialWorker : MonoBehaviour
    {    
        public SocialLogin social;

        LoginType _loginType;

        public void Start ()
        {
        }
        
        private void ConnectSocial(LoginType type, string socialID)
        {
            // Remembers which social login type was requested.
            _loginType = type;

            string loginId = CustomPlayerPrefs.GetString(PPKey.LoginId);
            SocialService service = new SocialService();

            service.request.socialType = (int)type;
            service.request.socialId = socialID;
            // The handler is subscribed before ProtocolManager.Request so a response cannot arrive
            // without a listener.
            service.onReceiveResponse += OnReceiveResponse;
            ProtocolManager.Request(service);
        }
      
        public void OnReceiveResponse(ProtocolServiceBase service)
        {
            if(service.responseObject is SocialService.Response)
            {
                SocialService.Response response = (SocialService.Response)service.responseObject;

               
                // Only a SocialService.Response detaches the handler; any other response type
                // leaves it attached.
                service.onReceiveResponse -= OnReceiveResponse;
            }
        }

        public void OnReceiveResponseError(ProtocolServiceBase service)
        {
            Debug.Log("OnReceiveResponseError");
        }

        void OnDestroy()
        {
        }
    }
}
