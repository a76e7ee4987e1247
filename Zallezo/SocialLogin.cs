/*
 * Links the player account to Facebook. A click starts the SDK if needed, logs in, loads user data
 * and asks the server whether the social id is already linked. A free id is linked at once, and a
 * taken one asks the player whether to overwrite. _socialId and _socialType are shared across
 * these callbacks and are saved to CustomPlayerPrefs on success or sign-out, and Awake and
 * OnDestroy pair the SDK listener registrations.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    public class SocialLogin: MonoBehaviour
    {
        string _socialId;  // Facebook ID
        LoginType _socialType;
        int _status;
        bool mWaitingForAuth;
        bool toLogout;

        // Use this for initialization
        void Awake()
        {
            SA_Singleton<SPFacebook>.instance.addEventListener("facebook_inited", OnInit);
            SA_Singleton<SPFacebook>.instance.addEventListener("authentication_succeeded", OnAuth);
            SA_Singleton<SPFacebook>.instance.addEventListener("user_data_loaded", OnUserDataLoaded);
            SA_Singleton<SPFacebook>.instance.addEventListener("user_data_failed_to_load", OnUserDataLoadFailed);
            SA_Singleton<SPFacebook>.instance.addEventListener("authentication_failed", OnAuthFailed);
        }

        void OnDestroy()
        {
            // Removal runs only when a singleton exists.
            if (SA_Singleton<SPFacebook>.HasInstance)
            {
                SA_Singleton<SPFacebook>.instance.removeEventListener("facebook_inited", OnInit);
                SA_Singleton<SPFacebook>.instance.removeEventListener("authentication_succeeded", OnAuth);
                SA_Singleton<SPFacebook>.instance.removeEventListener("user_data_loaded", OnUserDataLoaded);
                SA_Singleton<SPFacebook>.instance.removeEventListener("user_data_failed_to_load", OnUserDataLoadFailed);
                SA_Singleton<SPFacebook>.instance.removeEventListener("authentication_failed", OnAuthFailed);
            }
        }

        // Use this for initialization
        void Start()
        {
            // Get Facebook id. 
            _socialId = CustomPlayerPrefs.GetString(PPKey.SocialId);
            // Get Social type.
            int type = CustomPlayerPrefs.GetInt(PPKey.SocialType);
            // Restores the saved link; a stored Default type lets LoginFacebook start a new login.
            _socialType = (LoginType)type;
        }

        public void OnFacebookClick()
        {
            Debug.Log ("onclickfacebook", 99);
            if (!SA_Singleton<SPFacebook>.instance.IsInited)
            {
                // Show loading spinner icon.
                LoadingCircle.Play(true);
                // Login continues in OnInit once the SDK raises facebook_inited.
                SA_Singleton<SPFacebook>.instance.Init();
                return;
            }

            LoginFacebook();
        }

        void LoginFacebook()
        {
			// Login is tried only when no social type is set; an account that is already linked
			// gets a dialog instead.
			if(_socialType == LoginType.Default)
			{
				// Requests email and publish permissions; success arrives through OnAuth, failure
				// through OnAuthFailed.
				SA_Singleton<SPFacebook>.instance.Login("email,publish_actions");
                InputMask.enabled = true; // We don't want player interact when Player Login.
			}
			else
			{
				DialogOneButton.Create (
					ClientTextDefs.Cnf_FbConnectedTitle,
					ClientTextDefs.Cnf_FbConnectedMessage
				);
			}
        }


        public void OnInit()
        {
            // Hide loading spinner icon.
            LoadingCircle.Stop(true);
            LoginFacebook();
        }

        void OnAuthFailed()
        {
            // An auth failure is reported the same way as a user data failure.
            OnUserDataLoadFailed();
        }

        void OnAuth()
        {
            // User data is loaded only when the SDK has none yet; both paths end in
            // OnUserDataLoaded.
            if(SA_Singleton<SPFacebook>.instance.userInfo == null)
            {
                SA_Singleton<SPFacebook>.instance.LoadUserData();
            }
            else
            {
                OnUserDataLoaded();
            }
        }

        void OnUserDataLoaded()
        {
			// Set Facebook id.
			_socialId = SA_Singleton<SPFacebook>.instance.userInfo.id;
			// The type becomes Facebook before the server check, so a second click during the
			// check shows the already-connected dialog instead of logging in again.
			_socialType = LoginType.Facebook;
			CheckSocial ();
        }

		void OnUserDataLoadFailed()
        {
			OnLoginLocalFail ("Login Fail, Please try again");
        }

		public void OnSightOut()
        {
			// Only Facebook sign-out calls into an SDK; Twitter and Google just clear the stored
			// values below.
			switch(_socialType)
			{
				case LoginType.Facebook:
					SA_Singleton<SPFacebook>.instance.Logout();
					break;
				case LoginType.Twitter:
					break;
				case LoginType.Google:
					break;
			}
            _socialId = string.Empty;
            _socialType = LoginType.Default;
			// Saving the cleared values means Start reads Default next time.
			CustomPlayerPrefs.SetString(PPKey.SocialId, _socialId);
			CustomPlayerPrefs.SetInt(PPKey.SocialType, (int)_socialType);
        }

		public void OnBack()
		{
			SceneManager.Instance.ChangeScene(ScenePattern.Menu);
		}
        

		void CheckSocial()
		{
            // Starts the spinner that OnReceiveResponse stops.
            LoadingCircle.Play(true);
			var service = new SocialCheckService();
			service.request.socialType = (int)_socialType;
			service.request.socialId = _socialId;
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			ProtocolManager.Request(service);
			}

		public void OnLoginLocalComplete()
		{
            CustomPlayerPrefs.SetString(PPKey.SocialId, _socialId);
            CustomPlayerPrefs.SetInt(PPKey.SocialType, (int)_socialType);
			// toLogout is set only by OnOverwriteOK, so this logout dialog appears only after an
			// overwrite.
			if (toLogout) {
				string message = _socialType.ToString () + " " + ClientTextDefs.SnsConnectSuccessAndToLogin;

				// The dialog gets SceneManager.Instance.Logout as its callback.
				DialogBelt.Create (message, SceneManager.Instance.Logout);
			}
		}

		public void OnLoginLocalFail(string message)
		{
			// Releases the input mask set in LoginFacebook before the message is shown.
			InputMask.enabled = false; // Player can interact now
			DialogBelt.Create (message);
                
		}

		void ConnectSocial()
		{
			string token = CustomPlayerPrefs.GetString(PPKey.LoginId);
			var service = new SocialService();
			service.request.socialType = (int)_socialType;
			service.request.socialId = _socialId;
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			ProtocolManager.Request(service);
		}

		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if (service.responseObject is SocialCheckService.Response)
			{
				var response = (SocialCheckService.Response)service.responseObject;
				// Unsubscribes from the check service only; ConnectSocial subscribes again on the
				// new link service.
				service.onReceiveResponse -= OnReceiveResponse;
				// A result of 0 goes straight to ConnectSocial; any other value asks the player
				// whether to overwrite before connecting.
				switch(response.socialResult)
				{
				case 0:
					ConnectSocial();
					break;
				default:

					LoadingCircle.Stop(true);
					DialogTwoButton.Create (ClientTextDefs.Cnf_FbExistsTitle, ClientTextDefs.Cnf_FbExistsMessage, 
						"OK", "CANCEL", ConstantValue.ColorGreen, ConstantValue.ColorRed,
						OnOverwriteOK, OnOverwriteCancel);
					break;	
				}
			}
			else if (service.responseObject is SocialService.Response)
			{
				var response = (SocialService.Response)service.responseObject;
				// A link response stops the spinner and saves the id and type.
				LoadingCircle.Stop(true);
				OnLoginLocalComplete();
				service.onReceiveResponse -= OnReceiveResponse;
			}
		}

		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
			// As on a cancel, the type goes back so that a later click may start login again.
			_socialType = LoginType.Default;
		}

		void OnOverwriteOK()
		{
			// Marks that the player is sent to log in again once the overwrite completes.
			toLogout = true;
			ConnectSocial();
		}

		void OnOverwriteCancel()
		{
			// Resetting the type lets a later click start login again.
			_socialType = LoginType.Default;
		}
    }
}
