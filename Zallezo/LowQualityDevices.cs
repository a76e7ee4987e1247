/*
 * Decides whether the running device is on a fixed model list by normalizing names and comparing
 * them exactly.
 */
namespace Zallezo
{
	public class LowQualityDevices
	{
		private static readonly string[] deviceList = new []{
			"htcone",
			"lgg3",
            "galaxys6",
            "galaxynote4",
			"galaxytabpro10",
			"galaxytabs8",
			"honor7"
		};

		public static bool Check()
		{
			bool isLow = false;
			// Both sides are lowercased with spaces removed, so "Galaxy S6" matches "galaxys6";
			// there is no substring matching, so "Galaxy S6 edge" does not.
			var deviceModel = GetStringForCompare(UnityEngine.SystemInfo.deviceModel);
			UnityEngine.Debug.Log(deviceModel);
			foreach(string device in deviceList)
			{
				string str = GetStringForCompare(device);
				if(deviceModel.Equals(str))
				{
					isLow = true;
					break;
				}
			}
			return isLow;
		}

		private static string GetStringForCompare(string str)
		{
			str = str.ToLower();
			str = str.Replace(" ",string.Empty);
			return str;
		}
	}
}
