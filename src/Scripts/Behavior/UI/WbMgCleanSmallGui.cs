/*
 * Draws this mini-game's two status bars on top of the base GUI and lets the game set or zero
 * their values. The vertical bar goes in the bottom group rectangle and the horizontal bar in the
 * top one, and both are drawn only in the fade-in, game, pause-menu and fade-out states.
 */
using UnityEngine;

public class WbMgCleanSmallGui : WbMgGuiMaster
{
	public WbMgStatusBarVertical statusBarVertical;
	public WbMgStatusBarHorizontal statusBarHorizontal;
	
	public override void Start()
	{
		base.Start();
		// Runs after base.Start(); only the horizontal bar has its hook activated.
		this.statusBarHorizontal.setHookActive();
	}

	public override void renderMe()
	{
		base.renderMe();

        switch (this.guiState)
        {
            case WbMgGuiState.FADE_IN:
            case WbMgGuiState.GAME:
            case WbMgGuiState.PAUSEMENU:
            case WbMgGuiState.FADE_OUT:

				// Positions inside each bar's renderMe are relative to the group rectangle opened
				// here.
				GUI.BeginGroup(this.bottomGroupRect);

				statusBarVertical.renderMe();
				
				GUI.EndGroup();

				GUI.BeginGroup (this.topGroupRect);

				statusBarHorizontal.renderMe();

				GUI.EndGroup();

                break;
        }
    }
	
	public void setStatusVertical(float statusValue)
	{
		this.statusBarVertical.setStatus(statusValue);
	}
	
	public void setStatusHorizontal(float statusValue)
	{
		this.statusBarHorizontal.setStatus(statusValue);
	}
	
	public void resetStatus()
	{
		// Both bars go back to 0, e.g. between rounds.
		this.statusBarHorizontal.setStatus(0);
		
		this.statusBarVertical.setStatus(0);
	}
}
