using System.Collections.Generic;
using UnityEngine;

namespace debugging
{
	/// <summary>
	/// The asset Resources/DebugTypes: the Logger settings that DebugSettings.Initialize applies,
	/// the lowest level shown and the types shown.
	/// </summary>
	public class TypeDatabase : ScriptableObject
	{
		public int logLevel;
		public List<int> logTypes = new List<int>();
	}
}
