/*
 * Keeps help overlay widgets pinned over battle objects on screen. Start collects the target
 * objects from BoxController's help objects and from the battle stage's hand console and time
 * board. Every frame, each widget is placed by projecting its target through the target layer's
 * camera into viewport space, then back out through the widget layer's camera. The mana widget
 * also fades out when the turn changes, then fades back in over the mana display of the side whose
 * turn it is.
 */
using UnityEngine;

namespace Zallezo
{
    public class HelpUiPosition : MonoBehaviour
    {
        /// <summary>
        /// These targets are public, but Start overwrites them, except the widgets, so values set
        /// in the inspector are replaced.
        /// </summary>
        public GameObject vanguard;
        public GameObject wing;
        public GameObject rear;
        public GameObject aspiroi;
        public GameObject mana;
        public GameObject enemyMana;
        public GameObject clock;

        public UIWidget vanguardWidget;
        public UIWidget wingWidget;
        public UIWidget rearWidget;
        public UIWidget aspiroiWidget;
        public UIWidget manaWidget;
        public UIWidget clockWidget;

        public BattleStage scene;

        private Camera mUICam;
        private Camera mGameCam;

        private bool isManaFade;
        /// <summary>
        /// Starts as true, so if the stage first reports the enemy's turn, the first Update begins
        /// a fade.
        /// </summary>
        private bool myTurn;

        void Start()
        {
			scene = MonoBehaviourSingleton<BoxController>.Instance.widgets.battleCamera.stage3D.scene;
            vanguard = MonoBehaviourSingleton<BoxController>.Instance.helpObject.Vangurd;
            wing = MonoBehaviourSingleton<BoxController>.Instance.helpObject.wing;
            rear = MonoBehaviourSingleton<BoxController>.Instance.helpObject.Gard;
            aspiroi = MonoBehaviourSingleton<BoxController>.Instance.helpObject.Aspiroi;
            enemyMana = MonoBehaviourSingleton<BoxController>.Instance.helpObject.enemyMana;
            mana = scene.widgets.handConsole.wgt.manaTransForHelp.gameObject;
            clock = scene.widgets.timeBoard.widgets.lightButton;
            isManaFade = false;
            myTurn = true;


        }

        // Update is called once per frame
        void Update()
        {
            HelpUpdate();
        }

        void MoveHelpWidget(GameObject target, UIWidget helpWidget)
        {
            // Both cameras are looked up by layer on every call, so each target and widget can sit
            // on a different layer.
            mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
            mUICam = NGUITools.FindCameraForLayer(helpWidget.gameObject.layer);

            Vector3 pos = mGameCam.WorldToViewportPoint(target.transform.position);
            Vector3 uiPos = mUICam.ViewportToWorldPoint(pos);
            // z is set to 0 so the widget stays flat on the UI plane, whatever depth the
            // projection returned.
            uiPos.z = 0f;

            helpWidget.gameObject.transform.position = uiPos;

        }

        void HelpUpdate()
        {
            MoveHelpWidget(vanguard, vanguardWidget);
            MoveHelpWidget(wing, wingWidget);
            MoveHelpWidget(rear, rearWidget);
            MoveHelpWidget(aspiroi, aspiroiWidget);
            MoveHelpWidget(clock, clockWidget);

            // A turn change is seen by comparing the stage flag with the last value stored here.
            if (myTurn != scene.isMyTurn)
            {
                myTurn = scene.isMyTurn;
                isManaFade = true;
            }

            if (isManaFade == true)
            {
                // Drops by 0.1 each frame, so going from full to below 0.01 takes about ten
                // frames. During the fade the widget is not moved and stays over the old side's
                // mana.
                manaWidget.alpha -= 0.1f;
                if (manaWidget.alpha < 0.01f)
                    isManaFade = false;
            }
            else
            {
                // Only outside a fade does the widget follow your mana or the enemy's. It rises by
                // 0.1 per frame and is capped at 1.
                if (scene.isMyTurn == true)
                    MoveHelpWidget(mana, manaWidget);

                else
                    MoveHelpWidget(enemyMana, manaWidget);
                    
                manaWidget.alpha += 0.1f;
                if (manaWidget.alpha > 1f)
                    manaWidget.alpha = 1f;
            }
        }

    }
}
