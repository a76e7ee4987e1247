/*
 * Holds shared values in one place: display colours, audio channel keys, faction codes, paging and
 * deck limits, tournament states, login providers, response and message codes, social-connect
 * results and a PlayerPrefs key. The colours are plain static fields, since Color can't be const,
 * so any code can reassign them. The rest are compile-time constants copied into each place that
 * uses them.
 */
using UnityEngine;

public class ConstantValue
{
	public static Color ColorGreen = new Color(0.47843137f, 0.6784314f, 0.28235295f);

	public static Color ColorRed = new Color(0.69411767f, 0.34117648f, 0.23137255f);

	public static Color ColorGrey = new Color(0.6156863f, 0.5921569f, 0.5803922f);

	public static Color ColorYellow = new Color(0.8117647f, 0.70980394f, 0.35686275f);

	public static Color ColorBlack2 = new Color(0.07450981f, 0.07450981f, 0.078431375f);

	public static Color ColorWhite2 = new Color(0.92941177f, 0.91764706f, 0.9019608f);

	public const string BGM = "BGM";

	public const string SE = "SE";

	/// <summary>
	/// These five codes match the default faction list that CollectionCards.MakeCollection builds.
	/// </summary>
	public const int CODE_ORDER = 1;

	public const int CODE_WIDSON = 2;

	public const int CODE_WAR = 3;

	public const int CODE_WILD = 4;

	public const int CODE_NEUTRAL = 5;

	/// <summary>
	/// CollectionCards has its own cardPerPage field, also 8 by default; changing this constant
	/// does not change that field.
	/// </summary>
	public const int CARD_PER_PAGE = 8;

	public const int DECK_CARD_MAX = 2;

	public const int TOURNAMENT_TERM_NO = 1;

	public const int TOURNAMENT_TERM_START = 2;

	public const int TOURNAMENT_TERM_JOIN = 3;

	public const int TOURNAMENT_TERM_CHART = 4;

	public const int TOURNAMENT_TERM_CHART_START = 5;

	public const int TOURNAMENT_TERM_ONLY_CHART = 6;

	public const int TOURNAMENT_JOINTYPE_WAIT = 0;

	public const int TOURNAMENT_JOINTYPE_YES = 1;

	public const int TOURNAMENT_JOINTYPE_NO = 2;

	public const int TOURNAMENT_ENTRY_YES = 1;

	public const int TOURNAMENT_ENTRY_NO = 0;

	public const int LOGIN_NORMAL = 0;

	public const int LOGIN_FACEBOOK = 1;

	public const int LOGIN_TWITTER = 2;

	public const int LOGIN_GOOGLE = 3;

	public const int RESPONSE_OK = 0;

	public const int MESSAGE_STATE_TEXT = 0;

	public const int MESSAGE_STATE_FRIEND = 1;

	public const int SOCIAL_CONNECT_SUCCESS = 1;

	public const int SOCIAL_CONNECT_ALREADY_USE = 0;

	public const string PLAYERPREF_TW_ID = "twID";
}
