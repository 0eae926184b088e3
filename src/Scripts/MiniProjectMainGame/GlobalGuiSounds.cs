/// <summary>
/// Die globalen GUI-Sounds; der Wert ist der Index in WbGlobalSounds.audioController.
/// </summary>
public enum GlobalGuiSounds
{
	tooltipsOn,
	tooltipsOff,
	buttonRollover,
	standartButtonClicked,
	discardButtonClicked,
	backButtonClicked,
	typeWriterButtonClicked,
	acceptButtonClicked,
	popupFadeIn,
	popupFadeOut,
	macHuepfBell,
	macHuepfTask,
	textScrolling,
	buttonRadAuf,
	buttonRadZu,
	ringMenueFadeOutAccept,
	ringMenueFadeOutDiscard,
	windowFadeIn,
	windowFadeOut
}
