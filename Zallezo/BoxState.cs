/*
 * Names the animator states that TestBoxController compares by ToString; normal, battle and shop
 * are 0, 1 and 2.
 */
using UnityEngine;

public enum BoxState
{
    normal,
    battle,
    shop,
}
