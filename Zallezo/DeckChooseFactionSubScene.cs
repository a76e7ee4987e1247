/*
 * Handles the faction-choice step: Start opens the faction case with all plates visible and lights
 * off. A faction click stores the chosen faction on DeckEditor and moves to champion selection,
 * which filters by currentFaction. The static click handler is removed in OnDestroy.
 */
using UnityEngine;

namespace Zallezo
{
public class DeckChooseFactionSubScene : SubScene
{
		private DeckEditor deckEditor;

		public override void Start()
		{
				base.Start();
				deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;

				deckEditor.factionCase.gameObject.SetActive(true);
				for(int i = 0; i < deckEditor.factionCase.plateList.Count; i++)
				{
						deckEditor.factionCase.plateList[i].gameObject.SetActive(true);
				}
				deckEditor.floorCover.IsOpen = true;
				deckEditor.factionCase.IsOpen = false;

				deckEditor.factionCase.DisableAllFactionLight();

				DeckFactionCase.onClickFaction += OnClickFaction;
		}

		void OnDestroy()
		{
				DeckFactionCase.onClickFaction -= OnClickFaction;
		}

		/// <summary>
		/// Storing currentFaction before the scene change lets DeckChooseAspiroiSubScene.Refresh
		/// filter by it.
		/// </summary>
		public void OnClickFaction(FactionType type)
		{
				deckEditor.currentFaction = type;
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckChooseAspiroi, 0.5f, false);
		}

		public void OnClickBack()
		{
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);
		}
}
}
