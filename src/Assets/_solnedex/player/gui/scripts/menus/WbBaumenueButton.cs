/*
 * Draws one buy button on a build card and handles its purchase flow. update reads the price and
 * availability from the content data. renderMe draws the button according to that state and, on a
 * press, opens a two-button confirmation popup. While that popup is open, update stops refreshing
 * and waits; when it closes with a positive value, the content is bought.
 */
using UnityEngine;

public class WbBaumenueButton
{
	private GUIStyle buttonStyle;
	private GUIStyle disableLayerStyle;
	private GUIStyle preisSchildStyle;
	private GUIStyle hakenStyle;
	private GUIStyle crossStyle;
	private GUIStyle iconActiveStyle;
	private GUIStyle iconInactiveStyle;
	private string contentName;
	private int price;
	private Rect buttonGroupRect;
	private Rect buttonRect;
	private Rect iconRect;
	private Rect hakenRect;
	private Rect crossRect;
	private Rect disableLayerRect;
	private Rect preisSchildRect;
	private bool isFocused;
	private WbContentAvailability state;
	private WbContentData contentdata;
	private bool[] buttonState;
	/// <summary>
	/// Set when the confirmation popup is opened, and cleared once the popup has closed.
	/// </summary>
	private bool buyNow;
	
	//--- ein kaufbutton für einen content an position pos der karte, preisschild darunter
	public WbBaumenueButton(Vector2 pos, GUIStyle buttonStyle, GUIStyle disableLayerStyle, GUIStyle preisSchildStyle, GUIStyle hakenStyle, GUIStyle crossStyle, GUIStyle iconActiveStyle, GUIStyle iconInactiveStyle, string contentName)
	{
		this.buttonStyle = buttonStyle;
		this.disableLayerStyle = disableLayerStyle;
		this.preisSchildStyle = preisSchildStyle;
		this.hakenStyle = hakenStyle;
		this.crossStyle = crossStyle;
		this.iconActiveStyle = iconActiveStyle;
		this.iconInactiveStyle = iconInactiveStyle;
		this.contentName = contentName;
		// A 96 x 126 group at pos: a 96 x 96 button, an 80 x 80 icon inset by 8, a 40 x 40 tick or
		// cross in the lower right, and a 30-high price strip below.
		buttonGroupRect = new Rect(pos.x, pos.y, 96, 126);
		buttonRect = new Rect(0, 0, 96, 96);
		iconRect = new Rect(8, 8, 80, 80);
		hakenRect = new Rect(56, 56, 40, 40);
		crossRect = new Rect(56, 56, 40, 40);
		disableLayerRect = new Rect(0, 0, 96, 96);
		preisSchildRect = new Rect(0, 96, 96, 30);
		// The content data is fetched once; price and availability are re-read from it in
		// getState.
		contentdata = WbContentProvider.getContentData(contentName);
	}
	
	public void update()
	{
		// While a purchase is pending, availability is not refreshed; the popup result is read
		// only after the popup is gone.
		if(buyNow) 
		{
			if(!WbGuiManager.getInstance().isPopUpShown())
			{
				buyNow = false;
				if(WbGuiManager.getInstance().getPopUpValue()) kaufen();
			}
		}
		else 
		{
			getState();
		}
	}
	
	public void renderMe()
	{
		//--- der beginn des buttons
		GUI.BeginGroup(buttonGroupRect);
		//--- der preis-background wenn du drauf stehst
		if(isFocused)
		{
			// isFocused comes from the previous frame's button result, so the price shows while
			// the pointer stays on the button; it is cleared here and set again below.
			GUI.Label(preisSchildRect, WbHuDButtonRad.getMoneyString(price), preisSchildStyle);
			isFocused = false;
		}
		//--- bei gekauft, und gebraucht
		if(state == WbContentAvailability.Available)
		{
			buttonState = WbGuiComponents.WbButton(buttonRect, true, false, buttonStyle, 10);
			if(buttonState[1])
			{
				buyNow = true;
				WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("02_TRADE_POPUP_HEADER"), WbTextProvider.getText("02_TRADE_POPUP_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.HAENDLER, WbPopup.itemToShow.NONE);
			}
			// Only the Available and NoMoney states can show the price on hover.
			isFocused = buttonState[0];
			GUI.Label(iconRect, "", iconActiveStyle);
		}
		else if(state == WbContentAvailability.Completed)
		{
			WbGuiComponents.WbButton(buttonRect, false, false, buttonStyle, 10);
			GUI.Label(iconRect, "", iconInactiveStyle);
			GUI.Label(hakenRect, "", hakenStyle);			
		}
		else if(state == WbContentAvailability.NotAvailable || state == WbContentAvailability.Blocked)
		{
			WbGuiComponents.WbButton(buttonRect, false, false, buttonStyle, 10);
			GUI.Label(iconRect, "", iconActiveStyle);
			GUI.Label(disableLayerRect, "", disableLayerStyle);						
		}
		else if(state == WbContentAvailability.NoMoney)
		{
			// A NoMoney button still reports focus so the price is visible, but a press does
			// nothing.
			buttonState = WbGuiComponents.WbButton(buttonRect, true, false, buttonStyle, 0);
			GUI.Label(iconRect, "", iconActiveStyle);
			GUI.Label(crossRect, "", crossStyle);			
			isFocused = buttonState[0];
		}
		//--- das ende des buttons
		GUI.EndGroup();
	}
	
	private void getState()
	{
		// price is 0 until update has run getState at least once.
		price = contentdata.price;
		state = contentdata.getAvailability();
	}
	
	private void kaufen()
	{
		WbContentProvider.buyContent(contentName);
	}
}
