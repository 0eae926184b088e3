/// <summary>
/// Art einer Meldung an die WbMessageConsole.
/// </summary>
public enum WbMessageType
{
	Info,
	Warning,
	Error
}
