/*
 * Debug commands numbered 1 (GetFreeCard) to 6 (DisableTimeLimit); 0 names no command.
 */
namespace Zallezo
{
	public enum BattleDebugCommandType
	{
		GetFreeCard = 1,
		GetMana_Ten,
		PresentFreeCard,
		RestoreActionFlag,
		RefleshEverythings,
		DisableTimeLimit
	}
}
