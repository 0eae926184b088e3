using System.Collections.Generic;
using System.Net;

/// <summary>
/// Reads an xml text into a flat list of WbXmlElements in document order:
/// OpeningTag(name), Data(name of the enclosing tag, text; "" for &lt;name&gt;&lt;/name&gt;), ClosingTag(name), EmptyTag(name) for &lt;name/&gt;.
/// The xml declaration, comments and other &lt;! &gt; / &lt;? &gt; parts are skipped.
/// </summary>
public class WbSimpleXmlParser
{
	private List<WbXmlElement> elements = new List<WbXmlElement>();

	/// <param name="xmlText">the xml text itself</param>
	/// <param name="trimData">trim the text between tags and skip text that is only whitespace</param>
	public WbSimpleXmlParser(string xmlText, bool trimData)
	{
		Stack<string> openTags = new Stack<string>();
		int pos = 0;
		while (pos < xmlText.Length)
		{
			int tagStart = xmlText.IndexOf('<', pos);
			if (tagStart < 0)
			{
				tagStart = xmlText.Length;
			}
			bool nothingBetween = tagStart == pos;
			if (tagStart > pos)
			{
				addData(xmlText.Substring(pos, tagStart - pos), openTags, trimData);
			}
			if (tagStart >= xmlText.Length)
			{
				break;
			}

			if (string.CompareOrdinal(xmlText, tagStart, "<!--", 0, 4) == 0)
			{
				pos = endOf(xmlText, "-->", tagStart);
				continue;
			}

			int tagEnd = xmlText.IndexOf('>', tagStart);
			if (tagEnd < 0)
			{
				throw new WbException("Xml-Tag wird nicht geschlossen: " + xmlText.Substring(tagStart));
			}
			string tag = xmlText.Substring(tagStart + 1, tagEnd - tagStart - 1).Trim();
			pos = tagEnd + 1;

			if (tag.StartsWith("?") || tag.StartsWith("!"))
			{
				continue;
			}
			if (tag.StartsWith("/"))
			{
				string name = tagName(tag.Substring(1));
				if (openTags.Count > 0)
				{
					openTags.Pop();
				}
				// <name></name> holds an empty value
				WbXmlElement last = elements.Count > 0 ? elements[elements.Count - 1] : null;
				if (nothingBetween && last != null && last.type == WbXmlElementType.OpeningTag && last.elementName == name)
				{
					elements.Add(new WbXmlElement(WbXmlElementType.Data, name, ""));
				}
				elements.Add(new WbXmlElement(WbXmlElementType.ClosingTag, name, ""));
			}
			else if (tag.EndsWith("/"))
			{
				elements.Add(new WbXmlElement(WbXmlElementType.EmptyTag, tagName(tag.Substring(0, tag.Length - 1)), ""));
			}
			else
			{
				string name = tagName(tag);
				openTags.Push(name);
				elements.Add(new WbXmlElement(WbXmlElementType.OpeningTag, name, ""));
			}
		}
	}

	public IEnumerable<WbXmlElement> getXmlElements()
	{
		return elements;
	}

	public int countElements(string elementName, WbXmlElementType type)
	{
		int count = 0;
		foreach (WbXmlElement element in elements)
		{
			if (element.type == type && element.elementName == elementName)
			{
				count++;
			}
		}
		return count;
	}

	private void addData(string text, Stack<string> openTags, bool trimData)
	{
		if (trimData)
		{
			text = text.Trim();
		}
		if (text == "")
		{
			return;
		}
		string enclosing = openTags.Count > 0 ? openTags.Peek() : "";
		elements.Add(new WbXmlElement(WbXmlElementType.Data, enclosing, WebUtility.HtmlDecode(text)));
	}

	private static string tagName(string tag)
	{
		tag = tag.Trim();
		int end = 0;
		while (end < tag.Length && !char.IsWhiteSpace(tag[end]))
		{
			end++;
		}
		return tag.Substring(0, end);
	}

	private static int endOf(string text, string marker, int from)
	{
		int index = text.IndexOf(marker, from);
		if (index < 0)
		{
			return text.Length;
		}
		return index + marker.Length;
	}
}
