/*
 * Plays a bundled movie full screen on Start, letting any input cancel it, and offers a button
 * back to the Menu scene.
 */
using UnityEngine;

namespace Zallezo
{
	public class MovieTestSceneWorker : SceneWorker {
		
		public override void Start () {
			Handheld.PlayFullScreenMovie("mobage_cm.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}
		
		public override void Update()
		{
		
		}
		
		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Menu);
		}
	}
}
