/*
 * Information kinds numbered 0 to 4; None is the default value.
 */
namespace Zallezo
{
	public enum InformationType
	{
		None,
		InformationType_1,
		InformationType_2,
		InformationType_3,
		InformationType_4
	}
}
