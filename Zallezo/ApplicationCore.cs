/*
 * Persistent root object that survives scene loads. At startup it applies the stored quality level
 * and shows the GUI console in debug builds. It also sends heartbeat requests whose responses
 * refresh item, quest-clear and champion data in ApplicationModel before the caller's callback
 * runs.
 */
using UnityEngine;
using System;

namespace Zallezo
{
	public class ApplicationCore : MonoBehaviourSingleton<ApplicationCore>
	{
		public GameObject guiconsole;

		public override void Awake()
		{
			base.Awake();

			DontDestroyOnLoad(gameObject);

			InitQuality();
		}

		public void Start()
		{
			// guiconsole must be assigned in the inspector, since both this branch and the F8
			// toggle in Update use it; the toggle works in any build.
			if (UnityEngine.Debug.isDebugBuild)
			{
				guiconsole.SetActive(true);
				debugging.DebugSettings.Initialize();
			}
			ThreadUtil.Init();
		}

		public void Update()
		{
			if (Input.GetKeyDown(KeyCode.F8))
			{
				guiconsole.SetActive(!guiconsole.activeSelf);
			}
		}

		private void InitQuality()
		{
			bool isQualityLow = GameUtil.IntToBool(PlayerPrefs.GetInt(PPKey.QualityLow));
			if (isQualityLow)
			{
				QualitySettings.SetQualityLevel(0);
			}
			else
			{
				QualitySettings.SetQualityLevel(1);
			}
		}

		/// <summary>
		/// The callback is kept in one static slot, so a second call before a response arrives
		/// replaces the first callback. The response handler runs it once and then clears it.
		/// </summary>
		public static void SendHeartBeat(Action<ProtocolService.HeartBeatService.Response> callback = null)
		{
			heartBeatCallback = callback;

			var heartBeatService = new ProtocolService.HeartBeatService();
			heartBeatService.onReceiveResponse += OnHeatBeatResponse;
			ProtocolManager.Request(heartBeatService);
		}

		static Action<ProtocolService.HeartBeatService.Response> heartBeatCallback;

		public static void OnHeatBeatResponse(ProtocolService.ProtocolServiceBase service)
		{
			// Responses of any other type are ignored, leaving the model and the pending callback
			// untouched.
			if (!(service.responseObject is ProtocolService.HeartBeatService.Response))
			{
				return;
			}

			var response = (ProtocolService.HeartBeatService.Response)service.responseObject;

			MonoBehaviourSingleton<ApplicationModel>.Instance.SetItemList(response.itemInfoList);

			if (response.clearQuestList != null && response.clearQuestList.Length > 0) {
				DialogQuestClear.Create(response.clearQuestList,null);
				MonoBehaviourSingleton<PlatformServiceManager>.Instance.ClearQuestList(response.clearQuestList);
			}

			MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList = response.championInfoList;

			// Runs after the model is updated, so the callback sees the new item, quest and
			// champion data.
			if (heartBeatCallback != null)
			{
				heartBeatCallback(response);
				heartBeatCallback = null;
			}
		}

		public static void InitForLogout()
		{
		}
	}
}
