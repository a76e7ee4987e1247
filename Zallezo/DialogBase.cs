/*
 * Base behaviour for NGUI dialogs: it builds the list of elements that animate in and out, fills
 * labels, button text, button colours and click handlers from a DialogData, and destroys the
 * dialog after its exit animation. Awake puts a background entry for the dialog's UIPanel at the
 * head of baseUi and appends the inspector uiList. Start then hands baseUi to UITweenManager to
 * fade and slide in. Init must set dialogData before InitUI runs, since InitUI and
 * GetEventDelegate read its dictionaries. Close and StandardClose play the exit tweens on baseUi
 * and schedule CloseWindow half a second later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    public class DialogBase : MonoBehaviour
    {
        protected const string TRANS_IN_KEY = "TransitionIn";
        protected const string TRANS_OUT_KEY = "TransitionOut";
        /// <summary>
        /// Prefixes joined to a button GameObject's name to form textData and colorData keys; a
        /// button named ButtonCenter is looked up as button_label_ButtonCenter and
        /// button_color_ButtonCenter.
        /// </summary>
        protected const string BUTTON_LABEL = "button_label_";
        protected const string BUTTON_COLOR = "button_color_";

        /// <summary>
        /// UIListの配列
        /// </summary>
        public List<RectTweenInfo> uiList;

        /// <summary>
        /// UIListが画像か判定するフラグ
        /// </summary>
        public bool rectTweenInfoSpriteFlag;

        /// <summary>
        /// アニメーションの間隔
        /// </summary>
        public float uiDelay = 0.10f;
        
        /// <summary>
        /// 初期リストに必ずあるUI
        /// </summary>
        protected List<RectTweenInfo> baseUi = new List<RectTweenInfo>();

        /// <summary>
        /// ダイアログのデータ
        /// </summary>
        public DialogData dialogData { get; set; }

        /// <summary>
        /// Subclasses that override Awake need to call this base version, or baseUi stays empty and
        /// the dialog neither tweens in nor out.
        /// </summary>
        protected virtual void Awake()
        {
            // dialog時に毎回必要なbgを追加する
            var temp = GetComponent<UIPanel>();
            // A panel is added when none exists, so the background entry has a UIRect to tween
            // unless the sprite flag below leaves it empty.
            temp = temp == null ? gameObject.AddComponent<UIPanel>() : temp;

            var bgRectTween = new RectTweenInfo();
            // When rectTweenInfoSpriteFlag is set, the background entry keeps no rect.
            // UITweenManager's list methods skip entries whose rect is null, so the panel is then
            // not animated.
            if (!rectTweenInfoSpriteFlag)
            {
                bgRectTween.rect = temp;
            }

            bgRectTween.delay = 0.10f;
            baseUi.Add(bgRectTween);

            // baseUi is built only here, so entries added to uiList after Awake are not animated
            // by Start or by the close methods.
            if (uiList != null)
            {
                baseUi.AddRange(uiList);
            }
        }
		
        /// <summary>
        /// Start this instance.
        /// </summary>
        public virtual void Start()
        {
            //開いた瞬間のアニメーション処理の登録
			UITweenManager.Instance.RectTweenIn(baseUi);
        }
        
        private void Update()
        {
            
        }
        
        /// <summary>
        /// DialogViewController経由のInit処理
        /// DialogManager.Instance.OpenDialogで使用
        /// </summary>
        public void Init(DialogData dialog)
        {
            dialogData = dialog;

            //ui文字とか色の情報を代入する処理
            InitUI();
        }

        /// <summary>
        /// baseのcloseメソッド
        /// </summary>
        public virtual void Close()
        {
            //全てのUIの初期化処理
			UITweenManager.Instance.DialogRectTweenOut(baseUi, uiDelay);

            // The 0.5 second wait equals UITweenManager's default duration, so at that setting the
            // object is destroyed once the exit tweens have run; a duration set above 0.5 would
            // not finish before the destroy.
            LeanTween.delayedCall(0.5f, CloseWindow);
        }

        /// <summary>
        /// closeするボタンのアニメーションが適応されるUI×デフォルトの初期UI
        /// インゲーム系で使用
        /// </summary>
        public virtual void StandardClose()
        {
            //全てのUIの初期化処理
            UITweenManager.Instance.DialogRectTweenOut(baseUi, uiDelay, true);
            
            // Unlike Close, passing true above lets entries marked isOnlyAlpha fade in place
            // without sliding down; the destroy delay is the same.
            LeanTween.delayedCall(0.5f, CloseWindow);
        }

        /// <summary>
        /// ウィンドウ除去処理
        /// </summary>
        protected virtual void CloseWindow()
        {
            // If the component was destroyed before the delayed call fires, reading gameObject
            // throws, and the catch logs a message instead of letting the exception leave the
            // LeanTween callback.
            try
            {
                if (gameObject != null && !gameObject.Equals(null))
                {
                    Destroy(gameObject);
                }
            }
            catch (Exception)
            {
                Debug.Log("missing this \"gameObject\".");
            }
        }

        //UIに文言を表示するための情報を設定する
        public virtual void InitUI()
        {
            // ダイアログ生成時にラベルの文字リストに入っている文字列で書き換える //
            UILabel[] labelList = GetComponentsInChildren<UILabel>();
            
            // GetComponentsInChildren is called without includeInactive, so only active children
            // are found. Each label whose GameObject name is a textData key gets that string; for
            // example, a label named Message receives textData["Message"].
            foreach (UILabel label in labelList)
            {
                string name = label.gameObject.name;
                if (dialogData.textData.ContainsKey(name))
                {
                    label.text = dialogData.textData[name];
                }
            }
            
            // ダイアログ生成時にボタンの登録と文言登録する //
            UIButton[] buttonList = GetComponentsInChildren<UIButton>();
            
            foreach (UIButton button in buttonList)
            {
                string name = button.gameObject.name;
                
                // A handler from eventData is added before AfterClick, so the dialog's own action
                // runs first and the dialog is completed afterwards when isDelWhenClick is set.
                EventDelegate eventDelegate = GetEventDelegate(name, button.gameObject);
                if (eventDelegate != null)
                {
                    EventDelegate.Add(button.onClick, eventDelegate);
                }

                // AfterClick is attached to every button, including buttons with no eventData
                // entry.
                EventDelegate.Add(button.onClick, new EventDelegate(this, "AfterClick"));
                
                // ラベルの文言の書き換え
                string labelName = (BUTTON_LABEL + name);
                // GLStandardButton instances take their text through SetText; other buttons have
                // their first child UILabel rewritten directly.
                if (dialogData.textData.ContainsKey(labelName))
                {
                    // GLStandardButtonなら通常のボタンじゃないのでSetTextを呼ぶ
                    if (button is GLStandardButton)
                    {
                        (button as GLStandardButton).SetText(dialogData.textData[labelName]);
                    }
                    else
                    {
                        UILabel label = button.GetComponentInChildren<UILabel>();
                        label.text = dialogData.textData[labelName];
                    }
                }
                
                // ラベルの文言の色を変える
                string colorName = (BUTTON_COLOR + name);
                // Colours follow the same split: SetColor for GLStandardButton, and the child
                // UILabel's color for other buttons.
                if (dialogData.colorData.ContainsKey(colorName))
                {
                    // GLStandardButtonなら通常のボタンじゃないのでSetColorを呼ぶ
                    if (button is GLStandardButton)
                    {
                        (button as GLStandardButton).SetColor(dialogData.colorData[colorName]);
                    }
                    else
                    {
                        UILabel label = button.GetComponentInChildren<UILabel>();
                        label.color = dialogData.colorData[colorName];
                    }
                }
            }
        }

        /// <summary>
        /// ボタンイベントデータの渡し元
        /// </summary>
        /// <param name="buttonName"></param>
        /// <param name="button"></param>
        /// <returns></returns>
        protected virtual EventDelegate GetEventDelegate(string buttonName, GameObject button = null)
        {
            // Returns null when no handler is registered under this button name, and then only
            // AfterClick is attached. The button parameter is not read here, but it is available
            // to overrides.
            if (dialogData.eventData.ContainsKey(buttonName))
            {
                return dialogData.eventData[buttonName];
            }
            
            return null;
        }

        /// <summary>
        /// ボタン押した後の処理
        /// </summary>
        public void AfterClick()
        {
            // When isDelWhenClick is false, a click leaves the dialog open, and closing is left to
            // the registered handler.
            if (dialogData.isDelWhenClick)
            {
                MonoBehaviourSingleton<DialogManager>.Instance.Complete();
            }
        }

        public virtual EventDelegate GetCloseEvent()
        {
            // Gives callers the same completion step that InitUI attaches to buttons, so a handler
            // added elsewhere follows the same isDelWhenClick rule.
            return new EventDelegate(this, "AfterClick");
        }
    }
}
