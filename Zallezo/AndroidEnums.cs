/// <summary>
/// Holds integer-backed enums for activity results, months, ad banner sizes, purchase resolutions
/// and game-service achievements, leaderboards, connections, requests, logging, status codes,
/// quests and real-time messaging. Members without explicit values count up from zero in
/// declaration order, so reordering them changes their numbers.
/// </summary>
public enum AdroidActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
}

/// <summary>
/// No explicit values, so JANUARY is 0 and DECEMBER is 11; add one to get a 1-based month number.
/// </summary>
public enum AndroidMonth
{
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER,
}

public enum GADBannerSize
{
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5,
}

public enum GADInAppResolution
{
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED,
}

public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN,
}

public enum GPAchievementType
{
	TYPE_STANDARD,
	TYPE_INCREMENTAL,
}

/// <summary>
/// Declared from largest to smallest, but the explicit values fix the numbers: casting 1 gives WEEK
/// whatever the order here.
/// </summary>
public enum GPBoardTimeSpan
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0,
}

public enum GPCollectionType
{
	GLOBAL,
	FRIENDS,
}

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED,
}

public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH = 2,
}

public enum GPLogLevel
{
	VERBOSE,
	INFO,
	WARNING,
	ERROR,
}

/// <summary>
/// Codes 8 to 13 and 16 to 1999 have no name; casting such an int still succeeds, and ToString then
/// prints the bare number.
/// </summary>
public enum GP_AppStateStatusCodes
{
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	STATUS_DEVELOPER_ERROR = 7,
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003,
}

/// <summary>
/// The first three members share values with AdroidActivityResultCodes, so a raw code can be cast
/// to either enum.
/// </summary>
public enum GP_GamesActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008,
}

public enum GP_QuestSortOrder
{
	SORT_ORDER_RECENTLY_UPDATED_FIRST,
	SORT_ORDER_ENDING_SOON_FIRST,
}

public enum GP_QuestState
{
	STATE_UPCOMING = 1,
	STATE_OPEN = 2,
	STATE_ACCEPTED = 3,
	STATE_COMPLETED = 4,
	STATE_EXPIRED = 5,
	STATE_FAILED = 6,
}

/// <summary>
/// Values 1 to 6 match GP_QuestState one for one; 101 and 102 exist only as filters and have no
/// state counterpart.
/// </summary>
public enum GP_QuestsSelect
{
	SELECT_UPCOMING = 1,
	SELECT_OPEN = 2,
	SELECT_ACCEPTED = 3,
	SELECT_COMPLETED = 4,
	SELECT_EXPIRED = 5,
	SELECT_FAILED = 6,
	SELECT_COMPLETED_UNCLAIMED = 101,
	SELECT_ENDING_SOON = 102,
}

public enum GP_RTM_MessageType
{
	Reliable,
	Unreliable,
}

public enum GP_RTM_PackageType
{
	RELIABLE,
	UNRELIABLE,
}

public enum GP_RTM_ParticipantStatus
{
	STATUS_NOT_INVITED_YET,
	STATUS_INVITED,
	STATUS_JOINED,
	STATUS_DECLINED,
	STATUS_LEFT,
	STATUS_FINISHED,
	STATUS_UNRESPONSIVE,
}
