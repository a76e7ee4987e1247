/*
 * Paged list window for friends, and the base that BlackList reuses with a different request.
 * LoadData asks the server for the current page. OnReceiveResponse stores the entries and page
 * numbers in _listInfo, _currentPage and _maxPage, then starts the inherited Init coroutine, and
 * InitUI rebuilds the grid rows. Clicking a row records the chosen user in TemporaryData and asks
 * FriendSubScene to open the user detail window. AddFriend sends a friend request with a code
 * typed into a dialog and shares the same response handler.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
		public class FriendList : WindowItemListType
		{

				public GameObject friendElement;
				public GameObject scrollBar;
				public GameObject noFriendNotify;
				public UIScrollView scrollView;
				protected FriendInfo[] _listInfo;
				public FriendSubScene friendSS;


				public void Awake ()
				{
						// Children named Next, Previous and PagingLabel must exist under this
						// transform, or Find returns null and the GetComponent call throws.
						_grid = GetComponentInChildren<UIGrid> ();
						_nextBtn = transform.Find ("Next").GetComponent<UIButton> ();
						_previousBtn = transform.Find ("Previous").GetComponent<UIButton> ();
						_pagingLabel = transform.Find ("PagingLabel").GetComponent<UILabel> ();
						// Page 1 of 0 until the first reply sets the values the server sent.
						_currentPage = 1;
						_maxPage = 0;

				}

				public override void LoadData ()
				{
						Zallezo.ProtocolService.FriendListService friendService = new Zallezo.ProtocolService.FriendListService ();
						friendService.onReceiveResponse += this.OnReceiveResponse;
						friendService.onReceiveResponseError += OnReceiveResponseError;
						// A current page of 0 is requested as page 1.
						friendService.request.pagenum = _currentPage == 0 ? 1 : _currentPage;
						ProtocolManager.Request (friendService);

				}

				public override IEnumerator InitUI ()
				{
						// A null or empty list shows the no-friend notice and hides the scrollbar.
						// Otherwise each entry becomes a FriendElement row whose click is routed
						// to OnClickItemFriend.
						ClearGrid (_grid);
						yield return null;
						if (_listInfo == null || _listInfo.Length == 0) {
								noFriendNotify.SetActive (true);
								scrollBar.SetActive (false);
						} else {
								noFriendNotify.SetActive (false);
								scrollBar.SetActive (true);
								foreach (FriendInfo info in _listInfo) {
										// Each row is a copy of the friendElement prefab parented
										// under the grid, so the prefab must carry a FriendElement
										// component.
										GameObject go = NGUITools.AddChild (_grid.gameObject, friendElement);
										FriendElement fe = go.GetComponent<FriendElement> ();
										fe.Init (info);
										fe.onClickItem += OnClickItemFriend;
										
								}
						}

						// Layout runs after both branches, so an emptied page still repositions
						// the grid and refreshes the scrollbars.
						_grid.Reposition ();
						scrollView.UpdateScrollbars ();
						NGUITools.BringForward (_grid.gameObject);

				}

				void OnClickItemFriend (FriendInfo info)
				{
						if (info == null) {
								return;
						}
						// UserDetailWindow later reads selectedUserId to fetch the user and
						// selectedFriend for the avatar.
						Singleton<TemporaryData>.Instance.selectedFriend = info;
						Singleton<TemporaryData>.Instance.selectedUserId = info.uid;
						// Items in this list are friends; those of the block list are blocked users.
						Singleton<TemporaryData>.Instance.isBlockingUser = this is BlackList;
						friendSS.UserDetail ();
				}


				public override void OnPagingNext ()
				{
						base.OnPagingNext ();
				}

				public override void OnPagingPrevious ()
				{
						base.OnPagingPrevious ();
				}


				public void OnClickAdd ()
				{
						// The dialog reaches AddFriend by its method name through this
						// EventDelegate, so renaming AddFriend breaks the link.
						EventDelegate del = new EventDelegate (this, "AddFriend");
						DialogFriendAdd.Create (del);
				}

				public void AddFriend (UIInput input)
				{
						string text = input.value.ToString ();
						FriendRequestService friendRequestService = new FriendRequestService ();
						friendRequestService.onReceiveResponse += this.OnReceiveResponse;
						friendRequestService.onReceiveResponseError += OnReceiveResponseError;
						// The typed text is sent as is, without trimming or checking.
						friendRequestService.request.friendCode = text;
						ProtocolManager.Request (friendRequestService);
				}

				/// <summary>
				/// Both response types are checked on their own. A successful friend request only
				/// shows a notice and does not reload the list.
				/// </summary>
				public override void OnReceiveResponse (ProtocolServiceBase service)
				{
						if (service.responseObject is FriendRequestService.Response) {
								FriendRequestService.Response res = (FriendRequestService.Response)service.responseObject;
								if (res.status == 0) {
										DialogBelt.Create ("Friend Request sent");
								}
						}
						if (service.responseObject is FriendListService.Response) {
								FriendListService.Response res = (FriendListService.Response)service.responseObject;
								if (res.status == 0) {
										this._listInfo = res.friendListInfoList;
										this._currentPage = res.pagenum;
										this._maxPage = res.pagemax;
										this.StartCoroutine (Init ());

								}
						}

				}
		}
}
