/*
 * Connects the app to two ad and analytics SDKs. Once Adjust reports itself enabled, it requests
 * the Google advertising id on Android and hands it to ProtocolRequest. It sends one launch event
 * through the Mobage.Ad reporter and mirrors each analytics event to both that reporter and
 * Adjust. Each AnalyticsEvent carries appSpecificUserId, which stays empty until UpdateUserId
 * succeeds, so events sent before that carry an empty user id.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Mobage.Ad;
using com.adjust.sdk;

namespace Zallezo
{
	public class AdSDKManager : MonoBehaviourSingleton<AdSDKManager>
	{
		/// <summary>
		/// Written only from OnGetGoogleAdId, the callback passed to Adjust.getGoogleAdId.
		/// </summary>
		public string advertisingId
		{
			get;
			private set;
		}

		/// <summary>
		/// Cached by UpdateUserId and copied into every AnalyticsEvent sent from here.
		/// </summary>
		private string appSpecificUserId = string.Empty;
		/// <summary>
		/// Set before the launch request goes out, so a repeat call returns early even while the
		/// first request is still pending.
		/// </summary>
		private bool alreadyLaunch = false;

		public override void Awake()
		{
			base.Awake();

			// Starts a coroutine tied to this component; it stops if the component is destroyed or
			// its GameObject is deactivated before Adjust becomes enabled.
			InitAdvertisingId();
		}

		public void Start()
		{
			SendLaunchEvent();
		}

		public void Update()
		{
		}

		private void InitAdvertisingId()
		{
			StartCoroutine(SetProtcolDefault());
		}

		/// <summary>
		/// Polls once per frame end until Adjust.isEnabled() is true, so the ad id request and the
		/// copy into ProtocolRequest never run before Adjust is ready.
		/// </summary>
		private IEnumerator SetProtcolDefault()
		{
		  	while (!Adjust.isEnabled())
	  		{
				yield return new WaitForEndOfFrame();
			}

			// Skips the id request outside an Android player, or when the user has limited ad
			// tracking, so advertisingId stays unset.
			if(Application.platform == RuntimePlatform.Android && !AndroidIsLimitAdTrackingEnabled())
			{
				Adjust.getGoogleAdId(OnGetGoogleAdId);
			}

			ProtocolRequest.defaultAdvertisingId = advertisingId;
		}

		void OnGetGoogleAdId(String adid)
		{
			advertisingId = adid;
		}

		public void SendLaunchEvent()
		{
			if(alreadyLaunch)
			{
				return;
			}

			alreadyLaunch = true;
            LaunchEvent launchEvent = new LaunchEvent();
            AdEventReporter reporter = new AdEventReporter();
            // Both callbacks only log; the browser tracking flag and URL are not acted on here.
            reporter.SendLaunchEvent( launchEvent,
                (isBrowserAdTrackingNeeded, browserAdTrackingURL) => {
					Debug.Log( string.Format( "isBrowser:{0}, TrackingURL:{1}", isBrowserAdTrackingNeeded, browserAdTrackingURL ) );
                },
                ( AdError error ) => {
					Debug.Log("sendAdLaunchEvent Error:" + error);
                }
            );
		}

		/// <summary>
		/// Reports the event twice: once through the Mobage.Ad reporter with the cached user id,
		/// and once to Adjust under the same event id with no parameters.
		/// </summary>
		public void SendAnalyticsEvent(string eventId)
		{
			AnalyticsEvent analyticsEvent = new AnalyticsEvent(eventId);
			analyticsEvent.UserId = appSpecificUserId;
			AdEventReporter reporter = new AdEventReporter();
			reporter.SendAnalyticsEvent(analyticsEvent,
				() => {
					Debug.Log("SendAnalyticsEvent " + eventId + " Success");
				},
				( AdError error ) => {
					Debug.Log("SendAnalyticsEvent " + eventId +  " Error:" + error.Code);
				}
			);

			AdjustEvent adjustEvent = new AdjustEvent(eventId);
			Adjust.trackEvent(adjustEvent);
		}

		public void SendAnalyticsEvent(string eventId, Dictionary<string,string> keyValues)
		{
			AnalyticsEvent analyticsEvent = new AnalyticsEvent(eventId);
			analyticsEvent.UserId = appSpecificUserId;
			// Pairs with a null or empty key or value are left out of the Mobage payload.
			foreach( var pair in keyValues )
			{
				var key = pair.Key;
				var value = pair.Value;
				if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
				{
					analyticsEvent.PutPayload(key, value);
				}
			}
			AdEventReporter reporter = new AdEventReporter();
			reporter.SendAnalyticsEvent(analyticsEvent,
				() => {
					Debug.Log("SendAnalyticsEvent " + eventId + " Success");
				},
				( AdError error ) => {
					Debug.Log("SendAnalyticsEvent " + eventId +  " Error:" + error.Code);
				}
			);

			AdjustEvent adjustEvent = new AdjustEvent(eventId);
			// This loop passes every pair to Adjust, including those skipped for the Mobage
			// payload above.
			foreach( var pair in keyValues )
			{
				adjustEvent.addCallbackParameter(pair.Key, pair.Value);
			}
			Adjust.trackEvent(adjustEvent);
		}

		/// <summary>
		/// Fills the id once: it returns at once if the id is already set. Any exception while
		/// reading it, such as a null userInfo, is caught and logged, leaving the id empty so a
		/// later call can retry.
		/// </summary>
		public void UpdateUserId()
		{
			if (!string.IsNullOrEmpty(appSpecificUserId))
			{
				return;
			}

			try
			{
				appSpecificUserId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId.ToString();		
			}
			catch
			{
				Debug.Log("Not found userId.");
			}
		}

		/// <summary>
		/// Calls AdvertisingIdClient.getAdvertisingIdInfo for the current activity through JNI and
		/// returns its limit-ad-tracking flag; each using block disposes its Java reference. Called
		/// above only after the Android platform check.
		/// </summary>
		public bool AndroidIsLimitAdTrackingEnabled()
		{
			using (AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass client     = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient"))
			using (AndroidJavaObject adInfo    = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity))
			{
				bool isLimitAdTacking = adInfo.Call<bool>("isLimitAdTrackingEnabled");

				return isLimitAdTacking;
			}
		}

		/// <summary>
		/// Always returns an empty string.
		/// </summary>
		public string GetIOSAdvertisingId()
		{
			return string.Empty;
		}
	}
}
