// Stand-in for the Mobage ad SDK's LaunchEvent: the event sent once when the app starts.
namespace Mobage.Ad
{
	public class LaunchEvent
	{
	}
}
