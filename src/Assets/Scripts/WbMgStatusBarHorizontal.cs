/*
 * Draws a horizontal progress bar whose layout is derived from bgRect in Start; setStatus turns a
 * percentage into a bar width in pixels, and renderMe draws the bar with either the rounded
 * percentage or, once setHookActive was called and the value is above 98, a success style.
 */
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

	// Balken innerhalb des Hintergrunds: Anzeige links, Prozent-Text (oder Haken) rechts
	public void Start()
	{
		bgOverlayRect = bgRect;
		// Indicator is inset 50 units, 120 units narrower and 16 high, centred vertically; for
		// bgRect (0, 0, 400, 40) it becomes (50, 12, 280, 16), with the text placed at x 340.
		indicatorBgRect = new Rect(bgRect.x + 50, bgRect.y + (bgRect.height - 16) / 2, bgRect.width - 120, 16);
		indicatorGroupRect = indicatorBgRect;
		statusBarTextRect = new Rect(indicatorBgRect.xMax + 10, bgRect.y, 60, bgRect.height);
		successRect = statusBarTextRect;
		actSuccessRect = successRect;
		setStatus(currentProcent);
	}

	public void setStatus(float statusValue)
	{
		currentProcent = statusValue;
		// Maps 0 to 100 onto the indicator width; 50 percent of a 280-wide indicator gives 140
		// pixels. Before Start the width is 0, which is why Start applies the stored value again.
		statusWidthInPixel = indicatorGroupRect.width * currentProcent / 100;
	}
	
	public void renderMe()
	{		
		GUI.Label(bgRect, "", bg);
		GUI.Label(bgOverlayRect, "", bgOverlay);
		
		
		
		GUI.Label(indicatorBgRect, "", indicatorBg);

		// The group clips the bar to the indicator, so values above 100 do not draw past it.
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
			// The value is rounded to a whole number; 42.6 is shown as 43%.
			GUI.Label(statusBarTextRect, Mathf.Round(currentProcent)+"%", statusBarText);
		}
	}
	
	public void setHookActive()
	{
		hookActive=true;
	}
}
