/*
 * When OVERRIDE_SETTINGS is true, Initialize loads the DebugTypes TypeDatabase from Resources,
 * copies its log level and type ids into Logger, and logs the chosen ids as a comma-separated
 * list.
 */
using UnityEngine;

namespace debugging
{
    public static class DebugSettings
	{
		public static bool OVERRIDE_SETTINGS = false;
		public static void Initialize()
		{
			if(OVERRIDE_SETTINGS)
			{
				global::Debug.Log("Overriding Logger Settings.", 0, 1);
				TypeDatabase types = Resources.Load("DebugTypes", typeof(TypeDatabase)) as TypeDatabase;
				Logger.logLevel = types.logLevel;
				Logger.shownTypes = new System.Collections.Generic.Stack<int>(types.logTypes.ToArray());
				string loggerList = string.Empty;
				foreach(int n in Logger.shownTypes)
				{
					loggerList += n + ",";
				}
				global::Debug.Log("Logger types : " + loggerList, 0, 1);
			}
		}
	}
}
