/*
 * Starts the main scene. Start shows the first-login panel when the saved flag asks for it and
 * hides the header. It then treats a sub scene already in the hierarchy as a logged-in session, or
 * else opens the Login or MainMenu sub scene depending on login state. Widgets groups scene
 * references set in the inspector, and the two helper methods forward to the sub scene manager and
 * the header.
 */
using UnityEngine;
using System;

namespace Zallezo
{
    public class MainSceneWorker : SceneWorker
    {
        /// <summary>
        /// Serializable so Unity shows and saves these fields in the inspector; battleStage and
        /// shop are properties, which Unity does not serialize this way.
        /// </summary>
        [Serializable]
        public class Widgets
        {
            public GameObject root2D;
            public GameObject root3D;
            public DeckEditor deckEditor;

            public BattleStage battleStage {get; set;}

            GameObject _shop;
            public GameObject shop
            {
                get
                {
                    return _shop;
                }
                set
                {
                    _shop =value;
                }
            }

            public GameObject ground;
            public Material grayStone;
            public Material crumbleStone;
            public BattleCamera3D battleCamera;
            public UIPanel firstLoginPanel;
        }
        public Widgets widgets = new Widgets();





        public override void Start()
        {
            base.Start();
            // The default of 1 means a device with no saved value counts as a first login.
            if (PlayerPrefs.GetInt(PPKey.FirstLogin,1)==1){
                OverlayFade.FadeOut (0);
                widgets.firstLoginPanel.gameObject.SetActive (true);
            }
            HeaderController.Instance.isVisible = false;
            // A SubScene already placed under this object marks the session as logged in, and no
            // sub scene is chosen here.
            if (gameObject.GetComponentInChildren<SubScene>())
            {
                ApplicationModel.Instance.isLoggedIn = true;
            }
            else
            {
                if(!ApplicationModel.Instance.isLoggedIn)
                {
                    ChangeSubScene(SSType.Login);
                }
                else
                {
                    ChangeSubScene(SSType.MainMenu);
                }

            }



        }

        public void ChangeSubScene(SSType name, float delay = 0f)
        {
            SubSceneManager.Instance.ChangeSubScene(name, delay);
        }

        public void SetHeaderActive(bool isEnabled)
        {
            HeaderController.Instance.isVisible = isEnabled;
        }

    }

}
