/*
 * Backs the deck menu sub-scene, where the shared DeckEditor's current deck can be renamed or
 * deleted. Awake takes the editor's champion and current deck info and sets the title from the
 * deck name. Start fills the name input, loads the card image by the deck's mid, hooks name
 * changes and picks the faction tag sprite. Name edits write into the deck info and the title
 * label, and the blur handlers restore the last accepted name when the input is left empty.
 * Deleting goes through a confirm dialog and then a DeckDeleteService request, whose success
 * removes the deck locally and ends editing.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo;
using Zallezo.ProtocolService;

namespace Zallezo
{
    public class DeckMenuSubScene : SubScene
    {
        public UIInput championName;

        /// <summary>
        /// アトラス貼り付け用コンポーネント
        /// </summary>
        public UITexture championTexture;

        /// <summary>
        /// 陣営表示用コンポーネント
        /// </summary>
        public UISprite championSprite;

        public GameObject DrawObj;

        private ChampionInfo cInfo;

        private DeckInfo deckInfo;

        private DeckEditor _deckEditor;

        /// <summary>
        /// デッキ名をスクリプトで設定する為に立てるフラグ
        /// </summary>
        private bool isSetting = false;

        /// <summary>
        /// デッキ名変更前の無記入チェックに使う一時フィールド
        /// </summary>
        private string tmpChampionName;

        // 初期化
        void Awake()
        {
            // Unity runs Awake before Start, so cInfo and deckInfo are ready when Start fills the
            // UI.
            _deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;

            cInfo = _deckEditor.champion;
            deckInfo = _deckEditor.currentDeckInfo;
            this.title = deckInfo.deckName;
        }

        public override void Start()
        {
            base.Start();

            if(cInfo != null)
            {
                // isSetting stays true only while Start writes the name into the input from code.
                isSetting = true;
                championName.value = deckInfo.deckName;
                championName.defaultText = deckInfo.deckName;

                // The image is chosen by the deck's mid, not the champion's; LoadImage builds the
                // bundle path from it.
                LoadImage(deckInfo.mid);

                // The change callback is added after the value is set, so the initial name
                // assignment does not pass through OnInputSubmit.
                EventDelegate.Add(championName.onChange, new EventDelegate.Callback(OnInputSubmit));

                // 陣営の表示設定
                                            if(cInfo.faction == Faction.Lawful)
                                                championSprite.spriteName = "deck_tag_lawful";
                                            else if(cInfo.faction == Faction.Chaotic)
                                                championSprite.spriteName = "deck_tag_chaotic";

                isSetting = false;
            }
       }

        /// <summary>
        /// デッキ削除ボタンが押された時に呼び出される。
        /// </summary>
        /// <remarks>
        /// プロトコルサービスを呼んでデッキを削除する。
        /// </remarks>
        public void DeleteDeck()
        {
            var service = new DeckDeleteService();
            service.onReceiveResponse += OnReceiveResponse;
            service.onReceiveResponseError += OnReceiveResponseError;

            // The response handlers are attached before the request is sent; lastEditDeckid is
            // reset to 0 right after sending, without waiting for the reply.
            service.request.deckId = deckInfo.deckId;
            ProtocolManager.Request( service );
            _deckEditor.lastEditDeckid=0;
        }

        /// <summary>
        /// 画像をデッキ取得処理と別に取得する。
        /// アトラスバージョンでも使いたいので虚仮に切り出しておく。
        /// </summary>
        protected virtual void LoadImage(int mid)
        {
            // アトラスからテクスチャを取得して貼り付けに行く
            AssetsBundleObj assetsBundleObj = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
            // For example, mid 1203 gives the path Image/card/card_1203. The loader is given this
            // GameObject, and SetImage is the method that puts a texture on championTexture.
            string atlasPath = "Image/card/card_" + mid;
            assetsBundleObj.LoadTextureBundle(atlasPath, gameObject);
        }

        /// <summary>
        /// 打ち抜いたスプライトを張り付ける。
        /// アトラスから直接ってわけには行かないので中継で。
        /// </summary>
        protected void SetImage(Texture2D texture)
        {
            championTexture.mainTexture = texture;
        }

        /// <summary>
        /// デッキ名変更時にシーンの遷移先にデッキ名伝達の為DeckEditorのフラグを立てる
        /// </summary>
        public void NameUpdate()
        {
            // Sets the same edit flag that OnClickRename sets and OnClickDelete clears.
            _deckEditor._isEdited = true;
        }
        /// <summary>
        /// デッキ選択に戻る
        /// </summary>
        /// 
        public void OnCloseClick()
        {
            // When the previous scene was deck selection for editing, the deck goes through
            // ReNameDeck with a mid and count list of its cards. For example, three of mid 10 and
            // one of mid 20 give two entries, {10,3} and {20,1}. Any other previous scene is
            // simply returned to.
            if (MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckSelectForEdit)
            {
                List<SendCardData> deckData = new List<SendCardData>();
                for (int i = 0; i < _deckEditor.currentDeckInfo.cardInfoList.Length; i++)
                {
                    SendCardData data = new SendCardData();
                    data.mid = _deckEditor.currentDeckInfo.cardInfoList[i].mid;
                    data.num = _deckEditor.currentDeckInfo.cardInfoList[i].num;
                    deckData.Add(data);
                }

                _deckEditor.ReNameDeck(deckData);
            }
            else
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.BackToPreviousScene();
            }
        }
        /// <summary>
        /// デッキ削除の確認ダイアログを表示する
        /// </summary>
        public void OnClickDelete()
        {
            // The edit flag is cleared before the dialog opens, so it stays cleared whether YES or
            // NO is picked.
            _deckEditor._isEdited = false;

            string title = ClientTextDefs.DeckEditor_DeleteTitle;
            string msg = ClientTextDefs.DeckEditor_DeleteMessage;

            string btn1 = "NO";
            string btn2 = "YES";

            // YES goes in the first button slot in green and NO in the second in red; they are
            // wired to OnDelete and OnLogCancel in that order.
            DialogTwoButton.Create(title, msg, btn2, btn1, ConstantValue.ColorGreen, ConstantValue.ColorRed, OnDelete, OnLogCancel);

        }

        private void OnLogCancel()
        {
            DrawObj.gameObject.SetActive(true);
        }
        private void OnDelete()
        {
            // The editor's search state is reset before the delete request goes out.
            _deckEditor.Searchflg = false;
            _deckEditor.searchCondition.Clear();

            DeleteDeck();
        }

        /// <summary>
        /// 名前入力ボックス選択状態に移行する
        /// </summary>
        public void OnClickRename()
        {
            championName.selected = true;

            _deckEditor._isEdited = true;
        }

        /// <summary>
        /// 入力された名前をデッキ名とタイトルに反映する
        /// </summary>
        public void OnInputSubmit()
        {
            // Start registers this method on onChange, so it runs on every change to the input,
            // not only on submit. Each edit therefore updates the deck name and the title label
            // immediately.
            deckInfo.deckName = championName.value;
            _deckEditor.currentDeckInfo = deckInfo;
            MonoBehaviourSingleton<SubSceneTitleManager>.Instance.widgets.normalLabel.text = championName.value;
        }

        /// <summary>
        /// 名前入力終わりました。
        /// （空欄なら元の名前に戻す）
        /// </summary>
        public void OnBlurClick()
        {
            // A non-empty name becomes the new fallback in defaultText. An empty one writes the
            // last fallback back into the deck info and title, so leaving the field blank restores
            // the last accepted name.
            if ( championName.value != string.Empty )
            {
                championName.defaultText = championName.value;
            }
            else
            {
                deckInfo.deckName = championName.defaultText;
                _deckEditor.currentDeckInfo = deckInfo;
                MonoBehaviourSingleton<SubSceneTitleManager>.Instance.widgets.normalLabel.text = championName.defaultText;
            }
        }

        /// <summary>
        /// 名前入力終わりました、その２
        /// </summary>
        public void RemoveFocusChampionName()
        {
            // Same handling as OnBlurClick, after which the input's selection is dropped.
            if ( championName.value != string.Empty )
            {
                championName.defaultText = championName.value;
            }
            else
            {
                deckInfo.deckName = championName.defaultText;
                _deckEditor.currentDeckInfo = deckInfo;
                MonoBehaviourSingleton<SubSceneTitleManager>.Instance.widgets.normalLabel.text = championName.defaultText;
            }
            championName.isSelected = false;
        }

        /// <summary>
        /// DeckDeleteプロトコルサービスのコールバック
        /// </summary>
        /// <param name="service"></param>
        public void OnReceiveResponse( ProtocolServiceBase service )
        {
            // Other response types are ignored. The deck is removed from ApplicationModel only
            // after the server answers the delete, and then the editor leaves through
            // onClickDoneButton.
            if( service.responseObject is DeckDeleteService.Response )
            {
                var response = (DeckDeleteService.Response)service.responseObject;

                MonoBehaviourSingleton<ApplicationModel>.Instance.RemoveDeck( deckInfo.deckId );

                // デッキ選択に戻り直す
                _deckEditor.onClickDoneButton();
            }

        }

        /// <summary>
        /// プロトコルサービスの失敗時のコールバック
        /// </summary>
        /// <param name="service"></param>
        public void OnReceiveResponseError( ProtocolServiceBase service )
        {
            // Errors are only logged, and the scene stays as it is.
            Debug.Log("OnReceiveResponseError");
        }
    }
}
