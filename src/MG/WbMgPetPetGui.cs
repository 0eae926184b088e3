/*
 * Draws the horizontal status bar inside topGroupRect over the base GUI while fading in, playing,
 * paused or fading out; setStatus forwards the fill value to that bar.
 */
using UnityEngine;

public class WbMgPetPetGui : WbMgGuiMaster
{

	
	public WbMgStatusBarHorizontal statusBar;

	public override void renderMe(){
		base.renderMe();
		switch(guiState){
		
		case WbMgGuiState.FADE_IN:
		case WbMgGuiState.GAME:
		case WbMgGuiState.PAUSEMENU:
		case WbMgGuiState.FADE_OUT:
			GUI.BeginGroup(topGroupRect);
        	statusBar.renderMe();
			GUI.EndGroup();
			break;
		default:			
			break;
		}
	}
	
	public void setStatus(float statusValue){
		statusBar.setStatus(statusValue);
	}
}
