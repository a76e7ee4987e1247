// The start (stand-in for the engine's player): what the gambit and duel screens' prefabs carry beside their
// placeholders: the matching worker on the screen, the stage button and deck row prefabs their lists make, and the
// found-enemy dialog's wired buttons.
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
			// The found-enemy dialog fills no buttons from its data: its buttons call it as the prefab wires them.
			StandIn.RegisterPrefab("Prefab/Dialog/DialogFoundEnermy", go => {
				DialogFoundEnermy dialog = Whole(go).GetComponent<DialogFoundEnermy>();
				dialog.acceptButton.onClick.Add(new EventDelegate(dialog, "OnClickAccept"));
				dialog.cancelButton.onClick.Add(new EventDelegate(dialog, "OnClickCancel"));
			});
		}
	}
}
