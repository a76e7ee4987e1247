/*
 * Scene script whose return button switches the scene manager to the Menu scene.
 */
using UnityEngine;

namespace Zallezo
{
	public class MessageSceneWorker : MonoBehaviour {
		
		public MessageSceneWorker ()
		{
		}

		public void Start ()
		{
		}
		
		public void OnClickReturn()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Menu);
		}
	}
}
