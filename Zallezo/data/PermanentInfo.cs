/*
 * Serializable state of one permanent keyed by pid. It holds base and temporary power and health,
 * side, position and type fields, plus ability, status and specific lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace Zallezo.data
{
	[System.Serializable]
	public class PermanentInfo
	{
		public int pid; // NOTE:パーマネント固有のID
		public int power;
		public int tempPower;
		public int health;
		public int healthMax;
		public int tempHealth;
		public int side;
		public int mid;
		public int dcid;
		public int permanentType;
		public int active;
		public int position;
		public int guardTarget;
		public int iconType;

		/// <summary>
		/// These lists have no initializers and stay null until assigned.
		/// </summary>
		public System.Collections.Generic.List<AbilityInfo> abilityList; // NOTE:使用可能アビリティ
		public System.Collections.Generic.List<StatusInfo> statusList;
		public System.Collections.Generic.List<SpecificInfo> specificList;
	}
}
