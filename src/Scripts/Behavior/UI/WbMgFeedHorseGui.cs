/*
 * Draws the feed-horse mini-game's two hay bars inside the top group rectangle, over the base GUI,
 * in the fade-in, game, pause-menu and fade-out states. The vertical bar shows the bale's hay
 * level and the horizontal bar shows the cratch's level.
 */
using UnityEngine;

public class WbMgFeedHorseGui : WbMgGuiMaster
{
    public WbMgStatusBarHorizontal statusBarHorizontal;

	public WbMgStatusBarVertical statusBarVertical;

	public override void renderMe()
	{
		base.renderMe();

        switch (this.guiState)
        {
            case WbMgGuiState.FADE_IN:
            case WbMgGuiState.GAME:
            case WbMgGuiState.PAUSEMENU:
            case WbMgGuiState.FADE_OUT:

				GUI.BeginGroup (this.topGroupRect);

				this.statusBarVertical.renderMe();

				statusBarHorizontal.renderMe();

				GUI.EndGroup();

                break;
        }
    }
	
	public void setHayLevelBale(float statusValue)
	{
		this.statusBarVertical.setStatus(statusValue);
	}
	
	public void setHayLevelCratch(float statusValue)
	{
		this.statusBarHorizontal.setStatus(statusValue);
	}
}
