/*
 * Fills, positions and fades in a detail popup for a master card, a hand card, a board permanent
 * or a champion. Each Show variant works out a local position from the card's hand or board slot.
 * It then passes the data to a SetInfo overload, which switches the background set for the card
 * type, fills the labels and attack/defense numbers, and builds status text from the permanent's
 * statuses. The last SetInfo call stores card or champion and the shown permanent, and SetImage
 * and updateStatusLabel read them later. Status text longer than ten lines goes into a looping
 * scroll area; shorter text goes into a resized static panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo
{
    // カードの詳細表示を行うクラスです。
    // CardDetailPanelクラスはMonoBehaviourを継承して作っています。
    // Hierachyはこのクラスと同じ名前で作っているので、手を加えないでください。
    public class CardDetailPanel : MonoBehaviour
    {
        // 色情報クラス
        [Serializable]
        public class ColorSet
        {
            // 数値：通常時
            public Color NumNormal;
            // 数値：下がっている時
            public Color NumBad;
            // 数値：上がっている時
            public Color NumGood;
            // リング表示：使用可能な時
            public Color RingEnabled;
            // リング表示：制限により使用不可な時
            public Color RingLimited;
            // リング表示：コスト不足で使用不可な時とターン１発制限により使用不可な時
            public Color RingDisabled;
            // 能力：使用可能
            public Color ActAbiEnabled;
            // 能力：一度でも発動した
            public Color SttAbiEnabled;
            // 能力：使用不可能
            public Color AbiDisabled;
        }
        /// <summary>
        /// Palette that SetInfo applies to the attack and defense numbers: NumGood marks a
        /// temporary buff, NumBad a drop below the base or maximum, and NumNormal anything else.
        /// </summary>
        public ColorSet colorSet;

        [HideInInspector]
        public BattleStage scene;
        /// <summary>
        /// After any SetInfo call, at most one of card and champion is non-null, because each
        /// overload clears the other; SetImage uses this to choose the texture widget.
        /// </summary>
        private CardInfo card;
        private ChampionInfo champion;

        // ウィジットクラス
        [Serializable]
        public class Widgets
        {
            // ジェムの属性を表示するウィジットです。
            public UILabel gemTypeLabel;

            // クラスを表示するウィジットです。
            public UILabel classLabel;

            // 名前を表示するウィジットです。
            public UILabel nameLabel;

            // 情報を表示するウィジットです。
            public UILabel infoLabel;

            // クリーチャーの背景を表示するウィジットです。
            public UIPanel crePanel;
            public List<UISprite> creSpriteList = new List<UISprite>();

            // 精霊の背景を表示するウィジットです。
            public UIPanel sorPanel;
            public List<UISprite> sorSpriteList = new List<UISprite>();

            // エンチャントの背景を表示するウィジットです。
            public UIPanel encPanel;
            public List<UISprite> encSpriteList = new List<UISprite>();

            // 呪術師の背景を表示するウィジットです。
            public UIPanel aspPanel;
            public List<UISprite> aspSpriteList = new List<UISprite>();

            // クリーチャーのカード画像を表示するウィジットです。
            public UITexture creTexture;

            // 精霊カードの画像を表示するウィジットです。
            public UITexture sorTexture;

            // エンチャントカードの画像を表示するウィジットです。
            public UITexture encTexture;

            // アスピカードの画像を表示するウィジットです。
            public UITexture aspTexture;

            // 沈黙アイコンを表示するウィジットです。
            public UISprite silenceIcon;

            // 背景を表示するウィジットです。
            public UISprite BGSprite;
			
			// カードの攻撃力、防御力表示等をまとめたオブジェクトです
            public GameObject CardAttackDefense;
			
			 // 攻撃力表示です
            public UILabel attackNum;
			
			// 防御力表示です
            public UILabel defebseNum;

            // 種族表示ある時のPosition
            public Vector3 classDrawPosition;

            // 種族表示ない時のPosition
            public Vector3 classNoDrawPosition;

            //テキスト表示スクロールアクション
            public ScrollLoop scrollLoop;
            /// <summary>
            /// Scrolling status area: the same text goes into addStatusLabel1 and addStatusLabel2,
            /// and setStatusPanel stacks the second label under the first as uiWrapContent items so
            /// that scrollLoop can cycle them.
            /// </summary>
            public UIPanel statusTextPanel;
            public UILabel addStatusLabel1;
            public UILabel addStatusLabel2;
            public UIWrapContent uiWrapContent;

            public UIScrollView uiScrollView;
            //スクロールしないテキスト
            public UIPanel statusTextPanelNOScroll;
            public UILabel statusTextLabelNOScroll;
        }
        public Widgets wgt;
        /// <summary>
        /// Permanent whose details are on screen, set by SetInfo for cards (null for hand or master
        /// cards); updateStatusLabel ignores updates for any other pid.
        /// </summary>
        private PermanentInfo localPermanentInfo;
        /// <summary>
        /// Raised by getStatusText when it meets a Silence status; it is reset before each status
        /// text build and read afterwards to toggle silenceIcon.
        /// </summary>
        private bool silenceFlag;
        //ステータス文章表示判定用
        private UIPanel uiPanel;

        /// <summary>
        /// Initial local position and height of the non-scrolling status panel, captured in Start;
        /// setStatusPanel moves and grows the panel from these values for each extra line of text.
        /// </summary>
        private Vector3 panelTransForm;
        private float panelHeight;

        /// <summary>
        /// Must run before any status text is laid out, or setStatusPanel resizes from a zero base;
        /// nothing is captured when the non-scroll panel is not assigned.
        /// </summary>
        public void Start()
        {
            if (wgt.statusTextPanelNOScroll != null) {
                panelTransForm = wgt.statusTextPanelNOScroll.transform.localPosition;
                panelHeight = wgt.statusTextPanelNOScroll.height;
            }
        }

        // シーンが持つワーカーへの参照を設定します。
        public void SetSceneWorker(BattleStage scene)
        {
            this.scene = scene;
        }

        // パネルの表示を切り替えます。
        public void SetPanelActive(bool b)
        {
            // Showing activates the object, then fades alpha to 1 over 0.5 s; hiding only fades
            // alpha to 0 and leaves the object active. Tween exceptions are logged instead of
            // reaching the caller.
            if (b)
            {
                gameObject.SetActive(true);
                try {
                    TweenAlpha.Begin(gameObject, 0.5f, 1f);
                } catch (System.Exception e) {
                    Debug.Log(e, 11, 1);
                }
            }
            else
            {
                try {
                    TweenAlpha.Begin(gameObject, 0.5f, 0f);
                } catch (System.Exception e) {
                    Debug.Log(e, 11, 1);
                }
            }
        }

        //詳細を閉じる
        public void ClosePanel()
        {
            SetPanelActive(false);
            // Stops the scrolling status text so that it does not keep cycling while the panel is
            // faded out.
            if (wgt.scrollLoop != null) {
                wgt.scrollLoop.stopLoop();
            }
        }

        // カードをIDで表示します、表示内容はDecksceneと同じに行う必要がある場合、
        // isDeckCardSceneというフラグをtrueにして呼び出します。
        public void Show(int mid, bool isDeckCardScene = false)
        {
            // An id that is missing from the local master data leaves the panel unchanged.
            CardInfo cardInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid);
            if (cardInfo != null)
            {
                Show(cardInfo, isDeckCardScene);
            }
        }

        // カードのデータで表示します、表示内容はDecksceneと同じに行う必要がある場合、
        // isDeckCardSceneというフラグをtrueにして呼び出します。
        public void Show(CardInfo cardInfo, bool isDeckCardScene = false, PermanentInfo card = null, bool youSide = true, List<DrawnCard> cardHandsList = null, DrawnCard drawnCard = null)
        {
            // Placement depends on where the card is. Without a permanent, only a hand card (or
            // any card during the tutorial) is moved, through setPanelPosition. With a permanent,
            // x comes from its board slot and y is fixed at 50.
            Vector3 vector = gameObject.transform.localPosition;
            int position = 0;

            if (card == null) {
                if ((cardHandsList != null && drawnCard != null) || MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag == 1) {

                    vector = setPanelPosition(drawnCard, cardHandsList, vector);
                    gameObject.transform.localPosition = vector;
                }

                // 表示に必要なデータが取得できなかったモノについては、処理をSKIPします。
                if (SetInfo(cardInfo, isDeckCardScene))
                {
                    SetPanelActive(true);
                }
            } else {

                // Slots 7 and up are folded onto the lower numbers by subtracting 6, so both
                // ranges share one x table. Example: position 9 becomes 3, which on your side
                // gives x = -460. Values outside 1–5 after folding leave x unchanged.
                if (card.position >= 7) {
                    position = card.position - 6;
                } else {
                    position = card.position;
                }

                // The two sides use mirrored tables: on your side slot 1 is at -350 and slots 4–5
                // at -620, while on the opponent's side slot 1 is at -700 and slots 4–5 at -440.
                if (youSide) {
                    if (position == 1) {
                        vector.x = -350;
                    } else if (position == 2 || position == 3) {
                        vector.x = -460;

                    } else if (position == 4 || position == 5) {
                        vector.x = -620;
                    }
                } else {
                    if (position == 1) {
                        vector.x = -700;
                    } else if (position == 2 || position == 3) {
                        vector.x = -590;
                    } else if (position == 4 || position == 5) {
                        vector.x = -440;
                    }
                }

                vector.y = 50;
                gameObject.transform.localPosition = vector;



                // 表示に必要なデータが取得できなかったモノについては、処理をSKIPします。
                if (SetInfo(cardInfo, isDeckCardScene, card))
                {
                    SetPanelActive(true);
                }
            }
        }

        /// <summary>
        /// Fills and shows the panel like Show but never moves it, so the panel stays wherever it
        /// was last placed.
        /// </summary>
        public void ShowEditer (CardInfo cardInfo, bool isDeckCardScene = false, PermanentInfo card = null)
        {
            if (card == null) {
                // 表示に必要なデータが取得できなかったモノについては、処理をSKIPします。
                if (SetInfo(cardInfo, isDeckCardScene))
                {
                    SetPanelActive(true);
                }
            } else {
                // 表示に必要なデータが取得できなかったモノについては、処理をSKIPします。
                if (SetInfo(cardInfo, isDeckCardScene, card))
                {
                    SetPanelActive(true);
                }
            }
        }


        /// <summary>
        /// Champions use one fixed x per side instead of a slot table; when no permanent is given,
        /// the panel is not moved at all.
        /// </summary>
        public void Show(ChampionInfo cardInfo, bool isDeckCardScene = false, PermanentInfo card = null, bool youSide = true)
        {
            Vector3 vector = gameObject.transform.localPosition;
            if (card == null) {
                // 表示に必要なデータが取得できなかったモノについては、処理をSKIPします。
                if (SetInfo(cardInfo, isDeckCardScene))
                {
                    SetPanelActive(true);
                }
            } else {
                if (youSide) {
                    vector.x = -700;
                } else {
                    vector.x = -350;
                }
                vector.y = 50;
                gameObject.transform.localPosition = vector;

                // 表示に必要なデータが取得できなかったモノについては、処理をSKIPします。
                if (SetInfo(cardInfo, isDeckCardScene, card))
                {
                    SetPanelActive(true);
                }
            }
        }



        // 表示データが種族をカードの中に表示するかを判定して、Widgetのデータのセットを行います。
        private bool SetInfo(CardInfo cardInfo, bool isDeckCardScene, PermanentInfo currentCard = null)
        {
            // card is assigned before the null check, so a null cardInfo also leaves card and
            // champion null and returns false, and the callers then do not show the panel.
            champion = null;
            card = cardInfo;

            localPermanentInfo = currentCard;
            if (card == null)
            {
                return false;
            }

            // Switches the background set and requests the card image before any labels are
            // filled.
            ChangeBackSprite(cardInfo.spellType, cardInfo.mid);

            // spellType(1:creature card,2:spell card,3:enchant card,4:weapon card,5:assist card)
            if (wgt.classLabel != null)
            {
                wgt.classLabel.text = string.Empty;
            }

            // Is this Creature Card?
            if (cardInfo.spellType == 1)
            {
                if (wgt.classLabel != null)
                {
                    // classLabel was cleared above, so only creatures with a non-zero tribe show a
                    // tribe word.
                    wgt.classLabel.text = (cardInfo.tribe != 0) ? GameWord.Tribe(cardInfo.tribe, UpperType.Upper) : string.Empty;
                }

                // For the creature which is put in a field, show the status after putting it into battle.
                if (currentCard != null && wgt.CardAttackDefense != null)
                {
                    wgt.CardAttackDefense.gameObject.SetActive(true);

                    wgt.attackNum.text = currentCard.power.ToString();
                    wgt.defebseNum.text = currentCard.health.ToString();

                    // Defense colour priority: any temporary health gives NumGood; otherwise
                    // health below healthMax gives NumBad. Example: healthMax 5, health 3 and
                    // tempHealth 0 give NumBad.
                    if (currentCard.tempHealth > 0) {
                        wgt.defebseNum.color = colorSet.NumGood;
                    } else if (currentCard.healthMax > currentCard.health) {
                        wgt.defebseNum.color = colorSet.NumBad;
                    } else {
                        wgt.defebseNum.color = colorSet.NumNormal;
                    }

                    // Attack is compared with the master card's base power, not with a maximum.
                    // Example: power 2 against a base of 3, with no tempPower, gives NumBad.
                    if (currentCard.tempPower > 0) {
                        wgt.attackNum.color = colorSet.NumGood;
                    } else if (cardInfo.power > currentCard.power) {
                        wgt.attackNum.color = colorSet.NumBad;
                    } else {
                        wgt.attackNum.color = colorSet.NumNormal;
                    }

                }
				else  if (wgt.CardAttackDefense != null) {
				    // Cards that are not on the board show the master values in the normal colour.
				    wgt.CardAttackDefense.gameObject.SetActive(true);
                    wgt.attackNum.text = cardInfo.power.ToString();
                    wgt.defebseNum.text = cardInfo.health.ToString();
                    wgt.attackNum.color = colorSet.NumNormal;
                    wgt.defebseNum.color = colorSet.NumNormal;
				}
            }
            else if (cardInfo.spellType == 2)
            {
                // ATKとDEFは非表示にします
                if (wgt.CardAttackDefense != null)
                {
                    wgt.CardAttackDefense.gameObject.SetActive(false);
                }
            }
            else if (cardInfo.spellType == 3 || cardInfo.spellType == 4 || cardInfo.spellType == 5)
            {
				if (wgt.CardAttackDefense != null)
				{
					wgt.CardAttackDefense.gameObject.SetActive(false);
				}
			}
			
            // cardInfo.spellType : 1=Creature Card, 2=Spell Card, 3=Enchantment Card, 4=Weapon Card, 5=Assist Card
			// The table shows the type of card it is.
			wgt.gemTypeLabel.text = GameWord.ShortCardType(cardInfo.spellType, UpperType.Lower);
			wgt.nameLabel.text = cardInfo.name;
            wgt.infoLabel.text = cardInfo.info;
            // Reset before setStatusText, which raises the flag if the permanent carries Silence,
            // so the icon below reflects only this call's result.
            silenceFlag = false;
            if (currentCard != null) {
                string statusstr = string.Empty;
                statusstr = setStatusText(currentCard);

                // Non-empty text goes into both scroll labels before setStatusPanel measures
                // addStatusLabel1 and chooses scroll or static mode. Empty text hides both panels
                // and stops the scrolling.
                if (statusstr != string.Empty) {
                    wgt.addStatusLabel1.text = statusstr;
                    wgt.addStatusLabel2.text = statusstr;

                    setStatusPanel();
                    wgt.statusTextPanel.alpha = 1.0f;
                    wgt.statusTextPanelNOScroll.alpha = 1.0f;
                } else {
                    wgt.statusTextPanel.alpha = 0;
                    wgt.statusTextPanelNOScroll.alpha = 0;
                    wgt.statusTextPanel.gameObject.SetActive(false);
                    wgt.statusTextPanelNOScroll.gameObject.SetActive(false);
                    wgt.scrollLoop.stopLoop();
                }
            } else {
                // Master and hand cards have no statuses, so the status panels are hidden whenever
                // the scroll panel is assigned.
                if (wgt.statusTextPanel != null) {
                    wgt.statusTextPanel.alpha = 0;
                    wgt.statusTextPanelNOScroll.alpha = 0;
                    wgt.statusTextPanel.gameObject.SetActive(false);
                    wgt.statusTextPanelNOScroll.gameObject.SetActive(false);
                    wgt.scrollLoop.stopLoop();
                }
            }

            if (wgt.silenceIcon != null) {
                if (silenceFlag) {
                    wgt.silenceIcon.gameObject.SetActive(true);
                } else {
                    wgt.silenceIcon.gameObject.SetActive(false);
                }
            }

            // The deck scene display hides the name, info and type labels, which leaves the art
            // and numbers visible.
            if (isDeckCardScene)
            {
                wgt.nameLabel.gameObject.SetActive(false);
                wgt.infoLabel.gameObject.SetActive(false);
                wgt.gemTypeLabel.gameObject.SetActive(false);
            }

            return true;
        }

        /// <summary>
        /// Champions reuse the type 5 background, type label and aspTexture, and show no tribe,
        /// numbers, statuses or silence icon.
        /// </summary>
        private bool SetInfo(ChampionInfo cardInfo, bool isDeckCardScene, PermanentInfo currentCard = null)
        {
            card = null;
            champion = cardInfo;
            if (cardInfo == null)
            {
                return false;
            }

            ChangeBackSprite(5, cardInfo.mid);

            wgt.gemTypeLabel.text = GameWord.ShortCardType(5, UpperType.Lower);
            wgt.classLabel.text = string.Empty;
            wgt.CardAttackDefense.gameObject.SetActive(false);
            wgt.statusTextPanel.alpha = 0;
            wgt.statusTextPanelNOScroll.alpha = 0;
            wgt.statusTextPanel.gameObject.SetActive(false);
            wgt.statusTextPanelNOScroll.gameObject.SetActive(false);
            wgt.scrollLoop.stopLoop();
            wgt.silenceIcon.gameObject.SetActive(false);

            wgt.nameLabel.text = cardInfo.name;
            wgt.infoLabel.text = cardInfo.info;

            if (isDeckCardScene)
            {
                wgt.nameLabel.gameObject.SetActive(false);
                wgt.infoLabel.gameObject.SetActive(false);
                wgt.gemTypeLabel.gameObject.SetActive(false);
            }

            return true;
        }

        /// <summary>
        /// Hides every background panel and sprite first, then enables only the set for type 1, 2,
        /// 3 or 5, and finally requests the image for mid.
        /// </summary>
        private void ChangeBackSprite(int spellType, int mid)
        {
            DisableAllSprite();

            switch (spellType)
            {
                case 1:
                    wgt.crePanel.gameObject.SetActive(true);
                    foreach (UISprite item in wgt.creSpriteList)
                    {
                        item.gameObject.SetActive(true);
                    }
                    break;
                case 2:
                    wgt.sorPanel.gameObject.SetActive(true);
                    foreach (UISprite item in wgt.sorSpriteList)
                    {
                        item.gameObject.SetActive(true);
                    }
                    break;
                case 3:
                    wgt.encPanel.gameObject.SetActive(true);
                    foreach (UISprite item in wgt.encSpriteList)
                    {
                        item.gameObject.SetActive(true);
                    }
                    break;
                case 5:
                    wgt.aspPanel.gameObject.SetActive(true);
                    foreach (UISprite item in wgt.aspSpriteList)
                    {
                        item.gameObject.SetActive(true);
                    }
                    break;
            }

            LoadImage(mid);
        }

        //全部非表示
        private void DisableAllSprite()
        {
            foreach (UISprite item in wgt.creSpriteList)
            {
                item.gameObject.SetActive(false);
            }
            foreach (UISprite item in wgt.sorSpriteList)
            {
                item.gameObject.SetActive(false);
            }
            foreach (UISprite item in wgt.encSpriteList)
            {
                item.gameObject.SetActive(false);
            }
            foreach (UISprite item in wgt.aspSpriteList)
            {
                item.gameObject.SetActive(false);
            }
            wgt.crePanel.gameObject.SetActive(false);
            wgt.sorPanel.gameObject.SetActive(false);
            wgt.encPanel.gameObject.SetActive(false);
            wgt.aspPanel.gameObject.SetActive(false);

        }

        /// <summary>
        /// Because this is virtual, a subclass can replace how the art is fetched. The key is built
        /// from mid (mid 120 gives Image/card/card_120) and is passed together with the panel's
        /// GameObject.
        /// </summary>
        protected virtual void LoadImage(int mid)
        {
            AssetsBundleObj assetsManager = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
            string key = "Image/card/" + "card_" + mid;
            assetsManager.LoadTextureBundle(key, gameObject);
        }

        /// <summary>
        /// Sends the texture to the widget that matches the card type stored by the last SetInfo,
        /// or to aspTexture for a champion; if neither is stored, the texture is not applied.
        /// </summary>
        protected void SetImage(Texture2D texture)
        {
            if (card != null)
            {
                if (card.spellType == 1)
                {
                    wgt.creTexture.mainTexture = texture;
                }
                else if (card.spellType == 2)
                {
                    wgt.sorTexture.mainTexture = texture;
                }
                else if (card.spellType == 3)
                {
                    wgt.encTexture.mainTexture = texture;
                }
                else if (card.spellType == 5)
                {
                    wgt.aspTexture.mainTexture = texture;
                }
            }
            if (champion != null)
            {
                wgt.aspTexture.mainTexture = texture;
            }
        }
		
		//カードを場に出したときのパネルのポジションを取得
		//チュートリアルでのみ使用してます
		private Vector3 setPanelPosition(DrawnCard selectDrawnCard, List<DrawnCard> cardHandsList, Vector3 panelPosition){
			//チュートリアル時は手札1枚目を表示
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag == 1) {
				panelPosition.x = -580;
				return panelPosition;
			}

            // cardNumber becomes the 1-based index of the selected card, found by matching dcid;
            // if nothing matches, it ends at Count + 1.
            int cardNumber = 1; //「switch文」は数値型or文字列操作のみなのでforばーじょん
            int maxNumber = cardHandsList.Count;

            panelPosition.y = -140;

            //表示カードが何枚目なのかを検索
            foreach (DrawnCard handCard in cardHandsList) {
                if (selectDrawnCard.currentParam.dcid == handCard.currentParam.dcid) {
                    break;
                } else {
					++cardNumber;
                }
            }
			//二段になる時
			if (cardNumber > 7)
	        {
	            panelPosition.y += 220;
	            cardNumber -= 7;
	            maxNumber -= 7;
	        }
	        if (cardNumber > 7)
	        {
	            panelPosition.y += 220;
	            cardNumber -= 7;
	            maxNumber -= 7;
	        }

			// maxNumber is now the number of cards in the selected card's row, capped at 7 for
			// full rows.
			if (maxNumber > 7)
	        {
				maxNumber = 7;
	        }

            
            //手札の総数から、xの値を決定
            if (maxNumber % 2 == 1) {
                panelPosition.x = -650;
            } else {
                panelPosition.x = -580;
            }
            //中央カードから何枚目か確認
            panelPosition.x += maxNumber / 2 * -150;
            //表示カードから何枚目かを確認
            panelPosition.x += cardNumber * 150;

            return panelPosition;
        }
        
        //エンチャント表示の場合、通気で呼び出して、幅を変えるためのメソッド
        public void setEnchant(int mid, int panels, string PanelDirection){
            // Places the panel from the direction code L, C or R and the panels count, sets y to
            // 50, then shows the master card. Any other direction leaves x unchanged, and during
            // the tutorial Show's hand logic resets x to -580.
            Vector3 vector = gameObject.transform.localPosition;
            //パネルの位置決め
            if (PanelDirection == "L") {
                if (panels == 1) {
                    vector.x = -519;
                } else if (panels == 2) {
                    vector.x = -700;
                } else {
                    vector.x = -880;
                }
            } else if (PanelDirection == "C") {
                if (panels == 2) {
                    vector.x = -350;
                } else {
                    vector.x = -519;
                }
            } else if (PanelDirection == "R") {
                vector.x = -150;
            }
            vector.y = 50;
            gameObject.transform.localPosition = vector;


            Show(mid);
        }

        //ステータスのテキスト変分を作成する
        public string setStatusText(PermanentInfo info) {
            // Builds one line per entry in statusList, skipping any status whose key also appears
            // in specificList, then trims the trailing newlines. Example: Flying and Defender,
            // with Defender in specificList, produce only the Flying line. As a side effect this
            // may raise silenceFlag.
            string statusText = string.Empty;
            bool skipFlag = false;
            if (info.statusList.Count != 0) {
                foreach (StatusInfo item in info.statusList) {
                    //アビリティで取得している場合はスキップ
                    foreach (SpecificInfo specificItem in info.specificList) {
                        if (item.statusKey == specificItem.statusKey) {
                            skipFlag = true;
                        }
                    }

                    if (!skipFlag) {
                        statusText += getStatusText(item.statusKey, item.statusValue);
                    }
                    skipFlag = false;
                }
            }
            //一番最後の改行は削除で
            if (statusText != string.Empty) {
                statusText = statusText.TrimEnd('\n');
            }
            
            return statusText;
        }

        //ステータス表示パネルの高さや位置を設定する
        private void setStatusPanel() {
            // lineNum is a float division of the label height by its font size, which estimates
            // the number of rendered lines. Example: height 300 and font size 24 give 12.5, which
            // is above 10, so the looping scroll view is used.
            int addStatusLabelHeight = wgt.addStatusLabel1.height;
            float addStatusFontSize = wgt.addStatusLabel1.fontSize;
            float lineNum = addStatusLabelHeight / addStatusFontSize;
            Vector3 statusTextPanel = wgt.statusTextPanel.gameObject.transform.localPosition;
            Vector3 uiScrollView = wgt.uiScrollView.gameObject.transform.localPosition;
            Vector3 uiWrapContent = wgt.uiWrapContent.gameObject.transform.localPosition;
            Vector3 addStatusLabel1 = wgt.addStatusLabel1.gameObject.transform.localPosition;
            Vector3 addStatusLabel2 = wgt.addStatusLabel2.gameObject.transform.localPosition;
            Vector3 statusTextTextPanelNOScroll = wgt.statusTextPanelNOScroll.gameObject.transform.localPosition;
            if (lineNum > 10) {
                wgt.statusTextPanelNOScroll.gameObject.SetActive(false);
                wgt.statusTextPanel.gameObject.SetActive(true);
                // Items are spaced by one label height, and label 2 sits exactly one height below
                // label 1, so the two copies stack end to end while scrollLoop runs.
                wgt.uiWrapContent.itemSize = addStatusLabelHeight;
                addStatusLabel2.y = addStatusLabel1.y - addStatusLabelHeight;
                wgt.addStatusLabel2.gameObject.transform.localPosition = addStatusLabel2;
                wgt.scrollLoop.startLoop();
            } else {
                // Up to 10 lines use the static panel, which moves down 13 and grows 30 for each
                // line beyond the first, starting from the values captured in Start. Example: 4
                // lines give y = start - 39 and height = start + 90, with the width fixed at 569.
                wgt.scrollLoop.stopLoop();
                wgt.statusTextPanel.gameObject.SetActive(false);
                wgt.statusTextPanelNOScroll.gameObject.SetActive(true);
                wgt.statusTextLabelNOScroll.text = wgt.addStatusLabel1.text;
                statusTextTextPanelNOScroll.y = panelTransForm.y + (lineNum - 1) * -13;
                wgt.statusTextPanelNOScroll.gameObject.transform.localPosition = statusTextTextPanelNOScroll;
                wgt.statusTextPanelNOScroll.SetRect(0, 0, 569, panelHeight + (lineNum - 1) * 30);
            }

        }

        //場のカードのステータスが変わった時にVモードとＭモードから呼びます
        public void updateStatusLabel(PermanentInfo pmInfo) {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so
            // calls that arrive after destruction return here.
            if (this == null) {
                return;
            }
            uiPanel = GetComponent<UIPanel>();

            // The update is ignored unless it is for the permanent currently shown and the panel's
            // UIPanel alpha is non-zero.
            silenceFlag = false;
            if (pmInfo == null || localPermanentInfo == null) {
                return;
            }
            if (pmInfo.pid != localPermanentInfo.pid) {
                return;
            }
            if(wgt.statusTextPanel == null) {
                return;
            }
            if(uiPanel.alpha == 0) {
                return;
            }

            string statusstr = string.Empty;
            statusstr = setStatusText(pmInfo);
            // Status changes are animated: both panels fade out over 0.2 s, the content is swapped
            // at 0.2 s, and at 0.4 s they fade back in over 0.4 s. A change that only affects
            // silence still takes this path, so the icon is updated.
            if (statusstr != string.Empty || silenceFlag) {
                // ステータスのテキストが表示の時
                TweenAlpha.Begin(wgt.statusTextPanel.gameObject, 0.2f, 0.0f);
                TweenAlpha.Begin(wgt.statusTextPanelNOScroll.gameObject, 0.2f, 0.0f);
                //0.2f後にもう一度再実行して値をセットする
                LeanTween.delayedCall(0.2f, () => {

                    // Runs after the fade-out, so text and size change while the panels are
                    // invisible; setStatusPanel chooses scroll or static mode again for the new
                    // length.
                    if (statusstr != string.Empty) {
                        wgt.addStatusLabel1.text = statusstr;
                        wgt.addStatusLabel2.text = statusstr;
                        setStatusPanel();
                    } else {
                        wgt.scrollLoop.stopLoop();
                        wgt.statusTextPanel.gameObject.SetActive(false);
                        wgt.statusTextPanelNOScroll.gameObject.SetActive(false);

                    }

                    //SILENCE表示
                    if (silenceFlag) {
                        wgt.silenceIcon.gameObject.SetActive(true);
                    } else {
                        wgt.silenceIcon.gameObject.SetActive(false);
                    }

                });
                LeanTween.delayedCall(0.4f, () => {
                    TweenAlpha.Begin(wgt.statusTextPanel.gameObject, 0.4f, 1.0f);
                    TweenAlpha.Begin(wgt.statusTextPanelNOScroll.gameObject, 0.4f, 1.0f);
                });
            } else {
                //ステータスのテキストが空表示の時
                TweenAlpha.Begin(wgt.statusTextPanel.gameObject, 0.2f, 0.0f);
                TweenAlpha.Begin(wgt.statusTextPanelNOScroll.gameObject, 0.2f, 0.0f);

                LeanTween.delayedCall(0.2f, () => {
                    wgt.scrollLoop.stopLoop();
                    wgt.statusTextPanel.gameObject.SetActive(false);
                    wgt.statusTextPanelNOScroll.gameObject.SetActive(false);

                });
            }
        }

        private string getStatusText(int key,int value) {
            // Maps a status to one display line. Keyword statuses get a "+ " prefix; RearSummon
            // adds nothing; Silence adds nothing but raises silenceFlag; SpecialStatus text
            // depends on value; any other status gives its upper-case word.
            StatusKey statusEnum = (StatusKey)key;
            string text = string.Empty;

            switch (statusEnum) {
                case StatusKey.Defender:
                case StatusKey.FirstAttack:
                case StatusKey.Flying:
                case StatusKey.SpeedAttack:
                case StatusKey.RearAttack:
                case StatusKey.DoubleAttack:
                case StatusKey.SpellImmune:
                case StatusKey.PoisonAttack:
                case StatusKey.DivineShield:
                    text = "+ " + statusEnum.GetWord(UpperType.Upper) + "\n";
                    break;
                case StatusKey.RearSummon:
                    break;

                case StatusKey.Collapse:
                case StatusKey.Provoke:
                    text = statusEnum.GetWord(UpperType.Upper);
                    // For Collapse and Provoke, value is a permanent id. The creature is searched
                    // on your side, then on the opponent's, and its master name is appended.
                    // Without a scene or a match, only the bare word is returned, with no newline.
                    if (scene != null) {
                        string creName = string.Empty;
                        DrawnPermanent card = scene.battleData.you.GetPermanent(value) ;
                        if (card == null) {
                            card = scene.battleData.opponent.GetPermanent(value) ;
                            if (card == null) {
                                break;
                            }
                        }
                        creName = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(card.masterMid).name;

                        text += " : " + creName + "\n";
                    }
                    break;
                case StatusKey.Silence:
                    //ステータスのText中ではSILENCE非表示だった
                    silenceFlag = true;
                    break;
                case StatusKey.SpecialStatus:
                    text = GetSpecialStatusText(value);
                    break;
                default:
                    text = statusEnum.GetWord(UpperType.Upper) + "\n";
                    break;
            }

            return text;
        }

        /// <summary>
        /// Returns fixed text for a few value codes and an empty string for any other, which then
        /// adds no line.
        /// </summary>
        private string GetSpecialStatusText(int value) {
            string text = string.Empty;

            switch (value) {
                case 81:
                    text = "+ When the agathos attacks a Being, both are destroyed.\n";
                    break;
                case 179:
                    text = "+ [2 MANA]: sacrifices a creature and gains its ATK and DEF.\n";
                    break;
                case 196:
                    text = "+ When it's destroyed, summon Garland Abhor to the board at no mana cost.\n";
                    break;
            }

            return text;
        }
    }
}
