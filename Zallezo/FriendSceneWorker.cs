/*
 * Scene-level handler for the friend screen; OnClickReturn leaves by changing the whole scene to
 * the menu, not a subscene.
 */
using UnityEngine;

namespace Zallezo
{
	public class FriendSceneWorker : MonoBehaviour {
		
		
		public FriendSceneWorker() { }

		public void OnTapItem (GameObject go)
		{
			
			FriendElement item = go.GetComponent<FriendElement>();
			
			if(item == null) {
				return;
			}

		}
		
		public void OnClickReturn()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Menu);
		}
	}
}
