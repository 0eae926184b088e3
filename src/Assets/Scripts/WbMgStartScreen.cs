/*
 * Runs a minigame's start screen as a timed state machine: wbUpdate advances one animation phase
 * per frame while the GUI manager is in MINIGAME state, and renderMe draws whichever view is
 * active. Every phase raises the shared fading value from 0 to 1, moves an "act" rectangle from a
 * hidden pose to its target rectangle, then resets fading and picks the next state. Button
 * handlers in the render methods only act in the resting states (IDLE, GO); they set actDirection
 * and jump to an exit phase, and that direction later decides the follow-up state. Callers poll
 * isGameStarted, isGameCanceled and isInstructionVisible, and clear the first two with reset.
 */
using UnityEngine;

public partial class WbMgStartScreen:WbBaseBehaviour
{		
	/// <summary>
	/// Phases in the order wbUpdate normally runs them; IDLE waits on the start menu and GO waits
	/// on an instruction page, and only these two states accept clicks.
	/// </summary>
	public enum states
	{	
		DARKEN_BACKGROUND,
		
		LOGO_IN,
		LOGO_OPEN,
		LOGO_BUTTONS,
		LOGO_BUTTONS_OUT,
		LOGO_CLOSE,
		LOGO_OUT,
		
		INSTRUCTION_IN,
		INSTRUCTION_OPEN,
		
		ILLU_BACKROUND_OPEN,
		
		PROF,
		BUBBLE,
		BUTTONS,
		
		GO,
		
		INSTRUCTION_OUT,
		
		UNDARKEN_BACKGROUND,
		IDLE
	}
	
	/// <summary>
	/// Stored in actDirection by the click that left a resting state; LOGO_OUT, INSTRUCTION_IN,
	/// INSTRUCTION_OUT and UNDARKEN_BACKGROUND read it to choose the slide direction and the next
	/// state.
	/// </summary>
	public enum directions
	{
		BACK,
		NEXT,
		PREVIOUS,
		DEEPER,
		PLAY,
		EXIT
	}
	
	/// <summary>
	/// Each rectangle with the "act" prefix holds the current animated value of its partner without
	/// the prefix, which holds the final layout.
	/// </summary>
	private Rect actLogoTopRect;
	private Rect actLogoBackgroundRect;
	private Rect logoBackgroundRect;
	private Rect actLogoOverlayRect;
	private Rect logoOverlayRect;
	private Rect logoBgVisibleRect;
	private bool vetMinigame;
	
	private Rect iluRect;
	private Rect actIluRect;
	private Rect iluBGRect;
	
	public GUIStyle[] illustrations;
	
	/// <summary>
	/// Text keys passed to WbTextProvider.getText in Start; headlineGetStrings must have at least
	/// as many entries as descriptionGetStrings, because both arrays are filled by the same index.
	/// </summary>
	public string[] descriptionGetStrings;
	public string[] headlineGetStrings;

	public GameObject guiStyleProviderGameObject;
	private WbMgGuiStyleProvider guiStyleProvider=null;

	private string[] descriptions;
	private string[] headlines;

	private Rect mainRect;
	private Rect actMainRect;
	
	private Rect cancelBtnRect;
	private Rect actCancelBtnRect;
	private Rect instructionBtnRect;
	private Rect actInstructionBtnRect;
	private Rect acceptBtnRect;

	private Rect actAcceptBtnRect;
	
	private Rect iluBtnRect;
	private Rect actIluBtnRect;
	
	private Rect visibleProfRect;
	private Rect actProfRect;
	
	private Rect bubbleRect;
	private Rect actBubbleRect;
	
	private Rect scrollKreuzRect;
	private Rect actScrollKreuzRect;
	
	private Rect illustrationBGRect;
	private Rect illustrationRect;
	private Rect actIllustrationBGRect;
	private Rect actIllustrationRect;
	
	private Rect previousPageBtnRect;
	private Rect actPreviousPageBtnRect;
	private Rect exitPageBtnRect;
	private Rect actExitPageBtnRect;
	
	private Rect headerRect;
	private string actBubbleHeader="";
	private string bubbleHeader="";
	private Rect visibleTextRect;
	private Rect textRect;
	
	private bool gameRunning;
	
	/// <summary>
	/// Progress of the current phase, kept between 0 and 1 and set back to 0 on each transition;
	/// during DARKEN_BACKGROUND and UNDARKEN_BACKGROUND it is also the background alpha.
	/// </summary>
	private float fading;
	private bool gameCanceled;
	
	private bool instructionVisible;
	
	private states state;
	private directions actDirection;

	/// <summary>
	/// Current instruction page, used as an index into headlines, descriptions and illustrations,
	/// so illustrations needs at least nrOfPages entries.
	/// </summary>
	private int actPage;
	
	private WbGuiManager guiManager;

	private int nrOfPages;
	
	private bool showStartMenuButtons;
	
	private string mgName;

	private Rect logoTitleRect;
	
	private Rect logoHighscoreRect;
	private Rect actLogoHighscoreRect;

	private WbMgType mgType;
	
	private float scrollVelocity;
	private float heightToScroll;
	private bool showInstructionMenuButtons;

	public WbTextScrollBox textScrollBox;
	
	// Texte, Seiten und die Rechtecke des Startbildschirms (GUI-Raum des WbGuiManager); Logo und Knoepfe beginnen ausgeblendet
	public void Start()
	{
		guiManager=WbGuiManager.getInstance();
		guiStyleProvider=(WbMgGuiStyleProvider)guiStyleProviderGameObject.GetComponent(typeof(WbMgGuiStyleProvider));
		
		descriptions=new string[descriptionGetStrings.Length];
		headlines=new string[headlineGetStrings.Length];
		for(int i=0; i<descriptionGetStrings.Length; i++)
		{
			descriptions[i]=WbTextProvider.getText(descriptionGetStrings[i]);
			headlines[i]=WbTextProvider.getText(headlineGetStrings[i]);
		}
		// The page count follows the descriptions only.
		nrOfPages=descriptions.Length;
		
		mainRect=new Rect(0, 0, Screen.width/guiManager.aspectRatioStretchFactor, guiManager.aspectRatio.y);
		// The whole start menu begins 500 units above its place and is dropped in by LOGO_IN.
		actMainRect=new Rect(mainRect.x, -500, mainRect.width, mainRect.height);
		actLogoTopRect=new Rect(114, 48, 350, 73);
		logoTitleRect=new Rect(13, 13, 320, 41);
		logoBgVisibleRect=new Rect(103, 121, 594, 200);
		logoBackgroundRect=new Rect(0, 0, 594, 200);
		logoOverlayRect=new Rect(0, 0, 594, 200);
		logoHighscoreRect=new Rect(20, 150, 554, 40);
		// The logo layers start 200 units higher, which is their full height, so the clipping
		// group in renderLogo hides them until LOGO_OPEN slides them down.
		actLogoBackgroundRect=new Rect(logoBackgroundRect.x, logoBackgroundRect.y-200, logoBackgroundRect.width, logoBackgroundRect.height);
		actLogoOverlayRect=new Rect(logoOverlayRect.x, logoOverlayRect.y-200, logoOverlayRect.width, logoOverlayRect.height);
		actLogoHighscoreRect=new Rect(logoHighscoreRect.x, logoHighscoreRect.y-200, logoHighscoreRect.width, logoHighscoreRect.height);
		
		instructionBtnRect=new Rect(103, 330, 230, 56);
		cancelBtnRect=new Rect(103, 396, 230, 56);
		acceptBtnRect=new Rect(343, 330, 354, 122);
		// Buttons start collapsed to a point at their centre; for the cancel button (103, 396,
		// 230, 56) that point is (218, 424) with zero size.
		actInstructionBtnRect=new Rect(instructionBtnRect.x+instructionBtnRect.width/2, instructionBtnRect.y+instructionBtnRect.height/2, 0, 0);
		actCancelBtnRect=new Rect(cancelBtnRect.x+cancelBtnRect.width/2, cancelBtnRect.y+cancelBtnRect.height/2, 0, 0);
		actAcceptBtnRect=new Rect(acceptBtnRect.x+acceptBtnRect.width/2, acceptBtnRect.y+acceptBtnRect.height/2, 0, 0);
		
		iluRect=new Rect(0, 0, mainRect.width, mainRect.height);
		// The instruction page starts one full menu width to the right of its place.
		actIluRect=new Rect(iluRect.x+iluRect.width, iluRect.y, iluRect.width, iluRect.height);
		iluBGRect=new Rect(103, 121, 594, 340);
		visibleProfRect=new Rect(113, 251, 200, 200);
		bubbleRect=new Rect(420, 131, 267, 250);
		headerRect=new Rect(435, 141, 237, 30);
		visibleTextRect=new Rect(435, 176, 237, 195);
		illustrationBGRect=new Rect(133, 131, 270, 180);
		illustrationRect=new Rect(143, 141, 250, 160);
		previousPageBtnRect=new Rect(113, 391, 60, 56);
		exitPageBtnRect=new Rect(183, 391, 60, 56);
		iluBtnRect=new Rect(420, 391, 267, 56);
		scrollKreuzRect=new Rect(640, 250, 46, 47);
		resetAnimationStates();
		
		// The first frame under MINIGAME begins darkening the background.
		state=states.DARKEN_BACKGROUND;
	}
	
	public override void wbUpdate()
	{
		// Under any other GUI state nothing moves and no phase advances.
		if(guiManager.getGuiState() == WbGuiManager.guiStates.MINIGAME)
		{
			switch(state)
			{			
				case states.DARKEN_BACKGROUND:
					// Increasing by twice the frame time, the darkening takes about half a second.
					fading+=Time.deltaTime*2;
				
					if(fading > 1)
					{
						fading=0;
						state = states.LOGO_IN;
						WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
					}
				break;
			
				case states.LOGO_IN:
					fading+=Time.deltaTime*1;
					
					if(fading > 1)
					{
						fading=1;
					}
					// WbGuiComponents.brrr gets the start value -500, the target mainRect.y and
					// the progress.
					actMainRect.y = WbGuiComponents.brrr(-500, mainRect.y, fading);
					
					// The exact comparison works because fading was clamped to 1 just above.
					if(fading == 1)
					{
						fading=0;
						state = states.LOGO_OPEN;
					}
				break;
				
				case states.LOGO_OPEN:
					fading+=Time.deltaTime*2;
					
					if(fading > 1)
					{
						fading=1;
					}
					actLogoBackgroundRect.y = WbGuiComponents.brrr(logoBackgroundRect.y-200, logoBackgroundRect.y, fading);
					actLogoOverlayRect.y = WbGuiComponents.brrr(logoOverlayRect.y-200, logoOverlayRect.y, fading);
					actLogoHighscoreRect.y = WbGuiComponents.brrr(logoHighscoreRect.y-200, logoHighscoreRect.y, fading);
					
					if(fading == 1)
					{
						fading=0;
						state = states.LOGO_BUTTONS;
					}
				break;
				
				case states.LOGO_BUTTONS:
					fading+=Time.deltaTime*2;
					
					if(fading > 1)
					{
						fading=1;
					}
	
					// Position runs from the centre to the corner while size runs from 0 to full,
					// so each button grows out of its centre; at fading 0.5 the cancel width is
					// 115.
					actCancelBtnRect.x=Mathf.SmoothStep(cancelBtnRect.x+cancelBtnRect.width/2, cancelBtnRect.x, fading);
					actCancelBtnRect.y=Mathf.SmoothStep(cancelBtnRect.y+cancelBtnRect.height/2, cancelBtnRect.y, fading);			
					actCancelBtnRect.width=Mathf.SmoothStep(0, cancelBtnRect.width, fading);			
					actCancelBtnRect.height=Mathf.SmoothStep(0, cancelBtnRect.height, fading);
					
					actInstructionBtnRect.x=Mathf.SmoothStep(instructionBtnRect.x+instructionBtnRect.width/2, instructionBtnRect.x, fading);
					actInstructionBtnRect.y=Mathf.SmoothStep(instructionBtnRect.y+instructionBtnRect.height/2, instructionBtnRect.y, fading);			
					actInstructionBtnRect.width=Mathf.SmoothStep(0, instructionBtnRect.width, fading);
					actInstructionBtnRect.height=Mathf.SmoothStep(0, instructionBtnRect.height, fading);	
					
					actAcceptBtnRect.x=Mathf.SmoothStep(acceptBtnRect.x+acceptBtnRect.width/2, acceptBtnRect.x, fading);
					actAcceptBtnRect.y=Mathf.SmoothStep(acceptBtnRect.y+acceptBtnRect.height/2, acceptBtnRect.y, fading);			
					actAcceptBtnRect.width=Mathf.SmoothStep(0, acceptBtnRect.width, fading);
					actAcceptBtnRect.height=Mathf.SmoothStep(0, acceptBtnRect.height, fading);
					
					if(fading == 1)
					{
						// Button labels stay empty while the buttons grow and only appear here,
						// when the menu rests in IDLE.
						showStartMenuButtons=true;
						state = states.IDLE;
						fading=0;	
					}
				break;
				
				case states.LOGO_BUTTONS_OUT:
					fading+=Time.deltaTime*2;
					
					if(fading > 1)
					{
						fading=1;
					}

					// Exact reverse of LOGO_BUTTONS: the buttons shrink back into their centres.
					actCancelBtnRect.x=Mathf.SmoothStep(cancelBtnRect.x, cancelBtnRect.x+cancelBtnRect.width/2, fading);
					actCancelBtnRect.y=Mathf.SmoothStep(cancelBtnRect.y, cancelBtnRect.y+cancelBtnRect.height/2, fading);			
					actCancelBtnRect.width=Mathf.SmoothStep(cancelBtnRect.width, 0, fading);			
					actCancelBtnRect.height=Mathf.SmoothStep(cancelBtnRect.height, 0, fading);
					
					actInstructionBtnRect.x=Mathf.SmoothStep(instructionBtnRect.x, instructionBtnRect.x+instructionBtnRect.width/2, fading);
					actInstructionBtnRect.y=Mathf.SmoothStep(instructionBtnRect.y, instructionBtnRect.y+instructionBtnRect.height/2, fading);			
					actInstructionBtnRect.width=Mathf.SmoothStep(instructionBtnRect.width, 0, fading);
					actInstructionBtnRect.height=Mathf.SmoothStep(instructionBtnRect.height, 0, fading);	
					
					actAcceptBtnRect.x=Mathf.SmoothStep(acceptBtnRect.x, acceptBtnRect.x+acceptBtnRect.width/2, fading);
					actAcceptBtnRect.y=Mathf.SmoothStep(acceptBtnRect.y, acceptBtnRect.y+acceptBtnRect.height/2, fading);			
					actAcceptBtnRect.width=Mathf.SmoothStep(acceptBtnRect.width, 0, fading);
					actAcceptBtnRect.height=Mathf.SmoothStep(acceptBtnRect.height, 0, fading);
					
					if(fading == 1)
					{
						state = states.LOGO_CLOSE;
						fading=0;	
					}
				break;
				
				case states.LOGO_CLOSE:
					fading+=Time.deltaTime*2;
					
					if(fading > 1)
					{
						fading=1;
					}
					
					// Logo layers slide back up 200 units, out of their clipping group.
					actLogoBackgroundRect.y=Mathf.SmoothStep(logoBackgroundRect.y, logoBackgroundRect.y-200, fading);
					actLogoOverlayRect.y=Mathf.SmoothStep(logoOverlayRect.y, logoOverlayRect.y-200, fading);
					actLogoHighscoreRect.y=Mathf.SmoothStep(logoHighscoreRect.y, logoHighscoreRect.y-200, fading);
					
					if(fading == 1)
					{
						state = states.LOGO_OUT;
						fading=0;	
						WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
					}
				break;
				
				case states.LOGO_OUT:
					fading+=Time.deltaTime;
					
					if(fading > 1)
					{
						fading=1;
					}
					
					// Cancelling lifts the menu off the top of the screen; the other two choices
					// drop it off the bottom.
					if(actDirection == directions.EXIT)
					{
						actMainRect.y=Mathf.SmoothStep(mainRect.y, -Screen.height, fading);
					}
					else
					{
						actMainRect.y=Mathf.SmoothStep(mainRect.y, Screen.height, fading);
					}
					
					if(fading == 1)
					{
						// The instruction button leads into the instruction pages, with their
						// animation parts collapsed again first.
						if(actDirection == directions.DEEPER)
						{
							resetAnimationStates();
							instructionVisible=true;
							fading=0;	
							WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
							state = states.INSTRUCTION_IN;
						}
						// Starting the game leaves the state at LOGO_OUT with fading at 1; only
						// isGameStarted changes.
						if(actDirection == directions.PLAY)
						{
							gameRunning=true;
						}
						if(actDirection == directions.EXIT)
						{
							// Fading is set to 1 so UNDARKEN_BACKGROUND can count the background
							// alpha down from full.
							fading=1;
							state = states.UNDARKEN_BACKGROUND;
						}
					}
				break;
				
				case states.INSTRUCTION_IN:
					fading+=Time.deltaTime*1;
					
					if(fading > 1)
					{
						fading=1;
					}
					// With PREVIOUS the page enters from the left edge; with any other direction
					// it enters from the right.
					if(actDirection == directions.PREVIOUS)
					{
						actIluRect.x = WbGuiComponents.brrr(-Screen.width/guiManager.aspectRatioStretchFactor, iluRect.x, fading);
					}
					else
					{
						actIluRect.x = WbGuiComponents.brrr(Screen.width/guiManager.aspectRatioStretchFactor, iluRect.x, fading);
					}
					
					if(fading == 1)
					{
						fading=0;
						state = states.PROF;
					}
				break;
				
				case states.PROF:
					fading+=Time.deltaTime*3;
					
					if(fading > 1)
					{
						fading=1;
					}
					// The figure rises from 300 units down to 0 inside its 200-unit clipping
					// group, so it comes up from below the visible area.
					actProfRect.y=Mathf.SmoothStep(300, 0, fading);
					
					if(fading == 1)
					{
						fading=0;
						state = states.BUBBLE;
					}
				break;
				
				case states.BUBBLE:
					fading+=Time.deltaTime*3;
					
					if(fading > 1)
					{
						fading=1;
					}
					
					// The bubble opens vertically from its middle while both illustration layers
					// grow out of their centres.
					actBubbleRect.y=Mathf.SmoothStep(bubbleRect.y+bubbleRect.height/2, bubbleRect.y, fading);
					actBubbleRect.height=Mathf.SmoothStep(0, bubbleRect.height, fading);
	
					actIllustrationBGRect.x=Mathf.SmoothStep(illustrationBGRect.x+illustrationBGRect.width/2, illustrationBGRect.x, fading);
					actIllustrationBGRect.y=Mathf.SmoothStep(illustrationBGRect.y+illustrationBGRect.height/2, illustrationBGRect.y, fading);			
					actIllustrationBGRect.width=Mathf.SmoothStep(0, illustrationBGRect.width, fading);
					actIllustrationBGRect.height=Mathf.SmoothStep(0, illustrationBGRect.height, fading);
					
					actIllustrationRect.x=Mathf.SmoothStep(illustrationRect.x+illustrationRect.width/2, illustrationRect.x, fading);
					actIllustrationRect.y=Mathf.SmoothStep(illustrationRect.y+illustrationRect.height/2, illustrationRect.y, fading);			
					actIllustrationRect.width=Mathf.SmoothStep(0, illustrationRect.width, fading);
					actIllustrationRect.height=Mathf.SmoothStep(0, illustrationRect.height, fading);
					
					if(fading == 1)
					{
						// Header text and scroll box content are set only once the bubble is fully
						// open; the header is then typed in during GO.
						bubbleHeader=headlines[actPage];
						textScrollBox.setData(visibleTextRect, descriptions[actPage]);
						fading=0;
						state = states.BUTTONS;
					}
				break;
				
				case states.BUTTONS:
					fading+=Time.deltaTime*3;
					
					if(fading > 1)
					{
						fading=1;
					}
					
					// The page buttons and the scroll-arrow rectangle grow out of their centres
					// the same way the start buttons do.
					actPreviousPageBtnRect.x=Mathf.SmoothStep(previousPageBtnRect.x+previousPageBtnRect.width/2, previousPageBtnRect.x, fading);
					actPreviousPageBtnRect.y=Mathf.SmoothStep(previousPageBtnRect.y+previousPageBtnRect.height/2, previousPageBtnRect.y, fading);			
					actPreviousPageBtnRect.width=Mathf.SmoothStep(0, previousPageBtnRect.width, fading);
					actPreviousPageBtnRect.height=Mathf.SmoothStep(0, previousPageBtnRect.height, fading);
					
					actExitPageBtnRect.x=Mathf.SmoothStep(exitPageBtnRect.x+exitPageBtnRect.width/2, exitPageBtnRect.x, fading);
					actExitPageBtnRect.y=Mathf.SmoothStep(exitPageBtnRect.y+exitPageBtnRect.height/2, exitPageBtnRect.y, fading);			
					actExitPageBtnRect.width=Mathf.SmoothStep(0, exitPageBtnRect.width, fading);
					actExitPageBtnRect.height=Mathf.SmoothStep(0, exitPageBtnRect.height, fading);
					
					actIluBtnRect.x=Mathf.SmoothStep(iluBtnRect.x+iluBtnRect.width/2, iluBtnRect.x, fading);
					actIluBtnRect.y=Mathf.SmoothStep(iluBtnRect.y+iluBtnRect.height/2, iluBtnRect.y, fading);			
					actIluBtnRect.width=Mathf.SmoothStep(0, iluBtnRect.width, fading);
					actIluBtnRect.height=Mathf.SmoothStep(0, iluBtnRect.height, fading);
					
					actScrollKreuzRect.x=Mathf.SmoothStep(scrollKreuzRect.x+scrollKreuzRect.width/2, scrollKreuzRect.x, fading);
					actScrollKreuzRect.y=Mathf.SmoothStep(scrollKreuzRect.y+scrollKreuzRect.height/2, scrollKreuzRect.y, fading);			
					actScrollKreuzRect.width=Mathf.SmoothStep(0, scrollKreuzRect.width, fading);
					actScrollKreuzRect.height=Mathf.SmoothStep(0, scrollKreuzRect.height, fading);
					
					if(fading == 1)
					{
						fading=0;

						state = states.GO;
						// GO is the resting state of the instruction view; labels appear only now.
						showInstructionMenuButtons=true;
					}
				break;
	
				case states.GO:
				
					// Types the headline one character per update frame; a five-letter headline is
					// complete after five frames, and nextPage or previousPage restart it by
					// clearing actBubbleHeader.
					if(actBubbleHeader.Length < bubbleHeader.Length)
					{
						actBubbleHeader = actBubbleHeader.Insert(actBubbleHeader.Length, bubbleHeader.Substring(actBubbleHeader.Length, 1));
					}
				
				
				break;
				
				case states.INSTRUCTION_OUT:
					fading+=Time.deltaTime*1;
					
					if(fading > 1)
					{
						fading=1;
					}
					
					// BACK slides the page out to the right and PLAY slides it out to the left.
					if(actDirection==directions.BACK)
					{
						actIluRect.x=Mathf.SmoothStep(iluRect.x, Screen.width/guiManager.aspectRatioStretchFactor, fading);
					}
					
					if(actDirection==directions.PLAY)
					{
						actIluRect.x=Mathf.SmoothStep(iluRect.x, -Screen.width/guiManager.aspectRatioStretchFactor, fading);
					}
					
					
					if(fading == 1)
					{
						// Going back clears the flags, so the start menu is drawn again and
						// replays LOGO_IN, LOGO_OPEN and LOGO_BUTTONS from the start.
						if(actDirection==directions.BACK)
						{
							showStartMenuButtons=false;
							instructionVisible=false;
							showInstructionMenuButtons=false;
							state = states.LOGO_IN;
							WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
							fading=0;
						}
						if(actDirection==directions.PLAY)
						{
							gameRunning=true;
						}
					}
				break;
				
				case states.UNDARKEN_BACKGROUND:
					// Counts down from the 1 left by LOGO_OUT, so the background fades out over
					// about half a second.
					fading-=Time.deltaTime*2;
					
					if(fading < 0)
					{
						fading=0;
						if(actDirection==directions.EXIT)
						{
							// Only the cancel path sets the cancelled flag, once the alpha has
							// reached 0.
							gameCanceled=true;	
						}
					}
				break;
			}
		}
	}
	
	/// <summary>
	/// instructionVisible chooses the view; it becomes true on the way into the instructions and
	/// false on BACK.
	/// </summary>
	public void renderMe()
	{
		renderBackground();
		if(!instructionVisible)
		{
			renderStartMenu();
		}
		else
		{
			renderInstruction();
		}
	}
	
	
	private void renderStartMenu()
	{
		// Everything inside is placed relative to actMainRect, so moving that one rectangle slides
		// the logo and the buttons together.
		GUI.BeginGroup(actMainRect);
		
			renderLogo();
			renderStartMenuButtons();
		
		GUI.EndGroup();
	}
	
	private void renderInstruction()
	{
		GUI.BeginGroup(actIluRect);
	
			renderInterface();
			renderBubbleContent();
			renderInstructionButtons();
		
		GUI.EndGroup();
	}
	
	private void renderBackground()
	{
		
		if(state == states.DARKEN_BACKGROUND || state == states.UNDARKEN_BACKGROUND)
		{
			// Alpha follows fading only while darkening or undarkening and is set back to 1
			// afterwards, so later drawing is not faded.
			WbGuiManager.setGlobalAlphaValue(fading);
			
			Rect backgroundRect = new Rect(0, 0, Screen.width/guiManager.aspectRatioStretchFactor, Screen.height);
			GUI.Label(backgroundRect, "", guiStyleProvider.darkBackground);
			
			WbGuiManager.setGlobalAlphaValue(1);
		}
		else
		{
			Rect backgroundRect = new Rect(0, 0, Screen.width/guiManager.aspectRatioStretchFactor, Screen.height);
			GUI.Label(backgroundRect, "", guiStyleProvider.darkBackground);
		}
	
	}
	
	private void renderLogo()
	{
		// The 200-unit-high group clips the logo layers, which hides them while they sit 200 units
		// above.
		GUI.BeginGroup(logoBgVisibleRect);
			GUI.Label(actLogoBackgroundRect, "", guiStyleProvider.logoBackground);
			GUI.Label(actLogoOverlayRect, "", guiStyleProvider.logoOverlay);
			// Shows the current profile's highscore for the type set by setGameType.
			GUI.Label(actLogoHighscoreRect, WbTextProvider.getText("13_MG_INFO_START_BEST_RESULT")+" "+WbGamerProfile.getCurrentProfile().getHighscorePoints(mgType) , guiStyleProvider.logoHighscore);
		GUI.EndGroup();
		
		if(vetMinigame)
		{
			GUI.Label(actLogoTopRect, "", guiStyleProvider.vetLogoTop);
		}
		else
		{
			GUI.Label(actLogoTopRect, "", guiStyleProvider.mgLogoTop);
		}
		
		GUI.BeginGroup(actLogoTopRect);
		// The title rectangle is relative to the logo top, so the title moves with it.
		GUI.Label(logoTitleRect, mgName, guiStyleProvider.logoTitle);
		GUI.EndGroup();
	}

	private void renderStartMenuButtons()
	{
		bool[] mB;

		if(showStartMenuButtons)
		{
			// The label text is left empty until the buttons have finished growing.
			mB=WbGuiComponents.WbButton(actCancelBtnRect, (state == states.IDLE || state == states.LOGO_BUTTONS || state == states.LOGO_BUTTONS_OUT), false, guiStyleProvider.btnOpenStyleRed, 4, WbTextProvider.getText("13_MG_INFO_START_ABORT"), "", WbButtonType.standartButton);
		}
		else
		{
			mB=WbGuiComponents.WbButton(actCancelBtnRect, (state == states.IDLE || state == states.LOGO_BUTTONS || state == states.LOGO_BUTTONS_OUT), false, guiStyleProvider.btnOpenStyleRed, 4, "", "", WbButtonType.standartButton);
		}


		// A click only counts in IDLE; the cancel path first shrinks the buttons and closes the
		// logo before the menu leaves.
		if(mB[1] && state == states.IDLE)
		{
			fading=0;
			state = states.LOGO_BUTTONS_OUT;
			showStartMenuButtons=false;
			actDirection = directions.EXIT;
		}
		
		
		if(showStartMenuButtons)
		{
			mB=WbGuiComponents.WbButton(actInstructionBtnRect, (state == states.IDLE || state == states.LOGO_BUTTONS || state == states.LOGO_BUTTONS_OUT), false, guiStyleProvider.btnOpenStyleNormal, 4, WbTextProvider.getText("13_MG_INFO_START_INFO"), "", WbButtonType.standartButton);
		}
		else
		{
			mB=WbGuiComponents.WbButton(actInstructionBtnRect, (state == states.IDLE || state == states.LOGO_BUTTONS || state == states.LOGO_BUTTONS_OUT), false, guiStyleProvider.btnOpenStyleNormal, 4, "", "", WbButtonType.standartButton);
		}
		
		if(mB[1] && state == states.IDLE)
		{
			fading=0;
			// The instruction button skips the button and logo closing phases and slides the whole
			// menu out at once.
			state = states.LOGO_OUT;
			WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			actDirection = directions.DEEPER;
		}
		
		if(showStartMenuButtons)
		{
			mB=WbGuiComponents.WbButton(actAcceptBtnRect, (state == states.IDLE || state == states.LOGO_BUTTONS || state == states.LOGO_BUTTONS_OUT), false, guiStyleProvider.btnOpenStyleNormal, 4, WbTextProvider.getText("00_START"), "", WbButtonType.acceptButton);
		}
		else
		{
			mB=WbGuiComponents.WbButton(actAcceptBtnRect, (state == states.IDLE || state == states.LOGO_BUTTONS || state == states.LOGO_BUTTONS_OUT), false, guiStyleProvider.btnOpenStyleNormal, 4, "", "", WbButtonType.acceptButton);
		}
		
		if(mB[1] && state == states.IDLE)
		{
			fading=0;
			state = states.LOGO_OUT;
			WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			// The start button also goes straight to LOGO_OUT; once that finishes, isGameStarted
			// returns true.
			actDirection = directions.PLAY;
		}
	}
	
	private void renderInstructionButtons()
	{
		bool[] mB;
	
		// On the last page the main button starts the game; on every other page it turns the page.
		if(actPage == nrOfPages-1)
		{
			if(showInstructionMenuButtons)
			{
				mB=WbGuiComponents.WbButton(actIluBtnRect, (state == states.GO || state == states.BUTTONS), false, guiStyleProvider.btnClosedStyle, 4, WbTextProvider.getText("00_START"), "", WbButtonType.acceptButton);
			}
			else
			{
				mB=WbGuiComponents.WbButton(actIluBtnRect, (state == states.GO || state == states.BUTTONS), false, guiStyleProvider.btnClosedStyle, 4, "", "", WbButtonType.acceptButton);
			}
			
			if(mB[1] && state == states.GO)
			{
				fading=0;
				state = states.INSTRUCTION_OUT;
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
				actDirection = directions.PLAY;
			}
		}
		else
		{
			if(showInstructionMenuButtons)
			{
				mB=WbGuiComponents.WbButton(actIluBtnRect, (state == states.GO || state == states.BUTTONS), false, guiStyleProvider.btnClosedStyle, 4, WbTextProvider.getText("13_MG_INFO_NEXT"), "", WbButtonType.standartButton);
			}
			else
			{
				mB=WbGuiComponents.WbButton(actIluBtnRect, (state == states.GO || state == states.BUTTONS), false, guiStyleProvider.btnClosedStyle, 4, "", "", WbButtonType.standartButton);
			}
			
			// The state stays GO; only the page content changes, and the headline is retyped.
			if(mB[1] && state == states.GO)
			{
				fading=0;
				state = states.GO;
				actDirection = directions.NEXT;
				nextPage();
			}
		}
		
		// The back-page button is not drawn on the first page, so previousPage never moves below 0
		// from here.
		if(actPage != 0)
		{
			bool[] b;
			b = WbGuiComponents.WbButton(actPreviousPageBtnRect, (state == states.GO || state == states.BUTTONS), false, guiStyleProvider.backBtnStyle, 0, "", "", WbButtonType.standartButton);
			if(b[1] && state == states.GO)
			{
				fading=0;
				state = states.GO;
				actDirection = directions.NEXT;
				previousPage();
			}
		}
		
		bool[] b2;
		// Leaves the instructions and returns to the start menu through INSTRUCTION_OUT.
		b2 = WbGuiComponents.WbButton(actExitPageBtnRect, (state == states.GO || state == states.BUTTONS), false, guiStyleProvider.exitBtnStyle, 0, "", "", WbButtonType.standartButton);
		if(b2[1] && state == states.GO)
		{
			fading=0;
			state = states.INSTRUCTION_OUT;
			WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			actDirection = directions.BACK;
		}
	}
	
	
	private void renderIllustration()
	{			
		GUI.Label(actIllustrationBGRect, "", guiStyleProvider.iluIluBG);
		// The illustration style is chosen by the current page.
		GUI.Label(actIllustrationRect, "", illustrations[actPage]);
	}
	
	private void renderInterface()
	{
		GUI.Label(iluBGRect, "", guiStyleProvider.iluWholeBG);
		GUI.Label(actBubbleRect, "", guiStyleProvider.iluBubble);
		
		renderIllustration();
		
		
		// Clips the figure to a 200-by-200 area while it rises.
		GUI.BeginGroup(visibleProfRect);
			GUI.Label(actProfRect, "", guiStyleProvider.iluProf);
		GUI.EndGroup();
	}
	
	private void renderBubbleContent()
	{
		GUI.Label(headerRect, actBubbleHeader, guiStyleProvider.bubbleHeader);
		
		textScrollBox.renderMe();
	}
	
	public void nextPage()
	{
		// Only called from the button that is drawn while actPage is below nrOfPages-1, which
		// keeps the index in range.
		actPage++;
		bubbleHeader=headlines[actPage];
		actBubbleHeader="";
		textScrollBox.setData(visibleTextRect, descriptions[actPage]);
	}
	
	public void previousPage()
	{
		actPage--;
		bubbleHeader=headlines[actPage];
		actBubbleHeader="";
		textScrollBox.setData(visibleTextRect, descriptions[actPage]);
	}
	
	public void reset()
	{
		
		// Clears only the two result flags; state, page and animation positions stay as they are.
		gameRunning = false;
		gameCanceled = false;
	}
	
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
	
	public void setMgName(string mgName)
	{
		this.mgName=mgName;
	}

	public void setGameType (WbMgType mgType)
	{
		this.mgType=mgType;
	}
	
	public void setVetMinigame(bool vetMinigame)
	{
		this.vetMinigame=vetMinigame;
	}
	
	private void resetAnimationStates()
	{
		// Collapses every instruction-view part to its hidden start pose, ready for the PROF,
		// BUBBLE and BUTTONS phases; actPage is not reset.
		showInstructionMenuButtons=false;
		actBubbleHeader="";
		
		actProfRect.y=300;
		actBubbleRect.y=bubbleRect.y+bubbleRect.height/2;
		actBubbleRect.height=0;
		actIllustrationBGRect=new Rect(illustrationBGRect.x+illustrationBGRect.width/2, illustrationBGRect.y+illustrationBGRect.height/2, 0, 0);
		actIllustrationRect=new Rect(illustrationRect.x+illustrationRect.width/2, illustrationRect.y+illustrationRect.height/2, 0, 0);
		actPreviousPageBtnRect=new Rect(previousPageBtnRect.x+previousPageBtnRect.width/2, previousPageBtnRect.y+previousPageBtnRect.height/2, 0, 0);
		actExitPageBtnRect=new Rect(exitPageBtnRect.x+exitPageBtnRect.width/2, exitPageBtnRect.y+exitPageBtnRect.height/2, 0, 0);
		actIluBtnRect=new Rect(iluBtnRect.x+iluBtnRect.width/2, iluBtnRect.y+iluBtnRect.height/2, 0, 0);
		actScrollKreuzRect=new Rect(scrollKreuzRect.x+scrollKreuzRect.width/2, scrollKreuzRect.y+scrollKreuzRect.height/2, 0, 0);
	}
}
