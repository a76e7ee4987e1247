/*
 * Switches between the friend, message, block-list and user-detail windows inside one subscene.
 * Each switch first hides all four through DisableAll so only one stays active, then shows the
 * requested window; the three tab buttons also tween in a matching title. FriendList opens the
 * detail window through UserDetail. OnExitUserDetail returns to the list the user came from by
 * reading TemporaryData.isBlockingUser.
 */
using UnityEngine;
using Zallezo.ProtocolService;


namespace Zallezo
{
	public class FriendSubScene : SubScene {
	
		public GameObject friendWD;
		public GameObject mesgWD;
		public GameObject userDetaiWD;
        public GameObject blackList;
		
		
		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
		}


		public void OnClickMesgBtn ()
		{
			DisableAll ();
			mesgWD.SetActive (true);
			title = "MESSAGE";
			MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenIn (title);
		}

		public void OnClickFriendBtn ()
		{
			DisableAll ();
			friendWD.SetActive (true);
			title = "FRIEND";
			MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenIn (title);
		}

        public void OnClickBlacklist()
        {
            DisableAll();
            blackList.SetActive(true);
            title = "BLACK LIST";
            MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenIn(title);
        }

		public void OnExitUserDetail ()
		{
			DisableAll ();
            
           // FriendList sets this flag on each row click: true for rows of a BlackList, false for
           // friend rows.
           if(Singleton<TemporaryData>.Instance.isBlockingUser){
                blackList.SetActive(true);
            }else{
                friendWD.SetActive (true);
            }
			
		}

		public void UserDetail ()
		{
			DisableAll ();
		
			userDetaiWD.SetActive (true);
		}
		
		void DisableAll ()
		{
			friendWD.SetActive (false);
			mesgWD.SetActive (false);
			userDetaiWD.SetActive (false);
			blackList.SetActive(false);
		}
	
	}
}
