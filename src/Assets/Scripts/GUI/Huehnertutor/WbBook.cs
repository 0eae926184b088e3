/*
 * Shows a paged picture book that drops in from the top, lets the player page through it and then
 * leaves either back to the chooser or to the game menu. startBook loads the first page and starts
 * the IN slide. wbUpdate animates IN and OUT and, at the end of OUT, hands control to
 * WbChooseBookScreen.restart or to the GUI manager. renderMe draws the open book and handles its
 * buttons, which react only in GO. Styles and the book type come from the WbChooseBookScreen on
 * the same object, so that component has to be there when Awake runs.
 */
using UnityEngine;

public class WbBook : WbBaseBehaviour {
    private enum states {
        IN,
        GO,
        OUT,
        OFF
    }

    /// <summary>
    /// Page tables are read with the same index, so textIds and images need at least
    /// headerIds.Length entries.
    /// </summary>
    public string[] headerIds;
    public string[] textIds;
    public GUIStyle[] images;
    private GUIStyle screenBackStyle;
    private GUIStyle breakButtonStyle;
    private GUIStyle backButtonStyle;
    private GUIStyle headerStyle;
    private GUIStyle bookStyle;
    private GUIStyle kanteStyle;
    private GUIStyle steuerKreuzStyle;
    private GUIStyle textStyle;
    private GUIStyle leftButtonStyle;
    private GUIStyle seitenAnzeigeStyle;
    private GUIStyle rightButtonStyle;
    private GUIStyle instrumentBookBackStyle;
    private Rect mainGroupRect;
    private Rect screenRect;
    private Rect headerRect;
    private Rect bookRect;
    private Rect kanteRect;
    private Rect steuerKreuzRect;
    private Rect imageRect;
    private Rect instrumentBookBackRect;
    private Rect leftButtonRect;
    private Rect seitenAnzeigeRect;
    private Rect rightButtonRect;
    public WbTextScrollBox textScrollBox;
    private Rect textGroupRect;
    private Rect backButtonRect;
    private Rect breakButtonRect;
    private float fading;
    private states state;
    private string headerText;
    private string text;
    private string seitenAnzeigeText;
    private WbBookType bookType;
    /// <summary>
    /// Set by the back button; decides whether the closing slide returns to the chooser or to the
    /// game menu.
    /// </summary>
    private bool back;
    private int index;
    private int numberOfPages;

    // Starts closed; takes the styles and the book type from the chooser on the same object, one page per header
    public void Awake() {
        WbChooseBookScreen chooser = (WbChooseBookScreen)GetComponent(typeof(WbChooseBookScreen));

        screenBackStyle = chooser.screenBackStyle;
        breakButtonStyle = chooser.breakButtonStyle;
        backButtonStyle = chooser.backButtonStyle;
        headerStyle = chooser.headerStyle;
        bookStyle = chooser.bookStyle;
        kanteStyle = chooser.kanteStyle;
        leftButtonStyle = chooser.leftButtonStyle;
        seitenAnzeigeStyle = chooser.seitenAnzeigeStyle;
        rightButtonStyle = chooser.rightButtonStyle;
        instrumentBookBackStyle = chooser.instrumentBookBackStyle;
        bookType = chooser.bookType;
        numberOfPages = headerIds.Length;
        state = states.OFF;

        // The group starts 500 px above the screen and the rects below are relative to it, while
        // headerRect is drawn outside the group in screen space.
        mainGroupRect = new Rect(190f, -500f, 900f, 660f);
        screenRect = new Rect(0f, 0f, 900f, 660f);
        headerRect = new Rect(190f, -55f, 900f, 61f);
        bookRect = new Rect(60f, 60f, 780f, 560f);
        instrumentBookBackRect = new Rect(60f, 60f, 780f, 560f);
        kanteRect = new Rect(440f, 60f, 20f, 560f);
        imageRect = new Rect(100f, 120f, 320f, 320f);
        textGroupRect = new Rect(480f, 100f, 320f, 400f);
        leftButtonRect = new Rect(500f, 530f, 60f, 60f);
        seitenAnzeigeRect = new Rect(580f, 540f, 120f, 40f);
        rightButtonRect = new Rect(720f, 530f, 60f, 60f);
        backButtonRect = new Rect(740f, 10f, 70f, 70f);
        breakButtonRect = new Rect(820f, 10f, 70f, 70f);
    }

    public override void wbUpdate() {
        if (state == states.OFF) {
            return;
        }

        if (state == states.IN) {
            // fading is 0 only on the first IN frame, so the sound plays once.
            if (fading == 0f) {
                WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
            }

            if (fading == 1f) {
                state = states.GO;
                fading = 0f;
                return;
            }

            // The slide in takes one second; the closing slide below runs at 1.5, about two thirds
            // of a second.
            fading += Time.deltaTime * 1f;

            if (fading > 1f) {
                fading = 1f;
            }

            // For the instrument book, the chooser's backdrop fades in along with the book.
            if (bookType == WbBookType.InstrumentBook) {
                ((WbChooseBookScreen)GetComponent(typeof(WbChooseBookScreen))).backFading = fading;
            }

            mainGroupRect.y = WbGuiComponents.brrr(-500f, 28f, fading);
            headerRect.y = WbGuiComponents.brrr(700f, 49f, fading);
        }
        else if (state != states.GO) {
            if (state == states.OUT) {
                if (fading == 0f) {
                    WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
                }

                // After the slide, back returns to the chooser through restart; otherwise the GUI
                // switches to the game menu.
                if (fading == 1f) {
                    if (back) {
                        state = states.OFF;
                        fading = 0f;
                        ((WbChooseBookScreen)GetComponent(typeof(WbChooseBookScreen))).restart();
                        return;
                    }

                    state = states.OFF;
                    fading = 0f;
                    WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
                    return;
                }
                else {
                    fading += Time.deltaTime * 1.5f;

                    if (fading > 1f) {
                        fading = 1f;
                    }

                    // When leaving to the game menu, the chooser's backdrop fades out with the
                    // book; going back leaves its fade value unchanged.
                    if (!back) {
                        ((WbChooseBookScreen)GetComponent(typeof(WbChooseBookScreen))).backFading = 1f - fading;
                    }

                    // The book drops off the bottom while the header rises off the top.
                    mainGroupRect.y = Mathf.SmoothStep(28f, Screen.height, fading);
                    headerRect.y = Mathf.SmoothStep(49f, -55f, fading);
                }
            }
        }
    }

    public void renderMe() {
        if (state != states.OFF) {
            GUI.BeginGroup(mainGroupRect);
            GUI.Label(screenRect, "", screenBackStyle);
            GUI.Label(bookRect, "", bookStyle);

            if (bookType == WbBookType.InstrumentBook) {
                GUI.Label(instrumentBookBackRect, "", instrumentBookBackStyle);
            }

            GUI.Label(imageRect, "", images[index]);
            GUI.Label(kanteRect, "", kanteStyle);
            textScrollBox.renderMe();

            // Buttons react only in GO, and only element 1 of the returned flags turns the page.
            if (WbGuiComponents.WbButton(leftButtonRect, state == states.GO, false, leftButtonStyle, 0)[1]) {
                index--;

                // Paging left from the first page wraps to the last; for example, index 0 of 5
                // becomes 4.
                if (index < 0) {
                    index = numberOfPages - 1;
                }

                setPageData();
            }

            GUI.Label(seitenAnzeigeRect, seitenAnzeigeText, seitenAnzeigeStyle);

            if (WbGuiComponents.WbButton(rightButtonRect, state == states.GO, false, rightButtonStyle, 0)[1]) {
                // Paging right wraps by modulo; for example, index 4 of 5 becomes 0.
                index = (index + 1) % numberOfPages;
                setPageData();
            }

            // Only sub-books offer the back button, which returns to the chooser once the
            // slide-out ends.
            if (bookType == WbBookType.SubBook && WbGuiComponents.WbButton(backButtonRect, state == states.GO, false, backButtonStyle, 0)[1]) {
                state = states.OUT;
                back = true;
            }

            if (WbGuiComponents.WbButton(breakButtonRect, state == states.GO, false, breakButtonStyle, 0, "", "", WbButtonType.backButton)[1]) {
                state = states.OUT;
            }

            GUI.EndGroup();
            // The header is drawn after EndGroup, in screen coordinates, so it moves independently
            // of the book.
            GUI.Label(headerRect, headerText, headerStyle);
        }
    }

    public void setPageData() {
        headerText = WbTextProvider.getText(headerIds[index]);
        text = WbTextProvider.getText(textIds[index]);
        // Shows the page number counted from 1; for example, index 2 of 5 gives "3/5".
        seitenAnzeigeText = (index + 1) + "/" + numberOfPages;
        textScrollBox.setData(textGroupRect, text);
    }

    /// <summary>
    /// Fills the page texts and resets back before the book is shown; state IN starts the slide on
    /// the next wbUpdate.
    /// </summary>
    public void startBook() {
        index = 0;
        setPageData();
        back = false;
        state = states.IN;
    }
}
