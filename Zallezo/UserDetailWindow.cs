/*
 * Detail window for one user picked from the friend or block list. Each time it is enabled it
 * requests that user by TemporaryData.selectedUserId. The reply is stored in
 * TemporaryData.selectedUser, and Init fills the labels and avatar and sets the unfriend and block
 * buttons from isBlockingUser. Unfriend, block, unblock and message actions go through a confirm
 * or compose dialog, then a protocol service whose reply lands in OnReceiveResponse. Invite battle
 * goes through the InviteBattleWorker on the same object.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
		public class UserDetailWindow : MonoBehaviour
		{
				UILabel _userName;
				UILabel _rating;
				UILabel _totalWin;
				UILabel _unFriend;
				UILabel _block;
				UITexture _avatar;
				UILabel _uid;
				UserInfo _userInfo;
				bool _isBlocking = false;
				InviteBattleWorker _worker;

				public FriendSubScene friendSS;



				public void Awake ()
				{
						// Children must be named UserName, Rating, Win, UnFriend/Label, Avatar,
						// Uid and Block/Label. _unFriend and _block are the button labels, and
						// their parent objects are what gets shown, hidden or relabelled.
						_userName = transform.Find ("UserName").GetComponent<UILabel> ();
						_rating = transform.Find ("Rating").GetComponent<UILabel> ();
						_totalWin = transform.Find ("Win").GetComponent<UILabel> ();
						_unFriend = transform.Find ("UnFriend/Label").GetComponent<UILabel> ();
						_avatar = transform.Find ("Avatar").GetComponent<UITexture> ();
						_uid = transform.Find ("Uid").GetComponent<UILabel> ();
						_block = transform.Find ("Block/Label").GetComponent<UILabel> ();
						// OnInviteBattle and OnClickCancel need this worker on the same
						// GameObject.
						_worker = GetComponent<InviteBattleWorker> ();
				}

				public void OnEnable ()
				{
						// Runs on every activation, so reopening from a list fetches the user for
						// the current selection.
						LoadData ();	

				}

				public void LoadData ()
				{
						Zallezo.ProtocolService.UserInfoService userInfoService = new Zallezo.ProtocolService.UserInfoService ();
						userInfoService.onReceiveResponse += OnReceiveResponse;
						userInfoService.onReceiveResponseError += OnReceiveResponseError;
						userInfoService.request.userId = Singleton<TemporaryData>.Instance.selectedUserId;
		
						ProtocolManager.Request (userInfoService);


			
				}

				public IEnumerator Init ()
				{
						// Reads the reply that OnReceiveResponse stored just before starting this
						// coroutine.
						_userInfo = Singleton<TemporaryData>.Instance.selectedUser;


						_userName.text = "User Name:" + _userInfo.userName;
						_uid.text = "Uid: " + _userInfo.userId;
						_totalWin.text = "Win: " + _userInfo.winCount;
						
						// The avatar comes from selectedFriend's title_id, set by FriendList on
						// the row click, not from the fetched UserInfo.
						Texture2D text = Resources.Load ("Image/Champion/" + Singleton<TemporaryData>.Instance.selectedFriend.title_id.ToString ()) as Texture2D;
						_avatar.mainTexture = text;
						
						// A blocked user cannot be unfriended here: the UnFriend button is hidden
						// and the block button reads Unblock. OnReceiveResponse makes the same
						// switch after a block or unblock succeeds.
						if (Singleton<TemporaryData>.Instance.isBlockingUser) {
								_isBlocking = true;
								_unFriend.transform.parent.gameObject.SetActive (false);
								_block.text = "Unblock";
						} else {
								_isBlocking = false;
								_unFriend.transform.parent.gameObject.SetActive (true);
								_block.text = "Block";
						}
						
						yield return new WaitForEndOfFrame ();
				}
				
				public void DeleteFriend() {
						Zallezo.ProtocolService.FriendDeleteService req = new Zallezo.ProtocolService.FriendDeleteService ();
						req.onReceiveResponse += this.OnReceiveResponse;
						req.onReceiveResponseError += this.OnReceiveResponseError;
						// Unfriend uses selectedFriend.uid, while block and unblock use
						// selectedUserId.
						req.request.uid = Singleton<TemporaryData>.Instance.selectedFriend.uid;
						ProtocolManager.Request (req);
				}

				public void CreateDialogBlock ()
				{
						string text = "Are you sure want to block this user";

						// BlockUser is passed as the dialog's action, so no request is sent until
						// the user confirms.
						DialogTwoButton.Create (text, this.BlockUser, null);
				}

				public void CreateDialogUnblock ()
				{
						string text = "Are you sure want to Unblock this user";
						
						DialogTwoButton.Create (text, this.UnBlockUser, null);
				}
				
				public void UnBlockUser(){
							Zallezo.ProtocolService.BlackListDeleteService req = new Zallezo.ProtocolService.BlackListDeleteService ();
						req.onReceiveResponse += this.OnReceiveResponse;
						req.onReceiveResponseError += this.OnReceiveResponseError;
						req.request.uid = Singleton<TemporaryData>.Instance.selectedUserId;
						ProtocolManager.Request (req);
				}
				
				public void BlockUser ()
				{
						Zallezo.ProtocolService.BlackListEntryService req = new Zallezo.ProtocolService.BlackListEntryService ();
						req.onReceiveResponse += this.OnReceiveResponse;
						req.onReceiveResponseError += this.OnReceiveResponseError;
						req.request.uid = Singleton<TemporaryData>.Instance.selectedUserId;
						ProtocolManager.Request (req);
				}

		public void OnMessageClick ()
		{
				// selectedUserId is reset to the friend's uid here, and SendMesg later reads it as
				// the recipient.
				Singleton<TemporaryData>.Instance.selectedUserId = Singleton<TemporaryData>.Instance.selectedFriend.uid;
				string uid = Singleton<TemporaryData>.Instance.selectedUserId.ToString ();
				// The compose dialog reaches SendMesg by its method name, so renaming it breaks
				// the link.
				EventDelegate del = new EventDelegate (this, "SendMesg");
				DialogComposeMessage.Create (uid, del, null);
		}

		public void SendMesg (UIInput input)
		{

				string message = input.value.ToString ();
				SendMessageToUser (message, Singleton<TemporaryData>.Instance.selectedUserId);
				// The compose dialog closes as soon as the request is sent, before any reply.
				MonoBehaviourSingleton<DialogManager>.Instance.Complete ();
		}
		
		public void SendMessageToUser (string mesgContent, int uid)
		{

				Zallezo.ProtocolService.MessageSendService messageSendService = new Zallezo.ProtocolService.MessageSendService ();
				messageSendService.onReceiveResponse += this.OnReceiveResponse;
				messageSendService.onReceiveResponseError += OnReceiveResponseError;
				messageSendService.request.uid = uid;
				messageSendService.request.message = mesgContent;
				ProtocolManager.Request (messageSendService);
		}

		public void OnFriendClick ()
		{
				string text = "Are you sure want to unfriend";

				DialogTwoButton.Create (text, this.DeleteFriend, null);
		}

		public void OnBlockClick ()
		{
				// Pins selectedUserId to the shown user, since BlockUser and UnBlockUser read it
				// after the dialog confirms.
				Singleton<TemporaryData>.Instance.selectedUserId = _userInfo.userId;

				if (_isBlocking) {
						CreateDialogUnblock ();	
				} else {
						CreateDialogBlock ();	
				}


		}

		public void OnInviteBattle ()
		{
				// The worker connects first if needed and then sends the invite; the waiting
				// dialog's button runs OnClickCancel.
				_worker.enermyId = _userInfo.userId;
				_worker.SendRequest ();
				
				DialogWaitingWithButton.Create (OnClickCancel, "INVITING...");
		}
		
		public void OnClickCancel ()
		{
				// The dialog is closed first, then the worker sends the cancel, connecting if
				// needed.
				MonoBehaviourSingleton<DialogManager>.Instance.Complete ();
				_worker.CancelRequest ();
		}

		public void OnReceiveResponse (ProtocolServiceBase service)
		{
				if (service.responseObject is FriendDeleteService.Response) {
						FriendDeleteService.Response res = (FriendDeleteService.Response)service.responseObject;
						if (res.status == 0) {
								// A successful unfriend returns to the friend list window through
								// FriendSubScene.
								friendSS.OnClickFriendBtn ();
						}
				}else if (service.responseObject is MessageSendService.Response) {
						MessageSendService.Response res = (MessageSendService.Response)service.responseObject;
						if (res.status == 0) {
						}
				}else if (service.responseObject is Zallezo.ProtocolService.UserInfoService.Response) {
						Zallezo.ProtocolService.UserInfoService.Response res = (Zallezo.ProtocolService.UserInfoService.Response)service.responseObject;
						if (res.status == 0) {
								// Stores the fetched user where Init reads it, then starts Init.
								Singleton<TemporaryData>.Instance.selectedUser = res.userInfo;
								StartCoroutine (Init ());
						}
				}else if (service.responseObject is BlackListEntryService.Response) {
						BlackListEntryService.Response res = (BlackListEntryService.Response)service.responseObject;
						if (res.status == 0) {
								// Same button switch as Init for a blocked user.
								_isBlocking = true;
								_unFriend.transform.parent.gameObject.SetActive (false);
								_block.text = "Unblock";
						}
				}else if (service.responseObject is BlackListDeleteService.Response) {
						BlackListDeleteService.Response res = (BlackListDeleteService.Response)service.responseObject;
						if (res.status == 0) {
								_isBlocking = false;
								_unFriend.transform.parent.gameObject.SetActive (true);
								_block.text = "Block";
						}
				}

		}

		public void OnReceiveResponseError (ProtocolServiceBase service)
		{
				// Errors are only logged; the window and its buttons stay as they were.
				Debug.Log ("OnReceiveResponseError");
		}

		}


	
	
}
