using UnityEngine;
using System;

#if UNITY_ANDROID
using GrowthPush = GrowthPushMiddleware;
#endif
using Zallezo;

namespace Zallezo
{
public class GrowthPushManager : MonoBehaviour {
	public string secretKey = "secretKey";
	public GrowthPush.Environment enviroment = GrowthPush.Environment.PRODUCTION;
	public bool debug = true;
	public string senderID = "senderID";
	public int applicationID = 0;
	private NotificationCenter _notify;

	void Awake(){
	}

	void Start () {
		_notify = MonoBehaviourSingleton<ApplicationCore>.Instance.transform.GetComponentInChildren<NotificationCenter>();
	}

	public void Init(){
		GrowthPush.Initialize(applicationID, secretKey, enviroment ,debug, senderID);

		GrowthPush.TrackEvent ("Launch");

		//デバイスタグ登録
		GrowthPush.SetDeviceTags();

		GrowthPush.ClearBadge();
		string ntfInfoJSONString = GrowthPush.GetCurrentNtf();
		if(string.IsNullOrEmpty(ntfInfoJSONString) == false)
		{
			GrowthPush.TrackEvent ("OnTap Notifications");
			GrowthPush.ResetNtf();
		}
		Debug.Log( "GrowthPushManager was initialized.", 8, 1 );
	}

	public void SetTag(string tagName, string tagValue)
	{
		GrowthPush.SetTag (tagName,tagValue);
	}

	public static void SetEvent(string eventName)
	{
		GrowthPush.TrackEvent(eventName);
        GrowthPush.ClearBadge();
	}

	void Update () {
	}
}
}
