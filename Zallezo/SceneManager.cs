using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Changes whole scenes (the screens inside Main go through SubSceneManager) and takes the
	/// client back to its login. Kept across scene loads.
	/// </summary>
	public class SceneManager : MonoBehaviourSingleton<SceneManager>
	{
		/// <summary>
		/// The scene worker that woke last; SceneWorker.Awake sets it.
		/// </summary>
		public static SceneWorker currentScene;

		public override void Awake()
		{
			base.Awake();
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Loads the scene that SceneName gives for the pattern; a pattern without one is logged
		/// and nothing is loaded.
		/// </summary>
		public void ChangeScene(ScenePattern pattern)
		{
			string sceneName = SceneName.GetName(pattern);
			if (sceneName == null)
			{
				Debug.LogError("SceneManager: no scene for " + pattern);
				return;
			}
			Application.LoadLevel(sceneName);
		}

		/// <summary>
		/// Drops the login and reloads Main, whose worker then opens the Login screen, which signs
		/// in again from the stored account. The sockets close as their workers go with the old
		/// scene.
		/// </summary>
		public void Logout()
		{
			MonoBehaviourSingleton<ApplicationModel>.Instance.isLoggedIn = false;
			ApplicationCore.InitForLogout();
			ChangeScene(ScenePattern.Main);
		}

		/// <summary>
		/// The server holds this version for review: the client turns to the review (exam) server
		/// the reply names and logs in again there.
		/// </summary>
		public void RestartByExam(ProtocolResponse response)
		{
			MonoBehaviourSingleton<SystemSetting>.Instance.SetExam(response);
			SystemSetting.isProduction = false;
			Logout();
		}
	}
}
