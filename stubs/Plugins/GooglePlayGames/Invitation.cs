// Stand-in for the Google Play Games plug-in's multiplayer Invitation: only named in the
// project's InvitationReceivedDelegate; no invitation ever arrives.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
