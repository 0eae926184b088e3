using System.Collections.Generic;
using System.Text;

/// <summary>
/// A node of an xml tree that is written to a string (savegames, profiles).
/// Every node is written with an opening and a closing tag, never as an empty tag.
/// </summary>
public class WbXmlStructure
{
	private string name;
	private string value;
	private List<WbXmlStructure> children = new List<WbXmlStructure>();

	public WbXmlStructure(string name)
	{
		this.name = name;
		this.value = "";
	}

	public WbXmlStructure(string name, string value)
	{
		this.name = name;
		this.value = value;
	}

	public void addChildren(WbXmlStructure child)
	{
		children.Add(child);
	}

	public static string getXmlString(WbXmlStructure root, string version, string encoding)
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("<?xml version=\"" + version + "\" encoding=\"" + encoding + "\"?>\n");
		root.append(builder, 0);
		return builder.ToString();
	}

	private void append(StringBuilder builder, int depth)
	{
		builder.Append('\t', depth);
		builder.Append("<" + name + ">");
		if (children.Count > 0)
		{
			builder.Append("\n");
			foreach (WbXmlStructure child in children)
			{
				child.append(builder, depth + 1);
			}
			builder.Append('\t', depth);
		}
		else
		{
			builder.Append(escape(value));
		}
		builder.Append("</" + name + ">\n");
	}

	private static string escape(string text)
	{
		if (text == null)
		{
			return "";
		}
		return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
	}
}
