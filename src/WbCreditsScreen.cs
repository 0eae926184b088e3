/*
 * Shows the credits as a block of header and text pairs that scrolls upward through a clipped area
 * on the rosa card. Awake measures every string with its style and lays the pairs out once.
 * wbUpdate moves the block while in GO and wraps it back to the bottom. renderMe draws the block
 * inside nested groups, so only the part within textGroupRect is visible.
 */
using UnityEngine;

public class WbCreditsScreen : WbMainMenuScreen {
    private Rect rosaCardRect;
    private Rect textGroupRect;
    private Rect completeCreditsRect;
    private Rect[] creditHeaderRect;
    private Rect[] textRect;
    private Rect herzchenRect;
	

    /// <summary>
    /// textIDs is indexed with the same counter, so it needs at least as many entries as headerIDs.
    /// </summary>
    public string[] headerIDs;
    public string[] textIDs;

    public GUIStyle headerStyle;
    public GUIStyle textStyle;
    public GUIStyle herzchenStyle;
    /// <summary>
    /// Running total built in Awake; it ends as the height of completeCreditsRect.
    /// </summary>
    private float height;
    private float space1 = 10;
    private float space2 = 30;

    private string[] headerStrings;
    private string[] textStrings;

    public WbCreditsScreen()
    {

    }

    // Header and text pairs one below the other; the block starts below the visible text group
    public override void Awake() {
        base.Awake();
        headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_CREDITS");
        rosaCardRect = new Rect(290, 80, 700, 460);
        textGroupRect = new Rect(340, 100, 600, 420);
        herzchenRect = new Rect(250, 0, 100, 80);
        headerStrings = new string[headerIDs.Length];
        textStrings = new string[headerIDs.Length];
        creditHeaderRect = new Rect[headerIDs.Length];
        textRect = new Rect[headerIDs.Length];
        height = 0;
        for (int i = 0; i < headerIDs.Length; i++) {
            headerStrings[i] = WbTextProvider.getText(headerIDs[i]);
            textStrings[i] = WbTextProvider.getText(textIDs[i]);
            // Each pair adds header height + space1 + text height + space2. With a 20 px header
            // and 60 px of text, the next header begins 120 px lower.
            creditHeaderRect[i] = new Rect(0, height, textGroupRect.width, headerStyle.CalcHeight(new GUIContent(headerStrings[i]), textGroupRect.width));
            height += creditHeaderRect[i].height + space1;
            textRect[i] = new Rect(0, height, textGroupRect.width, textStyle.CalcHeight(new GUIContent(textStrings[i]), textGroupRect.width));
            height += textRect[i].height + space2;
        }
        // Starts at y = textGroupRect.height (420), just below the visible area, so the first
        // header scrolls in from the bottom.
        completeCreditsRect = new Rect(0, textGroupRect.height, textGroupRect.width, height);
    }

    public override void wbUpdate() {
        base.wbUpdate();
		if (state != states.OFF) {
	        if (state == states.ON) {		
	            if (fading == 1) {
	                fading = 0;
	                state = states.GO;
	            }
	        } else if (state == states.GO) {
	            //go
	
	            completeCreditsRect.y -= Time.deltaTime * 70.0f;
	
	            // At 70 px per second, a 1000 px block starting at 420 wraps after (420 + 1000) /
	            // 70, about 20 s, once its bottom has passed the top.
	            if (completeCreditsRect.y <= -completeCreditsRect.height) {
	                completeCreditsRect.y = textGroupRect.height;
	            }
	
	        } else if (state == states.OUT) {
	            if (fading == 1) {
	                fading = 0;
	                state = states.OFF;
	                GetComponent<WbMainMenu>().switchToScreen(nextScreen, goBack);
	                goBack = false;
	                // Puts the block back at its starting height so the next visit scrolls in from
	                // the bottom again.
	                reset();
	            }
	        }
		}
    }

    public override void renderMe() {
		if (state != states.OFF) {
	        base.renderMe();

	        GUI.BeginGroup(contentRect);
	        GUI.Label(rosaCardRect, "", guiStyleProvider.rosaCardStyle);
	
	        GUI.BeginGroup(textGroupRect);
			
	
	        GUI.Label(herzchenRect, "", herzchenStyle);
			
			

	        // Rects inside this group are relative to the scrolling block, which is itself clipped
	        // by textGroupRect.
	        GUI.BeginGroup(completeCreditsRect);
	        for (int i = 0; i < headerIDs.Length; i++) {
	            GUI.Label(creditHeaderRect[i], headerStrings[i], headerStyle);
	            GUI.Label(textRect[i], textStrings[i], textStyle);
	        }
	        GUI.EndGroup();
	        GUI.EndGroup();
	        GUI.EndGroup();
		}
    }

    private void reset() {
        completeCreditsRect.y = textGroupRect.height;
    }


}
