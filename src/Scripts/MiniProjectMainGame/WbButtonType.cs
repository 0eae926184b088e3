/// <summary>
/// Art eines Buttons von WbGuiComponents.WbButton (bestimmt Klick-Sound und Schatten).
/// </summary>
public enum WbButtonType
{
	standartButton,
	discardButton,
	backButton,
	tastaturButton,
	acceptButton,
	ringmenueButton,
	traderButton
}
