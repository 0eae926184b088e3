/// <summary>
/// One element read by WbSimpleXmlParser: an opening, closing or empty tag (elementName = tag name)
/// or the text inside a tag (elementName = name of the enclosing tag, data = the text).
/// </summary>
public class WbXmlElement
{
	public WbXmlElementType type;
	public string elementName;
	public string data;

	public WbXmlElement(WbXmlElementType type, string elementName, string data)
	{
		this.type = type;
		this.elementName = elementName;
		this.data = data;
	}
}
