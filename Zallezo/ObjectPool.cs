using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Keeps copies of one prefab for reuse. A rented object comes back inactive and the caller
	/// activates it; a returned object is deactivated and put back under the pool.
	/// </summary>
	public class ObjectPool : MonoBehaviour
	{
		public GameObject prefab;

		private List<GameObject> pooledList = new List<GameObject>();
		private List<GameObject> rentedList = new List<GameObject>();

		public GameObject RentObject()
		{
			GameObject go = null;
			// Objects destroyed while pooled are dropped.
			pooledList.RemoveAll(a => a == null);
			if (pooledList.Count > 0)
			{
				go = pooledList[pooledList.Count - 1];
				pooledList.RemoveAt(pooledList.Count - 1);
			}
			else
			{
				go = Instantiate(prefab) as GameObject;
				go.SetActive(false);
				go.transform.parent = transform;
			}
			rentedList.Add(go);
			return go;
		}

		/// <summary>
		/// Any object may be returned here, also one rented from another pool.
		/// </summary>
		public void ReturnObject(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			rentedList.Remove(go);
			go.SetActive(false);
			go.transform.parent = transform;
			if (!pooledList.Contains(go))
			{
				pooledList.Add(go);
			}
		}

		public void ReturnAll()
		{
			foreach (var go in rentedList.ToArray())
			{
				ReturnObject(go);
			}
			rentedList.Clear();
		}
	}
}
