/*
 * Shows the task list for the current sub-mission: a title, one text line and checkbox per task,
 * and a tick on each task already done. calcNewRects reads the mission from WbCampaign once per
 * appearance, and wbUpdate slides the list in and out by moving innerContentRect.x. The state
 * moves IN, then GO, then OUT, then OFF, each step advancing when fading reaches exactly 1; at the
 * end of OUT it hands over to nextScreen.
 */
using UnityEngine;

public partial class WbAufgabenScreen : WbBuchhaltungScreen {
	
	private Rect[] szenarioBackRects;
	private Rect[] checkBoxRects;
	private Rect[] hakenRects;
	private Rect HeaderRect;
	private Rect innerContentRect;
	

	private string szenarioHeaderText;
	private string[] szenarioTexte;
	/// <summary>
	/// Parallel to szenarioTexte and read by the same index in renderMe, so it must hold at least
	/// as many entries as there are trigger texts.
	/// </summary>
	private bool [] szenarioStates;
	private int numberOfSubMissions;
	private int offset = 45;
	/// <summary>
	/// Makes the layout and mission data load once per appearance instead of every frame.
	/// </summary>
	private bool isUpdated;
	
	public GUIStyle szenarioBackStyle;
	public GUIStyle checkBoxStyle;
	public GUIStyle hakenStyle;
	public GUIStyle szenarioHeaderStyle;
	
	// Card without pager; calcNewRects lays out the lines when the screen comes in
	public override void Start() {
		base.Start();
		type = screenTypes.NO_PAGER;
	}
	
	public override void wbUpdate() {
		base.wbUpdate();
        
		if(state != WbBuchhaltungScreen.states.OFF) {
	        if(state == WbBuchhaltungScreen.states.IN) {
	            // The first IN frame loads the mission data and resets innerContentRect.x to -500,
	            // the start of the slide.
	            if(!isUpdated) {
	            	calcNewRects();
	            	isUpdated = true;
	            }
				innerContentRect.x = WbGuiComponents.brrr(-500, 0, fading);
	
	            if(fading == 1) {
	                fading = 0;
	                state = WbBuchhaltungScreen.states.GO;
	            }
	        } else if(state == WbBuchhaltungScreen.states.GO) {

	        } else if(state == WbBuchhaltungScreen.states.OUT) {
				innerContentRect.x = Mathf.SmoothStep(0, 600, fading);

	            if(fading == 1) {
					fading = 0;
					// Cleared here so that the next entry reads the sub-mission again and picks up
					// any newly completed tasks.
					isUpdated = false;
	                state = WbBuchhaltungScreen.states.OFF;
	                ((WbBuchhaltung)GetComponent(typeof(WbBuchhaltung))).setScreen(nextScreen);
	            }       
	        }
        }
    }
    
	public override void renderMe (Rect contentRect) {
		
		if(state != WbBuchhaltungScreen.states.OFF) {
			base.renderMe (contentRect);
			GUI.BeginGroup(contentRect);
			GUI.BeginGroup(innerContentRect);
			
			//Draw Header
			GUI.Label(HeaderRect, szenarioHeaderText, szenarioHeaderStyle);
			
			//Draw Lines
			for(int i = 0; i < numberOfSubMissions; i++) {
				GUI.Label(szenarioBackRects[i], szenarioTexte[i], szenarioBackStyle);
				GUI.Label(checkBoxRects[i], "", checkBoxStyle);
			}

			GUI.EndGroup();
			
			// The ticks are drawn after the inner group closes, so their rects are relative to
			// contentRect and do not slide; they appear only once the list has settled in GO.
			if(state == WbBuchhaltungScreen.states.GO) {
				for(int i = 0; i < numberOfSubMissions; i++) {
					if(szenarioStates[i])
						GUI.Label(hakenRects[i], "", hakenStyle);
				}
			}
			
			GUI.EndGroup();
		}
	}
	
	// Reads the tasks of the current sub-mission and lays out one line (back, checkbox, tick) per task
	private void calcNewRects() {
		WbMission mission = WbCampaign.getInstance().getCurrentMission();
		string[] triggerTexts = mission.getCurrentSubmission().getTriggerText();
		
		szenarioHeaderText = WbTextProvider.getText(mission.getTitleId());
		szenarioStates = mission.getCurrentSubmission().getTriggerStates();
		// The line count comes from the texts alone; the states array is fetched separately and is
		// not checked against it.
		numberOfSubMissions = triggerTexts.Length;
		szenarioTexte = new string[numberOfSubMissions];
		szenarioBackRects = new Rect[numberOfSubMissions];
		checkBoxRects = new Rect[numberOfSubMissions];
		hakenRects = new Rect[numberOfSubMissions];
		
		innerContentRect = new Rect(-500, 0, 900, 534);
		HeaderRect = new Rect(215, 47, 581, 38);
		for(int i = 0; i < numberOfSubMissions; i++) {
			szenarioTexte[i] = WbTextProvider.getText(triggerTexts[i]);
			// The checkbox sits 3 px lower than the background, and the larger tick 4 px higher,
			// so the tick overlaps the box.
			szenarioBackRects[i] = new Rect(215, 110 + i * offset, 581, 40);
			checkBoxRects[i] = new Rect(165, 113 + i * offset, 34, 34);
			hakenRects[i] = new Rect(162, 106 + i * offset, 44, 40);
		}
	}
}
