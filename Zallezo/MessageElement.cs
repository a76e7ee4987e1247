/*
 * Renders one message row: the subject, the raw senttime, a lock icon shown when protection is 1,
 * and a lighter background for unread messages. A click darkens the background to the read color
 * and raises onClickItem with the message.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
	public class MessageElement : MonoBehaviour {
		public UIWidget bg;
		public UITexture lockIcon;
		public UILabel title;
		public UILabel time;
		public delegate void OnClickItem(MessageInfo mess);
		private MessageInfo _message;
		
		public event OnClickItem onClickItem;
		
		public void Init(MessageInfo info)
		{
			_message = info;
			InitUI ();
		}
		
		public void InitUI()
		{
			title.text = _message.subject;
			bg.color = _message.readalready == 0 ?  new Color(46f/255f, 71f/255f, 67f/255f ,1) : new Color(12f/255f, 32f/255f, 29f/255f, 1);
			lockIcon.gameObject.SetActive(_message.protection == 1 ? true : false);
			time.text = _message.senttime.ToString() ;
		}
		
		public void OnClick()
		{
			bg.color = new Color(12f/255f, 32f/255f, 29f/255f, 1);
			onClickItem(_message);
		}
	}
}
