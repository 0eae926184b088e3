/*
 * Base class for the diary pages, running a state machine of IN (slide in), GO (normal work), OUT
 * (slide out) and OFF. It animates the header and the content rectangle during IN and OUT, and it
 * renders the shared header, background and back button, with the content group placed at
 * contentRect that subclasses also draw into. Subclasses turn IN into GO and OUT into OFF once
 * fading reaches 1, and they reset fading to 0 so the next fade starts at 0 and plays its sound.
 * Callers start a page's fade in or out through startRendering and fadeOut.
 */
using UnityEngine;

public class WbDiaryScreen : WbBaseBehaviour
{
	protected WbMainMenuGUIStyleProvider guiStyleProvider;
	private Rect headerRect;
	protected Rect contentRect;
	private Rect mainBackRect;
	private Rect returnButtonRect;
	protected states state;
	public enum states
	{
		IN,		//fading wird in die Höhe
		GO,		// normales Arbeiten
		OUT,		//fading wird out
		OFF
	}
	protected WbMainMenu.screens backScreen;
	protected WbMainMenu.screens nextScreen;
	protected float fading = 0;
	protected string headerText = "";
protected bool goBack = false;
	protected bool renderBackButton = true;
	private bool justShownUp = true;

	public WbDiaryScreen ()
	{
	}

	// Startet aus (der Diary schaltet den ersten Screen ein); Header oben, Inhalt unter dem Bildschirm bis zum Einfahren
	public virtual void Awake ()
	{
		state = states.OFF;
		guiStyleProvider = GetComponent<WbMainMenuGUIStyleProvider> ();
		// The header starts just above the top edge, and the content starts at y 720, below the
		// screen.
		headerRect = new Rect (0, -61, 1280, 61);
		contentRect = new Rect (0, 720, 1280, 676);
		mainBackRect = new Rect (0, 0, 1280, 676);
		returnButtonRect = new Rect (833, 10, 147, 58);
	}
	
	public virtual void onShowUp ()
	{
	}

	public override void wbUpdate ()
	{
		if (state != states.OFF) {
			if (state == states.IN) {
				if (fading == 0) {
					WbGlobalSounds.play (GlobalGuiSounds.windowFadeIn);
                }
                // The fade-in takes about 0.67 s (1 / 1.5), and the fade-out below takes 0.5 s.
                fading += Time.deltaTime * 1.5f;
				if (fading > 1) {
					fading = 1;
				}
				// onShowUp runs once per showing, and the OUT branch re-arms the flag.
				if (justShownUp) {
					onShowUp ();
					justShownUp = false;
				}
				contentRect.y = WbGuiComponents.brrr (Screen.height, 44, fading);
				headerRect.y = WbGuiComponents.brrr (-headerRect.height, 25, fading);
            }
            else if (state == states.GO)
            {
			}
            else if (state == states.OUT)
            {
				if (fading == 0) {
					WbGlobalSounds.play (GlobalGuiSounds.windowFadeOut);
                }
                fading += Time.deltaTime * 2;
				if (fading > 1) {
					fading = 1;
				}
				// At fading 0 the content stays at y 44, and at fading 1 it sits at Screen.height,
				// below the visible area.
				contentRect.y = Mathf.SmoothStep (44, Screen.height, fading);
				headerRect.y = Mathf.SmoothStep (25, -headerRect.height, fading);
				justShownUp = true;
			}
		}
	}

	public virtual void renderMe ()
	{
		if (state == states.OFF) {
			return;
		}

		// Header
		GUI.Label (headerRect, headerText, guiStyleProvider.headerStyle);

		GUI.BeginGroup (contentRect);
		// MainRosaCard
		GUI.Label (mainBackRect, "", guiStyleProvider.mainBackStyle);

		// Return Button
		if (renderBackButton && WbGuiComponents.WbButton (returnButtonRect, true, false, guiStyleProvider.returnButtonStyle, 0)[1]) {
			// The back button sends the page to backScreen with goBack set, and the subclass
			// passes both to switchToScreen after the fade.
			nextScreen = backScreen;
			goBack = true;
			state = states.OUT;
		}

		GUI.EndGroup ();
	}

	public void setBackScreen (WbMainMenu.screens backScreen)
	{
		this.backScreen = backScreen;
	}

	public void startRendering ()
	{
		state = states.IN;
	}

	public void fadeOut ()
	{
		state = states.OUT;
    }
}
