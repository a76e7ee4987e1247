// Stand-in for Prime31's Utils: logObject prints an object, or each item of a list, to the log.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list != null && !(obj is string))
			{
				foreach (object item in list) Debug.Log(item);
				return;
			}
			Debug.Log(obj);
		}
	}
}
