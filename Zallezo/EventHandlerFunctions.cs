/// <summary>
/// Callback types taking no argument or a single CEvent.
/// </summary>
public delegate void EventHandlerFunction();

public delegate void DataEventHandlerFunction(CEvent e);
