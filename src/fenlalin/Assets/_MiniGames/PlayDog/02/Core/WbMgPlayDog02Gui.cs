using UnityEngine;

/// <summary>
/// Draws one background slot per ball, then the caught balls on top of the first slots.
/// </summary>
public class WbMgPlayDog02Gui : WbMgGuiMaster
{
	//style for ball background icon
	public GUIStyle 	ballBg;

	//style for ball icon	
	public GUIStyle 	ball;
	
	//number of balls already catched by the player
	private int 		ballsCatched	= 0;
	
	//Rectangle, which holds position data for the ball icon
	private Rect		ballRect;
	
	//number of balls (for displaying background icons)
	private int 		nrOfBalls		= 3;
	
	//distance between balls listed on screen
	public float		distanceBetweenBalls = 55;
	
	public override void Start()
	{
		base.Start();
		// y stays 50; only x is changed while drawing.
		ballRect = new Rect(0, 50, 50, 50);
	}
	
	
    public override void renderMe ()
	{
		base.renderMe();
		//only show UI when in right state
		switch(guiState)
		{
			case WbMgGuiState.FADE_IN:
			case WbMgGuiState.GAME:
			case WbMgGuiState.PAUSEMENU:
			case WbMgGuiState.FADE_OUT:
				GUI.BeginGroup(topGroupRect);

				ballRect.x = 33 / WbGuiManager.getInstance().aspectRatioStretchFactor;
				for(int i=0; i < nrOfBalls; i++)
				{
					GUI.Label(ballRect,"",ballBg);
					ballRect.x += distanceBetweenBalls;
				}
				
				ballRect.x = 33 / WbGuiManager.getInstance().aspectRatioStretchFactor;
				// A ballsCatched above nrOfBalls draws icons past the last slot.
				for(int i=0; i < ballsCatched; i++)
				{	
					GUI.Label(ballRect,"",ball);
					ballRect.x += distanceBetweenBalls;
				}
				
				GUI.EndGroup();
				break;
				
		}
	}	
	
	public void setBallsCatched (int ballsCatched)
	{
		this.ballsCatched = ballsCatched;
	}
	
	
}
