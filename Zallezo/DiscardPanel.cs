/*
 * Runs the panel in which the player picks a set number of cards from their own hand and sends the
 * picks to the server. Show sets the required count, fills the caption and opens the panel. Each
 * card click toggles a pick, refreshes the confirm button and sends the current picks uncommitted,
 * while confirm sends them committed. The picks live only in the hand cards' IsCardSelected flags,
 * which selectedCount recounts on each read.
 */
using System;
using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// 手札の譲渡処理
    /// </summary>
    public class DiscardPanel : MonoBehaviour
    {
        /// <summary>
        /// 送信タイプ
        /// </summary>
        public enum SendType
        {
            /// <summary>
            /// 送信しない
            /// </summary>
            NotCommit = 0,
            /// <summary>
            /// 送信を確認する
            /// </summary>
            Commit,
        }

        /// <summary>
        /// WidgetContainer
        /// </summary>
        [Serializable]
        public class Widgets
        {
            /// <summary>
            /// 確定ボタン
            /// </summary>
            public GLStandardButton confirmButton;
            /// <summary>
            /// パネルキャプション
            /// </summary>
            public UILabel subLabel;
        }

        private BattleStage _stage;

        /// <summary>
        /// Scene
        /// </summary>
        public BattleStage stage
        {
            get
            {
                // Looks up the battle stage from the scene manager singleton only while none is
                // cached, so later reads reuse it.
                if(_stage == null)
                    _stage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;
                return _stage;
            }
        }

        /// <summary>
        /// SelectWorker
        /// </summary>
        public SelectWorker selectWorker { get { return stage.bui.selectWorker; } }

        /// <summary>
        /// Widgets
        /// </summary>
        public Widgets wgt;

        /// <summary>
        /// 画面情報にセットされるラベル
        /// </summary>
        public string subLabelText;

        /// <summary>
        /// 実行ボタン
        /// 表示切替情報のために保持
        /// </summary>
        public UISprite confirmButton;

        /// <summary>
        /// Set when confirm plays its click-out tween; the next Show resets the button tween and
        /// clears this flag.
        /// </summary>
        private bool isOutFlag = false;

        /// <summary>
        /// 先に決まっている選択数
        /// </summary>
        private int selectNum;

        private bool isOpen;

        private int ltId;

        /// <summary>
        /// 表示するかどうか
        /// </summary>
        /// <param name="b"></param>
        public void SetPanelActive(bool b)
        {
            if (b == true)
            {
                isOpen = true;
                this.gameObject.SetActive(true);
                TweenAlpha.Begin(this.gameObject, 0.5f, 1);

                // Cancels a hide still pending from a recent close, using the id stored then;
                // without this a panel reopened within 0.6 seconds would be deactivated.
                LeanTween.cancel(this.gameObject, ltId);
                // Lighting waits until the 0.5 second fade has finished, then spotlights your hand
                // and darkens the main light.
                LeanTween.delayedCall(0.6f, () =>
                {
                    LightManager.AddPointUpObject(stage.widgets.yourHands.gameObject);
                    LightManager.ChangeMainBrightness(LightManager.DefaultDarkBrightness, 0.5f);
                });

            }
            else
            {
                isOpen = false;
                TweenAlpha.Begin(this.gameObject, 0.5f, 0);
                ltId = LeanTween.delayedCall(this.gameObject, 0.6f,() =>
                {
                    this.gameObject.SetActive(false);
                }).id;
                // Clears the local selection flags only; no select message is sent for this.
                UnselectAll();

                LeanTween.delayedCall(0.6f, () =>
                {
                    LightManager.ResetAllBrightness(0.5f);
                });
            }
        }

        public void ClosePanel()
        {
            if (isOpen == false) return;

            SetPanelActive(false);
        }

        private void UnselectAll()
        {
            foreach (var dc in stage.you.hands)
            {
                dc.IsCardSelected = false;
            }
        }

        /// <summary>
        /// 譲渡処理を表示する
        /// </summary>
        /// <param name="selectNum"></param>
        public void Show(int selectNum)
        {
            this.selectNum = selectNum;
            wgt.subLabel.text = subLabelText.Replace("{NUM}", selectNum.ToString());
            UpdateConfirmButton();

            SetPanelActive(true);

            if (isOutFlag)
            {
                MonoBehaviourSingleton<UITweenManager>.Instance.TweenClickedReset(confirmButton);
                isOutFlag = false;
            }
        }

        /// <summary>
        /// 実行処理でのクリック時
        /// </summary>
        public void OnClickConfirm()
        {
            MonoBehaviourSingleton<UITweenManager>.Instance.TweenOutClicked(confirmButton);
            isOutFlag = true;

            SendSelect((int)SendType.Commit);
        }

        private void UpdateConfirmButton()
        {
            // Enabled once enough cards are picked: with selectNum 2 it stays off at one selected
            // card and turns on at two.
            wgt.confirmButton.isEnabled = this.selectedCount >= this.selectNum;
        }

        private void SendSelect(int commitFlag)
        {
            var p = new ClientToServerParam(ClientToServerHeader.Select);
            foreach (var dc in stage.you.hands)
            {
                if (dc.IsCardSelected)
                {
                    // Only each selected card's dcid is filled in; the other fields of the entry
                    // are passed as zero.
                    p.cardList.Add(new DrawCardInfo(0, dc.dcid, 0, 0));
                }
            }
            p.commitFlag = commitFlag;
            // Intermediate picks go through SendWithoutCancel, while the commit goes through Send
            // with its flag set to true.
            if (commitFlag == (int)SendType.NotCommit)
            {
                stage.SendWithoutCancel(p);
            }
            else
            {
                stage.Send(p, true);
            }
        }

        /// <summary>
        /// カードクリック時のリアクション
        /// </summary>
        /// <param name="dc"></param>
        public void OnClickCard(DrawnCard dc)
        {
            // Cards the select worker rejects get no sound, no change and no message.
            if (selectWorker.CheckSelectable(dc) == false) return;

            if (dc.IsCardSelected)
            {
                //unselect
                dc.IsCardSelected = false;
                MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB03_Gem_DeSelect, SePlayType.Once);
            }
            else
            {
                //select if select is possible by selectNum
                if (this.selectedCount >= this.selectNum)
                {
                    return;
                }
                dc.IsCardSelected = true;
                MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB02_Gem_Select, SePlayType.Once);
            }
            
            UpdateConfirmButton();
            // Every accepted toggle is reported to the server uncommitted, so it sees the current
            // picks before confirm.
            SendSelect((int)SendType.NotCommit);
        }
        
        private int selectedCount
        {
            // Recounted from the hand on each read rather than stored, so it matches the cards'
            // flags at that moment.
            get { return stage.you.hands.FindAll(a=>a.IsCardSelected).Count; }
        }
    }
}
