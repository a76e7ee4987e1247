/*
 * Holds one int, one float and one string value per object.
 */
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// GameObjectが持つ値を保持するコンポーネント
	/// </summary>
	public class ComponentValue : MonoBehaviour
	{
		public int intVal = 0;
		public float floatVal = 0;
		public string strVal = string.Empty;
	}
}
