using UnityEngine;

public class WbBaumenueCard : WbBaseBehaviour
{
	protected enum cardTypes{GEHEGE, HAUS, KLINIK, GARTEN}
	public enum states{OFF, IN, GO, OUT}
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


	public override void wbUpdate()
	{
		//--- einblenden
		if(state == states.IN)
		{
			fading += Time.deltaTime * 1;
			if(fading > 1f) fading = 1f;
			cardGroupRect.y = WbGuiComponents.brrr(400, 33, fading);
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
			do
			{
				backRect.x += backRect.width;
				GUI.Label (backRect, "", guiStyleProvider.roomCardBackStyle);
			}while(backRect.x + backRect.width < 550);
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
