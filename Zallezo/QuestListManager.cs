/*
 * Builds a tabbed quest list of recommended, basic and event quests, all drawn into one NGUI grid.
 * CreateInit fills three lists, one from ApplicationModel.recommendQuestList and two from its
 * arguments, empties the grid, then shows either the noQuest label or the recommended cards. Each
 * tab handler sets the flags through DrawClick, empties the grid and starts a coroutine that adds
 * one card per quest, waits a frame, repositions and centres the row. Awake must run before
 * CreateInit, because the lists it clears are created there.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{

    /// <summary>
    /// Quest list with Recommended, Basic and Event tabs sharing one grid. The isClick flags record
    /// which tab is showing.
    /// </summary>
    public class QuestListManager : MonoBehaviour
    {

        /// <summary>
        /// Instantiated once per quest card. It must carry a QuestBase component, or GetComponent
        /// returns null and the Init call on the card throws.
        /// </summary>
        public GameObject questPrefab;
        private List<QuestInfo> _listQuests;
        public UIScrollBar scrollbar;

        private List<QuestInfo> _recommendlistQuests;
        private List<QuestInfo> _basiclistQuests;
        private List<QuestInfo> _eventlistQuests;

        public UIGrid gridQuest;
        public UILabel noQuest;
        /// <summary>
        /// Set only by CreateInit and passed to every card's Init, so later tab switches keep using
        /// the value from the last CreateInit call.
        /// </summary>
        private bool isQuestShowBtn;

        /// <summary>
        /// Recommended starts as the active tab because CreateInit builds that tab first. DrawClick
        /// sets all three flags together.
        /// </summary>
        bool isClickRecommend = true;
        bool isClickBasic = false;
        bool isClickEvent = false;

        /// <summary>
        /// The lists are created here rather than in CreateInit, which only clears them, so calling
        /// CreateInit before Awake would throw.
        /// </summary>
        void Awake()
        {
            _listQuests = new List<QuestInfo>();
            _recommendlistQuests = new List<QuestInfo>();
            _basiclistQuests = new List<QuestInfo>();
            _eventlistQuests = new List<QuestInfo>();
        }

        /// <summary>
        /// Only waits one frame and ends. The argument is not stored.
        /// </summary>
        public IEnumerator Init(bool isQuestShowBtn)
        {
            yield return 0;
        }

        /// <summary>
        /// bquest supplies the Basic tab and equest the Event tab. Only the recommended cards are
        /// built here, whatever tab flags are currently set.
        /// </summary>
        public void CreateInit(bool isQuestShowBtn, QuestInfo[] bquest, QuestInfo[] equest)
        {
            // All three lists are cleared before they are refilled.
            _recommendlistQuests.Clear();
            _basiclistQuests.Clear();
            _eventlistQuests.Clear();

            this.isQuestShowBtn = isQuestShowBtn;

            // rquests, bquest and equest must not be null, or the foreach loops throw.
            QuestInfo[] rquests = MonoBehaviourSingleton<ApplicationModel>.Instance.recommendQuestList;
            QuestInfo[] bquests = bquest;
            QuestInfo[] equests = equest;
            // The lists hold the same QuestInfo objects in array order, so cards appear in the
            // order the arrays give them.
            foreach (QuestInfo quest in rquests)
            {
                _recommendlistQuests.Add(quest);
            }

            foreach (QuestInfo quest in bquests)
            {
                _basiclistQuests.Add(quest);
            }

            foreach (QuestInfo quest in equests)
            {
                _eventlistQuests.Add(quest);
            }

            //スクロールバー初期位置
            scrollbar.value = 0;
            noQuest.gameObject.SetActive(false);

            //girdchildを削除　/　初期化
            foreach (Transform t in this.gridQuest.transform)
            {
                Destroy(t.gameObject);
            }
            // Destroy happens at the end of the frame. DetachChildren removes the old cards right
            // away, so Reposition and the new cards do not see them.
            this.gridQuest.transform.DetachChildren();
            gridQuest.Reposition();


            //残りのクエストがない場合
            if (_recommendlistQuests.Count <= 0)
            {
                foreach (Transform t in this.gridQuest.transform)
                {
                    Destroy(t.gameObject);
                }
                noQuest.gameObject.SetActive(true);
            }
            else
            {
                StartCoroutine(CreaterecommendGrid());
            }

        }

        /// <summary>
        /// Recommended cards are built with card type 1. Basic and event use 2 and 3.
        /// </summary>
        public IEnumerator  CreaterecommendGrid()
        {
            foreach (QuestInfo qinfo in _recommendlistQuests)
            {
                DrawRecommendQuest(qinfo);
            }
            // Waits one frame so the new cards are in place before Reposition lays them out.
            yield return 0;
            gridQuest.Reposition();
            // Centres the row on x=0. For example, 3 cards with cellWidth 200 give x = -(2*200/2)
            // = -200. With 0 cards it would be +cellWidth/2.
            gridQuest.transform.localPosition = new Vector3(-((_recommendlistQuests.Count - 1) * gridQuest.cellWidth * 1 / 2) , 252, 0);
        }

        public IEnumerator CreateBasicGrid()
        {

            foreach (QuestInfo qinfo in _basiclistQuests)
            {
                DrawBasicQuest(qinfo);
            }
            yield return 0;
            gridQuest.Reposition();
            // Same centring as the recommended tab. For example, 4 basic cards with cellWidth 200
            // give x = -(3*200/2) = -300, so the row spans -300 to +300.
            gridQuest.transform.localPosition = new Vector3(-((_basiclistQuests.Count - 1) * gridQuest.cellWidth * 1 / 2), 252, 0);
        }

        public IEnumerator CreateEventGrid()
        {

            foreach (QuestInfo qinfo in _eventlistQuests)
            {
                DrawEventQuest(qinfo);
            }
            yield return 0;
            gridQuest.Reposition();
            gridQuest.transform.localPosition = new Vector3(-((_eventlistQuests.Count - 1) * gridQuest.cellWidth * 1 / 2), 252, 0);
        }




        /// <summary>
        /// The three Draw methods differ only in the last argument to QuestBase.Init, which tells
        /// the card which tab it belongs to.
        /// </summary>
        public void DrawRecommendQuest(QuestInfo questInfo)
        {
			GameObject obj	= NGUITools.AddChild( gridQuest.gameObject, questPrefab );
			obj.transform.parent	= gridQuest.transform;
			
			QuestBase qBase	= obj.GetComponent <QuestBase>();
			qBase.Init( questInfo, isQuestShowBtn ,1);
        }

        public void DrawBasicQuest(QuestInfo questInfo)
        {
			GameObject obj	= NGUITools.AddChild( gridQuest.gameObject, questPrefab );
			obj.transform.parent	= gridQuest.transform;
			
			QuestBase qBase	= obj.GetComponent <QuestBase>();
			qBase.Init( questInfo, isQuestShowBtn ,2);
        }

        public void DrawEventQuest(QuestInfo questInfo)
        {
			GameObject obj	= NGUITools.AddChild( gridQuest.gameObject, questPrefab );
			obj.transform.parent	= gridQuest.transform;
			
			QuestBase qBase	= obj.GetComponent <QuestBase>();
			qBase.Init( questInfo, isQuestShowBtn ,3);
        }


        /// <summary>
        /// Empties the grid through GameUtil.RemoveAllChild instead of the destroy-and-detach loop
        /// that the tab handlers use.
        /// </summary>
        public void ClearGrid()
        {
            GameUtil.RemoveAllChild(gridQuest.transform);
        }

        public void onClickRecommend()
        {
            // Tapping the active tab does nothing, which prevents rebuilding the grid.
            if (isClickRecommend) { return; }
            // Flags are switched before the rebuild, so a second tap on this tab during the
            // coroutine's frame wait returns early.
            DrawClick(true, false, false);
            //スクロールバー初期位置
            scrollbar.value = 0;
            noQuest.gameObject.SetActive(false);

            //ここで全て消す（girdのなかのもの）
            foreach (Transform t in this.gridQuest.transform)
            {
                Destroy(t.gameObject);
            }
            gridQuest.transform.DetachChildren();
            gridQuest.Reposition();
            if (_recommendlistQuests.Count <= 0)
            {
                //ここで全て消す（girdのなかのもの）
                foreach (Transform t in this.gridQuest.transform)
                {
                    Destroy(t.gameObject);
                }
                noQuest.gameObject.SetActive(true);
            }
            else
            {

            StartCoroutine(CreaterecommendGrid());
            }
        }

        public void onClickBasic()
        {
            // The same guard as the Recommended tab, so repeated taps on Basic do not rebuild the
            // grid.
            if (isClickBasic) { return; }
            DrawClick(false, true, false);
            //スクロールバー初期位置
            scrollbar.value = 0;
            noQuest.gameObject.SetActive(false);

            //ここで全て消す（girdのなかのもの）
            foreach (Transform t in this.gridQuest.transform)
            {
                Destroy(t.gameObject);
            }
            gridQuest.transform.DetachChildren();
            gridQuest.Reposition();
            // With no basic quests, only the label is shown. No coroutine starts and the grid
            // stays empty.
            if (_basiclistQuests.Count <= 0)
            {
                noQuest.gameObject.SetActive(true);
            }
            else
            {

            StartCoroutine(CreateBasicGrid());
            }
            // This runs before the coroutine's frame wait, so it lays out an empty grid.
            // CreateBasicGrid repositions again afterwards.
            gridQuest.Reposition();
            gridQuest.transform.localPosition = new Vector3(-((_basiclistQuests.Count - 1) * gridQuest.cellWidth * 1 / 2), 252, 0);
        }
        public void onClickEvent()
        {
            // The Event tab follows the same steps as the Basic tab, but reads _eventlistQuests
            // and builds cards of type 3.
            if (isClickEvent) { return; }
            DrawClick(false, false, true);
            //スクロールバー初期位置
            scrollbar.value = 0;
            noQuest.gameObject.SetActive(false);

            //ここで全て消す（girdのなかのもの）
            foreach (Transform t in this.gridQuest.transform)
            {
                Destroy(t.gameObject);
            }
            gridQuest.transform.DetachChildren();
            gridQuest.Reposition();
            if (_eventlistQuests.Count <= 0)
            {
                noQuest.gameObject.SetActive(true);
            }
            else
            {

            StartCoroutine(CreateEventGrid());
            }
            gridQuest.Reposition();
            // This runs in the same frame as the tab tap, so the position is set at once from
            // _eventlistQuests.Count, and CreateEventGrid sets the same value again after its
            // frame wait.
            gridQuest.transform.localPosition = new Vector3(-((_eventlistQuests.Count - 1) * gridQuest.cellWidth * 1 / 2), 252, 0);
        }

        /// <summary>
        /// Callers pass exactly one true value, so after any tab tap exactly one flag is set and
        /// only that tab's handler returns early.
        /// </summary>
        void DrawClick(bool clickRecommend, bool clickBasic, bool clickEvent)
        {
            isClickRecommend = clickRecommend;
            isClickBasic = clickBasic;
            isClickEvent = clickEvent;
        }
    }
}
