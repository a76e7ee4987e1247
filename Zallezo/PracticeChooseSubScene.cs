/*
 * Lists practice opponents and starts a practice match against the chosen one. StartUI fetches the
 * worker, shows the header and requests the list. A status 0 response adds one NPCListItem per
 * entry under the scroll view, then repositions the grid. ChangeEnemy, given an item's
 * ObjectNumber, marks that item as selected; OnPlayClick then sends a practice matching request
 * for that NPC through MatchingWorker.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
	//決め込み対戦の管理
	public class PracticeChooseSubScene : SubScene
	{
		public PracticeChooseSubScene replayManager;
		public UIScrollView scrollView;			// 対戦情報をまとめているスクローラ
		public GameObject npcPrefab;
		public UIPanel playButton;

		private NPCListItem currentSelectionItem;
		private MatchingWorker mWorker;
		private bool firstTweenFlg;

		private List<NPCListItem> npcList = new List<NPCListItem>();
		public override void StartUI ()
		{
			base.StartUI ();
			// The worker is fetched here rather than in Awake, so onClickBack and OnPlayClick rely
			// on StartUI having run.
			mWorker = gameObject.GetComponent<MatchingWorker> ();
			main.SetHeaderActive(true);
			GetListRequest();
			
		}

		#region Response ロード通信
		private void GetListRequest()
		{
			LoadingCircle.Play(true);
			PracticeListService service = new PracticeListService();

			service.onReceiveResponse += new ProtocolService.ProtocolServiceBase.OnReceiveResponse (OnReceiveResponse);
			service.onReceiveResponseError += new ProtocolService.ProtocolServiceBase.OnReceiveResponse (OnReceiveResponseError);	
			ProtocolManager.Request(service);

		}
		
		private void OnReceiveResponse(ProtocolServiceBase service)
		{
			if(service.responseObject is PracticeListService.Response)
			{
				PracticeListService.Response res = (PracticeListService.Response)service.responseObject;
				
				// npcList is emptied before refilling, and each new item's ObjectNumber is its
				// index in the response array. The loading circle is stopped once any response of
				// this type arrives, whatever its status.
				if(res.status == 0){
					PracticeInfo[] PracticeInfoList = res.practiceInfoList ;
					npcList.Clear();
					for (int i = 0; i < PracticeInfoList.Length; i++) {
						CreateNPCItem(PracticeInfoList[i],i);
					}
					
					scrollView.GetComponent<UIGrid>().Reposition();
					scrollView.UpdatePosition();

				}
				LoadingCircle.Stop(true);
			}
		}
		
		
		void OnReceiveResponseError(ProtocolServiceBase service)
		{
		}
		#endregion

		private void CreateNPCItem(PracticeInfo info,int number)
		{
			// NGUITools.AddChild instantiates the prefab as a child of the scroll view, which is
			// where the UIGrid repositioned after loading sits.
			GameObject l_obj	= NGUITools.AddChild( scrollView.gameObject,npcPrefab );
			NPCListItem item = l_obj.GetComponent<NPCListItem>();
			UIEventTrigger trigger  = l_obj.GetComponent<UIEventTrigger>();
			item.Info = info;
			item.pScene = this;
			item.ObjectNumber = number;
			npcList.Add(item);
		}

		public void onClickBack()
		{
			mWorker.matchingComplete = true;
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.PracticeBattle , 0.5f);
		}

		public void OnPlayClick()
		{
			LoadingCircle.Play(true);
			RectTweenInfo btnMoveInfo = new RectTweenInfo();
			
			// currentSelectionItem stays null until ChangeEnemy has matched an item, so a play
			// click needs a selection first.
			mWorker.npc_id = currentSelectionItem.Info.npcId;
			mWorker.SendPracticeMatching();
			MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.battle_type = BattleType.Practice;

			Analytics.SendMatchSearchStart();

			mWorker.matchingComplete = false;

			// Here the wait coroutine's callback is the worker's own SendMatchingCancel, not a
			// method of this scene.
			mWorker.workMatchingWait = mWorker.WorkMatchingWait(mWorker.SendMatchingCancel);
			mWorker.StartCoroutine(mWorker.workMatchingWait);
		}

		/// <summary>
		/// 選んだ相手を変更する。
		/// </summary>
		/// <param name="number">選択した番号</param>
		public void ChangeEnemy(int number)
		{
			// An empty list changes nothing, and the current selection stays as it was.
			if(npcList == null || npcList.Count <= 0){
				return;
			}

			
			// Example: with items numbered 0, 1 and 2 and number 1, item 1 gets "scroll_btn_p" and
			// becomes current, and items 0 and 2 get "scroll_btn_n". If no item matches, all are
			// unhighlighted but the previous selection stays current.
			for(int i = 0; i< npcList.Count; i++)
			{
				if(npcList[i].ObjectNumber == number)
				{
					currentSelectionItem = npcList[i];
					npcList[i].background.spriteName = "scroll_btn_p";
					// firstTweenFlg keeps the play button's tween entry from being added to uiList
					// and tweened in more than once for this scene instance.
					if(!firstTweenFlg)
					{
						RectTweenInfo playTween = new RectTweenInfo();
						playTween.rect = playButton;
						playTween.delay = 0.1f;
						uiList.Add(playTween);
						MonoBehaviourSingleton<UITweenManager>.Instance.RectTweenIn(playButton);

						firstTweenFlg = true;
					}

				}else{
					npcList[i].background.spriteName = "scroll_btn_n";
				}
			}
		}
	}

}
