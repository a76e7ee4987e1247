/*
 * Serializable counter entry: a type code and its count.
 */
using UnityEngine;
using System;

namespace Zallezo.data{

	[System.Serializable]
	public class CounterInfo
	{
		/* 耐久値とかの情報 */
		public int type;
		public int num;		
	}
}
