/*
 * Status keys in blocks: Defender to Collapse are 1 to 11, Silence to Provoke are 1001 to 1006,
 * and SpecialStatus is 2001.
 */
namespace Zallezo
{
	public enum StatusKey
	{
		None,
		Defender,
		FirstAttack,
		Flying,
		SpeedAttack,
		RearAttack,
		RearSummon,
		DoubleAttack,
		SpellImmune,
		PoisonAttack,
		DivineShield,
		Collapse,
		Silence = 1001,
		Hold,
		NoAttack,
		NoMove,
		NoActivate,
		Provoke,
		SpecialStatus = 2001
	}
}
