/*
 * Serializable cost entry pairing a cost type code with a value.
 */
using UnityEngine;
using System;

namespace Zallezo.data{

	[System.Serializable]
	public class CostInfo
	{
		public int costType;
		public int val;
		
		public CostInfo(){}

    }
}
