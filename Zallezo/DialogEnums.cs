/// <summary>
/// Lists dialog transition effects and dialog kinds; neither enum has explicit values, so both
/// count from zero in declaration order.
/// </summary>
public enum DialogTransition
{
	ZoomIn,
	ZoomOut,
	FadeIn,
	FadeOut,
}

public enum DialogType
{
	/// <summary>
	/// None is 0, the default of an unset DialogType field; kinds added at the end keep the
	/// existing numbers.
	/// </summary>
	None,
	DialogBelt,
	DialogTwoButton,
	DialogMessage,
	DialogWait,
	DialogFriendAdd,
	DialogComposeMessage,
	DialogGeneralWaiting,
	DialogHistory,
	DialogWaitingWithButton,
	DialogRadioChat,
	DialogPractice,
	DialogMenuBattle,
	DialogDeckList,
	DialogCardDetail,
	DialogNews,
	DialogQuest,
	DialogChampion,
	DialogFoundEnermy,
	DialogShopInfo,
	DialogPrivacyInfo,
	DialogItemPurchase,
	DialogElevateAspiroi,
	DialogPresentList,
	DialogReplayDeckCard,
	DialogWebViewCommon,
	DialogQuestClear,
	DialogLackStamina,
	DialogLackStaminaItem,
	DialogMenuGambit,
	DialogLackDeckLimit,
	DialogOneButton,
	DialogBattleFinish,
}
