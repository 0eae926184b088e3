/*
 * Animates a row of action icons for a GUI that lists the moves still to perform, with the first
 * icon drawn large and the rest small beside it. setActionList lays the icons out above the group
 * and starts a staggered entry. actionCorrect shrinks the first icon away, drops it from both
 * lists and slides the rest one slot left, with the new first icon becoming large. wbUpdate
 * advances these phases each frame only while the GUI is in its GAME state, and renderMe draws
 * texture and rectangle pairs by shared index.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMgPlayHorse02Gui : WbMgGuiMaster 
{
	public enum WbMgPlayHorse02States 
	{
		Fade_In,
		Scale_Out,
		Next_Action,
		Idle
	};

	public Texture aufbaeumen;
	public Texture kompliment;
	public Texture piaffe;
	public Texture pirouette;
	public Texture spanisch;

	/// <summary>
	/// Screen rectangles kept in the same order and count as actionList; index 0 is the large icon.
	/// </summary>
	private List<Rect> rectList;
	private List<int> actionList;
	/// <summary>
	/// Maps action ids 1 to 5 to the public textures; renderMe looks up every id of actionList
	/// here, so ids must lie in that range.
	/// </summary>
	private Dictionary<int, Texture> actions;
	private WbMgPlayHorse02States state;
	private float startX = 30;
	private float startYBig = 25;
	private float startYSmall = 40;
	private float distanceBetweenSmall = 45;
	private float distanceBetweenBig = 115;
	private float iconSizeBig = 115;
	private float iconSizeSmall = 45;
	/// <summary>
	/// Phase progress, raised by twice the frame time so a one-unit phase lasts half a second; it
	/// is set back to 0 at each phase change.
	/// </summary>
	private float fadeTime = 0;	
	private Rect currentActionRect;
	private bool noActionInList = true;

	public override void Start()
	{
		base.Start();
		rectList = new List<Rect>();
		actions = new Dictionary<int, Texture>();
		actions.Add(1, aufbaeumen);
		actions.Add(2, kompliment);
		actions.Add(3, piaffe);
		actions.Add(4, pirouette);
		actions.Add(5, spanisch);
	}

	public override void wbUpdate () 
	{
		base.wbUpdate();
		
		if(guiState == WbMgGuiState.GAME)
		{
			switch(state)
			{
				case WbMgPlayHorse02States.Fade_In:
					// Icon i is given fadeTime minus 0.3 i, so icons start 0.3 apart and the phase
					// ends at 1 + 0.3 (n - 1); with three icons that is 1.6, reached after 0.8
					// seconds.
					fadeTime += Time.deltaTime * 2;
					
					if(fadeTime > (1f + 0.3f * (rectList.Count -1)))
					{		
						fadeTime = 1f + 0.3f * (rectList.Count - 1);
					}
			
					for(int i = 0; i  < rectList.Count; ++i)
					{
						rectList[i] = new Rect(rectList[i].x, WbGuiComponents.brrr(-120, (i != 0)? startYSmall : startYBig, (fadeTime - (0.3f * i))), rectList[i].width, rectList[i].height);
					}
			
					// The exact comparison holds because the clamp above assigns this same
					// expression.
					if(fadeTime == (1f + 0.3f * (rectList.Count - 1)))
					{
						fadeTime = 0f;
						state =  WbMgPlayHorse02States.Idle;
					}
					break;
					
				case WbMgPlayHorse02States.Scale_Out:
					fadeTime += Time.deltaTime * 2;
					
					if(fadeTime > 1)
					{
						fadeTime = 1;
					}

					// Width and height ease from the large size to 0 while x and y move toward the
					// centre of the saved rectangle, so the icon shrinks on its own centre.
					rectList[0] = new Rect(Mathf.SmoothStep(currentActionRect.x, currentActionRect.x + (currentActionRect.width / 2), fadeTime), Mathf.SmoothStep(currentActionRect.y, currentActionRect.y + currentActionRect.height / 2, fadeTime), Mathf.SmoothStep(iconSizeBig, 0f, fadeTime), Mathf.SmoothStep(iconSizeBig, 0f, fadeTime));
					
					if(fadeTime == 1)
					{
						fadeTime = 0f;
						// actionList is the caller's list itself, so this also shortens it;
						// removing from both lists keeps them aligned for renderMe.
						actionList.RemoveAt(0);
						rectList.RemoveAt(0);
						
						if(actionList.Count == 0)
						{
							state = WbMgPlayHorse02States.Idle;
							noActionInList = true;
						}
						else
						{
							state = WbMgPlayHorse02States.Next_Action;
						}
					}	
					break;
						
				case WbMgPlayHorse02States.Next_Action:		
					fadeTime += Time.deltaTime * 2;
					
					if(fadeTime > 1)
					{
						fadeTime = 1;
					}
					
					// Each later icon is passed its current small-row x and the x one slot to the
					// left, e.g. 235 and 190 for index 2; icon 0 is passed the first small slot
					// and the large position and size.
					for(int i = 0; i  < rectList.Count; ++i)
					{
						if(i > 0)
						{
							rectList[i] = new Rect(WbGuiComponents.brrr((startX + distanceBetweenBig) + (i * distanceBetweenSmall), startX + distanceBetweenBig + ((i-1) * distanceBetweenSmall), fadeTime), rectList[i].y, rectList[i].width, rectList[i].height);
						}
						else
						{
							rectList[i] = new Rect(WbGuiComponents.brrr(startX + distanceBetweenBig, startX, fadeTime), WbGuiComponents.brrr(startYSmall, startYBig, fadeTime), WbGuiComponents.brrr(iconSizeSmall, iconSizeBig, fadeTime), WbGuiComponents.brrr(iconSizeSmall, iconSizeBig, fadeTime));
						}
					}
			
					if(fadeTime == 1)
					{
						fadeTime = 0f;
						state =  WbMgPlayHorse02States.Idle;
					}	
					break;
			}		
		}
	}
	
	public override void renderMe ()
	{
		base.renderMe();
		
		switch(guiState)
		{
			case WbMgGuiState.FADE_IN:
			case WbMgGuiState.GAME:
			case WbMgGuiState.PAUSEMENU:
			case WbMgGuiState.FADE_OUT:
				GUI.BeginGroup(topGroupRect);
				
				int i = 0;
				
				// A counter walks rectList in step with actionList, so both must hold the same
				// number of entries.
				foreach (int j in actionList) 
				{
					GUI.Label(rectList[i], actions[j]);
					i++;
				}
		
				GUI.EndGroup();
				break;
		}
	}

	public void setActionList(List<int> actionList)
	{
		noActionInList = false;
		// Keeps the reference, not a copy, so Scale_Out removes entries from the caller's list.
		this.actionList = actionList;
		
		for(int i = 0; i < this.actionList.Count; ++i)
		{
			if(i == 0)
			{
				// The large icon starts at y -135 and small ones at -120; small icon i sits at x
				// 30 + 115 + (i - 1) 45, e.g. 190 for i = 2.
				rectList.Add(new Rect(startX, -135, iconSizeBig, iconSizeBig));
			}
			else
			{
				rectList.Add(new Rect(startX + (i-1) * distanceBetweenSmall + distanceBetweenBig, -120, iconSizeSmall, iconSizeSmall));
			}
		}
		
		state = WbMgPlayHorse02States.Fade_In;
	}
	
	public void actionCorrect()
	{
		fadeTime = 0;
		// Saves the first icon's rectangle so Scale_Out eases from fixed values instead of from
		// the rectangle it rewrites each frame.
		currentActionRect = rectList[0];
		state = WbMgPlayHorse02States.Scale_Out;
	}
	
	public bool readyForNewList()
	{
		// Set false by setActionList and true again when Scale_Out removes the last action or
		// reset runs.
		return noActionInList;
	}

	public void reset()
	{
		rectList.Clear();
		fadeTime = 0f;
		noActionInList = true;
		state = WbMgPlayHorse02States.Idle;
	}
}
