/*
 * Scenes numbered 0 (Login) to 29 (PracticeButtle), with no None member. Names shared with SSType
 * have different numbers: Shop is 3 here and 6 there.
 */
namespace Zallezo
{
	public enum ScenePattern
	{
		Login,
		LoginZalleZo,
		Menu,
		Shop,
		OpenPack,
		TodaysQuest,
		NormalMatch,
		Battle,
		BattleStage,
		Tournament,
		DeckEditor,
		Replay,
		TournamentRecord,
		Market,
		TournamentMatch,
		Friend,
		Message,
		WindowTransition,
		MovieTest,
		Loading,
		GPSMatch,
		LoginSocial,
		BattleStage3D,
		Initialize,
		BattleLoading,
		DeckEditor3D,
		Main,
		_LocalDataTest,
		ReplaySetting,
		PracticeButtle
	}
}
