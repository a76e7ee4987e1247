/*
 * Serializable ability costs with an int enabled flag, listed under permanents and act
 * notifications.
 */
using UnityEngine;
using System;

namespace Zallezo.data
{
	[System.Serializable]
	public class AbilityInfo
	{
		// 能力ID
		public int abilityId;
		// 発動できるか
		public int enabled;
		// 必要マナ
		public int manaCost;
		// 必要パワー
		public int powerCost;
		// 必要ヘルス
		public int healthCost;
	}
}
