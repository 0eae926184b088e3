/*
 * Serves as the hub of the WbBuchhaltung screens: seven buttons with texts from WbTextProvider
 * each call switchScreen with one target screen. During IN, wbUpdate grows each button from a
 * point at its template's centre to full size; during OUT it shrinks it back, then hands over to
 * nextScreen. On the update where IN finishes, WbGuiManager flags can send the hub straight on to
 * the tasks or prizes screen. The tasks button only exists while the campaign has a current
 * mission whose current submission returns trigger states.
 */
using UnityEngine;

public class WbMainScreen : WbBuchhaltungScreen {
	
	public GUIStyle scoreStyle;
	public GUIStyle zieleStyle;
	public GUIStyle behandelteTiereStyle;
	public GUIStyle futterStyle;
	public GUIStyle instrumentsStyle;
	public GUIStyle diplomeStyle;
	public GUIStyle preiseStyle;
	
	/// <summary>
	/// Templates hold the final layout and are never written. The right column is centred on x 600
	/// (450+150, 460+140, 470+130), with rows 60 apart going down.
	/// </summary>
	private Rect scoreRect 			= new Rect(120,240,400,50);
	private Rect zieleRect 			= new Rect(130,180,380,50);
	private Rect behandelteTiereRect= new Rect(140,120,360,50);
	private Rect futterRect 		= new Rect(150,60, 320,50);
	
	private Rect instrumentsRect 	= new Rect(450,300,300,50);
	private Rect diplomeRect 		= new Rect(460,360,280,50);
	private Rect preiseRect 		= new Rect(470,420,260,50);
	
	/// <summary>
	/// These act rects are what renderMe draws and hit-tests. They start equal to the templates and
	/// are rewritten from them on every wbUpdate call during IN or OUT.
	/// </summary>
	private Rect actScoreRect 			= new Rect(120,240,400,50);
	private Rect actZieleRect 			= new Rect(130,180,380,50);
	private Rect actBehandelteTiereRect = new Rect(140,120,360,50);
	private Rect actFutterRect 			= new Rect(150,60, 320,50);
	
	private Rect actInstrumentsRect 	= new Rect(450,300,300,50);
	private Rect actDiplomeRect 		= new Rect(460,360,280,50);
	private Rect actPreiseRect 			= new Rect(470,420,260,50);
	
	public override void wbUpdate () {
		base.wbUpdate();
		if(state!=states.OFF){
			switch(state){
				case states.IN:
					// scoreRect grows from a zero-size point at (320,265) to (120,240,400,50). The
					// other six buttons follow the same pattern with their own templates.
					actScoreRect.x = WbGuiComponents.brrr(scoreRect.x+scoreRect.width/2,scoreRect.x,fading);
					actScoreRect.y = WbGuiComponents.brrr(scoreRect.y+scoreRect.height/2,scoreRect.y,fading);
					actScoreRect.width = WbGuiComponents.brrr(0,scoreRect.width,fading);
					actScoreRect.height = WbGuiComponents.brrr(0,scoreRect.height,fading);
					
					actZieleRect.x = WbGuiComponents.brrr(zieleRect.x+zieleRect.width/2,zieleRect.x,fading);
					actZieleRect.y = WbGuiComponents.brrr(zieleRect.y+zieleRect.height/2,zieleRect.y,fading);
					actZieleRect.width = WbGuiComponents.brrr(0,zieleRect.width,fading);
					actZieleRect.height = WbGuiComponents.brrr(0,zieleRect.height,fading);
					
					actBehandelteTiereRect.x = WbGuiComponents.brrr(behandelteTiereRect.x+behandelteTiereRect.width/2,behandelteTiereRect.x,fading);
					actBehandelteTiereRect.y = WbGuiComponents.brrr(behandelteTiereRect.y+behandelteTiereRect.height/2,behandelteTiereRect.y,fading);
					actBehandelteTiereRect.width = WbGuiComponents.brrr(0,behandelteTiereRect.width,fading);
					actBehandelteTiereRect.height = WbGuiComponents.brrr(0,behandelteTiereRect.height,fading);
					
					actFutterRect.x = WbGuiComponents.brrr(futterRect.x+futterRect.width/2,futterRect.x,fading);
					actFutterRect.y = WbGuiComponents.brrr(futterRect.y+futterRect.height/2,futterRect.y,fading);
					actFutterRect.width = WbGuiComponents.brrr(0,futterRect.width,fading);
					actFutterRect.height = WbGuiComponents.brrr(0,futterRect.height,fading);
					
					actInstrumentsRect.x = WbGuiComponents.brrr(instrumentsRect.x+instrumentsRect.width/2,instrumentsRect.x,fading);
					actInstrumentsRect.y = WbGuiComponents.brrr(instrumentsRect.y+instrumentsRect.height/2,instrumentsRect.y,fading);
					actInstrumentsRect.width = WbGuiComponents.brrr(0,instrumentsRect.width,fading);
					actInstrumentsRect.height = WbGuiComponents.brrr(0,instrumentsRect.height,fading);
					
					actDiplomeRect.x = WbGuiComponents.brrr(diplomeRect.x+diplomeRect.width/2,diplomeRect.x,fading);
					actDiplomeRect.y = WbGuiComponents.brrr(diplomeRect.y+diplomeRect.height/2,diplomeRect.y,fading);
					actDiplomeRect.width = WbGuiComponents.brrr(0,diplomeRect.width,fading);
					actDiplomeRect.height = WbGuiComponents.brrr(0,diplomeRect.height,fading);
					
					actPreiseRect.x = WbGuiComponents.brrr(preiseRect.x+preiseRect.width/2,preiseRect.x,fading);
					actPreiseRect.y = WbGuiComponents.brrr(preiseRect.y+preiseRect.height/2,preiseRect.y,fading);
					actPreiseRect.width = WbGuiComponents.brrr(0,preiseRect.width,fading);
					actPreiseRect.height = WbGuiComponents.brrr(0,preiseRect.height,fading);
					// Redirects run only here, on the update where IN completes, so they start
					// after the hub has fully appeared.
					if(fading==1){
						fading = 0;
						state = states.GO;
						
						// The tasks flag is cleared after use, so later openings of the hub stay
						// on the hub.
						if(WbGuiManager.buchhaltungDirektZuTasks) {
							switchScreen(WbBuchhaltung.screens.AUFGABEN);
							WbGuiManager.buchhaltungDirektZuTasks = false;
						}
						// Any value of 0 or more sends the hub on to PREISE. This code leaves the
						// value unchanged. If both flags are set, both switchScreen calls are
						// made, tasks first.
						if(WbGuiManager.buchhaltungDirektZuPreis >= 0)
						{
							switchScreen(WbBuchhaltung.screens.PREISE);
						}
					}
					break;
				case states.GO:
					break;
				case states.OUT:
					// OUT mirrors IN with SmoothStep. At fading 0.5, scoreRect has x 220, y 252.5,
					// width 200 and height 25, still centred on (320,265).
					actScoreRect.x = Mathf.SmoothStep(scoreRect.x,scoreRect.x+scoreRect.width/2,fading);
					actScoreRect.y = Mathf.SmoothStep(scoreRect.y,scoreRect.y+scoreRect.height/2,fading);
					actScoreRect.width = Mathf.SmoothStep(scoreRect.width,0,fading);
					actScoreRect.height = Mathf.SmoothStep(scoreRect.height,0,fading);
					
					actZieleRect.x = Mathf.SmoothStep(zieleRect.x,zieleRect.x+zieleRect.width/2,fading);
					actZieleRect.y = Mathf.SmoothStep(zieleRect.y,zieleRect.y+zieleRect.height/2,fading);
					actZieleRect.width = Mathf.SmoothStep(zieleRect.width,0,fading);
					actZieleRect.height = Mathf.SmoothStep(zieleRect.height,0,fading);
					
					actBehandelteTiereRect.x = Mathf.SmoothStep(behandelteTiereRect.x,behandelteTiereRect.x+behandelteTiereRect.width/2,fading);
					actBehandelteTiereRect.y = Mathf.SmoothStep(behandelteTiereRect.y,behandelteTiereRect.y+behandelteTiereRect.height/2,fading);
					actBehandelteTiereRect.width = Mathf.SmoothStep(behandelteTiereRect.width,0,fading);
					actBehandelteTiereRect.height = Mathf.SmoothStep(behandelteTiereRect.height,0,fading);
					
					actFutterRect.x = Mathf.SmoothStep(futterRect.x,futterRect.x+futterRect.width/2,fading);
					actFutterRect.y = Mathf.SmoothStep(futterRect.y,futterRect.y+futterRect.height/2,fading);
					actFutterRect.width = Mathf.SmoothStep(futterRect.width,0,fading);
					actFutterRect.height = Mathf.SmoothStep(futterRect.height,0,fading);
					
					actInstrumentsRect.x = Mathf.SmoothStep(instrumentsRect.x,instrumentsRect.x+instrumentsRect.width/2,fading);
					actInstrumentsRect.y = Mathf.SmoothStep(instrumentsRect.y,instrumentsRect.y+instrumentsRect.height/2,fading);
					actInstrumentsRect.width = Mathf.SmoothStep(instrumentsRect.width,0,fading);
					actInstrumentsRect.height = Mathf.SmoothStep(instrumentsRect.height,0,fading);
					
					actDiplomeRect.x = Mathf.SmoothStep(diplomeRect.x,diplomeRect.x+diplomeRect.width/2,fading);
					actDiplomeRect.y = Mathf.SmoothStep(diplomeRect.y,diplomeRect.y+diplomeRect.height/2,fading);
					actDiplomeRect.width = Mathf.SmoothStep(diplomeRect.width,0,fading);
					actDiplomeRect.height = Mathf.SmoothStep(diplomeRect.height,0,fading);
					
					actPreiseRect.x = Mathf.SmoothStep(preiseRect.x,preiseRect.x+preiseRect.width/2,fading);
					actPreiseRect.y = Mathf.SmoothStep(preiseRect.y,preiseRect.y+preiseRect.height/2,fading);
					actPreiseRect.width = Mathf.SmoothStep(preiseRect.width,0,fading);
					actPreiseRect.height = Mathf.SmoothStep(preiseRect.height,0,fading);
					// Only when fading is exactly 1 does the screen go OFF and ask the
					// WbBuchhaltung component on the same GameObject to show nextScreen.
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
			
			// Element 1 of the array WbButton returns decides whether the branch runs. The last
			// argument is text looked up by a TOOLTIP key through WbTextProvider.
			if(WbGuiComponents.WbButton(actScoreRect, true, false, scoreStyle, 20,"",WbTextProvider.getText("03_00_TOOLTIP_SCORE"))[1]){
				switchScreen(WbBuchhaltung.screens.SCORE_MAIN);
			}
			// The && chain short-circuits. If there is no campaign instance, no current mission,
			// or the current submission returns null trigger states, WbButton is never called, so
			// the tasks button is neither drawn nor clickable.
			if(WbCampaign.getInstance() != null && WbCampaign.getInstance().getCurrentMission() != null && WbCampaign.getInstance().getCurrentMission().getCurrentSubmission().getTriggerStates() != null && WbGuiComponents.WbButton(actZieleRect, true, false, zieleStyle, 20, "", WbTextProvider.getText("03_00_TOOLTIP_TASKS"))[1]) {
				switchScreen(WbBuchhaltung.screens.AUFGABEN);
			}
			if(WbGuiComponents.WbButton(actBehandelteTiereRect, true, false, behandelteTiereStyle, 20, "", WbTextProvider.getText("03_00_TOOLTIP_CUREDANIMALS"))[1]){
				switchScreen(WbBuchhaltung.screens.BEHANDELTE_TIERE);
			}
			if(WbGuiComponents.WbButton(actFutterRect, true, false, futterStyle, 20, "", WbTextProvider.getText("03_00_TOOLTIP_FOODINSTOCK"))[1]){
				switchScreen(WbBuchhaltung.screens.FUTTERBESTAND);
			}
			
			if(WbGuiComponents.WbButton(actInstrumentsRect, true, false, instrumentsStyle, 20,"",WbTextProvider.getText("03_00_TOOLTIP_INSTRUMENTS"))[1]){
				switchScreen(WbBuchhaltung.screens.INSTRUMENTE);
			}
			if(WbGuiComponents.WbButton(actDiplomeRect, true, false, diplomeStyle, 20, "", WbTextProvider.getText("03_00_TOOLTIP_DIPLOM"))[1]){
				switchScreen(WbBuchhaltung.screens.DIPLOME);
			}
			// PREISE is also reached without a click, from IN completion, when
			// buchhaltungDirektZuPreis is 0 or more.
			if(WbGuiComponents.WbButton(actPreiseRect, true, false, preiseStyle, 20,"",WbTextProvider.getText("03_00_TOOLTIP_PRIZES"))[1]){
				switchScreen(WbBuchhaltung.screens.PREISE);
			}
			GUI.EndGroup();
		}
	}
}
