/*
 * Gives a component type a single scene instance. Instance finds it lazily with FindObjectOfType
 * and caches it in a static field per T. Awake removes extra copies.
 */
using UnityEngine;
using debugging;

public class MonoBehaviourSingleton<T> : MonoBehaviourExtends where T : MonoBehaviourExtends {
    private static T instance;

    public static T Instance {
        get {
            if ( instance == null ) {
                instance = ( T )FindObjectOfType( typeof( T ) );
                if ( instance == null ) {
                    Logger.Warning( typeof( T ) + "が見つかりません" );
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Returns the cached value without searching; it is null until Instance has been read, for
    /// example by the first Awake.
    /// </summary>
    public static T InstanceNotChecked {
        get {
            return instance;
        }
    }

    public override void Awake() {
        CheckInstance();
    }

    public override void Start() {
    }

    protected bool CheckInstance() {
        // When another T was found first, only this component is destroyed, not its GameObject,
        // and false is returned.
        if ( this == Instance )
            return true;
        Destroy( this );
        return false;
    }
}
