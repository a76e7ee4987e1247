/*
 * Builds the champion selection list. Start creates one ChampionChoose child in the grid for each
 * entry of the application's champion info list, then lays the grid out once. Closing returns to
 * deck selection for editing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
    /// <summary>
    /// Sub sceneのApplication initialize
    /// </summary>
    public class ChampionListSubScene : SubScene
    {
		private List<ChampionChoose> _listChampion;
        
		public UIGrid	grid;
		public GameObject championPrefab;

		private void Awake()
		{
			_listChampion = new List<ChampionChoose>();
		}
		
        public override void Start()
        {
            base.Start();
			foreach (ChampionInfo item in MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList)
			{
				ChampionChoose championChoose = CreateChampionChoose(item);
				_listChampion.Add(championChoose);
			}
			
			// Called once after every child is added, so the layout covers the full list.
			grid.Reposition();
        }
		
		public void OnClickClose()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);
		}

		private ChampionChoose CreateChampionChoose(ChampionInfo info)
		{
			// The prefab is instantiated under the grid and must carry a ChampionChoose component
			// for the lines below.
			GameObject obj = NGUITools.AddChild( grid.gameObject, championPrefab );

			ChampionChoose championChoose = obj.GetComponent<ChampionChoose>();
			championChoose.championInfo = info;
			return championChoose;
		}
    }
}
