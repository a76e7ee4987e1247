/*
 * A keyed store of GameObjects, capped at limit entries and parented to this singleton's transform
 * at the local origin. AddObject evicts one entry and destroys it when the store is full,
 * GetObject looks up an entry, RemoveObject destroys and forgets one, and Flush destroys them all.
 * Awake must run before any call, because it creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    public class ASCreatureTemp : MonoBehaviourSingleton<ASCreatureTemp>
    {
        Dictionary<string, GameObject> creatures;
        public int limit = 1;

        void Awake()
        {
            creatures = new Dictionary<string, GameObject>();
        }

        public void AddObject(string key, GameObject obj)
        {
            if(!creatures.ContainsKey(key))
            {
                if(creatures.Count >= limit)
                {
                    // Evicts whichever key the dictionary enumerator yields first, so with limit 1
                    // a second key destroys the first object. A duplicate key is ignored and
                    // leaves obj unparented.
                    var    e   = creatures.Keys.GetEnumerator();
                    e.MoveNext();
                    string del = e.Current;

                    RemoveObject(del);
                }
                obj.transform.parent = this.transform;
                obj.transform.localPosition = Vector3.zero;
                creatures.Add(key, obj);
            }
        }

        public GameObject GetObject(string key)
        {
            GameObject go = null;
            creatures.TryGetValue(key, out go);
            return go;
        }

        public void Flush()
        {
            foreach(var obj in creatures)
            {
                GameObject.Destroy(obj.Value);
            }
            creatures.Clear();
        }

        public void RemoveObject(string key)
        {
            var obj = GetObject(key);
            if(obj != null)
            {
                GameObject.Destroy(obj);
            }
            creatures.Remove(key);
        }
    }
}
