/*
 * Holds device name, platform code and OS version text.
 */
namespace Zallezo
{
	public class DeviceInfo {
		public DeviceInfo () {

		}

		public string deviceName{get; set;}
		public int platform{get; set;}
		public string osVer{get; set;}
	}
}
