/*
 * Tags a GameObject with a string key so any code can find it through GORefManager. Each instance
 * registers in Start and unregisters in OnDestroy. The static getters return null when no manager
 * exists or the key is not registered.
 */
using UnityEngine;

namespace Zallezo {
    [System.Serializable]
    public class GORef : MonoBehaviour {
        public string key;

        /// <summary>
        /// Registration waits for Start, so a lookup made from another object's Awake in the same
        /// frame still returns null.
        /// </summary>
        void Start() {
            if ( GORefManager.Instance != null ) {
                GORefManager.Instance.SetRef( this );
            }
        }

        void OnDestroy() {
            if ( GORefManager.Instance != null ) {
                GORefManager.Instance.RemoveRef( this );
            }
        }

        public static GameObject GetGO( string key ) {
            if ( GORefManager.Instance != null ) {
                return GORefManager.Instance._GetGO( key );
            }

            return null;
        }

        public static Transform GetTrans( string key ) {
            if ( GORefManager.Instance != null ) {
                return GORefManager.Instance._GetTrans( key );
            }

            return null;
        }
    }
}
