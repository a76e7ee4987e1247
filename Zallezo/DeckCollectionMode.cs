/*
 * Subclass of CollectionCards that adds no members, so it behaves as its base.
 */
using UnityEngine;

namespace Zallezo
{
public class DeckCollectionMode : CollectionCards
{
}
}
