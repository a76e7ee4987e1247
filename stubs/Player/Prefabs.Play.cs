// The start (stand-in for the engine's player): what the gambit and duel screens' prefabs carry beside their
// placeholders: the matching worker on the screen, the stage button and deck row prefabs their lists make.
using UnityEngine;
using Zallezo;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		static void RegisterPlay()
		{
			StandIn.RegisterPrefab("SubScenes/GamBitSubScene", go => {
				TutorialButtonFactory factory = Whole(go).AddComponent<MatchingWorker>().GetComponent<GamBitSubScene>().factory;
				factory.gameObject.AddComponent<UIScrollView>();
				factory.TutorialPrefab = Resources.Load<GameObject>("TutorialParam");
			});
			StandIn.RegisterPrefab("SubScenes/DuelSubScene", go => {
				Whole(go).AddComponent<GPSMatchingWorker>().GetComponent<DuelSubScene>().deckListPanel.deckPrefab = Resources.Load<GameObject>("DrawnDeck");
			});
		}
	}
}
