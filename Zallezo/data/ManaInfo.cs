/*
 * Serializable mana counter holding a current num and a max.
 */
using UnityEngine;
using System;

namespace Zallezo.data
{
	[System.Serializable]
	public class ManaInfo
	{
		public int num;
		public int max;
	}
}
