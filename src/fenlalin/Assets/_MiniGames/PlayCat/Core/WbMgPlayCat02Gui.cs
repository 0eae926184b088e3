using UnityEngine;

/// <summary>
/// Draws one background slot per wool, then the remaining wools on top of the first slots, left to
/// right.
/// </summary>
public class WbMgPlayCat02Gui : WbMgGuiMaster
{
	//style for wool background icon
	public GUIStyle 	woolIconBg;

	//style for wool icon
	public GUIStyle 	woolIcon;

	//Rectangle, which holds position data for the wool icon
	private Rect		woolRect;
	
	//number of wools left
	private int 		woolsLeft 		= 3;
	
	//number of wools (for displaying background icons)
	private int 		nrOfWools		= 3;

	//distance between wool listed on screen
	public float 		distanceBetweenWools = 55;
	
	
	public float yVal = 50;
	
	public WbMgStatusBarHorizontal statusBarHorizontal;

	public override void Start()
	{
		base.Start();
		// Only x changes while drawing, so y is read from yVal once here; later changes to yVal do
		// not move the icons.
		woolRect = new Rect(0, yVal, 50, 50);
	}

	
	public override void renderMe()
	{
		base.renderMe();
		//only show UI when in right state
		switch(guiState)
		{
			case WbMgGuiState.FADE_IN:
			case WbMgGuiState.GAME:
			case WbMgGuiState.PAUSEMENU:
			case WbMgGuiState.FADE_OUT:
			
				// The label rects below are relative to topGroupRect, not to the screen.
				GUI.BeginGroup(topGroupRect);
				
				//set position for wool icon rect
				woolRect.x = 28 / WbGuiManager.getInstance().aspectRatioStretchFactor;
				//set position for all wool background icons 
				for(int i=0; i < nrOfWools; i++)
				{
					// Backgrounds are drawn first so the filled icons below land on top of them.
					GUI.Label(woolRect,"",woolIconBg);
					woolRect.x += distanceBetweenWools;
				}
				
				//set position for wool icons 
				woolRect.x = 28 / WbGuiManager.getInstance().aspectRatioStretchFactor;
				// A woolsLeft above nrOfWools draws icons past the last slot; zero or a negative
				// value draws none.
				for(int i=0; i < woolsLeft; i++)
				{
					GUI.Label(woolRect,"",woolIcon);
					woolRect.x += distanceBetweenWools;
				}
				
				
				statusBarHorizontal.renderMe();
				
				GUI.EndGroup();
				break;
		}
	}

	public void setWoolsLeft (int woolsLeft)
	{
		// No clamping; the value is drawn as given.
		this.woolsLeft = woolsLeft;
	}
	
	public void setStatusHorizontal(float statusValue)
	{
		statusBarHorizontal.setStatus(statusValue);
	}
	
	public void resetStatus ()
	{
		setStatusHorizontal(0f);
	}		
	
	
	
}
