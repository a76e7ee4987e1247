/*
 * Scene singleton that holds the key-to-GORef map behind GORef's static lookups, filled and
 * emptied by the GORef components themselves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo {
    public class GORefManager : MonoBehaviourSingleton<GORefManager> {
        public Dictionary<string, GORef> refDic = new Dictionary<string, GORef>();

        /// <summary>
        /// Replaces the map instead of calling base.Awake, so the singleton's CheckInstance
        /// duplicate check does not run for this class.
        /// </summary>
        public override void Awake() {
            refDic = new Dictionary<string, GORef>();
        }

        public void SetRef( GORef goref ) {
            // Dictionary.Add throws ArgumentException on a key that is already present, so a
            // second GORef with the same key fails in its Start.
            refDic.Add( goref.key, goref );
        }

        public void RemoveRef( GORef goref ) {
            GORef ret;

            if ( refDic.TryGetValue( goref.key, out ret ) ) {
                // Removes the entry only if it belongs to this very component, so destroying a
                // GORef that shares a key leaves the other's entry in place.
                if ( ret.GetInstanceID() == goref.GetInstanceID() ) {
                    refDic.Remove( goref.key );
                }
            }
        }

        public GameObject _GetGO( string key ) {
            GORef ret;

            if ( refDic.TryGetValue( key, out ret ) ) {
                return ret.gameObject;
            }

            return null;
        }

        public Transform _GetTrans( string key ) {
            GORef ret;

            if ( refDic.TryGetValue( key, out ret ) ) {
                return ret.gameObject.transform;
            }

            return null;
        }
    }
}
