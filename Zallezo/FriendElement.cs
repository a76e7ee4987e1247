/*
 * One row of the friend list: Init keeps a FriendInfo and fills the avatar, rank, last-login and
 * UID labels from it, and a click raises onClickItem with that same FriendInfo.
 */
using UnityEngine;

namespace Zallezo
{
		public class FriendElement : MonoBehaviour
		{
				public UITexture texture;
				public UILabel rank;
				public UILabel name;
				public UILabel lastLogin;
				FriendInfo _friendInfo;

				public FriendInfo GetInfo {
						get {
								return _friendInfo;
						}
				}

				public void Init (FriendInfo info)
				{
						_friendInfo = info;
						InitUI ();
				}

				 void InitUI ()
				{
						// The resource path ends in title_id, e.g. title_id 3 gives
						// "Image/Champion/3"; a missing asset yields a null texture.
						Texture2D texture = Resources.Load ("Image/Champion/" + _friendInfo.title_id.ToString (), typeof(Texture2D)) as Texture2D;
						this.texture.mainTexture = texture;
						rank.text = "Rank " + _friendInfo.rating.ToString ();
						lastLogin.text = _friendInfo.lastlogin;
						name.text = "UID: "+ _friendInfo.uid.ToString ();
				}

				public delegate void OnClickItem (FriendInfo friend);

				public event OnClickItem onClickItem;

				void OnClick ()
				{

						onClickItem (_friendInfo);
				}

		}
}
