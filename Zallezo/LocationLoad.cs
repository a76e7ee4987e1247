using System;
using System.Collections;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Asks the engine's location service for the device position and keeps it in
	/// ApplicationModel.location. Run CoLocationInit as a coroutine; it ends with onLocationComplete,
	/// or with onLocationError when the service is off, fails or gives no fix in time.
	/// </summary>
	public class LocationLoad
	{
		const int WAIT_SECONDS = 20;

		public event Action onLocationComplete;
		public event Action onLocationError;

		public IEnumerator CoLocationInit()
		{
			if (!Input.location.isEnabledByUser)
			{
				Error();
				yield break;
			}
			Input.location.Start();
			int wait = WAIT_SECONDS;
			while (Input.location.status == LocationServiceStatus.Initializing && wait > 0)
			{
				yield return new WaitForSeconds(1);
				wait--;
			}
			if (Input.location.status != LocationServiceStatus.Running)
			{
				Input.location.Stop();
				Error();
				yield break;
			}
			Location location = new Location();
			location.latitude = Input.location.lastData.latitude;
			location.longitude = Input.location.lastData.longitude;
			Input.location.Stop();
			MonoBehaviourSingleton<ApplicationModel>.Instance.location = location;
			if (onLocationComplete != null)
			{
				onLocationComplete();
			}
		}

		void Error()
		{
			if (onLocationError != null)
			{
				onLocationError();
			}
		}
	}
}
