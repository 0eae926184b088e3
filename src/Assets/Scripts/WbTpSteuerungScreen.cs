/*
 * A keeper control screen: a panel drops in from above while a header rises from below, showing
 * pen buttons and task buttons that hand the chosen job to the WbKeeper singleton. wbUpdate moves
 * a state machine through IN, GO and OUT with one fading value that climbs from 0 to 1 in about a
 * second. renderMe reads the same state and fading to dim the backdrop and to enable buttons only
 * in GO. Start must run first, as it builds every rect the other two methods read.
 */
using UnityEngine;

public class WbTpSteuerungScreen : WbGuiStateBase{

	/// <summary>
	/// The public styles are filled in from outside the code; each label or button below draws with
	/// its matching style.
	/// </summary>
	public GUIStyle darkenStyle;
	public GUIStyle mainScreenBackStyle;
	public GUIStyle breakButtonStyle;
	public GUIStyle headerStyle;
	public GUIStyle buescheLinksObenStyle;
	public GUIStyle buescheRechtsObenStyle;
	public GUIStyle buescheLinksStyle;
	public GUIStyle buescheRechtsStyle;
	public GUIStyle buescheLinksUntenStyle;
	public GUIStyle buescheRechtsUntenStyle;
	public GUIStyle kepStyle;
	public GUIStyle hakenStyle;
	public GUIStyle rabbitButtonStyle;
	public GUIStyle pigButtonStyle;
	public GUIStyle catButtonStyle;
	public GUIStyle dogButtonStyle;
	public GUIStyle horse_foalButtonStyle;
	public GUIStyle cleanButtonStyle;
	public GUIStyle feedButtonStyle;
	public GUIStyle playButtonStyle;
	public GUIStyle petButtonStyle;
	public GUIStyle taskButtonShadowStyle;
	
	/// <summary>
	/// Rects are in the coordinates of the group that holds them. The full screen, main group and
	/// header rects are in GUI space; mainScreenRect, breakButtonRect and contentRect sit inside
	/// the main group; the bush, keeper, button and tick rects sit inside contentRect.
	/// </summary>
	private Rect contentRect;
	private Rect fullScreenRect;
	private Rect mainScreenGroupRect;
	private Rect mainScreenRect;
	private Rect headerRect;
	private Rect breakButtonRect;
	private Rect rabbitButtonRect;
	private Rect pigButtonRect;
	private Rect catButtonRect;
	private Rect dogButtonRect;
	private Rect horse_foalButtonRect;
	private Rect cleanButtonRect;
	private Rect feedButtonRect;
	private Rect playButtonRect;
	private Rect petButtonRect;
	private Rect rabbitHakenRect;
	private Rect pigHakenRect;
	private Rect catHakenRect;
	private Rect dogHakenRect;
	private Rect horse_foalHakenRect;
	private Rect cleanHakenRect;
	private Rect feedHakenRect;
	private Rect playHakenRect;
	private Rect petHakenRect;
	private Rect buescheLinksObenRect;
	private Rect buescheRechtsObenRect;
	private Rect buescheLinksRect;
	private Rect buescheRechtsRect;
	private Rect buescheLinksUntenRect;
	private Rect buescheRechtsUntenRect;
	private Rect kepRect;
	
	
	private string headerText;
	
	
	private enum states{
		IN,GO,OUT,OFF
	};
	
	private states state = states.IN;
	/// <summary>
	/// Fading runs from 0 to 1 within a phase and is reset to 0 when that phase ends, so each phase
	/// starts again from 0 and plays its sound.
	/// </summary>
	private float fading = 0.0f;
	
	// layout: the five pens around the keeper, the four tasks below; the screen drops in from above, the header rises from below
	public override void Start(){
		Vector2 aspectRatio = WbGuiManager.getInstance().aspectRatio;
		fullScreenRect = new Rect(0,0,aspectRatio.x,aspectRatio.y);
		// The panel is 800 wide and centred, e.g. with an aspect width of 1024 its x is
		// (1024-800)/2 = 112; it starts at y -500, above the top edge, and wbUpdate moves it down.
		mainScreenGroupRect = new Rect((aspectRatio.x-800)/2,-500,800,560);
		mainScreenRect = new Rect(0,0,800,560);
		// The header starts at y 700, low on the screen, and wbUpdate lifts it to 86.
		headerRect = new Rect((aspectRatio.x-400)/2,700,400,60);
		headerText = WbTextProvider.getText("09_HUD_TT_KEEPERMENUE");
		// The back button spans 690..780 by 490..540 in the panel, below contentRect's 20..480
		// band, so it is not inside the content group.
		breakButtonRect = new Rect(690,490,90,50);
		contentRect = new Rect(20,20,760,460);
		
		buescheLinksObenRect = new Rect(0,0,150,110);
		buescheRechtsObenRect = new Rect(610,0,150,110);
		buescheLinksRect = new Rect(0,170,110,110);
		buescheRechtsRect = new Rect(650,170,110,110);
		buescheLinksUntenRect = new Rect(0,350,150,110);
		buescheRechtsUntenRect = new Rect(610,350,150,110);
		kepRect = new Rect(330,110,100,170);
		
		rabbitButtonRect = new Rect(160,20,100,100);
		pigButtonRect = new Rect(500,20,100,100);
		catButtonRect = new Rect(140,160,100,100);
		dogButtonRect = new Rect(520,160,100,100);
		horse_foalButtonRect = new Rect(330,300,100,100);
		cleanButtonRect = new Rect(170,390,60,60);
		feedButtonRect = new Rect(250,390,60,60);
		playButtonRect = new Rect(450,390,60,60);
		petButtonRect = new Rect(530,390,60,60);
		
		// Ticks are computed once from the final button rects, so a button rect changed here needs
		// its tick computed after it.
		rabbitHakenRect = haken(rabbitButtonRect);
		pigHakenRect = haken(pigButtonRect);
		catHakenRect = haken(catButtonRect);
		dogHakenRect = haken(dogButtonRect);
		horse_foalHakenRect = haken(horse_foalButtonRect);
		cleanHakenRect = haken(cleanButtonRect);
		feedHakenRect = haken(feedButtonRect);
		playHakenRect = haken(playButtonRect);
		petHakenRect = haken(petButtonRect);
		
		base.Start();
	}
	
	// the tick sits on the upper right corner of its button
	private Rect haken(Rect button){
		// E.g. the rabbit button at x 160..260, y 20 gives a 30 square tick at (236, 14),
		// overhanging the button by 6 to the right and 6 above.
		return new Rect(button.xMax-24,button.y-6,30,30);
	}
	
	public override void wbUpdate(){
		switch (state) {
		case states.IN:
			// The sound plays only on the first frame of the phase, while fading is still exactly
			// 0.
			if(fading==0.0f)WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
			// The clamp below makes fading reach exactly 1.0, so this check holds on the frame
			// after the last step and the screen opens for input in GO.
			if(fading == 1.0f){fading = 0.0f;state=states.GO; break;}
			// Fading grows by the frame time, so the slide lasts about one second at any frame
			// rate.
			fading+=Time.deltaTime*1.0f;
			if(fading>1.0f)fading = 1.0f;

			// Panel and header get the same fading value and arrive together; their end values 28
			// and 86 are where the OUT phase starts from.
			mainScreenGroupRect.y = WbGuiComponents.brrr(-500,28,fading);
			headerRect.y = WbGuiComponents.brrr(700,86,fading);
			break;
		case states.GO:
			break;
		case states.OUT:
			if(fading==0.0f)WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			// After the fade out the manager is switched to the game menu, with fading back at 0.
			if(fading == 1.0f){fading = 0.0f;WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU); break;}
			fading+=Time.deltaTime*1.0f;
			if(fading>1.0f)fading = 1.0f;

			// The panel falls to Screen.height and the header rises to -55, the opposite
			// directions of the fade in.
			mainScreenGroupRect.y = Mathf.SmoothStep(28,Screen.height,fading);
			headerRect.y = Mathf.SmoothStep(86,-55,fading);
			break;
		}
	}


	
	public override void renderMe(){
		// The dark overlay fades with the panel: its alpha follows fading in IN, 1 - fading in
		// OUT, and is full in GO. The global alpha goes back to 1 right after, so later drawing is
		// not dimmed.
		if(state == states.IN){
			//darken the rest
			WbGuiManager.setGlobalAlphaValue(fading);
			GUI.Label(fullScreenRect,"",darkenStyle);WbGuiManager.setGlobalAlphaValue(1.0f);
		}else if(state == states.OUT){
			//darken the rest
			WbGuiManager.setGlobalAlphaValue(1.0f-fading);
			GUI.Label(fullScreenRect,"",darkenStyle);WbGuiManager.setGlobalAlphaValue(1.0f);
		}else{
			//darken the rest
			GUI.Label(fullScreenRect,"",darkenStyle);
		}
		
		//build the screen
		GUI.BeginGroup(mainScreenGroupRect);
		
		//mainScreenImage
		GUI.Label(mainScreenRect,"",mainScreenBackStyle);
		
		//clickStuffHere
		if(WbGuiComponents.WbButton(breakButtonRect,state==states.GO && true,false,breakButtonStyle, 0,"","",WbButtonType.backButton)[1]){
			// Setting OUT starts the fade out in wbUpdate. From the next frame every button is
			// disabled, since all of them require GO, so clicks during either fade do nothing.
			state = states.OUT;
		}
		
		//begin the content
		GUI.BeginGroup(contentRect);
		
		//Here we render the akward buesches :)
		GUI.Label(buescheLinksObenRect,"",buescheLinksObenStyle);
		GUI.Label(buescheRechtsObenRect,"",buescheRechtsObenStyle);
		GUI.Label(buescheLinksRect,"",buescheLinksStyle);
		GUI.Label(buescheRechtsRect,"",buescheRechtsStyle);
		GUI.Label(buescheLinksUntenRect,"",buescheLinksUntenStyle);
		GUI.Label(buescheRechtsUntenRect,"",buescheRechtsUntenStyle);
		// Bushes and keeper are drawn before the buttons, so the buttons lie on top of them.
		GUI.Label(kepRect,"",kepStyle);
		
		//rabbit
		if (WbGuiComponents.WbButton(rabbitButtonRect,state==states.GO && WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A").getAvailability() == WbContentAvailability.Bought, false, rabbitButtonStyle, 10)[1]) {
			// A pen button is enabled only in GO and once that pen's content is bought, with
			// element 1 of WbButton's result deciding whether this runs. A click picks that pen,
			// and a click while it already is the keeper's task sets DoNothing. The other eight
			// buttons toggle the same way.
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.RabbitPen){
					WbKeeper.getInstance().setTask(WbKeeperTask.RabbitPen);		
			}else{
					WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);		
			}
		}

		//pig
		if (WbGuiComponents.WbButton(pigButtonRect,state==states.GO && WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A").getAvailability() == WbContentAvailability.Bought, false, pigButtonStyle, 10)[1]) {
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.PigPen){
					WbKeeper.getInstance().setTask(WbKeeperTask.PigPen);		
			}else{
					WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);	
			}
		}

		//cat
		if (WbGuiComponents.WbButton(catButtonRect,state==states.GO && WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A").getAvailability() == WbContentAvailability.Bought, false, catButtonStyle, 10)[1]) {
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.CatPen){
					WbKeeper.getInstance().setTask(WbKeeperTask.CatPen);		
			}else{
					WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);
			}


		}
		//dog
		if (WbGuiComponents.WbButton(dogButtonRect,state==states.GO && WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A").getAvailability() == WbContentAvailability.Bought, false, dogButtonStyle, 10)[1]) {
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.DogPen) {
				WbKeeper.getInstance().setTask(WbKeeperTask.DogPen);		
			}else{
				WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);

			}
			
		}
		//horse_foal
		if (WbGuiComponents.WbButton(horse_foalButtonRect,state==states.GO && WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A").getAvailability() == WbContentAvailability.Bought, false, horse_foalButtonStyle, 10)[1]) {
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.HorseFoalPen) {
				WbKeeper.getInstance().setTask(WbKeeperTask.HorseFoalPen);		
			}else{
				WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);
				
			}
		}
		//clean
		if (WbGuiComponents.WbButton(cleanButtonRect,state==states.GO, false, cleanButtonStyle,50 ,"","", WbButtonType.ringmenueButton)[1]) {
			// Task buttons are not gated on any purchase, only on the GO state.
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.Cleaning) {
				WbKeeper.getInstance().setTask(WbKeeperTask.Cleaning);		
			}else{
				WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);
				
			}
		}
		//feed
		if (WbGuiComponents.WbButton(feedButtonRect,state==states.GO,  false, feedButtonStyle, 50,"","", WbButtonType.ringmenueButton)[1]) {
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.Feeding) {
				WbKeeper.getInstance().setTask(WbKeeperTask.Feeding);		
			}else{
				WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);
				
			}
		}
		//play
		if (WbGuiComponents.WbButton(playButtonRect,state==states.GO, false, playButtonStyle, 50,"","", WbButtonType.ringmenueButton)[1]) {
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.Playing) {
				WbKeeper.getInstance().setTask(WbKeeperTask.Playing);		
			}else{
				WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);
				
			}
		}
		//pet
		if (WbGuiComponents.WbButton(petButtonRect,state==states.GO,  false, petButtonStyle,50 ,"","", WbButtonType.ringmenueButton)[1]) {
			if (WbKeeper.getInstance().getTask() != WbKeeperTask.Petting) {
				WbKeeper.getInstance().setTask(WbKeeperTask.Petting);		
			}else{
				WbKeeper.getInstance().setTask(WbKeeperTask.DoNothing);
				
			}
		}
		//Haken for animals
		switch (WbKeeper.getInstance().getTask()) {
		
		// The keeper holds one task, so at most one tick shows, and DoNothing draws none. The task
		// is read after the buttons, so a click in this frame shows its tick at once.
		case WbKeeperTask.CatPen:
			GUI.Label(catHakenRect,"",hakenStyle);
			break;
		case WbKeeperTask.DogPen:
			GUI.Label(dogHakenRect,"",hakenStyle);			
			break;
		case WbKeeperTask.RabbitPen:
			GUI.Label(rabbitHakenRect,"",hakenStyle);
			break;
		case WbKeeperTask.PigPen:
			GUI.Label(pigHakenRect,"",hakenStyle);
			break;
		case WbKeeperTask.HorseFoalPen:
			GUI.Label(horse_foalHakenRect,"",hakenStyle);
			break;
		case WbKeeperTask.Petting:
			GUI.Label(petHakenRect,"",hakenStyle);
			break;
		case WbKeeperTask.Feeding:
			GUI.Label(feedHakenRect,"",hakenStyle);
			break;
		case WbKeeperTask.Cleaning:
			GUI.Label(cleanHakenRect,"",hakenStyle);
			break;
		case WbKeeperTask.Playing:
			GUI.Label(playHakenRect,"",hakenStyle);
			break;
		}

		//end the content
		GUI.EndGroup();
		
		//end the mainScreen
		GUI.EndGroup();
		// The header is drawn after both groups are closed, so headerRect is in screen coordinates
		// and lies above the panel.
		GUI.Label(headerRect,headerText,headerStyle);
	}
}
