/*
 * Holds the GUIStyle values used to draw the minigame screens, set in the editor, and keeps a
 * static reference to the last instance that ran Awake. WbMgGuiMaster draws time digits with
 * timeDigit[0] to timeDigit[9], so that array needs ten entries.
 */
using UnityEngine;

public class WbMgGuiStyleProvider : WbBaseBehaviour
{
    //raw styles (changable in editor)
    public GUIStyle darkBackground;
    public GUIStyle mgLogoTop;
    public GUIStyle vetLogoTop;
    public GUIStyle logoBackground;
    public GUIStyle logoOverlay;
    public GUIStyle logoHighscore;
    public GUIStyle logoTitle;
    public GUIStyle highscorePoints;
    public GUIStyle btnClosedStyle;
    public GUIStyle btnOpenStyleNormal;
    public GUIStyle btnOpenStyleRed;
    public GUIStyle backBtnStyle;
    public GUIStyle exitBtnStyle;
    public GUIStyle iluWholeBG;
    public GUIStyle iluIluBG;
    public GUIStyle iluBubble;
    public GUIStyle iluProf;
    public GUIStyle pauseBackground;
    public GUIStyle bubbleHeader;
    public GUIStyle bubbleText;
    public GUIStyle pauseHeader;
    public GUIStyle pauseText;
    public GUIStyle scrollKreuz;
    public GUIStyle scrollUpKreuz;
    public GUIStyle scrollDownKreuz;
    public GUIStyle countdownBg;
    public GUIStyle count1;
    public GUIStyle count2;
    public GUIStyle count3;
    public GUIStyle displayText;
    public GUIStyle resultBg;
    public GUIStyle displayBg;
    public GUIStyle timeColon;
    public GUIStyle[] timeDigit;
    public GUIStyle arcardePoints;
    
    
    /// <summary>
    /// Overwritten by each Awake, so with several providers the last one awakened wins.
    /// </summary>
    private static WbMgGuiStyleProvider instance;   

    
    public void Awake()
    {      
        instance = this;
    }


    /// <summary>
    /// Returns null until some provider has run Awake.
    /// </summary>
    public static WbMgGuiStyleProvider getInstance()
    {
        return instance;
    }   
}
