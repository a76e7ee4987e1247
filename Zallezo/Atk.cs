/*
 * Attack values Atk0 to Atk9; each member's number equals the number in its name.
 */
namespace Zallezo
{
	public enum Atk
	{
		Atk0,
		Atk1,
		Atk2,
		Atk3,
		Atk4,
		Atk5,
		Atk6,
		Atk7,
		Atk8,
		Atk9
	}
}
