using UnityEngine;

public class WbMgStatusBarHorizontal : WbBaseBehaviour
{
	public GUIStyle bg;
	public GUIStyle bgOverlay;
	public GUIStyle indicatorBg;
	public GUIStyle indicator;
	
	public GUIStyle statusBarIcon;
	public GUIStyle statusBarText;

	public GUIStyle success;

	public Rect bgRect;
	private Rect bgOverlayRect;
	private Rect indicatorBgRect;
	private Rect indicatorGroupRect;
	
	public Rect statusBarIconRect;
	private Rect statusBarTextRect;
	private float statusWidthInPixel;

    private Rect successRect;
    private Rect actSuccessRect;
	private float successTime;

	private float currentProcent;
	
	private bool hookActive=false;

	public void setStatus(float statusValue)
	{
		currentProcent = statusValue;
	}
	
	public void renderMe()
	{		
		GUI.Label(bgRect, "", bg);
		GUI.Label(bgOverlayRect, "", bgOverlay);
		
		
		
		GUI.Label(indicatorBgRect, "", indicatorBg);

		GUI.BeginGroup(indicatorGroupRect);
			Rect curProc = new Rect(0, 0, statusWidthInPixel, 16);
			GUI.Label(curProc, "", indicator);
		GUI.EndGroup();
		
		GUI.Label(statusBarIconRect, "", statusBarIcon);

		if( currentProcent > 98 && hookActive)
		{
			GUI.Label(actSuccessRect, "", success);
           
		}
		else
		{
			GUI.Label(statusBarTextRect, Mathf.Round(currentProcent)+"%", statusBarText);
		}
	}
	
	public void setHookActive()
	{
		hookActive=true;
	}
}
