/*
 * Serializable key/value string pair for one analytics entry.
 */
using UnityEngine;
using System;

namespace Zallezo.data{

	[System.Serializable]
	public class AnalyticsInfo
	{
		/* 解析情報 */
		public string key;
		public string value;
	}
}
