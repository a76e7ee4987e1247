/*
 * Screen kinds numbered 0 (None) to 39 (ShopGetGem) in listed order. TournamentRecord (14) and
 * TournamentRecode (30) are separate members. Inserting a member renumbers every member after it.
 */
namespace Zallezo
{
	public enum SSType
	{
		None,
		Login,
		Loading,
		MainMenu,
		Initialize,
		PlayMenu,
		Shop,
		NormalMatch,
		Duel,
		Tournament,
		TournamentMatch,
		BattleLog,
		BattleReplay,
		Replay,
		TournamentRecord,
		Message,
		Config,
		OpenPack,
		BattleStage,
		DeckSelectForEdit,
		Quest,
		ChampionList,
		DeckSearch,
		DeckCardDetail,
		DeckMenu,
		CardCollection,
		ShopCoin,
		DeckChooseFaction,
		DeckChooseAspiroi,
		DeckEdit,
		TournamentRecode,
		QuestList,
		ReplaySetting,
		PracticeBattle,
		Tutorial,
		ChoosePack,
		ChooseOpenPack,
		GamBit,
		PracticeChoose,
		ShopGetGem
	}
}
