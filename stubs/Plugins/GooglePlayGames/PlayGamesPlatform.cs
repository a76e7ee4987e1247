// Stand-in for the Google Play Games plug-in's PlayGamesPlatform. Activate would make Play Games
// the engine's social platform; here there is no Play Games, so it does nothing and the engine's
// own social platform (which signs no one in) stays active.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static void Activate()
		{
		}
	}
}
