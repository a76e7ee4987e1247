/*
 * Serializable wrapper that holds a single dcid integer.
 */
using UnityEngine;
using System;

namespace Zallezo.data
{

	[System.Serializable]
	public class DcidInfo
	{
		public int dcid;
			
    }
}
