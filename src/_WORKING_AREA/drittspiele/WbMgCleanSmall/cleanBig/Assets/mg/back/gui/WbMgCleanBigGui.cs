using UnityEngine;
/// <summary>
/// GUI of minigame CleanBig.
/// </summary>
public class WbMgCleanBigGui : WbMgGuiMaster{
	#region attributes
	//attributes

	/// <summary>
	/// Statusbar for clean petSponge(water)
	/// </summary>
	public WbMgStatusBarVertical statusBarVerticalWater;
	
	/// <summary>
	/// Statusbar for clean petSponge(water)
	/// </summary>
	public WbMgStatusBarHorizontal statusBarHorizontalWater;
	
	/// <summary>
	/// Statusbar for clean petSponge(foam)
	/// </summary>
	public WbMgStatusBarVertical statusBarVerticalFoam;
	
	/// <summary>
	/// Statusbar for clean petSponge(foam)
	/// </summary>
	public WbMgStatusBarHorizontal statusBarHorizontalFoam;

	/// <summary>
	/// The GUI starts on the water bars, and switchStatusBar toggles between water and foam.
	/// </summary>
	private states state=states.Water;
	#endregion
	
	#region functionalGui
	/// <summary>
	/// Initialize only statusbar variables.
	/// </summary>
	public override void Start ()
	{
		base.Start();
		statusBarHorizontalWater.setHookActive();
		statusBarHorizontalFoam.setHookActive();
		
	}
	
	/// <summary>
	/// <see  cref="WbGui.renderMe()"/>
	/// </summary>
	public override void renderMe ()
	{
		base.renderMe();
		
		// The bars are drawn in the fade, game, pause and fade-out states. Any other state draws
		// only the base GUI.
		switch(this.guiState)
		{
		case WbMgGuiMaster.WbMgGuiState.FADE_IN:
		case WbMgGuiMaster.WbMgGuiState.GAME:
		case WbMgGuiMaster.WbMgGuiState.PAUSEMENU:
		case WbMgGuiMaster.WbMgGuiState.FADE_OUT:
		{
			
			// Only the bar pair of the current state is drawn: vertical in the bottom group,
			// horizontal in the top group.
			if(state==states.Water)
			{
				GUI.BeginGroup(this.bottomGroupRect);
					statusBarVerticalWater.renderMe();
				GUI.EndGroup();
				GUI.BeginGroup(this.topGroupRect);
					statusBarHorizontalWater.renderMe();
				GUI.EndGroup();
				
			}
			else if(state==states.Foam)
			{
				GUI.BeginGroup(this.bottomGroupRect);
					statusBarVerticalFoam.renderMe();
				GUI.EndGroup();
				GUI.BeginGroup(this.topGroupRect);
					statusBarHorizontalFoam.renderMe();
				GUI.EndGroup();
			}
		}break;
		}
		
	}
	/// <summary>
	/// Switchs the status bar from water to foam.
	/// </summary>
	public void switchStatusBar()
	{
		if(state==states.Water)
		{
			state=states.Foam;	
		}
		else if(state==states.Foam)
		{
			state=states.Water;
		}
	}
	
	/// <summary>
	/// Sets the vertical status of currently bars.
	/// </summary>
	/// <param name='statusValue'>
	/// Status value.
	/// </param>
	public void setStatusVertical(float statusValue)
	{
		// Values go only to the bars of the current state. The other pair keeps its last value
		// until the state is switched back.
		switch(state)
		{
		case states.Water:
		{
			statusBarVerticalWater.setStatus(statusValue);			
		}break;
		
		case states.Foam:
		{
			statusBarVerticalFoam.setStatus(statusValue);			
		}break;
		}
	}
	
	/// <summary>
	/// Sets the horizontal status of currently bars.
	/// </summary>
	/// <param name='statusValue'>
	/// Status value.
	/// </param>
	public void setStatusHorizontal(float statusValue)
	{
				
		switch(state)
		{
		case states.Water:
		{
			statusBarHorizontalWater.setStatus(statusValue);			
		}break;
		
		case states.Foam:
		{
			statusBarHorizontalFoam.setStatus(statusValue);			
		}break;
		}
	}
	#endregion
	#region helpingClasses
	
	/// <summary>
	/// Helping enumeration class. States for statusbars.
	/// </summary>
	private enum states{Water,Foam};
	#endregion
}
