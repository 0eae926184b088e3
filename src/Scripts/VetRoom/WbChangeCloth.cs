/*
 * Drives a wardrobe screen where the player restyles a 3D vet model for one outfit type, as a
 * chain of animation states advanced in wbUpdate. First the 3D closet planes rise while a
 * darkening material fades in, then the vet model drops into place, the 2D doors and header slide
 * in, and the arrow rows drop down before the screen waits in GO. renderMe shows only the rows
 * whose prize (or the tutorial) unlocks them, forwards arrow clicks to vetToDress and sets
 * changed. The break button starts OUT, which reverses the animations, applies changes to the real
 * vet if any were made, destroys the scene objects and returns to the game menu.
 */
using UnityEngine;

/*
 *  shows a 3D closet for outfit and color changes
 */
public class WbChangeCloth : WbGuiStateBase
{
	// data
	public Camera cam;
	public GameObject schrankMainPlane;
	public GameObject schrankTeppichPlane;
	public GameObject background;
	/// <summary>
	/// Dressing model whose switch methods change the look. Its vetToDressObject is moved by the
	/// animation and destroyed at the end.
	/// </summary>
	public WbVetToDress vetToDress;
	/// <summary>
	/// Darkening material. Only the alpha of its color is animated, between 0 and 0.3.
	/// </summary>
	public Material abdunklung;

	// styles
	public GUIStyle schrankTuerLinksStyle;
	public GUIStyle schrankTuerRechtsStyle;
	public GUIStyle schrankKopfStyle;
	
	public GUIStyle buttonLinksStyle;
	public GUIStyle buttonRechtsStyle;

	public GUIStyle breakButtonStyle;

	public GUIStyle headerStyle;
	
	public GUIStyle farbFeldStyle;
	public GUIStyle focusedFarbFeldStyle;
	
	/// <summary>
	/// Icons for the body types shown in the all-day preview field, chosen by getBodyType in
	/// renderMe.
	/// </summary>
	public GUIStyle kittelRect;
	public GUIStyle rockBluseRect;
	public GUIStyle hoseHemdRect;
	
	// rects
	private Rect schrankTuerLinksRect;
	private Rect schrankTuerRechtsRect;
	private Rect schrankKopfRect;

	private Rect colorStyleButtonGroupRect;
	private Rect hairButtonGroupRect;
	private Rect upperButtonGroupRect;
	private Rect lowerButtonGroupRect;
	
	private Rect buttonLinksRect;
	private Rect buttonRechtsRect;
	private Rect breakButtonRect;

	private Rect headerRect;

	/// <summary>
	/// Hair color swatches: the current color in the middle and its neighbours to the left and
	/// right.
	/// </summary>
	private Rect leftFarbFeldRect;
	private Rect middleFarbFeldRect;
	private Rect rightFarbFeldRect;
	private Rect focusedFarbFeldRect;

	// screen states
	private states state;
	public types type;

	// other variables
	private string headerText;
	private float fading;
	private float screenXCenter;
	/// <summary>
	/// Working copy of the darkening color. Its alpha is changed and the whole color is written
	/// back to the material each frame.
	/// </summary>
	private Color temp;
	/// <summary>
	/// Left, middle and right swatch colors, filled by setColorFields.
	/// </summary>
	private Color[] colorFieldColors;
	/// <summary>
	/// Set by any arrow click. It decides whether OUT_3D copies the dressed look to the real vet.
	/// </summary>
	private bool changed;

	/*
	 * layout: two doors around the 3D vet in the middle of the screen, the arrow rows between them; all parked off screen
	 */
	public override void Start()
	{
		// Half the reference width from WbGuiManager. Every horizontal position is an offset from
		// this center.
		screenXCenter = WbGuiManager.getInstance().aspectRatio.x / 2;
		// The header key is built from the enum name, e.g. SPORT gives 18_CLOTH_HEADER_SPORT.
		headerText = WbTextProvider.getText("18_CLOTH_HEADER_" + type);
		colorFieldColors = new Color[3];
		temp = abdunklung.color;

		// The doors start 600 left and right of center, and the closet head sits at y -100 and the
		// header at -300, above the top edge.
		schrankTuerLinksRect = new Rect(screenXCenter - 600, 100, 117, 560);
		schrankTuerRechtsRect = new Rect(screenXCenter + 600, 100, 117, 560);
		schrankKopfRect = new Rect(screenXCenter - 273, -100, 546, 50);
		headerRect = new Rect(screenXCenter - 200, -300, 400, 40);
		// The break button sits 8 to the right of the left door's x and is re-derived whenever the
		// door moves.
		breakButtonRect = new Rect(schrankTuerLinksRect.x + 8, 590, 100, 56);

		colorStyleButtonGroupRect = new Rect(screenXCenter - 150, -200, 300, 60);
		hairButtonGroupRect = new Rect(screenXCenter - 150, -300, 300, 60);
		upperButtonGroupRect = new Rect(screenXCenter - 150, -400, 300, 60);
		lowerButtonGroupRect = new Rect(screenXCenter - 150, -500, 300, 60);
		// These two rects are relative to a 300-wide group, with arrows at x 0 and 250, so every
		// arrow row reuses them.
		buttonLinksRect = new Rect(0, 0, 50, 60);
		buttonRechtsRect = new Rect(250, 0, 50, 60);

		// Swatches are centered in the 60-wide focus frame. The middle one is inset (60-50)/2 = 5,
		// and the side ones sit (60-32)/2 = 14 lower, spanning -75..-43 and 43..75 around the
		// center.
		focusedFarbFeldRect = new Rect(screenXCenter - 30, -100, 60, 60);
		middleFarbFeldRect = new Rect(screenXCenter - 25, -95, 50, 50);
		leftFarbFeldRect = new Rect(screenXCenter - 75, -86, 32, 32);
		rightFarbFeldRect = new Rect(screenXCenter + 43, -86, 32, 32);

		base.Start();
	}

	/*
	 * execute code
	 */
	public override void wbUpdate()
	{
		switch(state)
		{
			case states.CLOSET_3D:
				
				// Fade-in sound only on the first frame, while fading is 0.
				if(fading == 0)
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
				
				// At 1.5 per second each of these stages takes about two thirds of a second. The
				// clamp to exactly 1 lets the fading == 1 check fire.
				fading += Time.deltaTime * 1.5f;
				
				if(fading > 1) 
					fading = 1;

				schrankMainPlane.transform.position = new Vector3(-5.6f, WbGuiComponents.brrr(75, 96.31f, fading), 20.6f);
				schrankTeppichPlane.transform.position = new Vector3(-5.57f, WbGuiComponents.brrr(66.4f, 88.11f, fading), 19.7f);

				// Darkening grows to alpha 0.3 at full fade, e.g. 0.15 halfway.
				temp.a = fading * 0.3f;
				abdunklung.color = temp;

				if(fading == 1)
				{
					fading = 0;
					state = states.VET;

					// Puts the dressing model into the clothing state for this screen type. HAIR
					// uses the same Sleep state as SLEEP.
					switch(type)
					{
						case types.HAIR:
							vetToDress.setVetState(WbVetToDress.vetStates.Sleep);
							break;
						
						case types.SLEEP:
							vetToDress.setVetState(WbVetToDress.vetStates.Sleep);
							break;
						
						case types.ALLDAY:
							vetToDress.setVetState(WbVetToDress.vetStates.Allday);
							break;

						case types.SPORT:
							vetToDress.setVetState(WbVetToDress.vetStates.Sport);
							break;
						
					}

					// Hair swatches are filled here so they are ready before renderMe first draws
					// them in VET.
					if(type == types.HAIR)
						setColorFields();
				}
				break;

			case states.VET:
				fading += Time.deltaTime * 1.5f;
				
				if(fading > 1) 
					fading = 1;

				// The vet model drops along y from 122 to 88.35 in world space.
				vetToDress.vetToDressObject.transform.position = new Vector3(-5.4f, WbGuiComponents.brrr(122, 88.35f, fading), 17.5f);

				if(fading == 1)
				{
					fading = 0;
					state = states.CLOSET_2D;
				}
				break;
			
			case states.CLOSET_2D:
				fading += Time.deltaTime * 1.5f;
				
				if(fading > 1) 
					fading = 1;
				
				// The left door ends at center-273 and the right door at center+156. With the
				// right door 117 wide, its outer edge lands at center+273, mirroring the left.
				schrankTuerLinksRect.x = WbGuiComponents.brrr(screenXCenter - 600, screenXCenter - 273, fading);
				schrankTuerRechtsRect.x = WbGuiComponents.brrr(screenXCenter + 600, screenXCenter + 156, fading);
				headerRect.y = WbGuiComponents.brrr(-300, 23, fading);
				schrankKopfRect.y = WbGuiComponents.brrr(-100, 62, fading);
				breakButtonRect.x = schrankTuerLinksRect.x + 8;
				
				if(fading == 1)
				{
					fading = 0;
					state = states.BUTTONS;
					// Once the doors are in, a popup tells the player if nothing of this type is
					// unlocked yet.
					checkIfAvailable();
				}
				break;
			case states.BUTTONS:
				fading += Time.deltaTime * 1.5f;
	
				if(fading > 1) 
					fading = 1;
		
				// The four rows come down to y 85, 157, 242 and 327. The swatches follow the focus
				// frame with the same 14 and 5 offsets as in Start.
				colorStyleButtonGroupRect.y = WbGuiComponents.brrr(-200, 85, fading);
				hairButtonGroupRect.y = WbGuiComponents.brrr(-300, 157, fading);
				upperButtonGroupRect.y = WbGuiComponents.brrr(-400, 242, fading);
				lowerButtonGroupRect.y = WbGuiComponents.brrr(-500, 327, fading);

				focusedFarbFeldRect.y = WbGuiComponents.brrr(-100, 77, fading);
				leftFarbFeldRect.y = focusedFarbFeldRect.y + 14;
				rightFarbFeldRect.y = leftFarbFeldRect.y;
				middleFarbFeldRect.y = focusedFarbFeldRect.y + 5;

				if(fading == 1)
				{
					fading = 0;
					state = states.GO;
				}
				break;

			case states.GO:
				// do nothing
				break;
			
			case states.OUT:
				if(fading == 0)
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
				// Leaving is faster, at 2 per second, about half a second per stage.
				fading += Time.deltaTime * 2;
				
				if(fading > 1)
					fading = 1;
				
				// Reverses CLOSET_2D and BUTTONS together, easing from the resting positions back
				// to the off-screen ones.
				schrankTuerLinksRect.x = Mathf.SmoothStep(screenXCenter - 273, screenXCenter - 600, fading);
				schrankTuerRechtsRect.x = Mathf.SmoothStep(screenXCenter + 156, screenXCenter + 600, fading);
				headerRect.y = Mathf.SmoothStep(23, -300, fading);
				schrankKopfRect.y = Mathf.SmoothStep(62, -100, fading);
				breakButtonRect.x = schrankTuerLinksRect.x + 8;
				colorStyleButtonGroupRect.y = Mathf.SmoothStep(85, -200, fading);
				hairButtonGroupRect.y = Mathf.SmoothStep(157, -300, fading);
				upperButtonGroupRect.y = Mathf.SmoothStep(242, -400, fading);
				lowerButtonGroupRect.y = Mathf.SmoothStep(327, -500, fading);
				focusedFarbFeldRect.y = WbGuiComponents.brrr(77, -100, fading);
				leftFarbFeldRect.y = focusedFarbFeldRect.y + 14;
				rightFarbFeldRect.y = leftFarbFeldRect.y;
				middleFarbFeldRect.y = focusedFarbFeldRect.y + 5;

				if(fading == 1)
				{
					fading = 0;
					state = states.OUT_3D;
				}
				break;
			
			case states.OUT_3D:
				fading += Time.deltaTime * 2;
				
				if(fading > 1)
					fading = 1;
		
				// Reverses the 3D part: the closet and carpet sink, the vet model rises to 115,
				// and the darkening alpha falls from 0.3 to 0.
				schrankMainPlane.transform.position = new Vector3(-5.6f, Mathf.SmoothStep(95.8f, 75, fading), 20.6f);
				schrankTeppichPlane.transform.position = new Vector3(-5.57f, Mathf.SmoothStep(87.2f, 66.4f, fading), 19.7f);
				vetToDress.vetToDressObject.transform.position = new Vector3(-5.4f, Mathf.SmoothStep(87, 115, fading), 17.5f);

				temp.a = (1-fading)* 0.3f;
				abdunklung.color = temp;

				if(fading == 1)
				{
					fading = 0;
				

					// Changes made on the dressing model reach the real vet only if an arrow was
					// clicked.
					if(changed)
						vetToDress.setValuesOnRealVet();

					// The camera, planes, models and background used only by this screen are
					// destroyed before the GUI switches to the game menu.
					Destroy(cam.gameObject);
					Destroy(schrankMainPlane);
					Destroy(schrankTeppichPlane);
					Destroy(vetToDress.vetToDressObject);
					Destroy(vetToDress.gameObject);

					Destroy(background);

					WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
				}
				break;
			

		
		}
	}

	/*
	 * render the gui
	 */
	public override void renderMe()
	{		
		// Nothing 2D is drawn while the 3D closet rises.
		if(state == states.CLOSET_3D)
			return;

		GUI.Label(schrankTuerLinksRect, "", schrankTuerLinksStyle);
		GUI.Label(schrankTuerRechtsRect, "", schrankTuerRechtsStyle);
		GUI.Label(schrankKopfRect, "", schrankKopfStyle);
		
		// The break button is enabled in every drawn state, while the arrows require GO.
		if(WbGuiComponents.WbButton(breakButtonRect, true, false, breakButtonStyle, 0)[1])
			state = states.OUT;
		
		// Top row: hair color for HAIR with the hairColor prize, or clothing style for ALLDAY with
		// the allDayCloth prize or during the tutorial. && binds tighter than ||, so each type is
		// paired with its own condition.
		if(type == types.HAIR && WbPokale.getSpecialPrize(WbSpecialPrizeType.hairColor) || type == types.ALLDAY && (WbPokale.getSpecialPrize(WbSpecialPrizeType.allDayCloth) || WbCampaign.isTutorial))
		{
			GUI.BeginGroup(colorStyleButtonGroupRect);
			if(WbGuiComponents.WbButton(buttonLinksRect, state == states.GO, false, buttonLinksStyle, 0)[1])
			{
				if(type == types.HAIR)
				{
					vetToDress.switchColor(false);
					// After a hair color switch, the swatches are recomputed around the new index.
					setColorFields();       
				}

				else if(type == types.ALLDAY)
				{
					vetToDress.switchStyle(false);
				}

				changed = true;
			}
			
			if(WbGuiComponents.WbButton(buttonRechtsRect, state == states.GO, false, buttonRechtsStyle, 0)[1])
			{
				if(type == types.HAIR)
				{
					vetToDress.switchColor(true);
					setColorFields();
				}

				else if(type == types.ALLDAY)
				{
					vetToDress.switchStyle(true);
				}
				
				changed = true;
			}
			GUI.EndGroup();
		}
		
		// Second row: hair style, only for HAIR with the hairStyle prize.
		if(type == types.HAIR && WbPokale.getSpecialPrize(WbSpecialPrizeType.hairStyle))
		{
			GUI.BeginGroup(hairButtonGroupRect);
			if(WbGuiComponents.WbButton(buttonLinksRect, state == states.GO, false, buttonLinksStyle, 0)[1])
			{
				vetToDress.switchHair(false);
				changed = true;
			}
			
			if(WbGuiComponents.WbButton(buttonRechtsRect, state == states.GO, false, buttonRechtsStyle, 0)[1])
			{
				vetToDress.switchHair(true);
				changed = true;
			}
			GUI.EndGroup();
		}
		
		// The upper and lower texture rows share one condition: the matching prize for ALLDAY (or
		// the tutorial), SLEEP or SPORT. HAIR never shows them.
		if( type == types.ALLDAY && (WbPokale.getSpecialPrize(WbSpecialPrizeType.allDayCloth) || WbCampaign.isTutorial) || 
		   type == types.SLEEP && WbPokale.getSpecialPrize(WbSpecialPrizeType.sleepCloth) ||
		   type == types.SPORT && WbPokale.getSpecialPrize(WbSpecialPrizeType.sportCloth))
		{
			GUI.BeginGroup(upperButtonGroupRect);
			if(WbGuiComponents.WbButton(buttonLinksRect, state == states.GO, false, buttonLinksStyle, 0)[1])
			{
				vetToDress.switchUpperTexture(false);
				changed = true;
			}
			
			if(WbGuiComponents.WbButton(buttonRechtsRect, state == states.GO, false, buttonRechtsStyle, 0)[1])
			{
				vetToDress.switchUpperTexture(true);
				changed = true;
			}
			GUI.EndGroup();
		}
		
		if(type == types.ALLDAY && (WbPokale.getSpecialPrize(WbSpecialPrizeType.allDayCloth) || WbCampaign.isTutorial) ||
		   type == types.SLEEP && WbPokale.getSpecialPrize(WbSpecialPrizeType.sleepCloth) ||
		   type == types.SPORT && WbPokale.getSpecialPrize(WbSpecialPrizeType.sportCloth))
		{
			GUI.BeginGroup(lowerButtonGroupRect);
			if(WbGuiComponents.WbButton(buttonLinksRect, state == states.GO, false, buttonLinksStyle, 0)[1])
			{
				vetToDress.switchLowerTexture(false);
				changed = true;
			}
			
			if(WbGuiComponents.WbButton(buttonRechtsRect, state == states.GO, false, buttonRechtsStyle, 0)[1])
			{
				vetToDress.switchLowerTexture(true);
				changed = true;
			}
			GUI.EndGroup();
		}

	

		// All-day preview: the focus frame shows hoseHemdRect for HoseShirt, kittelRect for
		// Kittel, and rockBluseRect for any other body type.
		if(type == types.ALLDAY)
		{
			if(WbPokale.getSpecialPrize(WbSpecialPrizeType.allDayCloth) || WbCampaign.isTutorial)
			{
				GUI.Label(focusedFarbFeldRect, "", focusedFarbFeldStyle);
				if(vetToDress.getBodyType() == WbVetBody.HoseShirt)
					GUI.Label(middleFarbFeldRect, "", hoseHemdRect);
				else if(vetToDress.getBodyType() == WbVetBody.Kittel)
					GUI.Label(middleFarbFeldRect, "", kittelRect);
				else
					GUI.Label(middleFarbFeldRect, "", rockBluseRect);
			}
		}

		if(type == types.HAIR && state != states.CLOSET_3D)
		{
			GUI.Label(focusedFarbFeldRect, "", focusedFarbFeldStyle);
			// GUI.color tints each swatch and is reset to white afterwards, so the header drawn
			// below is not tinted.
			GUI.color = colorFieldColors[0];
			GUI.Label(leftFarbFeldRect, "", farbFeldStyle);
			GUI.color = colorFieldColors[1];
			GUI.Label(middleFarbFeldRect, "", farbFeldStyle);
			GUI.color = colorFieldColors[2];
			GUI.Label(rightFarbFeldRect, "", farbFeldStyle);
			
			GUI.color = Color.white;
		}
		
		GUI.Label(headerRect, headerText, headerStyle);
	}

	/*
	 * get the three colors of the fields surrounding the focused one, using the alreay used colorindex
	 */
	private void setColorFields()
	{
		// Wraps around hairColors in both directions. E.g. with 4 colors and index 0, the middle
		// is 0, the right is (0+1)%4 = 1, and the left wraps from -1 to 3.
		int index = vetToDress.getColorIndex();
		
		colorFieldColors[1] = vetToDress.hairColors[index];
		colorFieldColors[2] = vetToDress.hairColors[(index + 1) % vetToDress.hairColors.Length];
		
		index--;
		if(index < 0)
			index = vetToDress.hairColors.Length - 1;
		
		colorFieldColors[0] = vetToDress.hairColors[index];
	}

	/*
	 * check if user has the desired cloth
	 */
	private void checkIfAvailable()
	{
		// A popup appears only when no row of this type can be shown. For HAIR that means neither
		// hairStyle nor hairColor is unlocked.
		switch(type)
		{
			case types.ALLDAY:
				if(!WbPokale.getSpecialPrize(WbSpecialPrizeType.allDayCloth) && !WbCampaign.isTutorial)
					WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("18_CLOTH_POPUP_NOALLDAY_HEADER"), WbTextProvider.getText("18_CLOTH_POPUP_NOALLDAY_TEXT"), WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.NONE, WbPopup.itemToShow.NONE);
				break;

			case types.HAIR:
				if(!WbPokale.getSpecialPrize(WbSpecialPrizeType.hairStyle) && !WbPokale.getSpecialPrize(WbSpecialPrizeType.hairColor))
					WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("18_CLOTH_POPUP_NOHAIR_HEADER"), WbTextProvider.getText("18_CLOTH_POPUP_NOHAIR_TEXT"), WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.NONE, WbPopup.itemToShow.NONE);
				break;

			case types.SLEEP:
				if(!WbPokale.getSpecialPrize(WbSpecialPrizeType.sleepCloth))
					WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("18_CLOTH_POPUP_NOSLEEP_HEADER"), WbTextProvider.getText("18_CLOTH_POPUP_NOSLEEP_TEXT"), WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.NONE, WbPopup.itemToShow.NONE);
				break;

			case types.SPORT:
				if(!WbPokale.getSpecialPrize(WbSpecialPrizeType.sportCloth))
					WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("18_CLOTH_POPUP_NOSPORT_HEADER"), WbTextProvider.getText("18_CLOTH_POPUP_NOSPORT_TEXT"), WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.NONE, WbPopup.itemToShow.NONE);
				break;
		}

	}
	
	// all screen states
	private enum states
	{
		/// <summary>
		/// Listed in the order the screen passes through them: CLOSET_3D to GO on the way in, then
		/// OUT and OUT_3D on the way out.
		/// </summary>
		CLOSET_3D,
		VET,
		CLOSET_2D,
		BUTTONS,
		GO,
		OUT,
		OUT_3D,
		OFF
	}

	/// <summary>
	/// Selects the header key, the vet clothing state and which rows renderMe shows.
	/// </summary>
	public enum types
	{
		HAIR,
		SLEEP,
		ALLDAY,
		SPORT
	}
}
