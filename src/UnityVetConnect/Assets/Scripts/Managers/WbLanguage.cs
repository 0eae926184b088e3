/// <summary>
/// Textsprache; der Wert ist der Index in WbTextProvider.xmlTextData/xmlErrorTextData und in den LogoStyle-Arrays.
/// </summary>
public enum WbLanguage
{
	German,
	English,
	Dutch,
	French,
	Italian,
	Spanish
}
