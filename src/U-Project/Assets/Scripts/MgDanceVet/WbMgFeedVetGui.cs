/*
 * Adds no drawing of its own: in the active states it opens and closes an empty group after the
 * base GUI.
 */
using UnityEngine;
public class WbMgFeedVetGui : WbMgGuiMaster {

    public WbMgFeedVetGui()
    {
    }

	public override void renderMe () {		
		base.renderMe();
		switch(guiState) {
			case WbMgGuiState.FADE_IN:
			case WbMgGuiState.GAME:
			case WbMgGuiState.PAUSEMENU:
			case WbMgGuiState.FADE_OUT:
				GUI.BeginGroup(topGroupRect);	
				GUI.EndGroup();
				break;
		}
	}
	
}
