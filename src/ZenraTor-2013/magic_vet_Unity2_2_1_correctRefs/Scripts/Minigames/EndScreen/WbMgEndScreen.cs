/*
 * Shows a minigame's result screen as a timed state machine. wbUpdate darkens the background,
 * slides in the logo and content, raises the Prof image, grows the speech bubble and then the two
 * buttons, and ends in IDLE; renderMe draws from the animated rects. setGameType, setMgName and
 * setPoints prepare the content, and showResultScreen starts playback. A click in IDLE slides
 * everything out and ends with isGameExit or isGameRestarted returning true; resetAnimationStates
 * rewinds the screen for another run.
 */
using System;
using UnityEngine;

public class WbMgEndScreen : WbBaseBehaviour
{
	
	/// <summary>
	/// The current phase; wbUpdate advances it only while resultVisible is true.
	/// </summary>
	private WbMgEndScreen.states state;
	
	/// <summary>
	/// Records which button was clicked; it decides between exit and restart once RESULT_OUT ends.
	/// </summary>
	private WbMgEndScreen.directions actDirection;
	
	public GameObject guiStyleProviderGameObject;
	private WbMgGuiStyleProvider guiStyleProvider;
	
	/// <summary>
	/// Shared 0..1 progress of the current phase, reset to 0 as each phase ends. RESULT_OUT leaves
	/// it at 1 so that UNDARKEN_BACKGROUND can count it down.
	/// </summary>
	private float fading;

	/// <summary>
	/// Each resting rect has an act copy that the animation moves and resizes toward the resting
	/// one.
	/// </summary>
	private Rect logoTopRect=new Rect(114,48,350,73);
	private Rect actLogoTopRect=new Rect(114,48,350,73);
	
	private Rect contentRect;
	private Rect actContentRect;

	private Rect retryBtnRect=new Rect(43,225,248,40);
	private Rect actRetryBtnRect=new Rect(43,225,248,40);
	private Rect exitBtnRect=new Rect(292,225,255,40);
	private Rect actExitBtnRect=new Rect(292,225,255,40);

	/// <summary>
	/// A clip window for the Prof image: inside this 300-high group, actProfRect slides from y 300,
	/// where it is hidden, up to 0.
	/// </summary>
	private Rect visibleProfRect=new Rect(51,0,341,300);
	private Rect actProfRect=new Rect(0,0,341,300);
	private Rect bubbleRect=new Rect(327,25,242,162);
	private Rect actBubbleRect=new Rect(327,25,242,162);

	private Rect endScreenTextRect=new Rect(41,35,233,139);

	private bool gameExit;
	private bool gameRestarted;
	
	private int points;
	
	private WbGuiManager guiManager;
	/// <summary>
	/// Gates wbUpdate; showResultScreen sets it and the end of UNDARKEN_BACKGROUND clears it.
	/// </summary>
	private bool resultVisible;
	
	private String mgName;
	private Rect logoTitleRect=new Rect(13,13,320,41);
	private bool showBubbleText;

	private WbMgType mgType;
	
	private String pointsText;
	private String highscoreText;
	private String feedbackText;
	
	private bool showButtonText;

	private bool vetMinigame;
	
	public WbTextScrollBox textScrollBox;
	
	public WbMgEndScreen()
	{
	}
	
	// Inhalt unter dem Logo; der Bildschirm beginnt unsichtbar, bis showResultScreen() ihn einblendet
	public void Start() {
		guiManager=WbGuiManager.getInstance();
		guiStyleProvider=(WbMgGuiStyleProvider)guiStyleProviderGameObject.GetComponent(typeof(WbMgGuiStyleProvider));
		contentRect=new Rect(103,121,594,322);
		actContentRect=new Rect(contentRect.x,Screen.height,contentRect.width,contentRect.height);
		// Puts the state, flags and animated rects in their starting poses.
		resetAnimationStates();
	}

	public override void wbUpdate() {
		if (resultVisible) {
			switch(state) {
				// The background darkens for half a second; renderBackground uses fading as the
				// alpha, so the overlay is half opaque at 0.25 s.
				case WbMgEndScreen.states.DARKEN_BACKGROUND: {
					fading += Time.deltaTime*2;
					if(fading>1){
						fading=0;
						state=WbMgEndScreen.states.RESULT_IN;
						WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
					}
					break;
				}
				case WbMgEndScreen.states.RESULT_IN: {
					fading += Time.deltaTime*2;
					// Clamping to exactly 1 lets the fading==1 check below succeed; without it the
					// phase would never end.
					if(fading>1){
						fading=1;
					}
					// The logo moves from y -250, and the content from the bottom edge of the
					// screen, to their resting y, with fading passed to WbGuiComponents.brrr as
					// progress.
					actLogoTopRect.y=WbGuiComponents.brrr(-250,logoTopRect.y,fading);
					actContentRect.y=WbGuiComponents.brrr(Screen.height,contentRect.y,fading);
	
					
					if(fading==1){
						fading=0;
						state=WbMgEndScreen.states.PROF;
					}
					break;
				}
				case WbMgEndScreen.states.PROF: {
					// At the faster rate this phase lasts about a third of a second, and
					// SmoothStep eases the Prof image from y 300 to 0.
					fading += Time.deltaTime*3;
					if(fading>1){
						fading=1;
					}
					actProfRect.y=Mathf.SmoothStep(300, 0, fading);
					if(fading==1){
						fading=0;
						state=WbMgEndScreen.states.BUBBLE;
					}
					break;
				}
				case WbMgEndScreen.states.BUBBLE: {
					fading += Time.deltaTime*3;
					if(fading>1){
						fading=1;
					}
					// The bubble grows from its vertical middle: it starts at y 25+81=106 with
					// height 0 and ends at y 25 with height 162.
					actBubbleRect.y=Mathf.SmoothStep(bubbleRect.y+bubbleRect.height/2, bubbleRect.y, fading);
					actBubbleRect.height=Mathf.SmoothStep(0, bubbleRect.height, fading);
					if(fading==1){
						fading=0;
						// The text appears only once the bubble has reached full size.
						showBubbleText=true;
						state=WbMgEndScreen.states.BUTTONS;
					}
					break;
				}
				case WbMgEndScreen.states.BUTTONS: {
					fading += Time.deltaTime*3;
					if(fading>1){
						fading=1;
					}
					// The buttons grow from their centres; retry, for example, goes from (167,245)
					// at size 0 to (43,225) at 248 by 40.
					actRetryBtnRect.x=Mathf.SmoothStep(retryBtnRect.x+retryBtnRect.width/2, retryBtnRect.x, fading);
					actRetryBtnRect.y=Mathf.SmoothStep(retryBtnRect.y+retryBtnRect.height/2, retryBtnRect.y, fading);
					actRetryBtnRect.width=Mathf.SmoothStep(0, retryBtnRect.width, fading);
					actRetryBtnRect.height=Mathf.SmoothStep(0, retryBtnRect.height, fading);
					actExitBtnRect.x=Mathf.SmoothStep(exitBtnRect.x+exitBtnRect.width/2, exitBtnRect.x, fading);
					actExitBtnRect.y=Mathf.SmoothStep(exitBtnRect.y+exitBtnRect.height/2, exitBtnRect.y, fading);
					actExitBtnRect.width=Mathf.SmoothStep(0, exitBtnRect.width, fading);
					actExitBtnRect.height=Mathf.SmoothStep(0, exitBtnRect.height, fading);
					if(fading==1){
						showButtonText=true;
						fading=0;
						state=WbMgEndScreen.states.IDLE;
					}
					break;
				}
				// This phase is reached only from a click in IDLE; the logo slides up to -300 and
				// the content slides down off the screen.
				case WbMgEndScreen.states.RESULT_OUT: {
					fading += Time.deltaTime*2;
					if(fading>1){
						fading=1;
					}
					actLogoTopRect.y=Mathf.SmoothStep(logoTopRect.y, -300, fading);
					actContentRect.y=Mathf.SmoothStep(contentRect.y, Screen.height, fading);
	
					if(fading==1){
						// EXIT sets gameExit and stays in RESULT_OUT with resultVisible still
						// true. PLAY_AGAIN moves on with fading left at 1.
						if(actDirection==WbMgEndScreen.directions.EXIT){
							gameExit=true;
						}
						else if(actDirection==WbMgEndScreen.directions.PLAY_AGAIN){
							state=WbMgEndScreen.states.UNDARKEN_BACKGROUND;
						}
					}
					break;
				}
				case WbMgEndScreen.states.UNDARKEN_BACKGROUND: {
					// Fading counts down from 1, so the overlay fades out over half a second; only
					// after that are gameRestarted and resultVisible updated.
					fading -= Time.deltaTime*2;
					if(fading<0){
						fading=0;
						if(actDirection==WbMgEndScreen.directions.PLAY_AGAIN){
							gameRestarted=true;
						}
						resultVisible=false;
					}
					break;
				}
			}
		}
	}
	
	public void renderMe () {
		
		// Drawing goes from back to front: the overlay, then the content group with bubble text
		// and buttons in content coordinates, then the logo on top.
		renderBackground ();
		GUI.BeginGroup(actContentRect);
		renderContentInterface();
		if(showBubbleText){
			textScrollBox.renderMe();
		}
		renderButtons();
		GUI.EndGroup();
		// The logo art depends on setVetMinigame; the title is drawn inside the logo group, so it
		// moves with the logo.
		if(vetMinigame==true)
		{
		GUI.Label(actLogoTopRect, "", guiStyleProvider.vetLogoTop);
		}
		else
		{
		GUI.Label(actLogoTopRect, "", guiStyleProvider.mgLogoTop);
		}
		GUI.BeginGroup(actLogoTopRect);
		GUI.Label(logoTitleRect, mgName, guiStyleProvider.logoTitle);
		GUI.EndGroup();
	}
	
	private void renderBackground() {
		if(state==WbMgEndScreen.states.DARKEN_BACKGROUND || state==WbMgEndScreen.states.UNDARKEN_BACKGROUND){
			// The alpha follows fading only in the two darkening phases, and it is reset to 1 so
			// that later labels draw opaque.
			WbGuiManager.setGlobalAlphaValue(fading);
			Rect backgroundRect = new Rect(0,0,Screen.width/guiManager.aspectRatioStretchFactor,Screen.height);
			GUI.Label(backgroundRect, "", guiStyleProvider.darkBackground);
			WbGuiManager.setGlobalAlphaValue(1f);
		}
		else{
			Rect backgroundRect = new Rect(0,0,Screen.width/guiManager.aspectRatioStretchFactor,Screen.height);
			GUI.Label(backgroundRect, "", guiStyleProvider.darkBackground);
		}
	}
	
	private void renderContentInterface () {
		Rect contentBGRect=new Rect(0,0,594,322);
		GUI.Label(contentBGRect, "", guiStyleProvider.iluWholeBG);
		GUI.Label(actBubbleRect, "", guiStyleProvider.iluBubble);
		
		GUI.BeginGroup(visibleProfRect);
		GUI.Label(actProfRect, "", guiStyleProvider.iluProf);
		GUI.EndGroup();
	}
	
	private void renderButtons() {
		if(showButtonText){
			// Element 1 of WbButton's result counts as the click, and the second argument is false
			// during RESULT_OUT. A click acts only in IDLE, so clicks while the buttons are still
			// growing do nothing.
			if(WbGuiComponents.WbButton(actRetryBtnRect, state!=WbMgEndScreen.states.RESULT_OUT, false, guiStyleProvider.btnClosedStyle, 4, WbTextProvider.getText("13_MG_RESULT_AGAIN_TEXT"), "",WbButtonType.acceptButton)[1]){
				if(state==WbMgEndScreen.states.IDLE){
					state=WbMgEndScreen.states.RESULT_OUT;
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
					actDirection=WbMgEndScreen.directions.PLAY_AGAIN;
				}
			}		
		}
		else{
			// Until BUTTONS finishes, the button is drawn without a label while it grows.
			if(WbGuiComponents.WbButton(actRetryBtnRect, state!=WbMgEndScreen.states.RESULT_OUT, false, guiStyleProvider.btnClosedStyle, 4, "", "", WbButtonType.acceptButton)[1]){
				if(state==WbMgEndScreen.states.IDLE){
					state=WbMgEndScreen.states.RESULT_OUT;
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
					actDirection=WbMgEndScreen.directions.PLAY_AGAIN;
				}
			}		
		}
		if(showButtonText){
			if(WbGuiComponents.WbButton(actExitBtnRect, state!=WbMgEndScreen.states.RESULT_OUT, false, guiStyleProvider.btnClosedStyle, 4, WbTextProvider.getText("13_MG_RESULT_CONT_TEXT"), "",WbButtonType.standartButton)[1]){
				if(state==WbMgEndScreen.states.IDLE){
					state=WbMgEndScreen.states.RESULT_OUT;
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
					actDirection=WbMgEndScreen.directions.EXIT;
				}
			}		
		}
		else{
			if(WbGuiComponents.WbButton(actExitBtnRect, state!=WbMgEndScreen.states.RESULT_OUT, false, guiStyleProvider.btnClosedStyle, 4, "", "", WbButtonType.standartButton)[1]){
				if(state==WbMgEndScreen.states.IDLE){
					state=WbMgEndScreen.states.RESULT_OUT;
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
					actDirection=WbMgEndScreen.directions.EXIT;
				}
			}		
		}
	}
	
	/// <summary>
	/// Both flags stay false until the slide-out finishes, and resetAnimationStates clears them.
	/// </summary>
	public bool isGameRestarted() {
		return gameRestarted;
	}
	
	public bool isGameExit() {
		return gameExit;
	}
	
	public void setPoints(int points) {
		this.points=points;
		
		pointsText=WbTextProvider.getText("13_MG_RESULT_SCORE_CURRENT");
		pointsText=pointsText.Replace("(MG_POINTS)",""+this.points);
		
		initBubbleText();
		
		// The scroll box gets three lines: the score, the highscore line and the feedback.
		textScrollBox.setData(endScreenTextRect, pointsText+"\n"+highscoreText+"\n"+feedbackText);
	}
	
	private void initBubbleText() {
		// A score above the stored highscore gets the new-highscore texts; otherwise the best
		// score is shown. The thresholds MG_FEEDBACK_1 to _6 are tried in order with a strict >,
		// except >= for the last. If none matches, feedbackText keeps its earlier value.
		int highscorePoints=WbGamerProfile.getCurrentProfile().getHighscorePoints(mgType);
		if(points>highscorePoints){
			highscoreText=WbTextProvider.getText("13_MG_RESULT_SCORE_HIGH");
			if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_1")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_HIGH_SUPER");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_2")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_HIGH_VERYGOOD");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_3")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_HIGH_GOOD");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_4")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_HIGH_NEUT");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_5")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_HIGH_BAD");
			}
			else if(points>=WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_6")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_HIGH_VERYBAD");
			}
		}
		else{
			highscoreText=WbTextProvider.getText("13_MG_RESULT_SCORE_BEST");
			highscoreText=highscoreText.Replace("(MG_POINTS)",""+highscorePoints);
						
			// A score equal to the highscore gets the neutral text whatever the thresholds are.
			if(points==highscorePoints){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_NEUT");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_1")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_SUPER");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_2")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_VERYGOOD");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_3")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_GOOD");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_4")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_NEUT");
			}
			else if(points>WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_5")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_BAD");
			}
			else if(points>=WbBalanceDataProvider.getBalanceValue("MG_FEEDBACK_6")){
				feedbackText=WbTextProvider.getText("13_MG_RESULT_VERYBAD");
			}
		}
	}
	
	/// <summary>
	/// Playback starts from whatever state Start or resetAnimationStates left behind.
	/// </summary>
	public void showResultScreen () {
		resultVisible=true;
	}
	
	public void setMgName(String mgName) {
		this.mgName=mgName;
	} 
	
	public void setGameType(WbMgType mgType) {
		this.mgType=mgType;
	}
	
	public void setVetMinigame(bool vetMinigame) {
		this.vetMinigame=vetMinigame;
	}
	
	/// <summary>
	/// Shrinks the bubble and buttons to zero-size rects at their centres and puts the Prof image
	/// at y 300, matching the first frame of each phase.
	/// </summary>
	public void resetAnimationStates() {
		state=WbMgEndScreen.states.DARKEN_BACKGROUND;
		fading=0;
		gameRestarted=false;
		gameExit=false;
		resultVisible=false;
		showBubbleText=false;
		showButtonText=false;
		actProfRect.y=300;
		actBubbleRect.y=bubbleRect.y+bubbleRect.height/2;
		actBubbleRect.height=0;
		actRetryBtnRect=new Rect(retryBtnRect.x+retryBtnRect.width/2, retryBtnRect.y+retryBtnRect.height/2, 0, 0);
		actExitBtnRect=new Rect(exitBtnRect.x+exitBtnRect.width/2, exitBtnRect.y+exitBtnRect.height/2, 0, 0);
	}
	
	/// <summary>
	/// The phases run in declared order through BUTTONS and then go to IDLE; RESULT_OUT and
	/// UNDARKEN_BACKGROUND run only after a click.
	/// </summary>
	public enum states
	{
		DARKEN_BACKGROUND,
		RESULT_IN,
		PROF,
		BUBBLE,
		BUTTONS,
		RESULT_OUT,
		UNDARKEN_BACKGROUND,
		IDLE
	}
	
	public enum directions
	{
		EXIT,
		PLAY_AGAIN
	}
}
