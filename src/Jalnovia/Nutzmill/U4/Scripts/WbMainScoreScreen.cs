/*
 * Shows seven category buttons, three in an upper-left column and four in a lower-right one, each
 * opening the score screen for one WbMgCategoryType. During IN, wbUpdate grows each button from a
 * zero-size point at its template's centre to its full template rect; during OUT it shrinks it
 * back. After OUT it has the WbBuchhaltung component show nextScreen. renderMe draws and hit-tests
 * the animated act rects, so clicks follow the animation. A click sets the category on
 * WbScoreScreen, then calls switchScreen with SCORE.
 */
using UnityEngine;

public class WbMainScoreScreen : WbBuchhaltungScreen {
	
	public GUIStyle streichelnStyle;
	public GUIStyle fuetternStyle;
	public GUIStyle spielenStyle;
	public GUIStyle reinigenStyle;
	public GUIStyle essenStyle;
	public GUIStyle sportStyle;
	public GUIStyle freizeitStyle;
	
	/// <summary>
	/// Templates hold the final layout and are never written. The left column is centred on x 350
	/// (170+360/2, 180+340/2, 190+320/2), with rows 60 apart going up. The right column is centred
	/// on x 510, going down.
	/// </summary>
	private Rect streichelnRect		= new Rect(170,195,360,50);
	private Rect fuetternRect 			= new Rect(180,135,340,50);
	private Rect spielenRect 		= new Rect(190,75,320,50);
	
	private Rect reinigenRect 		= new Rect(350,255,320,50);
	private Rect essenRect 			= new Rect(360,315,300,50);
	private Rect sportRect 			= new Rect(370,375,280,50);
	private Rect freizeitRect 		= new Rect(380,435,260,50);
	
	/// <summary>
	/// These act rects are what renderMe draws and clicks. They start equal to the templates and
	/// are rewritten from them on every wbUpdate call during IN or OUT.
	/// </summary>
	private Rect actStreichelnRect		= new Rect(170,195,360,50);
	private Rect actFuetternRect 		= new Rect(180,135,340,50);
	private Rect actSpielenRect 		= new Rect(190,75,320,50);
	
	private Rect actReinigenRect 		= new Rect(350,255,320,50);
	private Rect actEssenRect 			= new Rect(360,315,300,50);
	private Rect actSportRect 			= new Rect(370,375,280,50);
	private Rect actFreizeitRect 		= new Rect(380,435,260,50);
	
	public override void wbUpdate () {
		base.wbUpdate();
		if(state!=states.OFF){
			switch(state){
				case states.IN:
					// Each act rect is passed its template's centre and the template itself, with
					// width and height going from 0 to full. For streicheln that means x from 350
					// to 170, y from 220 to 195, width from 0 to 360 and height from 0 to 50.
					actStreichelnRect.x = WbGuiComponents.brrr(streichelnRect.x+streichelnRect.width/2,streichelnRect.x,fading);
					actStreichelnRect.y = WbGuiComponents.brrr(streichelnRect.y+streichelnRect.height/2,streichelnRect.y,fading);
					actStreichelnRect.width = WbGuiComponents.brrr(0,streichelnRect.width,fading);
					actStreichelnRect.height = WbGuiComponents.brrr(0,streichelnRect.height,fading);
					
					actFuetternRect.x = WbGuiComponents.brrr(fuetternRect.x+fuetternRect.width/2,fuetternRect.x,fading);
					actFuetternRect.y = WbGuiComponents.brrr(fuetternRect.y+fuetternRect.height/2,fuetternRect.y,fading);
					actFuetternRect.width = WbGuiComponents.brrr(0,fuetternRect.width,fading);
					actFuetternRect.height = WbGuiComponents.brrr(0,fuetternRect.height,fading);
					
					actSpielenRect.x = WbGuiComponents.brrr(spielenRect.x+spielenRect.width/2,spielenRect.x,fading);
					actSpielenRect.y = WbGuiComponents.brrr(spielenRect.y+spielenRect.height/2,spielenRect.y,fading);
					actSpielenRect.width = WbGuiComponents.brrr(0,spielenRect.width,fading);
					actSpielenRect.height = WbGuiComponents.brrr(0,spielenRect.height,fading);
					
					actReinigenRect.x = WbGuiComponents.brrr(reinigenRect.x+reinigenRect.width/2,reinigenRect.x,fading);
					actReinigenRect.y = WbGuiComponents.brrr(reinigenRect.y+reinigenRect.height/2,reinigenRect.y,fading);
					actReinigenRect.width = WbGuiComponents.brrr(0,reinigenRect.width,fading);
					actReinigenRect.height = WbGuiComponents.brrr(0,reinigenRect.height,fading);
					
					actEssenRect.x = WbGuiComponents.brrr(essenRect.x+essenRect.width/2,essenRect.x,fading);
					actEssenRect.y = WbGuiComponents.brrr(essenRect.y+essenRect.height/2,essenRect.y,fading);
					actEssenRect.width = WbGuiComponents.brrr(0,essenRect.width,fading);
					actEssenRect.height = WbGuiComponents.brrr(0,essenRect.height,fading);
					
					actSportRect.x = WbGuiComponents.brrr(sportRect.x+sportRect.width/2,sportRect.x,fading);
					actSportRect.y = WbGuiComponents.brrr(sportRect.y+sportRect.height/2,sportRect.y,fading);
					actSportRect.width = WbGuiComponents.brrr(0,sportRect.width,fading);
					actSportRect.height = WbGuiComponents.brrr(0,sportRect.height,fading);
					
					actFreizeitRect.x = WbGuiComponents.brrr(freizeitRect.x+freizeitRect.width/2,freizeitRect.x,fading);
					actFreizeitRect.y = WbGuiComponents.brrr(freizeitRect.y+freizeitRect.height/2,freizeitRect.y,fading);
					actFreizeitRect.width = WbGuiComponents.brrr(0,freizeitRect.width,fading);
					actFreizeitRect.height = WbGuiComponents.brrr(0,freizeitRect.height,fading);
					
					// This check comes after all seven rects are written, so the call where fading
					// is 1 still writes their end values before fading is reset to 0.
					if(fading==1){
						fading = 0;
						state = states.GO;
					}
					break;
				case states.GO:
					break;
				case states.OUT:
					// OUT mirrors IN with SmoothStep. At fading 0.5, streicheln has x 260, y
					// 207.5, width 180 and height 25, still centred on (350,220); at fading 1 it
					// is a zero-size point there.
					actStreichelnRect.x = Mathf.SmoothStep(streichelnRect.x,streichelnRect.x+streichelnRect.width/2,fading);
					actStreichelnRect.y = Mathf.SmoothStep(streichelnRect.y,streichelnRect.y+streichelnRect.height/2,fading);
					actStreichelnRect.width = Mathf.SmoothStep(streichelnRect.width,0,fading);
					actStreichelnRect.height = Mathf.SmoothStep(streichelnRect.height,0,fading);
					
					actFuetternRect.x = Mathf.SmoothStep(fuetternRect.x,fuetternRect.x+fuetternRect.width/2,fading);
					actFuetternRect.y = Mathf.SmoothStep(fuetternRect.y,fuetternRect.y+fuetternRect.height/2,fading);
					actFuetternRect.width = Mathf.SmoothStep(fuetternRect.width,0,fading);
					actFuetternRect.height = Mathf.SmoothStep(fuetternRect.height,0,fading);
					
					actSpielenRect.x = Mathf.SmoothStep(spielenRect.x,spielenRect.x+spielenRect.width/2,fading);
					actSpielenRect.y = Mathf.SmoothStep(spielenRect.y,spielenRect.y+spielenRect.height/2,fading);
					actSpielenRect.width = Mathf.SmoothStep(spielenRect.width,0,fading);
					actSpielenRect.height = Mathf.SmoothStep(spielenRect.height,0,fading);
					
					actReinigenRect.x = Mathf.SmoothStep(reinigenRect.x,reinigenRect.x+reinigenRect.width/2,fading);
					actReinigenRect.y = Mathf.SmoothStep(reinigenRect.y,reinigenRect.y+reinigenRect.height/2,fading);
					actReinigenRect.width = Mathf.SmoothStep(reinigenRect.width,0,fading);
					actReinigenRect.height = Mathf.SmoothStep(reinigenRect.height,0,fading);
					
					actEssenRect.x = Mathf.SmoothStep(essenRect.x,essenRect.x+essenRect.width/2,fading);
					actEssenRect.y = Mathf.SmoothStep(essenRect.y,essenRect.y+essenRect.height/2,fading);
					actEssenRect.width = Mathf.SmoothStep(essenRect.width,0,fading);
					actEssenRect.height = Mathf.SmoothStep(essenRect.height,0,fading);
					
					actSportRect.x = Mathf.SmoothStep(sportRect.x,sportRect.x+sportRect.width/2,fading);
					actSportRect.y = Mathf.SmoothStep(sportRect.y,sportRect.y+sportRect.height/2,fading);
					actSportRect.width = Mathf.SmoothStep(sportRect.width,0,fading);
					actSportRect.height = Mathf.SmoothStep(sportRect.height,0,fading);
					
					actFreizeitRect.x = Mathf.SmoothStep(freizeitRect.x,freizeitRect.x+freizeitRect.width/2,fading);
					actFreizeitRect.y = Mathf.SmoothStep(freizeitRect.y,freizeitRect.y+freizeitRect.height/2,fading);
					actFreizeitRect.width = Mathf.SmoothStep(freizeitRect.width,0,fading);
					actFreizeitRect.height = Mathf.SmoothStep(freizeitRect.height,0,fading);
					// Only when fading is exactly 1 does the screen go OFF and hand over to
					// nextScreen. Once OFF, renderMe draws nothing.
					if(fading==1){
						fading=0;
						state = states.OFF;
						GetComponent<WbBuchhaltung>().setScreen(nextScreen);
					}
					break;
			}
		}
	}
	
	public override void renderMe (Rect contentRect) {
		if(state!=states.OFF){
			base.renderMe(contentRect);
			GUI.BeginGroup(contentRect);
			// Element 1 of the array WbButton returns decides whether this branch runs. The
			// category is set before switchScreen. GetComponent needs a WbScoreScreen on the same
			// GameObject; without one, this call throws.
			if(WbGuiComponents.WbButton(actStreichelnRect, true, false, streichelnStyle,10)[1]){
				GetComponent<WbScoreScreen>().setType(WbMgCategoryType.Pet);
				switchScreen(WbBuchhaltung.screens.SCORE);
			}
			if(WbGuiComponents.WbButton(actFuetternRect, true, false, fuetternStyle,10)[1]){
				GetComponent<WbScoreScreen>().setType(WbMgCategoryType.Feed);
				switchScreen(WbBuchhaltung.screens.SCORE);
			}
			if(WbGuiComponents.WbButton(actSpielenRect, true, false, spielenStyle,10)[1]){
				GetComponent<WbScoreScreen>().setType(WbMgCategoryType.Play);
				switchScreen(WbBuchhaltung.screens.SCORE);
			}
			if(WbGuiComponents.WbButton(actReinigenRect, true, false, reinigenStyle,10)[1]){
				GetComponent<WbScoreScreen>().setType(WbMgCategoryType.Clean);
				switchScreen(WbBuchhaltung.screens.SCORE);
			}
			if(WbGuiComponents.WbButton(actEssenRect, true, false, essenStyle,10)[1]){
				GetComponent<WbScoreScreen>().setType(WbMgCategoryType.VetEat);
				switchScreen(WbBuchhaltung.screens.SCORE);
			}
			// The last three buttons map to VetEat, VetSport and VetFreetime, the first four to
			// Pet, Feed, Play and Clean.
			if(WbGuiComponents.WbButton(actSportRect, true, false, sportStyle,10)[1]){
				GetComponent<WbScoreScreen>().setType(WbMgCategoryType.VetSport);
				switchScreen(WbBuchhaltung.screens.SCORE);
			}
			if(WbGuiComponents.WbButton(actFreizeitRect, true, false, freizeitStyle,10)[1]){
				GetComponent<WbScoreScreen>().setType(WbMgCategoryType.VetFreetime);
				switchScreen(WbBuchhaltung.screens.SCORE);
			}
			// This closes the contentRect group opened above. Both calls sit inside the same state
			// check, so they stay balanced.
			GUI.EndGroup();
		}
	}
}
