/*
 * Runs the paged message inbox: it fetches a page, lays it out as message or friend-request rows,
 * and handles every follow-up action. All requests send their replies to the single
 * OnReceiveResponse, which branches on the response type; a successful delete, save, deny or
 * approve reloads the current page through LoadData. A list reply updates the paging state,
 * rebuilds _listMesg sorted by senttime and starts the base Init coroutine. Reply, delete and save
 * act on _selectedMessage, which OnClickItem sets before the detail dialog opens.
 */
using UnityEngine;
using System.Collections;
using Zallezo.ProtocolService;
using Zallezo.data;
using System.Collections.Generic;

namespace Zallezo
{
	public class MessageList : WindowItemListType
	{
		public GameObject messPrefab;
		public GameObject friendRequestPrefab;
		public UILabel noMessage;
		public GameObject scrollBar;
		private UIScrollView _scrollView;
		private MessageInfo _selectedMessage;
		private List<MessageInfo> _listMesg;
		public FriendSubScene friendSS;

		public void Awake()
		{
			_grid = GetComponentInChildren<UIGrid>();	
			_scrollView = GetComponentInChildren<UIScrollView>();
			// Find looks up these children by the exact names Next, Previous and PagingLabel.
			_nextBtn = transform.Find ("Next").GetComponent<UIButton>();
			_previousBtn = transform.Find ("Previous").GetComponent<UIButton>();
			_pagingLabel = transform.Find ("PagingLabel").GetComponent<UILabel>();
			_currentPage = 1;
			_listMesg = new List<MessageInfo>();
		}


		
		private void Update() {
		
		}
		
		public override void LoadData()
		{
			MessageListService service = new MessageListService();

			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			// Page 0 is sent as page 1, and any other page number is sent unchanged.
			service.request.pagenum = (_currentPage == 0) ? 1 : _currentPage;
			
			ProtocolManager.Request(service);
		}
		
		public override IEnumerator InitUI()
		{
			ClearGrid(_grid);
			// The first yield lets one frame pass between clearing the grid and adding the new
			// rows.
			yield return null;
			if(_listMesg == null || _listMesg.Count == 0)
			{
				noMessage.gameObject.SetActive(true);
				scrollBar.SetActive(false);
			}
			else
			{
				noMessage.gameObject.SetActive(false);
				foreach(MessageInfo mess in _listMesg)
				{
					int state = (int)mess.state;
					// State 0 builds a message row and state 1 a friend-request row; any other
					// state adds no row.
					if(state == 0)
					{
						GameObject obj = NGUITools.AddChild(_grid.gameObject, messPrefab);
						MessageElement mb = obj.GetComponent<MessageElement>();
						mb.Init(mess);
						mb.onClickItem += OnClickItem;
						NGUITools.BringForward(obj);
					}
					else if(state == 1)
					{
						GameObject obj = NGUITools.AddChild(_grid.gameObject, friendRequestPrefab);
						FriendRequestElement request = obj.GetComponent<FriendRequestElement>();
						request.Init(mess);
						request.denyFriend +=DenyFriendRequest;
						request.addFriend +=AddFriend;
						// viewDetail is a plain delegate field, so += chains
						// FriendSubScene.UserDetail onto it; friendSS must be set before any
						// friend request row is built.
						request.viewDetail += friendSS.UserDetail;
						NGUITools.BringForward(obj);
					}
				}
			}
			_grid.Reposition();
			yield return null;
			_scrollView.ResetPosition();
			_scrollView.UpdateScrollbars();
		}
		
		public void OnClickItem(MessageInfo info)
		{
			_selectedMessage = info;
			LoadMessageDetail(_selectedMessage.message_id);
		}
		
		public void DenyFriendRequest(string uid)
		{
			// The events pass the uid as a string, so it is parsed back to int here and kept in
			// TemporaryData; DenyFriend, called from the confirm button, reads it from there.
			Singleton<TemporaryData>.Instance.selectedUserId = int.Parse(uid);
			string message = "Are you sure want to deny this user";
			DialogTwoButton.Create(message, DenyFriend, null);
		}

		public void AddFriend(string uid)
		{
			FriendApproveService service = new FriendApproveService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			service.request.uid = int.Parse(uid);
			ProtocolManager.Request(service);
		}
		
		public void DenyFriend()
		{
			FriendDenyService service = new FriendDenyService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			service.request.uid = Singleton<TemporaryData>.Instance.selectedUserId;
			ProtocolManager.Request(service);
		}
		
		public void LoadMessageDetail(int messageId)
		{
			MessageDetailService service = new MessageDetailService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			service.request.message_id = messageId;
			
			ProtocolManager.Request(service);
		}
		
		public void DeleteMessage()
		{
			string message = "Are you sure want to delete this message";
			DialogTwoButton.Create(message, ConfirmDelete, null);
		}

		public void ReplyMessage()
		{
			Singleton<TemporaryData>.Instance.selectedUserId = _selectedMessage.uid;
			string contentToUser = Singleton<TemporaryData>.Instance.selectedUserId.ToString();
			// EventDelegate binds to SendMesg by method name on this component, so renaming
			// SendMesg breaks the compose dialog's confirm button.
			EventDelegate confirm = new EventDelegate(this, "SendMesg");
			DialogComposeMessage.Create(contentToUser, confirm, null);
		}

		public void SendMesg(UIInput input)
		{
			string messageContent = input.value.ToString();
			SendMessageToUser(messageContent, Singleton<TemporaryData>.Instance.selectedUserId);
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}
		
		public void SendMessageToUser(string mesgContent, int uid)
		{
			MessageSendService service = new MessageSendService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			service.request.uid = uid;
			service.request.message = mesgContent;
			ProtocolManager.Request(service);
		}
		
		public void ConfirmDelete()
		{
			MessageDeleteService service = new MessageDeleteService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			service.request.message_id = _selectedMessage.message_id;
			ProtocolManager.Request(service);
		}

		public void SaveMessage()
		{
			MessageSaveService service = new MessageSaveService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			service.request.message_id = _selectedMessage.message_id;
			// Toggles protection: a saved message (1) is sent as 0 and anything else as 1,
			// matching the UnSave or Save label on the detail dialog's button.
			service.request.protection = _selectedMessage.protection == 1 ?  0 : 1;
			ProtocolManager.Request(service);
		}
		
		public override void OnReceiveResponse(ProtocolServiceBase service)
		{
			if (service.responseObject is MessageDetailService.Response) {
				MessageDetailService.Response res = (MessageDetailService.Response) service.responseObject;
				if(res.status == 0)
				{
					string button = _selectedMessage.protection == 1?"UnSave":"Save";
					MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.packnum = res.packnum;
					// The dialog gets SaveMessage, DeleteMessage and ReplyMessage as button
					// callbacks, and all three read _selectedMessage.
					DialogMessage.Create(res.message, res.packnum, res.cardInfoList.Length, button, SaveMessage, DeleteMessage, ReplyMessage, null);
				}
			}
			else if (service.responseObject is MessageDeleteService.Response) {
				MessageDeleteService.Response res = (MessageDeleteService.Response) service.responseObject;
				if(res.status == 0)
				{
					// The reload reuses _currentPage, so the same page is fetched again after a
					// delete.
					LoadData();
				}
			}
			else if(service.responseObject is MessageSaveService.Response)
			{
				MessageSaveService.Response res = (MessageSaveService.Response)service.responseObject;
				if(res.status == 0)
				{
					LoadData();
				}
			}
			else if(service.responseObject is FriendDenyService.Response)
			{
				FriendDenyService.Response res = (FriendDenyService.Response)service.responseObject;
				if(res.status == 0)
				{
					LoadData();
				}
			}
			else if(service.responseObject is FriendApproveService.Response)
			{
				FriendApproveService.Response res = (FriendApproveService.Response)service.responseObject;
				if(res.status == 0)
				{
					LoadData();
				}
			}
			else if (service.responseObject is MessageListService.Response) {						
				MessageListService.Response res = (MessageListService.Response) service.responseObject;
				if(res.status == 0)
				{
					MessageInfo[] ListInfo = res.messageInfoList as MessageInfo[];

					// The server's page number and page count replace the local paging state
					// before the rows are rebuilt.
					_currentPage = (int)res.pagenum;
					_maxPage = (int)res.pagemax;

					ReSortMesg(ListInfo);
					StartCoroutine(Init());
				}
			}
		}

		public void ReSortMesg(MessageInfo[] list)
		{
			_listMesg.Clear();
			if(list != null)
			{
				foreach(MessageInfo info in list)
				{
					_listMesg.Add(info);
				}
			}

			// Sorts ascending by senttime so the oldest message comes first; for example, times
			// 300, 100, 200 become 100, 200, 300. A null list leaves _listMesg empty.
			_listMesg.Sort(delegate(MessageInfo x, MessageInfo y)
			{
				return x.senttime.CompareTo(y.senttime);
			});
		}

		public override void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
		}
	}
}
