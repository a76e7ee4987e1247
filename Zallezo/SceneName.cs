/*
 * Maps each ScenePattern to a scene name string, filling a dictionary once in the static
 * constructor and answering lookups from it.
 */
using System.Collections.Generic;


using UnityEngine;

namespace Zallezo
{
	public class SceneName
	{
		static Dictionary<ScenePattern,string> sceneNameDict;
		static SceneName()
		{
			// Dictionary.Add throws on a duplicate key, so each pattern may appear only once; a
			// throw here fails the type initializer and with it every later use of SceneName.
			Dictionary<ScenePattern, string> t = new Dictionary<ScenePattern, string>();
			t.Add (ScenePattern.Login, "Login");
			t.Add (ScenePattern.LoginZalleZo, "LoginZalleZo");
			t.Add (ScenePattern.Menu, "Menu");
			t.Add (ScenePattern.Shop, "Shop");
			t.Add (ScenePattern.OpenPack, "OpenPack");
			t.Add (ScenePattern.TodaysQuest, "TodaysQuest");
			t.Add (ScenePattern.NormalMatch, "NormalMatch");
			t.Add (ScenePattern.Battle, "Battle");
			// Scene strings do not always follow the enum names: BattleStage maps to BattleStage3D
			// and BattleStage3D to BattleStage3D2, while DeckEditor maps to DeckEditor3D and
			// DeckEditor3D to DeckEditor.
			t.Add (ScenePattern.BattleStage, "BattleStage3D");
			t.Add (ScenePattern.Tournament, "Tournament");
			t.Add (ScenePattern.DeckEditor, "DeckEditor3D");
			t.Add (ScenePattern.Replay, "Replay");
			t.Add (ScenePattern.TournamentRecord, "TournamentRecord");
			t.Add (ScenePattern.Market, "Market");
			t.Add (ScenePattern.TournamentMatch, "TournamentMatch");
			t.Add (ScenePattern.Friend, "Friend");
			t.Add (ScenePattern.Message, "Message");
			t.Add (ScenePattern.WindowTransition, "WindowTransition");
			t.Add (ScenePattern.MovieTest, "MovieTest");
			t.Add (ScenePattern.Loading, "Loading");
			t.Add (ScenePattern.GPSMatch, "GPSMatch");
			t.Add (ScenePattern.LoginSocial, "LoginSocial");
			t.Add (ScenePattern.Initialize, "Initialize");
			t.Add (ScenePattern.BattleLoading, "BattleLoading");
			t.Add (ScenePattern.BattleStage3D, "BattleStage3D2");
			t.Add (ScenePattern.DeckEditor3D, "DeckEditor");
			t.Add (ScenePattern.Main, "Main");
			t.Add (ScenePattern._LocalDataTest, "_LocalDataTest");
			t.Add (ScenePattern.ReplaySetting, "ReplaySetting");
			t.Add (ScenePattern.PracticeButtle, "PracticeButtle");
			sceneNameDict = t;
		}
		public static string GetName(ScenePattern pattern)
		{
			string n;
			if (sceneNameDict.TryGetValue(pattern,out n))
			{
				return n;
			}
			// An unmapped pattern gives null rather than an exception.
			return null;
		}

	}

		                          
}
