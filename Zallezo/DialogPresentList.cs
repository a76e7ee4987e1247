using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
	/// <summary>
	/// Lists the presents waiting in the present box (ApplicationModel.presentList). Gain receives
	/// them all; Close runs the caller's callback. Either button closes the dialog.
	/// </summary>
	public class DialogPresentList : DialogBase
	{
		private const string TITLE = "Title";
		private const string BUTTON_GAIN = "Gain";
		private const string BUTTON_CLOSE = "Close";

		public UIGrid grid;
		public PresentElement elementPrefab;

		/// <summary>
		/// An empty label keeps the button's text from the prefab.
		/// </summary>
		public static void Create(string title, EventDelegate.Callback callBack, string gainLabel, string closeLabel)
		{
			DialogData data = new DialogData();
			data.type = DialogType.DialogPresentList;
			data.textData.Add(TITLE, title);
			data.eventData.Add(BUTTON_GAIN, new EventDelegate(GainPresent));
			data.eventData.Add(BUTTON_CLOSE, (callBack != null) ? new EventDelegate(callBack) : null);
			if (!string.IsNullOrEmpty(gainLabel))
			{
				data.textData.Add(BUTTON_LABEL + BUTTON_GAIN, gainLabel);
			}
			if (!string.IsNullOrEmpty(closeLabel))
			{
				data.textData.Add(BUTTON_LABEL + BUTTON_CLOSE, closeLabel);
			}

			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
		}

		public override void InitUI()
		{
			base.InitUI();

			PresentInfo[] presentList = MonoBehaviourSingleton<ApplicationModel>.Instance.presentList;
			if (presentList == null)
			{
				return;
			}
			foreach (PresentInfo present in presentList)
			{
				GameObject go = NGUITools.AddChild(grid.gameObject, elementPrefab.gameObject);
				go.GetComponent<PresentElement>().Init(present);
			}
			grid.Reposition();
		}

		/// <summary>
		/// Receives every present; the reply holds the new item counts and what is left in the box.
		/// </summary>
		private static void GainPresent()
		{
			GainPresentService service = new GainPresentService();
			service.onReceiveResponse += OnGainResponse;
			ProtocolManager.Request(service);
		}

		private static void OnGainResponse(ProtocolServiceBase service)
		{
			GainPresentService.Response response = service.responseObject as GainPresentService.Response;
			if (response == null)
			{
				return;
			}
			ApplicationModel model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			model.SetItemList(response.itemInfoList);
			model.presentList = response.presentList;
		}
	}
}
