/// <summary>
/// The event that a DataEventHandlerFunction receives.
/// </summary>
public class CEvent
{
}
