/*
 * Shows one incoming friend request with the sender uid, the sent time and an avatar texture
 * loaded from Resources by the request's title_id. The accept and deny buttons raise addFriend and
 * denyFriend with the uid as a string, and the avatar button prepares the user detail and invokes
 * viewDetail.
 */
using UnityEngine;

namespace Zallezo
{
	public class FriendRequestElement : MonoBehaviour {
		public UITexture avatar;
		public UILabel from;
		public UILabel time;
		public delegate void AddFriend(string uid);
		public delegate void DenyFriend(string uid);
		public delegate void ViewDetail();
		public event AddFriend addFriend;
		public event DenyFriend denyFriend;
		public ViewDetail viewDetail;
		private MessageInfo _friendRequest;
		
		public void Init(MessageInfo friend)
		{
			_friendRequest = friend;
			InitUI ();
		}
		
		public void InitUI()
		{
			from.text = "From: " + _friendRequest.uid.ToString();
			time.text = _friendRequest.senttime.ToString();		
			Texture2D tex = Resources.Load("Image/Champion/" + _friendRequest.title_id.ToString(), typeof(Texture2D)) as Texture2D;
			avatar.mainTexture = tex;
		}
		
		public void OnAcceptClick()
		{
			addFriend(_friendRequest.uid.ToString());
		}
		
		public void OnDenyClick()
		{
			denyFriend(_friendRequest.uid.ToString());
		}
		
		public void OnAvatarClick()
		{
			// The selected user goes into TemporaryData before viewDetail runs, so whatever
			// viewDetail opens can read it.
			Singleton<TemporaryData>.Instance.selectedUserId = _friendRequest.uid;
			Singleton<TemporaryData>.Instance.selectedFriend = new FriendInfo { uid = _friendRequest.uid, title_id = _friendRequest.title_id };
			Singleton<TemporaryData>.Instance.isBlockingUser = false;
			viewDetail();
		}
	}
}
