/*
 * Permanent history kinds numbered 0 (NONE) to 4 (PARAM_INCREASE).
 */
namespace Zallezo
{
	public enum PermanentHistoryType
	{
		NONE,
		DAMAGE,
		RESTORE_HEALTH,
		RESTORE_MANA,
		PARAM_INCREASE
	}
}
