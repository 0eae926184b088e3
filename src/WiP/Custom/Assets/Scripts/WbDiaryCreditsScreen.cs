/*
 * Lays out header and text pairs from text IDs once, then scrolls the whole block upward through a
 * clipped text area on a card background and wraps it to the bottom after it fully leaves the top.
 * When leaving, the screen passes its next screen to WbDiary and resets the scroll.
 */
using UnityEngine;

public class WbDiaryCreditsScreen : WbDiaryScreen {

	public string[] headerIDs;
	public string[] textIDs;
	
	public GUIStyle headerStyle;
	public GUIStyle textStyle;
	public GUIStyle herzchenStyle;
	
	private string[] headerStrings;
	private string[] textStrings;
	
	private Rect rosaCardRect;
	private Rect textGroupRect;
	private Rect completeCreditsRect;
	
	private Rect[] creditHeaderRect;
	private Rect[] textRect;
	private Rect herzchenRect;

	private float height;
	
	public WbDiaryCreditsScreen() : base(){}
	
	/// <summary>
	/// Layout gaps: space1 sits between a header and its text, and space2 follows each text.
	/// </summary>
	float space1 = 10f, space2 = 30f;
	
	// Header- und Textpaare untereinander; der Block startet unter der sichtbaren Textgruppe
	public override void Awake()
	{
		base.Awake();
		headerText = WbTextProvider.getText("01_MAINMENUE_SCREENHEADER_CREDITS");
		rosaCardRect = new Rect(290, 80, 700, 460);
		textGroupRect = new Rect(340, 100, 600, 420);
		herzchenRect = new Rect(250, 0, 100, 80);
		headerStrings = new string[headerIDs.Length];
		// Both string arrays are sized by headerIDs, so textIDs needs at least as many entries;
		// extra text IDs are ignored.
		textStrings = new string[headerIDs.Length];
		creditHeaderRect = new Rect[headerIDs.Length];
		textRect = new Rect[headerIDs.Length];
		height = 0;
		for (int i = 0; i < headerIDs.Length; i++) {
			headerStrings[i] = WbTextProvider.getText(headerIDs[i]);
			textStrings[i] = WbTextProvider.getText(textIDs[i]);
			creditHeaderRect[i] = new Rect(0, height, textGroupRect.width, headerStyle.CalcHeight(new GUIContent(headerStrings[i]), textGroupRect.width));
			// Example: a 20-high header and a 60-high text put the header at y 0 and the text at y
			// 30, and the next header starts at y 120.
			height += creditHeaderRect[i].height + space1;
			textRect[i] = new Rect(0, height, textGroupRect.width, textStyle.CalcHeight(new GUIContent(textStrings[i]), textGroupRect.width));
			height += textRect[i].height + space2;
		}
		// The block's height is the summed layout, and its y starts at 420, the text group's
		// height.
		completeCreditsRect = new Rect(0, textGroupRect.height, textGroupRect.width, height);
	}

	public override void wbUpdate ()
	{
		base.wbUpdate();
		if(state != states.OFF)
		{
			switch (state) {
			
			case states.IN: //	blenden bildschirm ein
				if(fading == 1f)
				{
					fading = 0;
					state = states.GO;
				}
				break;
				
			case states.GO:
				// Scrolls 70 units per second; with a block height of 500 it wraps after (420 +
				// 500) / 70, about 13 seconds.
				completeCreditsRect.y -= Time.deltaTime*70f;
					
				// The wrap happens only once the block's bottom edge has passed the group's top.
				if(completeCreditsRect.y <= -completeCreditsRect.height)
				{
					completeCreditsRect.y = textGroupRect.height;
				}
				
				break;
				
			case states.OUT:
				if(fading == 1f)
				{
					fading = 0;
					// OFF is set before the switch so this screen stops updating and drawing.
					// goBack is passed as the backwards flag, then cleared, and the scroll is
					// reset so the next visit starts from the bottom.
					state = states.OFF;
					((WbDiary)GetComponent(typeof(WbDiary))).switchToScreen(nextScreen, goBack);
					goBack = false;
					reset();
				}
				break;
			}
		}
	}
	

	
	public override void renderMe ()
	{
		if(state != states.OFF)
		{
		
			base.renderMe ();
			
			GUI.BeginGroup(contentRect);
			
			GUI.Label(rosaCardRect, "", guiStyleProvider.rosaCardStyle);
			
			// Unity GUI groups clip their contents, so only the part of the moving block inside
			// textGroupRect shows.
			GUI.BeginGroup(textGroupRect);
			
				// This label sits in the text group but outside the moving group, so it stays
				// fixed while the credits scroll.
				GUI.Label(herzchenRect, "", herzchenStyle);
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
	
	
	private void reset()
	{
		// Moves the block back to just below the visible area.
		completeCreditsRect.y = textGroupRect.height;
	}
}
