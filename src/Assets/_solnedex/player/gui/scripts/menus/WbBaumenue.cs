/*
 * Runs the build menu overlay: a darkened backdrop, a central panel that slides in from above, a
 * header that rises from below, and a content area that switches between the main build view, a
 * building view and a single card. wbUpdate moves every rect each frame according to the fade
 * state (IN, GO, OUT) and the current screen. renderMe draws those rects and handles the button
 * presses, which change screen, card and state for the next update. The thirteen card components
 * are looked up once in Start and shown through showCard. A finished fade-out hands control back
 * to the game menu.
 */
using UnityEngine;

public class WbBaumenue : WbGuiStateBase
{
	//--- styles
	private WbBaumenueGuiStyleProvider guiStyleProvider;
	/// <summary>
	/// Public styles are serialized fields of this component; nothing in this class assigns them.
	/// </summary>
	public GUIStyle mainScreenBackStyle;
	public GUIStyle hellgruenBackStyle;
	public GUIStyle dunkelgruenBackStyle;
	public GUIStyle backButtonStyle;
	public GUIStyle breakButtonStyle;
	public GUIStyle headerStyle;
	public GUIStyle kontostandStyle;
	public GUIStyle buescheLinksObenStyle;
	public GUIStyle buescheRechtsObenStyle;
	public GUIStyle buescheLinksStyle;
	public GUIStyle buescheRechtsStyle;
	public GUIStyle buescheLinksUntenStyle;
	public GUIStyle buescheRechtsUntenStyle;
	public GUIStyle blumenStyle;
	public GUIStyle hausButtonStyle;
	public GUIStyle gartenButtonStyle;
	public GUIStyle rabbitButtonStyle;
	public GUIStyle pigButtonStyle;
	public GUIStyle catButtonStyle;
	public GUIStyle dogButtonStyle;
	public GUIStyle horse_foalButtonStyle;
	public GUIStyle tulpeStyle;
	public GUIStyle schmetterlingStyle;
	public GUIStyle hausStyle;
	public GUIStyle klinikStyle;
	public GUIStyle buttonStyle;
	public GUIStyle darkenStyle;
	//--- rects
	private Rect fullScreenRect;
	private Rect mainScreenGroupRect;
	private Rect mainScreenRect;
	private Rect hellgruenBackRect;
	private Rect dunkelgruenBackRect;
	private Rect kontostandRect;
	private Rect headerRect;
	private Rect headerIconBackRect;
	private Rect headerIconRect;
	private Rect gartenHeaderIconRect;
	private Rect backButtonRect;
	private Rect breakButtonRect;
	private Rect buescheLinksObenRect;
	private Rect buescheRechtsObenRect;
	private Rect buescheLinksRect;
	private Rect buescheRechtsRect;
	private Rect buescheLinksUntenRect;
	private Rect buescheRechtsUntenRect;
	private Rect blumenRect;
	private Rect hausButtonRect;
	private Rect gartenButtonRect;
	private Rect rabbitButtonRect;
	private Rect pigButtonRect;
	private Rect catButtonRect;
	private Rect dogButtonRect;
	private Rect horse_foalButtonRect;
	private Rect tulpeRect;
	private Rect schmetterlingRect;
	//--- rects with velocity
	//--- aus aus
	private float hausButtonVelocity;
	private float blumenVelocity;
	private float penButtonVelocity;
	//--- gebäudeausbau ein
	//--- rects
	private Rect hausRect;
	private Rect klinikRect;
	private Rect rezeptionButtonRect;
	private Rect kleintierklinikButtonRect;
	private Rect pferdeklinikButtonRect;
	private Rect wohnzimmerButtonRect;
	private Rect kuecheButtonRect;
	private Rect schlafzimmerButtonRect;
	private Rect badButtonRect;
	//--- rects with velocity
	private float gebaeudeAusbauButtonVelocity;
	private float gebaeudeAusbauGebaeudeVelocity;
	//--- karten ein
	private Rect contentRect;
	/// <summary>
	/// The first thirteen values double as indices into cardObjects, so their order must match
	/// getCards; OFF (13) means no card is open and must never be used as an index.
	/// </summary>
	public enum cards{REZEPTION, KLEINTIERKLINIK, PFERDEKLINIK, WOHNZIMMER, KUECHE, SCHLAFZIMMER, BAD, GARTEN, RABBIT, CAT, DOG, HORSE_FOAL, PIG, OFF}
	public enum screens{AUSBAU, GEBAEUDEAUSBAU, CARD}
	/// <summary>
	/// A menu run goes IN (fade in), then GO (interactive), then OUT (fade out), then OFF, after
	/// which the game menu is activated.
	/// </summary>
	enum states{OFF, IN, GO, OUT}
	cards card;
	WbBaumenueCard[] cardObjects;
	screens screen;
	states state;
	//--- fürs einblenden
	float fading;
	//--- geld
	string moneyString;
	/// <summary>
	/// Last balance seen from WbVet, kept so moneyString is rebuilt only when the balance changes.
	/// </summary>
	int money;

	//--- die klasse

	//--- anmelden, styles und karten holen, alles ausserhalb auslegen und den ausbau-bildschirm einblenden
	public override void Start()
	{
		// Base setup runs before anything else here.
		base.Start();
		// The style provider is used here only for the header icon background; the cards fetch it
		// for themselves.
		guiStyleProvider = (WbBaumenueGuiStyleProvider)GetComponent(typeof(WbBaumenueGuiStyleProvider));
		getCards();
		// The full-screen rect is sized from the GUI manager's aspectRatio vector, not from the
		// screen's pixel size.
		fullScreenRect = new Rect(0, 0, WbGuiManager.getInstance().aspectRatio.x, WbGuiManager.getInstance().aspectRatio.y);
		//--- die mittlere kuppel, oben ausserhalb
		mainScreenGroupRect = new Rect((fullScreenRect.width - 620) / 2, -500, 620, 680);
		mainScreenRect = new Rect(0, 0, 620, 680);
		hellgruenBackRect = new Rect(10, 90, 600, 480);
		dunkelgruenBackRect = new Rect(10, 570, 600, 100);
		// All rects drawn inside the content group use its top-left as their origin, and the group
		// clips them to 600 x 460; anything placed outside that area is hidden.
		contentRect = new Rect(10, 100, 600, 460);
		backButtonRect = new Rect(20, 590, 64, 64);
		breakButtonRect = new Rect(536, 590, 64, 64);
		kontostandRect = new Rect(160, 600, 300, 40);
		//--- header (bildschirm), unten ausserhalb
		headerRect = new Rect((fullScreenRect.width - 400) / 2, 700, 400, 50);
		// The icon background is 80 x 80, 90 left of the header and 38 above it; the regular icon
		// is 68 x 68 and sits 6 right of the background and 6 higher.
		headerIconBackRect = new Rect(headerRect.x - 90, headerRect.y - 38, 80, 80);
		headerIconRect = new Rect(headerRect.x - 84, headerRect.y - 44, 68, 68);
		gartenHeaderIconRect = new Rect(headerRect.x - 90, headerRect.y - 38, 80, 80);
		//--- büsche in den ecken
		buescheLinksObenRect = new Rect(0, 0, 80, 80);
		buescheRechtsObenRect = new Rect(520, 0, 80, 80);
		buescheLinksRect = new Rect(0, 190, 60, 80);
		buescheRechtsRect = new Rect(540, 190, 60, 80);
		buescheLinksUntenRect = new Rect(0, 380, 80, 80);
		buescheRechtsUntenRect = new Rect(520, 380, 80, 80);
		blumenRect = new Rect(0, 350, 600, 110);
		//--- haus, garten und gehege kommen von links und unten rein
		hausButtonRect = new Rect(-500, 10, 180, 130);
		gartenButtonRect = new Rect(hausButtonRect.x - 167, 10, 150, 120);
		tulpeRect = new Rect(hausButtonRect.x + 276, 40, 60, 90);
		schmetterlingRect = new Rect(hausButtonRect.x - 19, 0, 40, 40);
		// Pen buttons start at y 550, below the 460-high content area; the other four pens keep
		// fixed offsets from the rabbit button on y.
		rabbitButtonRect = new Rect(140, 550, 100, 100);
		pigButtonRect = new Rect(30, rabbitButtonRect.y - 38, 100, 100);
		catButtonRect = new Rect(360, rabbitButtonRect.y + 63, 100, 100);
		dogButtonRect = new Rect(470, rabbitButtonRect.y + 63, 100, 100);
		horse_foalButtonRect = new Rect(250, rabbitButtonRect.y + 19, 100, 100);
		//--- gebäudeausbau: fahnen von rechts, raum-buttons darunter von unten
		hausRect = new Rect(850, 40, 220, 60);
		klinikRect = new Rect(hausRect.x - 232, 40, 220, 60);
		// Room buttons form two columns at x 37 and x 269 with rows 50 apart, all derived from the
		// reception button's y, so only that y is ever animated.
		rezeptionButtonRect = new Rect(37, 550, 220, 45);
		kleintierklinikButtonRect = new Rect(37, rezeptionButtonRect.y + 50, 220, 45);
		pferdeklinikButtonRect = new Rect(37, rezeptionButtonRect.y + 100, 220, 45);
		wohnzimmerButtonRect = new Rect(269, rezeptionButtonRect.y, 220, 45);
		kuecheButtonRect = new Rect(269, rezeptionButtonRect.y + 50, 220, 45);
		schlafzimmerButtonRect = new Rect(269, rezeptionButtonRect.y + 100, 220, 45);
		badButtonRect = new Rect(269, rezeptionButtonRect.y + 150, 220, 45);
		// Opening always lands on the main build screen, with no card open, fading in.
		screen = screens.AUSBAU;
		card = cards.OFF;
		state = states.IN;
	}

	/// <summary>
	/// Moves every animated rect one frame toward the targets of the current state and screen, then
	/// refreshes the cached money string.
	/// </summary>
	public override void wbUpdate()
	{
		if(state == states.IN) 
		{
			// Plays the fade-in sound only on the first IN frame, while fading is still exactly 0.
			if(fading == 0) WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
			// The check comes before the increment, so the frame that clamps fading to 1 still
			// draws, and the switch to GO happens on the next frame; fading is reset to 0 for the
			// later fade-out.
			if(fading == 1) {state = states.GO; fading = 0; return;}
			fading += Time.deltaTime * 1f;
			if(fading > 1f) fading = 1f;
			//--- main back
			mainScreenGroupRect.y = WbGuiComponents.brrr(-500f, 28f, fading);
			headerRect.y = WbGuiComponents.brrr(700f, 86f, fading);
			//--- header icons
			headerIconBackRect.y = headerRect.y - 38;
			headerIconRect.y = headerRect.y - 44;
			gartenHeaderIconRect.y = headerRect.y - 38;
			//--- hausbutton
			hausButtonRect.x = Mathf.SmoothDamp(hausButtonRect.x, 213, ref hausButtonVelocity, 0.5f);
			// At rest the house button is at x 213, which puts the garden at 46, the tulip at 489
			// and the butterfly at 194.
			gartenButtonRect.x = hausButtonRect.x-167;
			tulpeRect.x = hausButtonRect.x + 276;
			schmetterlingRect.x = hausButtonRect.x-19;
			// At rest the rabbit is at y 183, giving the pig 145, the cat and dog 246 and the foal
			// 202.
			rabbitButtonRect.y = Mathf.SmoothDamp(rabbitButtonRect.y, 183, ref penButtonVelocity, 0.5f);
			pigButtonRect.y = rabbitButtonRect.y-38;
			catButtonRect.y = rabbitButtonRect.y+63;
			dogButtonRect.y = rabbitButtonRect.y+63;
			horse_foalButtonRect.y = rabbitButtonRect.y + 19;
		}
		else if(state == states.GO)
		{
			// In GO each screen only sets targets: on-screen groups head to their resting spots,
			// and the others head to their parking spots outside the content area.
			if(screen == screens.AUSBAU) 
			{
				// Main build screen: room buttons back down to 550, flags back out to 850, flowers
				// to 160, and the house and pens in.
				rezeptionButtonRect.y = Mathf.SmoothDamp(rezeptionButtonRect.y, 550, ref gebaeudeAusbauButtonVelocity, 0.2f);
				kleintierklinikButtonRect.y = rezeptionButtonRect.y+50;
				pferdeklinikButtonRect.y = rezeptionButtonRect.y+100;
				wohnzimmerButtonRect.y = rezeptionButtonRect.y;
				kuecheButtonRect.y = rezeptionButtonRect.y+50;
				schlafzimmerButtonRect.y = rezeptionButtonRect.y+100;
				badButtonRect.y = rezeptionButtonRect.y+150;
				hausRect.x = Mathf.SmoothDamp(hausRect.x, 850, ref gebaeudeAusbauGebaeudeVelocity, 0.2f);
				klinikRect.x = hausRect.x - 232;
				blumenRect.y = Mathf.SmoothDamp(blumenRect.y, 160, ref blumenVelocity, 0.2f);
				hausButtonRect.x = Mathf.SmoothDamp(hausButtonRect.x, 213, ref hausButtonVelocity, 0.2f);
				gartenButtonRect.x = hausButtonRect.x-167;
				tulpeRect.x = hausButtonRect.x + 276;
				schmetterlingRect.x = hausButtonRect.x-19;
				rabbitButtonRect.y = Mathf.SmoothDamp(rabbitButtonRect.y, 183, ref penButtonVelocity, 0.2f);
				pigButtonRect.y = rabbitButtonRect.y-38;
				catButtonRect.y = rabbitButtonRect.y+63;
				dogButtonRect.y = rabbitButtonRect.y+63;
				horse_foalButtonRect.y = rabbitButtonRect.y + 19;
			}
			else if(screen == screens.GEBAEUDEAUSBAU) 
			{
				// Building screen: room buttons up to 118, and the house flag to 269, so the
				// clinic flag lands at 37 and both flags line up over the two button columns; the
				// house group and pens leave.
				rezeptionButtonRect.y = Mathf.SmoothDamp(rezeptionButtonRect.y, 118, ref gebaeudeAusbauButtonVelocity, 0.2f);
				kleintierklinikButtonRect.y = rezeptionButtonRect.y+50;
				pferdeklinikButtonRect.y = rezeptionButtonRect.y+100;
				wohnzimmerButtonRect.y = rezeptionButtonRect.y;
				kuecheButtonRect.y = rezeptionButtonRect.y+50;
				schlafzimmerButtonRect.y = rezeptionButtonRect.y+100;
				badButtonRect.y = rezeptionButtonRect.y+150;
				hausRect.x = Mathf.SmoothDamp(hausRect.x, 269, ref gebaeudeAusbauGebaeudeVelocity, 0.2f);
				klinikRect.x = hausRect.x - 232;
				blumenRect.y = Mathf.SmoothDamp(blumenRect.y, 160, ref blumenVelocity, 0.2f);
				// The house group leaves to the left, back to its parking spot at -500.
				hausButtonRect.x = Mathf.SmoothDamp(hausButtonRect.x, -500, ref hausButtonVelocity, 0.2f);
				gartenButtonRect.x = hausButtonRect.x-167;
				tulpeRect.x = hausButtonRect.x + 276;
				schmetterlingRect.x = hausButtonRect.x-19;
				rabbitButtonRect.y = Mathf.SmoothDamp(rabbitButtonRect.y, 550, ref penButtonVelocity, 0.2f);
				pigButtonRect.y = rabbitButtonRect.y-38;
				catButtonRect.y = rabbitButtonRect.y+63;
				dogButtonRect.y = rabbitButtonRect.y+63;
				horse_foalButtonRect.y = rabbitButtonRect.y + 19;
			}
			else
			{
				// Card screen: every group parks away, and the flowers drop back to 350 so the
				// card has the space.
				rezeptionButtonRect.y = Mathf.SmoothDamp(rezeptionButtonRect.y, 550, ref gebaeudeAusbauButtonVelocity, 0.2f);
				kleintierklinikButtonRect.y = rezeptionButtonRect.y+50;
				pferdeklinikButtonRect.y = rezeptionButtonRect.y+100;
				wohnzimmerButtonRect.y = rezeptionButtonRect.y;
				kuecheButtonRect.y = rezeptionButtonRect.y+50;
				schlafzimmerButtonRect.y = rezeptionButtonRect.y+100;
				badButtonRect.y = rezeptionButtonRect.y+150;
				hausRect.x = Mathf.SmoothDamp(hausRect.x, 850, ref gebaeudeAusbauGebaeudeVelocity, 0.2f);
				klinikRect.x = hausRect.x - 232;
				blumenRect.y = Mathf.SmoothDamp(blumenRect.y, 350, ref blumenVelocity, 0.2f);
				hausButtonRect.x = Mathf.SmoothDamp(hausButtonRect.x, -500, ref hausButtonVelocity, 0.2f);
				gartenButtonRect.x = hausButtonRect.x-167;
				tulpeRect.x = hausButtonRect.x + 276;
				schmetterlingRect.x = hausButtonRect.x-19;
				rabbitButtonRect.y = Mathf.SmoothDamp(rabbitButtonRect.y, 550, ref penButtonVelocity, 0.2f);
				pigButtonRect.y = rabbitButtonRect.y-38;
				catButtonRect.y = rabbitButtonRect.y+63;
				dogButtonRect.y = rabbitButtonRect.y+63;
				horse_foalButtonRect.y = rabbitButtonRect.y + 19;
			}
		}
		else if(state == states.OUT)
		{
			// Fading out plays its sound once and runs 1.5 times faster than fading in, taking
			// about two thirds of a second.
			if(fading == 0) WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			// When the fade-out is complete, the menu turns itself OFF and tells the GUI manager
			// to switch to the game menu.
			if(fading == 1) {state = states.OFF; fading = 0; WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU); return;}
			fading += Time.deltaTime * 1.5f;
			if(fading > 1f) fading = 1f;
			//--- main back
			mainScreenGroupRect.y = Mathf.SmoothStep(28f, Screen.height, fading);
			headerRect.y = Mathf.SmoothStep(86f, -55, fading);
			//--- header icons
			headerIconBackRect.y = headerRect.y - 38;
			headerIconRect.y = headerRect.y - 44;
			gartenHeaderIconRect.y = headerRect.y - 38;
		}

		// The balance is polled every frame in every state, and the string is reformatted only on
		// change.
		if (money!=WbVet.getInstance().getMoney())
		{
			money = WbVet.getInstance().getMoney();
			moneyString = WbHuDButtonRad.getMoneyString(money);
		}
	}
	
	/// <summary>
	/// Draws the darkener, then the panel with its buttons and the content group, then the header,
	/// which depends on the screen; button presses change state, screen or card for the next
	/// wbUpdate.
	/// </summary>
	public override void renderMe()
	{
		//--- der darkener
		if(state == states.IN)
		{			
			// The global alpha is reset to 1 right after the darkener, so the rest of the menu
			// draws fully opaque during the fades.
			WbGuiManager.setGlobalAlphaValue(fading);
			GUI.Label(fullScreenRect, "", darkenStyle);
			WbGuiManager.setGlobalAlphaValue(1f);
		}
		else if(state == states.OUT)
		{
			WbGuiManager.setGlobalAlphaValue(1 - fading);
			GUI.Label(fullScreenRect, "", darkenStyle);
			WbGuiManager.setGlobalAlphaValue(1f);
		}
		else GUI.Label(fullScreenRect, "", darkenStyle);
		//--- beginn der mittleren mauskuppel
		GUI.BeginGroup(mainScreenGroupRect);
		//--- back button
		GUI.Label (mainScreenRect, "", mainScreenBackStyle);
		//--- hellgrüner hintergrund der wirtschaftskarte
		GUI.Label (hellgruenBackRect, "", hellgruenBackStyle);
		//--- dunkelgruner nasch vorne
		GUI.Label (dunkelgruenBackRect, "", dunkelgruenBackStyle);
		//--- zurück-button
		if(WbGuiComponents.WbButton(backButtonRect, true, false, backButtonStyle, 0)[1])
		{
			// Back on the main screen closes the menu; on the building screen it returns to the
			// main screen; on a card it fades the card out and returns to the screen that card was
			// opened from.
			if(screen == screens.AUSBAU) state = states.OUT;
			else if(screen == screens.GEBAEUDEAUSBAU) screen = screens.AUSBAU;
			else if(screen == screens.CARD) 
			{
				cardObjects[(int)card].state = WbBaumenueCard.states.OUT;
				// The seven room cards belong to the building screen, and the garden and pen cards
				// belong to the main screen; card and screen change together so that CARD never
				// stays paired with OFF.
				if(card == cards.REZEPTION || card == cards.KLEINTIERKLINIK || card == cards.PFERDEKLINIK || card == cards.WOHNZIMMER || card == cards.KUECHE || card == cards.SCHLAFZIMMER || card == cards.BAD) {card = cards.OFF;screen = screens.GEBAEUDEAUSBAU;}
				else if(card == cards.GARTEN || card == cards.RABBIT || card == cards.CAT || card == cards.DOG || card == cards.HORSE_FOAL || card == cards.PIG) {card = cards.OFF;screen = screens.AUSBAU;}				
			}
			
		}
		// The close button appears only away from the main screen, where the back button already
		// closes the menu, and it closes the menu directly from any depth.
		if(screen != screens.AUSBAU)
		{
			if(WbGuiComponents.WbButton(breakButtonRect, true, false, breakButtonStyle, 0)[1])
			{
				state = states.OUT;
			}
		}
		//--- kontostand
		GUI.Label(kontostandRect, WbTextProvider.getText("00_ACCOUNT") + ": " + moneyString, kontostandStyle);
		//--- beginn der anzeigekuppel
		GUI.BeginGroup(contentRect);
		//--- alle die büschen die überall rumhocken
		GUI.Label(buescheLinksObenRect, "", buescheLinksObenStyle);
		GUI.Label(buescheRechtsObenRect, "", buescheRechtsObenStyle);
		GUI.Label(buescheLinksRect, "", buescheLinksStyle);
		GUI.Label(buescheRechtsRect, "", buescheRechtsStyle);
		GUI.Label(buescheLinksUntenRect, "", buescheLinksUntenStyle);
		GUI.Label(buescheRechtsUntenRect, "", buescheRechtsUntenStyle);
		//--- der schmetterling im garten
		GUI.Label(schmetterlingRect,"",schmetterlingStyle);
		//--- buttons
		if(WbGuiComponents.WbButton(rabbitButtonRect, true, false, rabbitButtonStyle, 10)[1]) showCard(cards.RABBIT);
		if(WbGuiComponents.WbButton(pigButtonRect, true, false, pigButtonStyle, 10)[1]) showCard(cards.PIG);
		if(WbGuiComponents.WbButton(catButtonRect, true, false, catButtonStyle, 10)[1]) showCard(cards.CAT);
		if(WbGuiComponents.WbButton(dogButtonRect, true, false, dogButtonStyle, 10)[1]) showCard(cards.DOG);
		if(WbGuiComponents.WbButton(horse_foalButtonRect, true, false, horse_foalButtonStyle, 10)[1]) showCard(cards.HORSE_FOAL);
		// The house button opens the building screen rather than a card.
		if(WbGuiComponents.WbButton(hausButtonRect, true, false, hausButtonStyle, 10)[1]) screen = screens.GEBAEUDEAUSBAU;
		if(WbGuiComponents.WbButton(gartenButtonRect, true, false, gartenButtonStyle, 10)[1]) showCard(cards.GARTEN);
		GUI.Label(tulpeRect, "", tulpeStyle);
		GUI.Label(blumenRect, "", blumenStyle);
		//--- im gebäudesstate
		GUI.Label(hausRect, WbTextProvider.getText("04_00_BUILD_LIVINGFLAG"), hausStyle);
		GUI.Label(klinikRect, WbTextProvider.getText("04_00_BUILD_CLINICFLAG"), klinikStyle);
		// Each room button opens the card whose enum value matches its room.
		if(WbGuiComponents.WbButton(rezeptionButtonRect, true, false, buttonStyle, 10, WbTextProvider.getText("04_00_BUILD_BUTTON_RECEPTION"))[1]) showCard(cards.REZEPTION);
		if(WbGuiComponents.WbButton(kleintierklinikButtonRect, true, false, buttonStyle, 10, WbTextProvider.getText("04_00_BUILD_BUTTON_SMALLCLINIC"))[1]) showCard(cards.KLEINTIERKLINIK);
		if(WbGuiComponents.WbButton(pferdeklinikButtonRect, true, false, buttonStyle, 10, WbTextProvider.getText("04_00_BUILD_BUTTON_BIGCLINIC"))[1]) showCard(cards.PFERDEKLINIK);
		if(WbGuiComponents.WbButton(wohnzimmerButtonRect, true, false, buttonStyle, 10, WbTextProvider.getText("04_00_BUILD_BUTTON_LIVINGROOM"))[1]) showCard(cards.WOHNZIMMER);
		if(WbGuiComponents.WbButton(kuecheButtonRect, true, false, buttonStyle, 10, WbTextProvider.getText("04_00_BUILD_BUTTON_KITCHEN"))[1]) showCard(cards.KUECHE);
		if(WbGuiComponents.WbButton(schlafzimmerButtonRect, true, false, buttonStyle, 10, WbTextProvider.getText("04_00_BUILD_BUTTON_SLEEPINGROOM"))[1]) showCard(cards.SCHLAFZIMMER);
		if(WbGuiComponents.WbButton(badButtonRect, true, false, buttonStyle, 10, WbTextProvider.getText("04_00_BUILD_BUTTON_BATHROOM"))[1]) showCard(cards.BAD);
		//--- karten zeigen
		for(int i = 0; i < cardObjects.Length; i++)
		{
			// All thirteen cards render every frame; each card's own state and position decide
			// where it shows.
			cardObjects[i].renderMe();
		}
		//--- objekt beenden
		GUI.EndGroup();
		//--- ganz in den anderen bereich rein
		GUI.EndGroup();
		//--- header text
		if(screen == screens.AUSBAU) GUI.Label(headerRect, WbTextProvider.getText("04_00_BUILD_HEADER_MAIN"), headerStyle);
		else if(screen == screens.GEBAEUDEAUSBAU) GUI.Label(headerRect, WbTextProvider.getText("04_00_BUILD_HEADER_BUILDINGS"), headerStyle);
		else 
		{
			//--- name
			GUI.Label(headerRect, cardObjects[(int)card].headerText, headerStyle);
			//--- icon
			GUI.Label(headerIconBackRect, "", guiStyleProvider.headerIconBackStyle);
			// The garden icon uses the full 80 x 80 rect, the same as the background, while the
			// other cards use the smaller 68 x 68 icon rect.
			if(card == cards.GARTEN) GUI.Label(gartenHeaderIconRect, "", cardObjects[(int)card].headerIcon);
			else GUI.Label(headerIconRect, "", cardObjects[(int)card].headerIcon);
		}
	}
	
	//--- ein paar nicht ganz so wichtige funktionen

	private void getCards()
	{
		//--- liste erstellen
		cardObjects = new WbBaumenueCard[13];
		//--- dem objekt die GameObjects wo die Komponenten dran hängen zuweisen
		cardObjects[0] = (WbRezeptionCard)GetComponent(typeof(WbRezeptionCard));
		// These indices must follow the cards enum order (REZEPTION 0 through PIG 12), and each
		// card component has to be attached to this same GameObject.
		cardObjects[1] = (WbKleintierklinikCard)GetComponent(typeof(WbKleintierklinikCard));
		cardObjects[2] = (WbPferdeklinikCard)GetComponent(typeof(WbPferdeklinikCard));
		cardObjects[3] = (WbWohnzimmerCard)GetComponent(typeof(WbWohnzimmerCard));
		cardObjects[4] = (WbKuecheCard)GetComponent(typeof(WbKuecheCard));
		cardObjects[5] = (WbSchlafzimmerCard)GetComponent(typeof(WbSchlafzimmerCard));
		cardObjects[6] = (WbBadCard)GetComponent(typeof(WbBadCard));
		cardObjects[7] = (WbGardenCard)GetComponent(typeof(WbGardenCard));
		cardObjects[8] = (WbRabbitPenCard)GetComponent(typeof(WbRabbitPenCard));
		cardObjects[9] = (WbCatPenCard)GetComponent(typeof(WbCatPenCard));
		cardObjects[10] = (WbDogPenCard)GetComponent(typeof(WbDogPenCard));
		cardObjects[11] = (WbHorseFoalPenCard)GetComponent(typeof(WbHorseFoalPenCard));
		cardObjects[12] = (WbPigPenCard)GetComponent(typeof(WbPigPenCard));
	}

	/// <summary>
	/// wechselt auf den kartenbildschirm und blendet die gewählte karte ein.
	/// </summary>
	private void showCard(cards cardToShow)
	{
		// Screen and card are set together, so the header and back-button code can index
		// cardObjects with card whenever the screen is CARD.
		screen = screens.CARD;
		card = cardToShow;
		//--- karte reinpoppen
		cardObjects[(int)cardToShow].state = WbBaumenueCard.states.IN;
	}
}
