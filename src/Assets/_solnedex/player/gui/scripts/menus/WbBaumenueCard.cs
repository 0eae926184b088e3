/*
 * Base component for the build-menu cards: it lays out button slots by card type, slides the card
 * group in and out, and draws the card background. Its state is set from outside (IN to open, OUT
 * to close), and wbUpdate then moves the card between its parked y of 400 and its shown y of 33.
 * Start reads cardType, so a subclass must set it before calling base.Start; if left unset, it is
 * GEHEGE.
 */
using UnityEngine;

public class WbBaumenueCard : WbBaseBehaviour
{
	protected enum cardTypes{GEHEGE, HAUS, KLINIK, GARTEN}
	/// <summary>
	/// WAITING is only another name for OFF, with the same value.
	/// </summary>
	public enum states{OFF, IN, GO, OUT, WAITING = OFF}
	//--- styles
	protected WbBaumenueGuiStyleProvider guiStyleProvider;
	//--- cards-objects
	protected WbBaumenueButton[] objButtons;
	protected string[] objNames;
	//--- rects and colors
	protected Rect cardGroupRect;
	private Rect backRect;
	private Rect seperator1Rect;
	private Rect seperator2Rect;
	public string headerText;
	public GUIStyle headerIcon;
	protected Vector2[] buttonRects;
	public GUIStyle[] iconActiveStyles;
	public GUIStyle[] iconInactiveStyles;
	//--- der kartentyp
	protected cardTypes cardType;
	//--- to fade it
	protected float fading;
	//--- einblenden & ausblenden
	public states state;


	//--- styles holen und die karte nach ihrem typ auslegen (pens: 3 spalten, sonst 4x2 raster), versteckt unten geparkt
	public virtual void Start()
	{
		guiStyleProvider = (WbBaumenueGuiStyleProvider)GetComponent(typeof(WbBaumenueGuiStyleProvider));
		// The card group starts parked at y 400 inside the menu's content area.
		cardGroupRect = new Rect(0, 400, 600, 420);
		// There are eight slot positions; a GEHEGE card fills seven of them and leaves the last at
		// (0, 0).
		buttonRects = new Vector2[8];
		if(cardType == cardTypes.GEHEGE)
		{
			backRect = new Rect(12, 0, 576, 420);
			seperator1Rect = new Rect(203, 15, 2, 390);
			seperator2Rect = new Rect(395, 15, 2, 390);
			//--- gehege A, B, C oben, darunter die erweiterungen ihrer spalte (A zwei, B und C je eine)
			buttonRects[0] = new Vector2(60, 20);
			buttonRects[1] = new Vector2(252, 20);
			buttonRects[2] = new Vector2(444, 20);
			buttonRects[3] = new Vector2(60, 150);
			buttonRects[4] = new Vector2(60, 280);
			buttonRects[5] = new Vector2(252, 150);
			buttonRects[6] = new Vector2(444, 150);
		}
		else
		{
			if(cardType == cardTypes.GARTEN) backRect = new Rect(12, 0, 576, 420);
			else backRect = new Rect(12, 0, 96, 420);
			for(int i = 0; i < buttonRects.Length; i++)
			{
				// A 4 x 2 grid with columns 144 apart and rows 180 apart; for example, slot 5 gets
				// x = 36 + 1*144 = 180 and y = 40 + 1*180 = 220.
				buttonRects[i] = new Vector2(36 + (i % 4) * 144, 40 + (i / 4) * 180);
			}
		}
	}

	public override void wbUpdate()
	{
		//--- einblenden
		if(state == states.IN)
		{
			fading += Time.deltaTime * 1;
			if(fading > 1f) fading = 1f;
			cardGroupRect.y = WbGuiComponents.brrr(400, 33, fading);
			// As in the menu, fading is reset to 0 on reaching 1, so the next fade in or out
			// starts from the beginning.
			if(fading == 1) {state = states.GO;fading = 0;}
		}
		else if(state == states.GO) 
		{
		}
		//--- ausblenden
		else if(state == states.OUT)
		{
			fading += Time.deltaTime * 1.5f;
			if(fading > 1f) fading = 1f;
			// The card slides back to the parked y of 400, half again as fast as it came in.
			cardGroupRect.y = Mathf.SmoothStep(33f, 400f, fading);
			if(fading == 1) {state = states.OFF;fading = 0;}
		}
	}
	
	public virtual void renderMe()
	{
		//--- rand drum
		GUI.BeginGroup(cardGroupRect);
		if(cardType == cardTypes.GEHEGE)
		{
			GUI.Label (backRect, "", guiStyleProvider.penCardBackStyle);
			GUI.Label (seperator1Rect, "", guiStyleProvider.seperatorStyle);
			GUI.Label (seperator2Rect, "", guiStyleProvider.seperatorStyle);
		}
		else if(cardType == cardTypes.GARTEN)
		{
			GUI.Label (backRect, "", guiStyleProvider.penCardBackStyle);
		}
		else if(cardType == cardTypes.HAUS)
		{
			GUI.Label (backRect, "", guiStyleProvider.roomCardBackStyle);
			// The 96-wide room or clinic back tile is repeated while it ends before x 550: tiles
			// at 12, 108, 204, 300, 396 and 492, ending at 588, the same span as the full 576-wide
			// back.
			do
			{
				backRect.x += backRect.width;
				GUI.Label (backRect, "", guiStyleProvider.roomCardBackStyle);
			}while(backRect.x + backRect.width < 550);
			// backRect is a field that the loop shifts in place, so x must be reset to 12, or the
			// next frame would start tiling from 492.
			backRect.x = 12;
		}
		else if(cardType == cardTypes.KLINIK)
		{
			GUI.Label (backRect, "", guiStyleProvider.klinikCardBackStyle);
			do
			{
				backRect.x += backRect.width;
				GUI.Label (backRect, "", guiStyleProvider.klinikCardBackStyle);
			}while(backRect.x + backRect.width < 550);
			backRect.x = 12;
		}
		//--- objekt beenden
		GUI.EndGroup();
	}
}
