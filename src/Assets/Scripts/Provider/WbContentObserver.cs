/// <summary>
/// Wird von WbContentProvider benachrichtigt, wenn ein Contentobjekt gekauft wurde.
/// </summary>
public interface WbContentObserver
{
	void contentChange(string contentName);
}
