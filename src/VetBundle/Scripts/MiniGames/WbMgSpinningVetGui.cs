/*
 * Draws the spinning game's distance label, such as "42 m", inside the top group during the
 * fade-in, game, pause-menu and fade-out GUI states, on top of whatever the base GUI renders.
 */
using UnityEngine;

public class WbMgSpinningVetGui : WbMgGuiMaster {

	public GUIStyle spinningBG;
    public Rect spinningBGRect;
	private int spinningDistance;
	
	public override void renderMe() {
        base.renderMe();
		switch (guiState) {
            case WbMgGuiMaster.WbMgGuiState.FADE_IN: {
				GUI.BeginGroup(topGroupRect);
					GUI.Label(spinningBGRect,spinningDistance+" m",spinningBG);
				GUI.EndGroup();
                break;
            }
            case WbMgGuiMaster.WbMgGuiState.GAME: {       
				GUI.BeginGroup(topGroupRect);
					GUI.Label(spinningBGRect,spinningDistance+" m",spinningBG);
				GUI.EndGroup();
                break;
            }
            case WbMgGuiMaster.WbMgGuiState.PAUSEMENU: {       
				GUI.BeginGroup(topGroupRect);
					GUI.Label(spinningBGRect,spinningDistance+" m",spinningBG);
				GUI.EndGroup();
                break;
            }   
            case WbMgGuiMaster.WbMgGuiState.FADE_OUT: {
				GUI.BeginGroup(topGroupRect);
					GUI.Label(spinningBGRect,spinningDistance+" m",spinningBG);
				GUI.EndGroup();
                break;
            }
		}
		
	}
	
	/// <summary>
	/// The game pushes its distance here every Spinning frame and on initialization. The value is
	/// only stored until the next renderMe.
	/// </summary>
	public void setSpinningDistance(int distance){
		spinningDistance = distance;
	}
}
