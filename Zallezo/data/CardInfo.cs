/*
 * Serializable card record of mid, dcid, mana cost and side.
 */
using UnityEngine;
using System;

namespace Zallezo.data
{
	[System.Serializable]
	public class CardInfo
	{
		public int mid;
		public int dcid;
		public int manaCost;
		public int side;
    }
}
