using UnityEngine;

/// \brief GUI class for the feedpet game.
public class WbMgFeedPetGui : WbMgGuiMaster
{
	/// \brief Horizontal bar for the status of the target dish.
	public WbMgStatusBarHorizontal statusBarHorizontal;
	/// \brief Vertical bar for the status of the feedbag.
	public WbMgStatusBarVertical statusBarVertical;

	/*! @brief Overwrites the renderMe of the parent class WbMgGuiMaster.*/
	public override void renderMe( )
	{
		
		
		base.renderMe();
		// Bars are drawn only in these states, positioned relative to topGroupRect.
		switch( guiState )
		
		{
		case WbMgGuiMaster.WbMgGuiState.FADE_IN:
		case WbMgGuiMaster.WbMgGuiState.GAME:
		case WbMgGuiMaster.WbMgGuiState.PAUSEMENU:
		case WbMgGuiMaster.WbMgGuiState.FADE_OUT:
			GUI.BeginGroup( topGroupRect );
			statusBarVertical.renderMe();
			statusBarHorizontal.renderMe();

			GUI.EndGroup();
			break;
		}
	}
	
	/*! @brief Sets the upper barstatus of the Bag.*/
	public void setFluidLevelBag(float statusValue)
	{
		// Takes the bag level, which starts at 100.
		statusBarVertical.setStatus(statusValue);
	}
	
	/*! @brief Sets the lower barstatus of the target dish.*/
	public void setFluidLevelDish(float statusValue)
	{
		statusBarHorizontal.setStatus(statusValue);
	}
}
