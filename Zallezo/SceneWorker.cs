/*
 * A base class for scene scripts. Awake records this worker as SceneManager.currentScene and loads
 * the ApplicationCore scene additively when no object of that name exists. OnEnable registers
 * HandleLog with Unity's log callback. HandleLog then sends Error and Exception messages, with
 * their stack traces, to ErrorManager.
 */
using UnityEngine;

namespace Zallezo {
    // ページ上でWorker的な処理をする
    public class SceneWorker : MonoBehaviourExtends {
		

		/// <summary>
		/// 継承先で明示的にAwakeを書かない場合は、親のAwakeを呼び出す
		/// </summary>
        public override void Awake() {
            SceneManager.currentScene = this;
			// The check stops a second ApplicationCore from loading each time a new scene starts.
			if (!GameObject.Find("ApplicationCore")) {
				Application.LoadLevelAdditive("ApplicationCore");
			}
        }
		
		public virtual void OnEnable() {//MonoBehaviourExtendsで誤って使用されているから同じく定義しておく
			// Unity keeps a single log callback, so the most recently enabled worker is the one
			// that receives logs.
			Application.RegisterLogCallback(HandleLog);
		}
		
		/// <summary>
		/// 継承先で明示的にStartを書かない場合は、親のStartを呼び出す
		/// </summary>
		public virtual void Start() {
        }
		
		/// <summary>
		/// 継承先で明示的にUpdateを書かない場合は、親のUpdateを呼び出す
		/// </summary>
		public virtual void Update() {
			
		}
		
		public virtual void HandleLog(string condition, string stackTrace, LogType type) {
			// Messages of other log types, such as warnings, are not sent.
			if(type == LogType.Error) {
				string text = "[ERROR]:" + condition + "\n" + stackTrace;
				
				MonoBehaviourSingleton<ErrorManager>.Instance.SendError (text);
				
			}
			else if(type == LogType.Exception) {
				string text = "[EXCEPTION]:" + condition + "\n" + stackTrace;
				
				MonoBehaviourSingleton<ErrorManager>.Instance.SendError (text);
			}
		}
    }
}
