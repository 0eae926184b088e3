//
// Gui related code for MgPlayRabbit01
//
// ================================================================================

using UnityEngine;

public class WbMgPlayRabbit01Gui : WbMgGuiMaster
{
    //vars
    public WbMgStatusBarHorizontal statusBarHorizontalEnergy = null;

    public GUIStyle speedBackground = null;
    public GUIStyle speedIndicator = null;
    public GUIStyle speedIndicatorBg = null;

    private Rect speedBarRect;
    private Rect speedIndicatorRect;
    private Rect speedIndicatorBgRect;
    private Rect speedIndicatorGroupRect;
    

    private int currentSpeedProcent = 0;

    /// <summary>
    /// The group rect starts with width 0, so the speed bar is empty until setStatusSpeed is
    /// called.
    /// </summary>
    public override void Start()
    {
        base.Start();
        speedBarRect = new Rect(900, 40, 320, 40);
        speedIndicatorBgRect = new Rect(10, 10, 300, 20);
        speedIndicatorGroupRect = new Rect(10, 10, 0, 20);
        speedIndicatorRect = new Rect(0, 0, 300, 20);
    }

    public override void renderMe()
    {

        base.renderMe();

        // The energy and speed bars are drawn only in these four states, inside the top group.
        switch (guiState)
        {
            case WbMgGuiState.FADE_IN:
            case WbMgGuiState.GAME:
            case WbMgGuiState.PAUSEMENU:
            case WbMgGuiState.FADE_OUT:

                //BeginGroup for topGroup
                GUI.BeginGroup(topGroupRect);

                statusBarHorizontalEnergy.renderMe();

                renderSpeedStatus();
                

                //EndGroup for topGroup
                GUI.EndGroup();
                
                break;
        } 
    }
 
    //
    //statusbar methods
    //
    
    public void setStatusHorizontal(float statusValue)
    {
        statusBarHorizontalEnergy.setStatus(statusValue);
    }
    
    public void setStatusSpeed(float statusValue)
    {
        //update internal counter and correct counter, if necessary
        currentSpeedProcent = (int)statusValue;

        if (currentSpeedProcent > 100)
        {
            currentSpeedProcent = 100;
        }
        else if (currentSpeedProcent < 0)
        {
            currentSpeedProcent = 0;
        }

        //the indicator group shows the part of the bar that belongs to the speed
        speedIndicatorGroupRect.width = speedIndicatorRect.width * currentSpeedProcent / 100;
    }

    public void renderSpeedStatus()
    {
        //draw background
        GUI.Label(speedBarRect, "", speedBackground);

        //BeginGroup speedBar
        GUI.BeginGroup(speedBarRect);

        //draw background indicator
        GUI.Label(speedIndicatorBgRect, "", speedIndicatorBg);

        //BeginGroup indicator
        GUI.BeginGroup(speedIndicatorGroupRect);

        //draw indicator label
        GUI.Label(speedIndicatorRect, "", speedIndicator);

        //End indicator and speedBar Groups
        GUI.EndGroup();
        // Closes the indicator group and then the speed bar group. The calls must stay paired with
        // the two BeginGroup calls.
        GUI.EndGroup();

    }
}
