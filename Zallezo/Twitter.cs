/*
 * Runs Twitter sign-in through SPTwitter and reports failures to the SocialLogin on the same
 * GameObject. Listeners are added in OnEnable and removed in OnDisable, and OnEnable also starts
 * the SDK if needed. Authen starts authentication, and success loads user data unless it is
 * already present. An auth or data failure logs out and shows its message through SocialLogin.
 */
using UnityEngine;
using System.Collections;
using LitJson;

namespace Zallezo
{

public class Twitter : MonoBehaviour {

	/****** SETINGS! ********/
	private  const string  CONSUMER_KEY 		   = "YOUR_TWITTER_CONSUMER_KEY";	
	private  const string  CONSUMER_SECRET_KEY     = "YOUR_TWITTER_CONSUMER_SECRET";

	/******* BUILT IN EVENTS ********/

	TwitterEventListener _iosTWListener;
    SocialLogin _socialLogin;
	
	void Awake() {
		
		// Both components are looked up on this GameObject; the failure handlers use _socialLogin.
		_iosTWListener = GetComponent<TwitterEventListener>();
        _socialLogin = GetComponent<SocialLogin>();
	}

	void Start(){

	}

	// Use this for initialization 
	public  void OnEnable () {
		SPTwitter.instance.addEventListener ("twitter_inited", OnInitTW);
        SPTwitter.instance.addEventListener("authentication_succeeded", OnAuthTW);
        SPTwitter.instance.addEventListener("authentication_failed", OnAuthTWFailed);
        SPTwitter.instance.addEventListener("user_data_loaded", OnUserLoaded);
        SPTwitter.instance.addEventListener("user_data_failed_to_load", OnUserTWLoadFail);

        // Init runs only when the SDK reports it is not yet started, so enabling again does not
        // start it twice.
        if (!SPTwitter.instance.IsInited)
        {
            SPTwitter.instance.Init();
        }


	}
	
	
	void  OnDisable () {
		SPTwitter.instance.removeEventListener ("twitter_inited", OnInitTW);
        SPTwitter.instance.removeEventListener("authentication_succeeded", OnAuthTW);
        SPTwitter.instance.removeEventListener("authentication_failed", OnAuthTWFailed);
        SPTwitter.instance.removeEventListener("user_data_loaded", OnUserLoaded);
        SPTwitter.instance.removeEventListener("user_data_failed_to_load", OnUserTWLoadFail);
		
	}



	public  void Authen(){
		Debug.Log ("authen------------------");
		SPTwitter.instance.AuthenticateUser ();
	}
	
	public void  OnInitTW()
	{
		Debug.Log ("Init----------TW");
	}
	
	public void  OnAuthTW()
	{
		Debug.Log ("authen --- ok ----");
		// Loads user data when it is missing, otherwise goes straight to OnUserLoaded.
		if(SPTwitter.instance.userInfo == null)
		{
            SPTwitter.instance.LoadUserData();
		}
		else
		{
			OnUserLoaded();
		}        
	}

    public void OnAuthTWFailed()
    {
        // Logs out of Twitter before handing the message to SocialLogin, which releases the input
        // mask and shows it.
        Logout();
        _socialLogin.OnLoginLocalFail("Login failed!");
    }

	
	public void  OnUserLoaded()
	{
		Debug.Log ("user loaded");  
        
        string socialId = string.Empty;
        socialId = SPTwitter.instance.userInfo.id;



        LoginType type = LoginType.Twitter;

	}

    public void OnLoadIOSUser(string data)
    {

        // The payload must parse to a JSON object with an "id_str" key, and anything else goes to
        // OnUserTWLoadFail. For example {"id_str":"42"} stores "42" under the "twID" key.
        JsonData info = JsonMapper.ToObject(data);
        if (info == null || !info.IsObject)
        {
            OnUserTWLoadFail();
            return;

        }


        // LitJson's JsonData implements IDictionary, so the key check can use Contains.
        IDictionary dic = info as IDictionary;
        if (dic == null || !dic.Contains("id_str"))
        {
            OnUserTWLoadFail();
            return;
        }

        string id_str = (string)info["id_str"];
        Debug.Log("---- id ---- " + id_str);
        PlayerPrefs.SetString("twID", id_str);


        OnUserLoaded();
    }

	public  void OnUserTWLoadFail(){
        Logout();
        _socialLogin.OnLoginLocalFail("Can't not load user data");
	}
	
	//------------------------------------
	// LOG OUT
	//------------------------------------
	public void Logout(){
		SPTwitter.instance.LogOut ();
	}
	
}

}
