/*
 * Builds the grid of recommended quests from ApplicationModel.recommendQuestList. The Init
 * coroutine copies that list and shows the noQuest label when it is empty; otherwise it builds the
 * cards through CreateGrid. Init then reports the count through onInitDone. Clicking a card sends
 * a QuestCancelService request with that quest's id. On status 0 the server's new list replaces
 * recommendQuestList, the grid is cleared and Init runs again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zallezo;
using Zallezo.ProtocolService;

namespace Zallezo
{

    public class QuestManager : MonoBehaviour
    {
        public delegate void OnInitDone(int num);
        /// <summary>
        /// Invoked at the end of every Init, so it must be assigned before Init runs.
        /// </summary>
        public OnInitDone onInitDone;

        public GameObject questPrefab;
        private List<QuestInfo> _listQuests;

        public UIGrid gridQuest;
        public UILabel noQuest;

        private bool isQuestShowBtn;

        void Awake()
        {
            _listQuests = new List<QuestInfo>();
        }

        public IEnumerator Init(bool isQuestShowBtn)
        {
            // Cleared first so that a re-run of Init after a cancel does not add duplicate quests.
            _listQuests.Clear();

            this.isQuestShowBtn = isQuestShowBtn;

            QuestInfo[] quests = MonoBehaviourSingleton<ApplicationModel>.Instance.recommendQuestList;
            foreach (QuestInfo quest in quests)
            {
                _listQuests.Add(quest);
            }

            if (_listQuests.Count <= 0)
            {
                noQuest.gameObject.SetActive(true);
            }
            else
            {
                yield return StartCoroutine(CreateGrid());
            }
            onInitDone((_listQuests.Count));
        }

        public IEnumerator CreateGrid()
        {
            int count = 0;
            foreach (QuestInfo qinfo in _listQuests)
            {

                DrawQuest(qinfo, count);
                count++;
            }
            // Waits one frame so the new children exist before the grid repositions them.
            yield return 0;
            gridQuest.Reposition();
            // Centres the row horizontally: for example, 3 quests with cellWidth 300 give x = -(2
            // * 300 / 2) = -300, at y = 268.
            gridQuest.transform.localPosition = new Vector3(-((_listQuests.Count - 1) * gridQuest.cellWidth * 1 / 2), 268 , 0);
        }




        /// <summary>
        /// クエストを表示
        /// </summary>
        public void DrawQuest(QuestInfo questInfo, int qcount)
        {
			GameObject obj	= NGUITools.AddChild( gridQuest.gameObject, questPrefab );
			obj.transform.parent	= gridQuest.transform;
			
			QuestBase qBase	= obj.GetComponent <QuestBase>();
			qBase.Init( questInfo, true , 	0);
			// A click on the card leads to CancelQuest with that card as the argument.
			qBase.onClickBtn = CancelQuest;
        }

        public void ClearGrid()
        {
            GameUtil.RemoveAllChild(gridQuest.transform);
        }

        public void OnReceiveResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
            if (service.responseObject is Zallezo.ProtocolService.LoginService.Response)
            {
                Zallezo.ProtocolService.LoginService.Response response = (Zallezo.ProtocolService.LoginService.Response)service.responseObject;

                Debug.Log("ProtocolService.LoginService.Response result=" + response.result);
            }
            
            if (service.responseObject is Zallezo.ProtocolService.QuestCancelService.Response)
            {
				Zallezo.ProtocolService.QuestCancelService.Response response = (Zallezo.ProtocolService.QuestCancelService.Response)service.responseObject;
				if (response.status == 0) {
					// The server's list becomes the new source before the grid is rebuilt from it.
					MonoBehaviourSingleton<ApplicationModel>.Instance.recommendQuestList	= response.questInfoList;
					ClearGrid();
					// Rebuilds the grid from the updated list and calls onInitDone again with the
					// new count.
					StartCoroutine( Init( false ) );
				}
				else {
					Debug.LogError( " quest cancel api error" );
				}
			}
		}
		
		/// <summary>
		/// サーバへリクエストを送ったが、失敗した場合
		/// </summary>
		/// <param name="service">Service.</param>
		public void OnReceiveResponseError(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
		}

		public void CancelQuest(QuestBase qbase)
		{
			QuestCancelService service		= new QuestCancelService();
			service.onReceiveResponse		+=	this.OnReceiveResponse;
			service.onReceiveResponseError	+=	this.OnReceiveResponseError;
            // Takes the quest id from the card that was clicked.
            service.request.questId         =   qbase.questInfo.questId;
			ProtocolManager.Request( service );	
		}
    }
}
