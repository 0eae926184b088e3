/// <summary>
/// This enum tells us, if a line of xml is an opening tag, a closing tag, an empty tag or only data.
/// </summary>
public enum WbXmlElementType
{
    OpeningTag,
    ClosingTag,
    /// <summary>
    /// EmptyTag is a self-closing element that has no separate closing line.
    /// </summary>
    EmptyTag,
    Data
}
