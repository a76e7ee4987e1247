/*
 * Animation kinds: None to Damaged take 0 to 5, the three Receive_ kinds take 20 to 22, and
 * Reflesh takes 99.
 */
namespace Zallezo
{
	public enum AnimationType
	{
		None,
		Attack,
		EnterField,
		Destroy,
		PlayAbility,
		Damaged,
		Receive_Fire = 20,
		Receive_Cold = 21,
		Receive_Electricity = 22,
		Reflesh = 99
	}
}
