/// <summary>
/// Error codes numbered 0 to 3; the default value is NO_APPLICATION_INSTALLED.
/// </summary>
public enum InstaErrorCode
{
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
