/*
 * Displays one message row and opens that message on the server when it is clicked. Init fills in
 * the subject and a local sent time and keeps the message id; OnClick shows a loading circle and
 * sends MessageOpenService. The reply handler grants the message contents into ApplicationModel
 * once, shows the returned text in a dialog and stops the circle, while the error handler only
 * stops the circle and logs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
	public class MessageBase : MonoBehaviour {
		public UILabel MessageTime;
		public UISprite MessageIcon;
		public UILabel MessageContent;
		public UISprite AlreadyReadIcon;
		public GameObject item1;
		public GameObject item2;
		public UILabel itemNum1;
		public UILabel itemNum2;
		public UISprite itemImage1;
		public UISprite itemImage2;
		
		private QuestInfo _questInfo;
		public delegate void ClickHandler(MessageBase mbase);
		public ClickHandler onClickBtn;
		
		
		private Entity_m_quest.Param questDetail;
		
		private List<Entity_m_quest_reward.Param> questItemDetail;
		
		private int messageId;
		private MessageInfo m_message;
		
		public QuestInfo questInfo{
			get{
				return _questInfo;
			}
		}
		
		public void Init(MessageInfo message)
		{
			m_message=message;
			
			MessageContent.text=message.subject; 
			
			MessageModel dataMes = message;
			// A senttime of -802065 leaves the time label empty instead of formatting it.
			if(dataMes.senttime == -802065)
				MessageTime.text=string.Empty;
			else
			{
				// senttime is read as Unix seconds and converted to the device's local time.
				DateTime dateTimeMsg = FromUnixTime(dataMes.senttime);
				// Splitting on commas and appending the pieces back together removes every comma
				// from the date string.
				string[] strArrDateTimemsg = dateTimeMsg.ToString().Split(new char[]{','});
				MessageTime.text=string.Empty;
				foreach(string str in strArrDateTimemsg)
				{
					MessageTime.text+=str;
				}
			}
			
			messageId=message.message_id;
			
		}
		
		public void OnClick()
		{
			LoadingCircle.Play(true);
			GetListRequest();
		}

		public void GetListRequest()
		{
			MessageOpenService service = new MessageOpenService();
			service.request.message_id = messageId;
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			
			ProtocolManager.Request(service);
		}
		
		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if (service.responseObject is MessageOpenService.Response) {						
				MessageOpenService.Response res = (MessageOpenService.Response) service.responseObject;												
				Debug.Log("ProtocolService.MessageOpenService.Response result="+res.result);
				// Contents are granted only while protection is 0: items of type 2 add their num
				// to packnum and any cards go to AddCard. Setting protection to 1 afterwards stops
				// a second open of the same MessageInfo from adding them again.
				if (m_message.protection == 0) {
					for(int i = 0; i < res.itemInfoList.Length; ++i)
					{
						if(res.itemInfoList[i].type == 2)
						{
							MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.packnum += res.itemInfoList[i].num;
						}
					}

					if(res.cardInfoList.Length != 0)
					{
						MonoBehaviourSingleton<ApplicationModel>.Instance.AddCard(res.cardInfoList);
					}
					m_message.protection = 1;
				}
				DialogBelt.Create(res.message, null, "Back", NGUIText.Alignment.Left);
				LoadingCircle.Stop(false);
			}
		}
		
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			LoadingCircle.Stop(false);
			Debug.Log("OnReceiveResponseError");
		}

		private DateTime FromUnixTime(int unixTime)
		{
			return UNIX_EPOCH.AddSeconds((double)unixTime).ToLocalTime();
		}
		DateTime UNIX_EPOCH = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
	}
}
