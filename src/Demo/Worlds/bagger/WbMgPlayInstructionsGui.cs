/*
 * Draws a queue of trick icons, the first large and the rest small in a row beside it, and
 * animates them with a small state machine. setActionList places the icons above the view and
 * starts a staggered drop-in. actionCorrect shrinks the first icon away, then the rest shift left.
 * wbUpdate advances these steps only in the GAME state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public class WbMgPlayInstructionsGui : WbMgGuiMaster {
	public Texture sitz;
	public Texture platz;
	public Texture pfote;
	public Texture maennchen;
	public Texture rolle_links;
	public Texture rolle_rechts;

	public enum WbMgPlayInstructionStates {Fade_In, Scale_Out, Next_Action, Idle};
	List<Rect> rectList;
	List<int> actionList;
	Dictionary<int,Texture> actions;
	WbMgPlayInstructionStates state;
	/// <summary>
	/// Animation progress, raised by twice the frame time, so going from 0 to 1 takes half a
	/// second.
	/// </summary>
	float fadeTime;
	float startX = 30;
	float startYBig = 25;
	float startYSmall = 40;
	float distanceBetweenSmall = 45;
	float distanceBetweenBig = 115;
	float iconSizeBig = 115;
	float iconSizeSmall = 45;
	Rect currentActionRect;
	bool noActionInList = true;

	// icons of the trick ids as WbMgPlayInstructions numbers them
	public override void Start () {
		base.Start ();
		rectList = new List<Rect>();
		actions = new Dictionary<int,Texture>();
		actions.Add(1, sitz);
		actions.Add(2, platz);
		actions.Add(3, rolle_links);
		actions.Add(4, rolle_rechts);
		actions.Add(5, maennchen);
		actions.Add(6, pfote);
	}

	public override void wbUpdate () {
		base.wbUpdate ();
		if (guiState == WbMgGuiMaster.WbMgGuiState.GAME) {
			if (state == WbMgPlayInstructionStates.Fade_In) {
				fadeTime += Time.deltaTime * 2;
				// Icon i lags 0.3 behind the one before it, so the drop-in ends at 1 + 0.3*(n-1):
				// 1.6 for three icons, reached after 0.8 s.
				if (fadeTime > 1.0f + 0.3f * (rectList.Count - 1)) {
					fadeTime = 1.0f + 0.3f * (rectList.Count - 1);
				}
				for (int i = 0; i < rectList.Count; i ++) {
					rectList[i] = new Rect(rectList[i].x,WbGuiComponents.brrr(-120,i == 0 ? startYBig : startYSmall, fadeTime - 0.3f * i),rectList[i].width, rectList[i].height);
				}
				if (fadeTime == 1.0f + 0.3f * (rectList.Count - 1)) {
					fadeTime = 0;
					state = WbMgPlayInstructionStates.Idle;
				}
			}
			else if (state == WbMgPlayInstructionStates.Scale_Out) {
				fadeTime += Time.deltaTime * 2;
				if (fadeTime > 1.0f) {
					fadeTime = 1.0f;
				}
				// Shrinks the first icon toward its own centre: from x 30 and width 115, x ends at
				// 87.5 and the size at 0.
				rectList[0] = new Rect(Mathf.SmoothStep(currentActionRect.x,currentActionRect.x+currentActionRect.width / 2.0f,fadeTime),
				                       Mathf.SmoothStep(currentActionRect.y,currentActionRect.y+currentActionRect.height / 2.0f,fadeTime),
				                       Mathf.SmoothStep(iconSizeBig,0.0f,fadeTime),
				                       Mathf.SmoothStep(iconSizeBig,0.0f,fadeTime));
				if (fadeTime == 1.0f) {
					fadeTime = 0.0f;
					// actionList is the caller's list, so this also shortens it; both lists drop
					// index 0 together to stay aligned.
					actionList.RemoveAt(0);
					rectList.RemoveAt(0);
					if (actionList.Count == 0) {
						state = WbMgPlayInstructionStates.Idle;
						noActionInList = true;
					}
					else {
						state = WbMgPlayInstructionStates.Next_Action;
					}
				}
			}
			else if (state == WbMgPlayInstructionStates.Next_Action) {
				fadeTime += Time.deltaTime * 2;
				if (fadeTime > 1.0f) {
					fadeTime = 1.0f;
				}
				for (int i = 0; i < rectList.Count; i++) {
					if (i > 0) {
						// Small icon i gets its current x and the next slot to the left, e.g.
						// index 1 gets 190 and 145.
						rectList[i] = new Rect(WbGuiComponents.brrr(startX + distanceBetweenBig + i * distanceBetweenSmall,startX + distanceBetweenBig + (i-1) * distanceBetweenSmall, fadeTime),
						                       rectList[i].y,
						                       rectList[i].width,
						                       rectList[i].height);
					}
					else {
						// The new first icon gets the first small slot (x 145, y 40, size 45) and
						// the big slot (x 30, y 25, size 115).
						rectList[i] = new Rect(WbGuiComponents.brrr(startX + distanceBetweenBig,startX, fadeTime),
						                       WbGuiComponents.brrr(startYSmall,startYBig,fadeTime),
						                       WbGuiComponents.brrr(iconSizeSmall,iconSizeBig,fadeTime),
						                       WbGuiComponents.brrr(iconSizeSmall,iconSizeBig,fadeTime));
					}
				}
				if (fadeTime == 1.0f) {
					fadeTime = 0.0f;
					state = WbMgPlayInstructionStates.Idle;
				}
			}
			else {
				return;
			}
		}
	}

	public override void renderMe () {
		base.renderMe ();
		// wbUpdate animates only in GAME, so in the other drawn states the icons stay still.
		if (guiState == WbMgGuiMaster.WbMgGuiState.GAME || guiState == WbMgGuiMaster.WbMgGuiState.FADE_IN || guiState == WbMgGuiMaster.WbMgGuiState.FADE_OUT || guiState == WbMgGuiMaster.WbMgGuiState.PAUSEMENU) {
			GUI.BeginGroup (topGroupRect);
			int counter = 0;
			foreach (int actionID in  actionList) {
				// rectList is read by position in actionList, so both lists need equal lengths.
				GUI.Label(rectList[counter], actions[actionID]);
				counter ++;
			}
			GUI.EndGroup ();
		}
	}

	public void setActionList(List<int> actionList) {
		noActionInList = false;
		this.actionList = actionList;
		for (int i = 0; i < this.actionList.Count; i++) {
			if (i == 0) {
				// Icons start above the group at negative y; the small ones go at x 145, 190 and
				// 235 for indices 1 to 3.
				rectList.Add(new Rect(startX, -135,iconSizeBig,iconSizeBig));
			}
			else {
				rectList.Add(new Rect(startX + (i-1) * distanceBetweenSmall + distanceBetweenBig, -120,iconSizeSmall,iconSizeSmall));
			}
		}
		state = WbMgPlayInstructionStates.Fade_In;
	}

	public void actionCorrect() {
		fadeTime = 0;
		currentActionRect = rectList[0];
		state = WbMgPlayInstructionStates.Scale_Out;
	}

	/// <summary>
	/// True at first, after reset, and once the last icon has scaled out.
	/// </summary>
	public bool readyForNewList() {
		return noActionInList;
	}

	public void reset() {
		rectList.Clear();
		fadeTime = 0;
		noActionInList = true;
		state = WbMgPlayInstructionStates.Idle;
	}
}
