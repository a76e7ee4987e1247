/*
 * Item kinds numbered 0 (None) to 8 (Stamina) in listed order.
 */
namespace Zallezo
{
	public enum ItemType
	{
		None,
		Gem,
		Pack,
		Gold,
		Dust,
		TournamentScore,
		LadonHeart,
		Deck,
		Stamina
	}
}
