/*
 * Base MonoBehaviour whose Awake and Start are virtual so subclasses such as
 * MonoBehaviourSingleton can override them.
 */
using UnityEngine;
using System.Text;
using System;
using System.Reflection;

public class MonoBehaviourExtends : MonoBehaviour {
    static string className = null;

    public virtual void Awake() {
    }

    public virtual void Start() {
    }

    public string ToStringObj<T>( T obj ) where T : MonoBehaviour{
        Type t = typeof( T );
        StringBuilder sb = new StringBuilder();

        return sb.ToString();
    }

    public string GetClassName() {
        if(className == null){
          // DeclaringType is the class that declares GetClassName, so every subclass gets
          // "MonoBehaviourExtends", cached in one static field.
          className = MethodInfo.GetCurrentMethod().DeclaringType.ToString();
        }
        return className;
    }
}
