/*
 * Message sub-scene that shows the header on Start and requests page 1 of the message list. A list
 * reply hands its messages to MessageManager to build rows, tweens in the MESSAGE title, sets the
 * scroll bar value to 0 and calls DialogManager.Complete. An error reply also calls Complete and
 * logs, and the menu button switches back to the main menu sub-scene.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
	public class MessageSubScene : SubScene {
		public UIScrollBar bar;
		public MessageManager messeges;
		public override void Start ()
		{
			base.Start ();
			main.SetHeaderActive(true);
			GetListRequest();
		}

		public void GetListRequest()
		{
			MessageListService service = new MessageListService();
			service.request.pagenum = 1;
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
	
			ProtocolManager.Request(service);
		}

		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if (service.responseObject is MessageListService.Response) {						
				MessageListService.Response res = (MessageListService.Response) service.responseObject;
				Debug.Log("ProtocolService.MessageListService.Response result="+res.result);
				// If messageInfoList is not a MessageInfo[], the as cast makes msgData null.
				MessageInfo[] msgData = res.messageInfoList as MessageInfo[];

				messeges.Create(msgData);
				title = "MESSAGE";
				MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenIn(title, false);
				bar.value = 0.0f;
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			}
		}
		
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			Debug.Log("OnReceiveResponseError");
		}
	
		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu,0.5f,false);
		}
		
		public void OnExitUserDetail()
		{
			if(Singleton<TemporaryData>.Instance.isBlockingUser)
			{
			}
		}
	}
}
