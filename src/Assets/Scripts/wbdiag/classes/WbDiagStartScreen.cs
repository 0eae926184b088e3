/*
 * Runs the animated start screen of the diagnosis mode. It darkens the background, slides in a
 * panel with pet details and three buttons, and can switch to a paged instruction view before
 * reporting the user's choice through isGameStarted and isGameCanceled. wbUpdate advances a state
 * machine each frame while the GUI manager is in DIAGNOSE, and renderMe draws the current view;
 * button clicks inside the render methods change state and actDirection. Every animation shares
 * the 0..1 progress value fading, which a state resets to 0 when it hands over. Start must run
 * first, because it turns the layout rects into GUI pixels and leaves state at OFF until it
 * finishes.
 */
using UnityEngine;

public partial class WbDiagStartScreen : WbBaseBehaviour
{

	public GUIStyle logo;
	public GUIStyle petHead;
	
	public Texture2D[] petTextures;
	public string[] petStrings;
	public GUIStyle diagHeadline;
	
	/// <summary>
	/// Layout rects are given as fractions of an 800x480 reference, and Start scales them to the
	/// GUI size; for example 350/800 = 0.4375 becomes x = 350 at width 800.
	/// </summary>
	private Rect animalNameTextRect = new Rect(350/800.0f, 98/480.0f, 350/800.0f, 50/480.0f);
	/// <summary>
	/// Placeholder name shown until setAnimalValues replaces it.
	/// </summary>
	private string animalName="Oskar";
	
	/// <summary>
	/// animalDiag and animalDiag2 stay empty until setAnimalValues fills them.
	/// </summary>
	private string animalDiag="";
	private Rect animalDiagTextRect = new Rect(350/800.0f, 148/480.0f, 350/800.0f, 50/480.0f);
	private string animalDiag2="";
	private Rect animalDiag2TextRect = new Rect(350/800.0f, 198/480.0f, 350/800.0f, 50/480.0f);
	public GUIStyle diagText;

	public GUIStyle btnClosedStyle;
	public GUIStyle btnOpenStyleNormal, btnOpenStyleRed, btnOpenStyleOff, backBtnStyle, exitBtnStyle;

	/// <summary>
	/// Text ids resolved in Start; headlineGetStrings needs at least as many entries as
	/// descriptionGetStrings, because one loop indexes both by the description count.
	/// </summary>
	public string[] descriptionGetStrings;
	public string[] headlineGetStrings;
	string[] descriptions;
	string[] headlines;

	/// <summary>
	/// mainRect holds the resting position of the start panel and actMainRect its animated
	/// position, whose y slides in LOGO_IN and LOGO_OUT; Start overwrites both with the real GUI
	/// size.
	/// </summary>
	private Rect mainRect = new Rect(0,0,800, 480);
	private Rect actMainRect = new Rect(0,0,800, 480);
	/// <summary>
	/// Relative to the group opened at actMainRect, so it moves with the panel.
	/// </summary>
	private Rect actLogoRect = new Rect(0,(100.0f/480.0f),(800.0f/800.0f),(287.0f/480.0f)); 
	private Rect cancelBtnRect = new Rect(50/800.0f, 393/480.0f, 224/800.0f, 56/480.0f);
	/// <summary>
	/// Each act button rect starts as a zero-size point, and LOGO_BUTTONS grows it into the
	/// matching target rect.
	/// </summary>
	private Rect actCancelBtnRect = new Rect(410/800.0f, 393/480.0f, 0/800.0f, 0/480.0f);
	private Rect instructionBtnRect = new Rect(50/800.0f, 325/480.0f, 224/800.0f, 56/480.0f);
	private Rect actInstructionBtnRect = new Rect(410/800.0f, 393/480.0f, 0/800.0f, 0/480.0f);
	private Rect acceptBtnRect = new Rect(326/800.0f, 325/480.0f, 424/800.0f, 124/480.0f);
	private Rect actAcceptBtnRect = new Rect(410/800.0f, 393/480.0f, 0/800.0f, 0/480.0f);
	private Rect animalHeadRect = new Rect(370/800.0f, 50/480.0f, 80/800.0f, 80/480.0f);
	
	/// <summary>
	/// The normal order is DARKEN_BACKGROUND, LOGO_IN, LOGO_BUTTONS, then a button click leads to
	/// LOGO_OUT; the instruction view runs INSTRUCTION_IN, PROF, BUBBLE, BUTTONS, GO,
	/// INSTRUCTION_OUT.
	/// </summary>
	public enum states {DARKEN_BACKGROUND, LOGO_IN, LOGO_BUTTONS, LOGO_OUT, INSTRUCTION_IN,INSTRUCTION_OPEN, ILLU_BACKROUND_OPEN, PROF, BUBBLE, BUTTONS, GO, INSTRUCTION_OUT, UNDARKEN_BACKGROUND, OFF};
	/// <summary>
	/// wbUpdate does nothing while OFF; Start switches to DARKEN_BACKGROUND, and PLAY from the
	/// instructions switches back to OFF.
	/// </summary>
	private states state = states.OFF;
	
	/// <summary>
	/// Set by the button that starts an outro, so the end of LOGO_OUT or INSTRUCTION_OUT knows
	/// which state comes next.
	/// </summary>
	public enum directions {BACK, NEXT, PREVIOUS, DEEPER, PLAY, EXIT};
	directions actDirection = directions.BACK;
	
	/// <summary>
	/// iluRect is the resting group rect of the instruction view and actIluRect the one whose x
	/// slides; Start sets both to the full GUI rect.
	/// </summary>
	private Rect iluRect = new Rect(0/800.0f, 0/480.0f, 0.0f/800.0f, 0/480.0f);
	private Rect actIluRect = new Rect(0/800.0f, 0/480.0f, 0.0f/800.0f, 0/480.0f);
	Rect iluBGRect = new Rect(100/800.0f,40/480.0f ,600/800.0f , 380/480.0f );
	private Rect iluBtnRect = new Rect(410/800.0f, 393/480.0f, 280/800.0f, 56/480.0f);
	private Rect actIluBtnRect = new Rect(410/800.0f, 393/480.0f, 0/800.0f, 0/480.0f);

	Rect iluPanelRect = new Rect(180/800.0f,50/480.0f ,440/800.0f , 340/480.0f );
	public GUIStyle iluWholeBG, iluIluBG, iluPanel, iluPanelBubble, iluPanelProf, darkenBackground;
	public GUIStyle iluTextStyle;
	/// <summary>
	/// Current instruction page, used to index descriptions, headlines and illustrations;
	/// illustrations therefore needs at least nrOfPages entries.
	/// </summary>
	int actPage=0;
	public GUIStyle[] illustrations;
	/// <summary>
	/// visibleProfRect is a clipping group, and actProfRect is placed inside it; while its y is 300
	/// it lies outside the group and is not drawn.
	/// </summary>
	Rect visibleProfRect = new Rect(180/800.0f,50/480.0f ,50/800.0f , 50/480.0f );
	Rect actProfRect = new Rect(0.0f/800.0f,0/480.0f ,50/800.0f , 50/480.0f );
	private Rect bubbleRect = new Rect(260/800.0f,50/480.0f ,360/800.0f , 70/480.0f );
	private Rect actBubbleRect = new Rect(260/800.0f,50/480.0f ,0/800.0f , 0/480.0f );
	private Rect illustrationBGRect = new Rect(200/800.0f,140/480.0f ,400/800.0f , 250/480.0f );
	private Rect illustrationRect = new Rect(215/800.0f,150/480.0f ,370/800.0f , 230/480.0f );
	private Rect actIllustrationBGRect = new Rect(200/800.0f,140/480.0f ,0/800.0f , 0/480.0f );
	private Rect actIllustrationRect = new Rect(215/800.0f,150/480.0f ,0/800.0f , 0/480.0f );
	private Rect previousPageBtnRect = new Rect(183/800.0f,170/480.0f ,19/800.0f , 50/480.0f );
	private Rect actPreviousPageBtnRect = new Rect(183/800.0f,170/480.0f ,0/800.0f , 0/480.0f );
	private Rect exitPageBtnRect = new Rect(598/800.0f,170/480.0f ,19/800.0f , 50/480.0f );
	private Rect actExitPageBtnRect = new Rect(598/800.0f,170/480.0f ,0/800.0f , 0/480.0f );
	private Rect headerRect = new Rect(280/800.0f, 70/480.0f, 330/800.0f, 50/480.0f);

	/// <summary>
	/// Equal to descriptions.Length after Start; the last page is nrOfPages-1.
	/// </summary>
	int nrOfPages =0;
	private bool  gameRunning = false;
	private bool  gameCanceled = false;
	/// <summary>
	/// Shared animation progress, counted up by Time.deltaTime; in the darken states it also serves
	/// as background alpha.
	/// </summary>
	float fading = 0;
	private bool instructionVisible = false;
	private bool showStartMenuButtons = false;
	private bool showInstButtonText = false;
	private WbGuiManager guiManager;
	/// <summary>
	/// actBubbleHeader is the typed-out part of bubbleHeader, growing by one character per frame in
	/// GO.
	/// </summary>
	private string actBubbleHeader="";
	private string bubbleHeader="";
	/// <summary>
	/// Receives the current page description at the end of BUBBLE and is cleared after every
	/// instruction outro.
	/// </summary>
	public WbTextScrollBox textScrollBox;
	private Rect visibleTextRect = new Rect(245/800.0f, 110/480.0f, 290/800.0f, 220/480.0f);
	
	public GUIStyle scrollKreuz, scrollUpKreuz, scrollDownKreuz;

	/// <summary>
	/// Changed only through disableAbort.
	/// </summary>
	private bool cancelAllowed = true;

	// Texte der Anleitungsseiten, Rechtecke von Bildschirmanteilen in GUI-Pixel; der Startbildschirm blendet sich ein
	public void Start()
	{
	// Texts are looked up once here, so a later language change is not reflected until Start runs
	// again.
	guiManager = WbGuiManager.getInstance();
	descriptions = new string[descriptionGetStrings.Length];
	headlines = new string[headlineGetStrings.Length];
	for(int i = 0; i < descriptions.Length; i++)
		{
		descriptions[i] = WbTextProvider.getText(descriptionGetStrings[i]);
		headlines[i] = WbTextProvider.getText(headlineGetStrings[i]);
		}
	nrOfPages = descriptions.Length;

	// Must come before the toGuiRect calls, since toGuiRect scales by mainRect's width and height;
	// the four group rects themselves are already in pixels and are not converted.
	mainRect = new Rect(0, 0, guiManager.aspectRatio.x, guiManager.aspectRatio.y);
	actMainRect = mainRect;
	iluRect = mainRect;
	actIluRect = mainRect;
	animalNameTextRect = toGuiRect(animalNameTextRect);
	animalDiagTextRect = toGuiRect(animalDiagTextRect);
	animalDiag2TextRect = toGuiRect(animalDiag2TextRect);
	actLogoRect = toGuiRect(actLogoRect);
	cancelBtnRect = toGuiRect(cancelBtnRect);
	actCancelBtnRect = toGuiRect(actCancelBtnRect);
	instructionBtnRect = toGuiRect(instructionBtnRect);
	actInstructionBtnRect = toGuiRect(actInstructionBtnRect);
	acceptBtnRect = toGuiRect(acceptBtnRect);
	actAcceptBtnRect = toGuiRect(actAcceptBtnRect);
	animalHeadRect = toGuiRect(animalHeadRect);
	iluBGRect = toGuiRect(iluBGRect);
	iluBtnRect = toGuiRect(iluBtnRect);
	iluPanelRect = toGuiRect(iluPanelRect);
	visibleProfRect = toGuiRect(visibleProfRect);
	actProfRect = toGuiRect(actProfRect);
	bubbleRect = toGuiRect(bubbleRect);
	// Keeps the bubble's target width but zero height, so the bubble can open vertically in
	// BUBBLE.
	actBubbleRect = new Rect(bubbleRect.x, bubbleRect.y, bubbleRect.width, 0);
	illustrationBGRect = toGuiRect(illustrationBGRect);
	illustrationRect = toGuiRect(illustrationRect);
	previousPageBtnRect = toGuiRect(previousPageBtnRect);
	exitPageBtnRect = toGuiRect(exitPageBtnRect);
	headerRect = toGuiRect(headerRect);
	visibleTextRect = toGuiRect(visibleTextRect);
	// Runs after all conversions, because it builds the remaining act rects from the converted
	// target rects.
	resetAnimationStates();

	state = states.DARKEN_BACKGROUND;
	}

	/// <summary>
	/// Multiplies a fractional rect by the GUI size; with a 1000x480 GUI, x = 350/800 gives 437.5
	/// and y = 98/480 gives 98.
	/// </summary>
	private Rect toGuiRect(Rect rect)
	{
	return new Rect(rect.x*mainRect.width, rect.y*mainRect.height, rect.width*mainRect.width, rect.height*mainRect.height);
	}

	public override void wbUpdate()
	{
		// Skipping OFF keeps a finished screen frozen; while the GUI manager is in another state,
		// the animation pauses at its current progress.
		if(state == states.OFF) return;
		if(guiManager.getGuiState() == WbGuiManager.guiStates.DIAGNOSE)
		{
			switch(state)
			{
				case states.DARKEN_BACKGROUND:
					// Doubled rate, so the darkening lasts about half a second; fading may pass 1
					// for one frame before the reset, and renderBackground uses that value as
					// alpha.
					fading+=Time.deltaTime*2;
					if(fading >1)
					{
							fading = 0;
							state = states.LOGO_IN;
							WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
						
						
					}
					break;
				case states.LOGO_IN:
					
					fading+=Time.deltaTime;
					// Clamping to exactly 1 is what lets the equality check below fire; without it
					// fading would jump past 1 and the state would never change.
					if(fading > 1 ) fading =1;
					// The panel's y is driven by WbGuiComponents.brrr, from -Screen.height above
					// the screen to its resting y, with fading as progress.
					actMainRect.y = WbGuiComponents.brrr(-Screen.height, mainRect.y, fading);
					if(fading == 1) 
					{
						fading =0;
						state = states.LOGO_BUTTONS;
					}
					break;
				
				case states.LOGO_BUTTONS:
					
					fading+=Time.deltaTime *2;
					if(fading > 1 ) fading =1;
					// SmoothStep starts from the current act value rather than a fixed start, so
					// each frame covers part of the remaining distance and the target is reached
					// exactly when fading reaches 1.
					actCancelBtnRect.x =Mathf.SmoothStep(actCancelBtnRect.x, cancelBtnRect.x ,fading);	
					actCancelBtnRect.y =Mathf.SmoothStep(actCancelBtnRect.y, cancelBtnRect.y ,fading);
					actCancelBtnRect.width =Mathf.SmoothStep(actCancelBtnRect.width, cancelBtnRect.width ,fading);
					actCancelBtnRect.height =Mathf.SmoothStep(actCancelBtnRect.height, cancelBtnRect.height ,fading);
		
					actInstructionBtnRect.x =Mathf.SmoothStep(actInstructionBtnRect.x, instructionBtnRect.x ,fading);	
					actInstructionBtnRect.y =Mathf.SmoothStep(actInstructionBtnRect.y, instructionBtnRect.y ,fading);
					actInstructionBtnRect.width =Mathf.SmoothStep(actInstructionBtnRect.width, instructionBtnRect.width ,fading);
					actInstructionBtnRect.height =Mathf.SmoothStep(actInstructionBtnRect.height, instructionBtnRect.height ,fading);
					
					actAcceptBtnRect.x =Mathf.SmoothStep(actAcceptBtnRect.x, acceptBtnRect.x ,fading);	
					actAcceptBtnRect.y =Mathf.SmoothStep(actAcceptBtnRect.y, acceptBtnRect.y ,fading);
					actAcceptBtnRect.width =Mathf.SmoothStep(actAcceptBtnRect.width, acceptBtnRect.width ,fading);
					actAcceptBtnRect.height =Mathf.SmoothStep(actAcceptBtnRect.height, acceptBtnRect.height ,fading);
					
					// The state stays LOGO_BUTTONS after this, and fading keeps cycling with the
					// rects already at their targets, until a button starts LOGO_OUT.
					if(fading == 1)
					{
						showStartMenuButtons = true;
						fading = 0;
					}
		
					break;

				case states.LOGO_OUT:
					fading+=Time.deltaTime;
					if(fading > 1 ) fading =1;
					// Slides the panel down past the bottom of the screen over one second.
					actMainRect.y =Mathf.SmoothStep(mainRect.y, Screen.height, fading);	
					if(fading == 1) 
					{
						if(actDirection == directions.DEEPER)
						{
							instructionVisible = true;
							fading = 0;
							state = states.INSTRUCTION_IN ;
						}
						else if(actDirection == directions.PLAY)
						{
							// State stays LOGO_OUT with fading at 1; callers see the start through
							// isGameStarted.
							gameRunning = true;
						}
						else if(actDirection == directions.EXIT)
						{
							// UNDARKEN_BACKGROUND counts fading down from 1, so the darkening
							// fades out in reverse.
							fading = 1;
							state = states.UNDARKEN_BACKGROUND;
						}
					}
		
					break;
		
				case states.INSTRUCTION_IN:
					
					fading+=Time.deltaTime;
					if(fading > 1 ) fading =1;
			
					// Going back a page enters from the left, and every other entry comes from the
					// right, matching the exit side used in INSTRUCTION_OUT.
					if(actDirection == directions.PREVIOUS)
						actIluRect.x = WbGuiComponents.brrr(-Screen.width/guiManager.aspectRatioStretchFactor, iluRect.x, fading);
					else	actIluRect.x = WbGuiComponents.brrr(Screen.width/guiManager.aspectRatioStretchFactor, iluRect.x, fading);
						if(fading == 1) 
						{
							fading =0;
							state = states.PROF;
						}
					break;
				case states.PROF:
					
					fading+=Time.deltaTime*3;
					if(fading > 1 ) fading =1;
					// Raw group-local pixels, not scaled by toGuiRect; the figure rises from y 300
					// to 0 in a third of a second.
					actProfRect.y =Mathf.SmoothStep(300, 0.0f, fading);	
					
						if(fading == 1) 
						{
							fading =0;
							state = states.BUBBLE;
						}
			
					break;
				case states.BUBBLE:
					fading+=Time.deltaTime*3;
					if(fading > 1 ) fading =1;
			
					// Each element grows from its own center: start position is target plus half
					// the size, start size is 0.
					actBubbleRect.y =Mathf.SmoothStep(bubbleRect.y+bubbleRect.height/2, bubbleRect.y, fading);	
					actBubbleRect.height =Mathf.SmoothStep(0, bubbleRect.height, fading);	
					
					actIllustrationBGRect.x =Mathf.SmoothStep(illustrationBGRect.x+illustrationBGRect.width/2, illustrationBGRect.x, fading);	
					actIllustrationBGRect.y =Mathf.SmoothStep(illustrationBGRect.y+illustrationBGRect.height/2, illustrationBGRect.y, fading);	
					actIllustrationBGRect.width =Mathf.SmoothStep(0, illustrationBGRect.width, fading);	
					actIllustrationBGRect.height =Mathf.SmoothStep(0, illustrationBGRect.height, fading);	
					
					actIllustrationRect.x =Mathf.SmoothStep(illustrationRect.x+illustrationRect.width/2, illustrationRect.x, fading);	
					actIllustrationRect.y =Mathf.SmoothStep(illustrationRect.y+illustrationRect.height/2, illustrationRect.y, fading);	
					actIllustrationRect.width =Mathf.SmoothStep(0, illustrationRect.width, fading);	
					actIllustrationRect.height =Mathf.SmoothStep(0, illustrationRect.height, fading);	
		
					
					
					if(fading == 1)
					{
						// The header and text are set only after the bubble is fully open, so they
						// do not show during its growth.
						bubbleHeader = headlines[actPage];
						textScrollBox.setData(visibleTextRect, descriptions[actPage]);
						fading =0;
						state = states.BUTTONS;
					}
					break;
		
				case states.BUTTONS:
					fading+=Time.deltaTime*3;
					if(fading > 1 ) fading =1;
			
					// The previous, exit and next/start buttons grow from their centers in the
					// same way as the bubble.
					actPreviousPageBtnRect.x =Mathf.SmoothStep(previousPageBtnRect.x+previousPageBtnRect.width/2, previousPageBtnRect.x, fading);	
					actPreviousPageBtnRect.y =Mathf.SmoothStep(previousPageBtnRect.y+previousPageBtnRect.height/2, previousPageBtnRect.y, fading);	
					actPreviousPageBtnRect.width =Mathf.SmoothStep(0, previousPageBtnRect.width, fading);	
					actPreviousPageBtnRect.height =Mathf.SmoothStep(0, previousPageBtnRect.height, fading);	
					
					actExitPageBtnRect.x =Mathf.SmoothStep(exitPageBtnRect.x+exitPageBtnRect.width/2, exitPageBtnRect.x, fading);	
					actExitPageBtnRect.y =Mathf.SmoothStep(exitPageBtnRect.y+exitPageBtnRect.height/2, exitPageBtnRect.y, fading);	
					actExitPageBtnRect.width =Mathf.SmoothStep(0, exitPageBtnRect.width, fading);	
					actExitPageBtnRect.height =Mathf.SmoothStep(0, exitPageBtnRect.height, fading);	
					
					actIluBtnRect.x =Mathf.SmoothStep(iluBtnRect.x+iluBtnRect.width/2, iluBtnRect.x, fading);	
					actIluBtnRect.y =Mathf.SmoothStep(iluBtnRect.y+iluBtnRect.height/2, iluBtnRect.y, fading);	
					actIluBtnRect.width =Mathf.SmoothStep(0, iluBtnRect.width, fading);	
					actIluBtnRect.height =Mathf.SmoothStep(0, iluBtnRect.height, fading);	
					
					if(fading == 1)
					{
					fading =0;
					// Button labels appear only now; until then the instruction buttons are drawn
					// with empty text.
					showInstButtonText = true;
					state = states.GO;
					}	
					break;
				case states.GO:
					// Inserting at the current length appends the next character, so a 4-letter
					// header is complete after 4 frames.
					if(actBubbleHeader.Length < bubbleHeader.Length)
						actBubbleHeader = actBubbleHeader.Insert(actBubbleHeader.Length, bubbleHeader.Substring(actBubbleHeader.Length, 1));
					break;
		
			case states.INSTRUCTION_OUT:
					fading+=Time.deltaTime;
					if(fading > 1 ) fading = 1;
					
					// BACK and PREVIOUS leave to the right, while NEXT and PLAY leave to the left.
					if(actDirection == directions.BACK || actDirection == directions.PREVIOUS)
						actIluRect.x = Mathf.SmoothStep(iluRect.x, Screen.width/guiManager.aspectRatioStretchFactor, fading);
					
					if(actDirection == directions.NEXT || actDirection == directions.PLAY)
						actIluRect.x = Mathf.SmoothStep(iluRect.x, -Screen.width/guiManager.aspectRatioStretchFactor, fading);

					if(fading == 1)
						{
							// actMainRect.y is still below the screen from LOGO_OUT, and LOGO_IN
							// slides it in again from the top; actPage is kept, so a later visit
							// resumes on the same page.
							if(actDirection == directions.BACK)
								{
								instructionVisible = false;
								showStartMenuButtons = false;
								state = states.LOGO_IN;
									fading = 0;
									WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
								
								}
							
							// The page changes only after the old page has left the screen, so its
							// text and illustration never switch while visible.
							if(actDirection == directions.NEXT)
							{
								state = states.INSTRUCTION_IN;
								nextPage();
								fading =0;
								WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
							}
							if(actDirection == directions.PREVIOUS)
							{
								state = states.INSTRUCTION_IN;
								previousPage();
								fading =0;
								WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
							}
							
							if(actDirection == directions.PLAY)
							{
								gameRunning = true;
								// OFF stops all further updates of this screen.
								state = states.OFF;
							}
							// Every outro collapses the page elements again, so the next
							// INSTRUCTION_IN, PROF, BUBBLE sequence starts from zero size.
							resetAnimationStates();
							textScrollBox.setData(visibleTextRect, "");
						}
				break;
				case states.UNDARKEN_BACKGROUND:
			// Counts down from the 1 set by LOGO_OUT; the state is never left, and fading is held
			// at 0 once it goes negative.
			fading-=Time.deltaTime*2;
				if(fading < 0.0f)
					{
					fading = 0;
						if(actDirection == directions.EXIT)  gameCanceled = true;
					}
			break;
				
			}
				
			}
	}
		
	/// <summary>
	/// The background is always drawn first; instructionVisible, set by DEEPER and cleared by BACK,
	/// picks one of the two views.
	/// </summary>
	public void renderMe()
	{
		renderBackground();
		if(!instructionVisible)	renderStartMenu();
		else 					renderInstruction();
	}
	
	private void renderStartMenu()
	{
		
		
		// The group makes all child rects relative to actMainRect, so moving actMainRect.y moves
		// logo, pet info and buttons together.
		GUI.BeginGroup(actMainRect);
		renderLogo();
		renderPetInfos();
		renderStartMenuButtons();
		GUI.EndGroup();
	}
	private void renderInstruction()
	{
		GUI.BeginGroup( actIluRect);
		renderInterface();
		renderBubbleContent();
		renderInstructionButtons();
		GUI.EndGroup();
	}
	
	private void renderBackground()
	{
		// The overlay's alpha follows fading only while darkening or undarkening, and is reset to
		// 1 afterwards so later GUI drawing is not dimmed.
		if(state == states.DARKEN_BACKGROUND || state == states.UNDARKEN_BACKGROUND)
		{
			WbGuiManager.setGlobalAlphaValue(fading);
			Rect bgRect = new Rect(0, 0, Screen.width/guiManager.aspectRatioStretchFactor, Screen.height);
			GUI.Label(bgRect,"", darkenBackground);
			WbGuiManager.setGlobalAlphaValue(1.0f);
		}
		else
		{
			Rect bgRect = new Rect(0, 0, Screen.width/guiManager.aspectRatioStretchFactor, Screen.height);
			GUI.Label(bgRect,"", darkenBackground);
		}
		
	}
	
	private void renderLogo()
	{
		GUI.Label(actLogoRect,"", logo); 
	}

	/// <summary>
	/// Index 1 of the array returned by WbButton is what triggers each action below; the second
	/// argument is false while LOGO_OUT runs.
	/// </summary>
	private void renderStartMenuButtons()
	{
		bool[] but;

		//Abbrechen Button
		if (cancelAllowed) {
			// During the grow animation the buttons are drawn with empty text, and labels appear
			// once showStartMenuButtons is set.
			if (showStartMenuButtons) {
				but = WbGuiComponents.WbButton (actCancelBtnRect, !(state == states.LOGO_OUT), false, btnOpenStyleRed, 4, WbTextProvider.getText ("DIAG_INFO_START_DISCLAIM"), "", WbButtonType.discardButton);
			} else {
				but = WbGuiComponents.WbButton (actCancelBtnRect, false, false, btnOpenStyleRed, 4, "");
			}
			if (but [1]) {
				fading = 0;
				state = states.LOGO_OUT;
				actDirection = directions.EXIT;
				WbGlobalSounds.play (GlobalGuiSounds.windowFadeOut);
			}
		} else {
			// With abort disabled the button is drawn in the off style and its result is not read,
			// so it triggers nothing.
			WbGuiComponents.WbButton (actCancelBtnRect, false, false, btnOpenStyleOff, 4, WbTextProvider.getText ("DIAG_INFO_START_DISCLAIM"));
		}
		//----------------------------
		//Anleitungs Button
		if(showStartMenuButtons)
		{
			but = WbGuiComponents.WbButton(actInstructionBtnRect, !( state == states.LOGO_OUT), false, btnOpenStyleNormal, 4, WbTextProvider.getText("DIAG_INFO_START_INFO"));
		}
		else
		{
			but = WbGuiComponents.WbButton(actInstructionBtnRect, false, false, btnOpenStyleNormal, 4, "");
		}
		if(but[1])
		{
			fading =0;
			state = states.LOGO_OUT;
			actDirection = directions.DEEPER;
			WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
		}
		//----------------------------
		//Bestaetigen
		if(showStartMenuButtons)
		{
			but =WbGuiComponents.WbButton(actAcceptBtnRect, !( state == states.LOGO_OUT), false, btnOpenStyleNormal, 4, WbTextProvider.getText("DIAG_INFO_START_ACCEPT"),"", WbButtonType.acceptButton);
		}
		else
		{
			but =WbGuiComponents.WbButton(actAcceptBtnRect, false, false, btnOpenStyleNormal, 4, "");
		}
		if(but[1])
		{
			fading =0;
			state = states.LOGO_OUT;
			actDirection = directions.PLAY;
			WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
		}
		
	}
	private void renderInstructionButtons()
	{
		
		bool[] but;
		// The last page shows a start button that leads to PLAY, and every other page a next
		// button.
		if(actPage == nrOfPages-1)
			{
			but = WbGuiComponents.WbButton(actIluBtnRect, !( state == states.INSTRUCTION_OUT), false, btnClosedStyle, 4, showInstButtonText? WbTextProvider.getText("DIAG_INFO_START_START"):"",  "", WbButtonType.acceptButton);
				if(but[1])
				{
					fading =0;
					state = states.INSTRUCTION_OUT;
					actDirection = directions.PLAY;
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
				}
			}
		else	
			{
			but = WbGuiComponents.WbButton(actIluBtnRect, !( state == states.INSTRUCTION_OUT), false, btnClosedStyle, 4, showInstButtonText? WbTextProvider.getText("DIAG_INFO_NEXT"):"");
				if(but[1])
				{
					fading =0;
					state = states.INSTRUCTION_OUT;
					actDirection = directions.NEXT;
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
				}
			}
		//wenn nicht auf der ersten Seite
		if(actPage!=0)	if(WbGuiComponents.WbButton(actPreviousPageBtnRect, !( state == states.INSTRUCTION_OUT), false, backBtnStyle, 0, "","", WbButtonType.backButton)[1])
			{
				fading =0;
				state = states.INSTRUCTION_OUT;
				actDirection = directions.PREVIOUS;
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			}
		//exitbutton
		if(WbGuiComponents.WbButton(actExitPageBtnRect, !( state == states.INSTRUCTION_OUT), false, exitBtnStyle, 0, "","", WbButtonType.discardButton)[1])
			{
				fading =0;
				state = states.INSTRUCTION_OUT;
				actDirection = directions.BACK;
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			}
	}

	private void renderIllustration()
	{
	GUI.Label(actIllustrationBGRect,"",iluIluBG);
	// Uses the illustration style of the current page.
	GUI.Label(actIllustrationRect,"",illustrations[actPage]);               
	}
	
	/// <summary>
	/// Drawn back to front: full background, bubble, panel, illustration, then the clipped figure
	/// on top.
	/// </summary>
	private void renderInterface()
	{
	//whole Background
	GUI.Label(iluBGRect,"",iluWholeBG);
	GUI.Label(actBubbleRect,"",iluPanelBubble);
	//panel Regus
	GUI.Label(iluPanelRect, "", iluPanel);
	//Ilu
	renderIllustration();

	//prof in Panel
	GUI.BeginGroup(visibleProfRect);
	GUI.Label(actProfRect, "", iluPanelProf);
	GUI.EndGroup();

	}

	/// <summary>
	/// Draws the partly typed header and then lets the scroll box draw the page description.
	/// </summary>
	private void renderBubbleContent()
	{
	GUI.Label(headerRect,actBubbleHeader, iluTextStyle);


	textScrollBox.renderMe();

	}
	
	/// <summary>
	/// Shows the texts set by setAnimalValues, or the defaults if it was not called.
	/// </summary>
	private void renderPetInfos()
	{
	
	
	GUI.Label(animalHeadRect, "", petHead);	
	GUI.Label(animalNameTextRect, animalName, diagHeadline);
	GUI.Label(animalDiagTextRect, animalDiag, diagText);
	GUI.Label(animalDiag2TextRect, animalDiag2, diagText);
	
	}
					
	
	
	/// <summary>
	/// Has no bound check; it stays in range because NEXT is offered only before the last page.
	/// </summary>
	public void nextPage()
		{
		
		actPage ++;
		}
	/// <summary>
	/// Reached only via PREVIOUS, which is offered only when actPage is not 0.
	/// </summary>
	public void previousPage()
		{
		
		actPage --;
		}
	
	/// <summary>
	/// Clears only the two result flags; state, page and animation positions stay unchanged.
	/// </summary>
	public void reset()
	{
	gameRunning = false;
	gameCanceled = false;
	}
	
	/// <summary>
	/// Becomes true after PLAY, from either the start menu or the last instruction page.
	/// </summary>
	public bool isGameStarted()
	{
		return gameRunning;
	}

	public bool isGameCanceled()
	{
		return gameCanceled;
	}
	public bool isInstructionVisible()
	{
		return instructionVisible;
	}
	
	/// <summary>
	/// animal.pet cast to int indexes both petTextures and petStrings, and the texture is written
	/// into the shared petHead style.
	/// </summary>
	public void setAnimalValues(WbPet animal)
	{
	petHead.normal.background = petTextures[(int) animal.pet]; 
	animalDiag =WbTextProvider.getText("DIAG_INFO_START_THERAPY")+" "+ WbTextProvider.getText(petStrings[(int) animal.pet]);	
	// Ages up to 23 months are shown in months, older ones in rounded years; for example 40 months
	// gives 40/12 = 3.33, shown as 3.
	if(animal.getAge()>23)
		{
		animalDiag2 =WbTextProvider.getText("DIAG_INFO_START_AGE")+": "+ Mathf.RoundToInt(animal.getAge()/12.0f)+ " "+WbTextProvider.getText("DIAG_INFO_START_YEARS");	
		}
	else
		{
		animalDiag2 =WbTextProvider.getText("DIAG_INFO_START_AGE")+": "+ animal.getAge()+ " "+WbTextProvider.getText("DIAG_INFO_START_MONTHS");	
		}
	
	animalName = WbTextProvider.getText(animal.getNameId());
	}


	public void disableAbort(bool value){
	// Passing true disables the cancel button on the start menu.
	cancelAllowed = !value;
	}

	/// <summary>
	/// Collapses every page element to a point at the center of its target and moves the figure
	/// down to y 300, out of its clip group.
	/// </summary>
	private void resetAnimationStates()
	{
	showInstButtonText = false;
	actBubbleHeader = "";
	actProfRect.y = 300;
	actBubbleRect.y = bubbleRect.y+bubbleRect.height/2;
	actBubbleRect.height = 0;
	actIllustrationBGRect = new Rect(illustrationBGRect.x+illustrationBGRect.width/2, illustrationBGRect.y+illustrationBGRect.height/2, 0, 0);
	actIllustrationRect = new Rect(illustrationRect.x+illustrationRect.width/2, illustrationRect.y+illustrationRect.height/2, 0, 0);
	actPreviousPageBtnRect = new Rect(previousPageBtnRect.x+previousPageBtnRect.width/2, previousPageBtnRect.y+previousPageBtnRect.height/2, 0, 0);
	actExitPageBtnRect = new Rect(exitPageBtnRect.x+exitPageBtnRect.width/2, exitPageBtnRect.y+exitPageBtnRect.height/2, 0, 0);
	actIluBtnRect = new Rect(iluBtnRect.x+iluBtnRect.width/2, iluBtnRect.y+iluBtnRect.height/2, 0, 0);
	}

	
	
}
