/*
 * Shows a paged list of live battles that the player can watch as a spectator. LoadData asks the
 * server for the current page. A response with status 0 stores the page number, page count, battle
 * entries and spectator host and port, then starts the base Init coroutine. InitUI rebuilds the
 * grid with one MatchElement row per entry, or shows a placeholder when there are none. Clicking a
 * row stores a spectator BattleInfo in ApplicationModel and switches to the battle stage
 * sub-scene.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class BattleList : WindowItemListType
	{
		public GameObject matchElement;
		public GameObject scrollBar;
		public GameObject noMatch;
		
		public UIButton nextBtn;
		public UIButton previousBtn;
		public UILabel pagingLabel;
		public UIGrid uiGrid;
		
		public GameObject collider;
		public GameObject main;
		public UIScrollView scrollView;

		/// <summary>
		/// Spectator endpoint from the last accepted response; an empty host falls back to
		/// SystemSetting.host when a row is clicked.
		/// </summary>
		private string _host;
		private int _port;
		
		private BattleInfoList[] _battleInfoList;

		public void Awake()
		{
			_grid = uiGrid;
			_nextBtn = nextBtn;
			_previousBtn = previousBtn;
			_pagingLabel = pagingLabel;
			
			// Paging starts on page 1 with no known maximum until a response arrives.
			_currentPage = 1;
			_maxPage = 0;
		}
		
		public override System.Collections.IEnumerator InitUI()
		{
			ClearGrid(_grid);

			yield return null;

			// A null list and an empty list both show the placeholder and hide the scroll bar.
			if (_battleInfoList == null || _battleInfoList.Length == 0)
			{
				noMatch.SetActive(true);
				scrollBar.SetActive(false);
				
			
			}
			else
			{
				noMatch.SetActive(false);
				scrollBar.SetActive(true);

				foreach (BattleInfoList info in _battleInfoList)
				{
					GameObject go = NGUITools.AddChild(_grid.gameObject, matchElement);
					MatchElement me = go.GetComponent<MatchElement>();
					me.Init(info);
					// Each row reports its own entry back through onClickItem, so the handler
					// needs no index into the list.
					me.onClickItem += OnClickItemFriend;
				}
			}

			_grid.Reposition();
			scrollView.UpdateScrollbars();
			NGUITools.BringForward(_grid.gameObject);
		}

		public void OnClickItemFriend(BattleInfoList battleInfo)
		{
			BattleInfo info = new BattleInfo();
			info.battle_id = battleInfo.battleId;
			// The row marks the player as a spectator of a live battle, neither dummy nor replay.
			info.ip = string.IsNullOrEmpty(_host) ? SystemSetting.host : _host;
			 info.port = _port;
			 info.isSpectator = true;
			info.isDummy = false;
			info.isReplay = false;

			MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo = info;
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleStage);
		}

		public override void LoadData()
		{
			BattleListService service = new BattleListService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;

			// A current page of 0 is sent as page 1.
			service.request.pagenum = _currentPage == 0 ? 1 : _currentPage;
			ProtocolManager.Request(service);
		}

		public override void OnReceiveResponse(ProtocolServiceBase service)
		{
			if(service.responseObject is BattleListService.Response){
				BattleListService.Response response = (BattleListService.Response)service.responseObject;

				// Any other status, or another response type, leaves the stored list as it is and
				// does not redraw.
				if(response.status == 0){
							_currentPage = response.pagenum;
							_maxPage = response.pagemax;
							_battleInfoList = response.battleInfoList;
							_host= response.spectatorHost;
							_port = response.spectatorPort;
						StartCoroutine(Init());
					
				}
			}
		}

		public override void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("response error");
		}

		public void Show()
		{
			this.gameObject.SetActive(true);

			main.transform.localPosition = new Vector3(0, 700, 0);
			LeanTween.moveLocalY(main, 0, 0.5f);
			// The collider turns on 0.4 s into the 0.5 s slide from y 700 down to 0.
			LeanTween.delayedCall(0.4f, () => {
				collider.SetActive(true);
			});
		}

		public void Hide()
		{
			LeanTween.moveLocalY(main, 700, 0.5f);
			// Deactivation waits the full 0.5 s so the slide back up to 700 can finish first.
			LeanTween.delayedCall(0.5f, () => {
				collider.SetActive(false);
				this.gameObject.SetActive(false);
			});
		}
	}
}
