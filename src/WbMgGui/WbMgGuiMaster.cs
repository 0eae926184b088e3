/*
 * Drives the on-screen side of a minigame as a state machine held in guiState. Outside logic moves
 * it between phases by calling countdownStart, showPauseMenu, showResult and similar methods, and
 * polls flags such as countdownFinished, isPauseMenuExit and the start and end screen results.
 * Each frame wbUpdate advances timers and animations for the current state, and renderMe draws
 * that state with the styles from WbMgGuiStyleProvider. In the countdown, digits 3, 2, 1 grow in
 * with a beep each. The game HUD then slides in, and at the end it slides out before the end
 * screen is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbMgGuiMaster : WbGuiStateBase
{

    /// <summary>
    /// Layout of the time row in pixels, relative to displayBgRect: digits are timeWidth by
    /// timeHeight, starting at fixedTimeX and timeY.
    /// </summary>
    private float fixedTimeX = 14f;
    private float timeY = 36f;
    private float timeWidth = 20f;
    private float timeHeight = 21f;   
    public string mgNameGetString;
    public WbMgStartScreen startScreen;
    public WbMgEndScreen endScreen;
    public GameObject guiStyleProviderGameObject;
    protected WbMgGuiStyleProvider guiStyleProvider;

    public enum WbMgGuiState
    {
        GAMESTART,
        IDLE,
        PREPHASE,
        COUNTDOWN,
        FADE_IN,
        GAME,
        PAUSEMENU,
        FADE_OUT,
        RESULT
    }

    /// <summary>
    /// Defaults to GAMESTART, the first enum value, so the start screen is drawn until logic picks
    /// another state.
    /// </summary>
    protected WbMgGuiState guiState;


    public enum WbMgPauseAnimState
    {
        DARKEN,
        IN,
        BUTTONS,
        IDLE,
        OUT_EXIT,
        OUT_CONTINUE,
        UNDARKEN
    }

    protected WbMgPauseAnimState pauseState;


    /// <summary>
    /// Seconds since the countdown began; its integer part 0, 1 or 2 selects which digit is
    /// animated and drawn, and 3 ends the countdown.
    /// </summary>
    private float countdownTime;
    private string mgTime;
    private int mgPoints;

	protected Rect leftGroupRect;
	protected Rect rightGroupRect;
	protected Rect topGroupRect;
	protected Rect bottomGroupRect;

	private Rect displayBgRect;
	private Rect pointRect;
    
    private Rect countdownBgRect;
    private Rect count1Rect;
    private Rect count2Rect;
    private Rect count3Rect;
    /// <summary>
    /// Animated copies of the count rects; resetCountdown shrinks them to zero size at their
    /// target's centre, and wbUpdate grows them back.
    /// </summary>
    private Rect actCount1Rect;
    private Rect actCount2Rect;
    private Rect actCount3Rect;

    protected WbGuiManager guiManager;

    /// <summary>
    /// Set from the pause popup's answer in wbUpdate and read by logic through isPauseMenuExit and
    /// isPauseMenuContinue.
    /// </summary>
    private bool pauseMenuExit;
    private bool pauseMenuContinue;

    /// <summary>
    /// Progress of the HUD slide from 0 to 1, shared by FADE_IN and FADE_OUT.
    /// </summary>
    private float fading;

    /// <summary>
    /// X offset of each character of mgTime, computed once in Start.
    /// </summary>
    private float[] timeX;

    protected bool isCountdownFinished = false;
    
    /// <summary>
    /// Floating point popups added by addArcardePoint, updated only in GAME and drawn with the HUD.
    /// </summary>
    List<WbMgArcardePoints> arcardePointList; 
    
    
    private WbMgType mgType;
    private string mgName;
    public bool vetMinigame;	
	
	private WbMgMaster logicInstance;
	
	
	/// <summary>
	/// Make each countdown sound play once per second even though wbUpdate runs every frame;
	/// cleared by resetCountdown.
	/// </summary>
	private bool beep1Played;
	private bool beep2Played;
	private bool beep3Played;
	private bool beepGoPlayed;

    // The minigame GUI is handed to the WbGuiManager by its logic (setMiniGameGui), so it does not register itself.
    public override void Start()
    {
        // Logic is found by searching the whole object tree from the root, so the GUI must sit
        // under the same root as a WbMgMaster.
        guiManager = WbGuiManager.getInstance();
        guiStyleProvider = (WbMgGuiStyleProvider)guiStyleProviderGameObject.GetComponent(typeof(WbMgGuiStyleProvider));
        logicInstance = (WbMgMaster)transform.root.GetComponentInChildren(typeof(WbMgMaster));
        arcardePointList = new List<WbMgArcardePoints>();

        // Both slide groups cover the whole virtual screen given by the manager's aspect ratio;
        // only their y is moved.
        float width = guiManager.aspectRatio.x;
        float height = guiManager.aspectRatio.y;
        topGroupRect = new Rect(0, 0, width, height);
        bottomGroupRect = new Rect(0, 0, width, height);

        displayBgRect = new Rect(width - 300, 20, 280, 100);
        // Places the points line under the time row: 36 + 21 + 8 gives y = 65.
        pointRect = new Rect(fixedTimeX, timeY + timeHeight + 8, 252, 24);

        // time display "00:00:00": digits and colons side by side
        mgTime = WbMgMaster.ConvertTimeToString(0);
        // Digits advance x by timeWidth and colons by 6, so for 00:00:00 the offsets are 14, 34,
        // 54, 60, 80, 100, 106, 126.
        timeX = new float[mgTime.Length];
        float x = fixedTimeX;
        for (int i = 0; i < mgTime.Length; i++)
        {
            timeX[i] = x;
            x += mgTime[i] == ':' ? 6 : timeWidth;
        }

        // A 300 by 300 background and a 200 by 200 digit area, both centred; count2Rect and
        // count3Rect are struct copies of count1Rect.
        countdownBgRect = new Rect(width / 2 - 150, height / 2 - 150, 300, 300);
        count1Rect = new Rect(width / 2 - 100, height / 2 - 100, 200, 200);
        count2Rect = count1Rect;
        count3Rect = count1Rect;
        // resetCountdown derives its start rects from the count rects, so it must run after they
        // are set; resetGuiFading parks the groups off screen.
        resetCountdown();
        resetGuiFading();

        mgName = WbTextProvider.getText(mgNameGetString);
        startScreen.setMgName(mgName);
        endScreen.setMgName(mgName);
        startScreen.setVetMinigame(vetMinigame);
        endScreen.setVetMinigame(vetMinigame);
    }

    /// <summary>
    /// Per-frame step for the current state; states not listed here do nothing.
    /// </summary>
    public override void wbUpdate()
    {
        switch (guiState)
        {
            case WbMgGuiState.COUNTDOWN:
                {

                    countdownTime += Time.deltaTime;

                    // With t = countdownTime % 1, each rect eases from its current value toward
                    // its target, closing more of the gap as the second goes on.
                    switch ((int)countdownTime)
                    {
                        case 0:
                            actCount3Rect.x = Mathf.Lerp(actCount3Rect.x, count3Rect.x, countdownTime % 1);
                            actCount3Rect.y = Mathf.Lerp(actCount3Rect.y, count3Rect.y, countdownTime % 1);
                            actCount3Rect.width = Mathf.Lerp(actCount3Rect.width, count3Rect.width, countdownTime % 1);
                            actCount3Rect.height = Mathf.Lerp(actCount3Rect.height, count3Rect.height, countdownTime % 1);
							if(!beep3Played) {
								logicInstance.audioController[0].play();
								beep3Played = true;
							}
                            break;

                        case 1:
                            actCount2Rect.x = Mathf.Lerp(actCount2Rect.x, count2Rect.x, countdownTime % 1);
                            actCount2Rect.y = Mathf.Lerp(actCount2Rect.y, count2Rect.y, countdownTime % 1);
                            actCount2Rect.width = Mathf.Lerp(actCount2Rect.width, count2Rect.width, countdownTime % 1);
                            actCount2Rect.height = Mathf.Lerp(actCount2Rect.height, count2Rect.height, countdownTime % 1);
							if(!beep2Played) {
								logicInstance.audioController[0].play();
								beep2Played = true;
							}
                            break;

                        case 2:
                            actCount1Rect.x = Mathf.Lerp(actCount1Rect.x, count1Rect.x, countdownTime % 1);
                            actCount1Rect.y = Mathf.Lerp(actCount1Rect.y, count1Rect.y, countdownTime % 1);
                            actCount1Rect.width = Mathf.Lerp(actCount1Rect.width, count1Rect.width, countdownTime % 1);
                            actCount1Rect.height = Mathf.Lerp(actCount1Rect.height, count1Rect.height, countdownTime % 1);
							if(!beep1Played) {
								logicInstance.audioController[0].play();
								beep1Played = true;
							}
                            break;

                        // After three seconds the countdown hands over to FADE_IN and plays the
                        // start sound from logic once.
                        case 3:
                            guiState = WbMgGuiState.FADE_IN;
                            fading = 0;
							if(!beepGoPlayed) {
								logicInstance.playSound(1);
								beepGoPlayed = true;
							}
                            break;


                    }


                }
                break;

            case WbMgGuiState.FADE_IN:
                {
                    // Doubled delta time makes the slide take about half a second.
                    fading += Time.deltaTime * 2;

                    // Clamping lets the exact check against 1 below end the slide.
                    if (fading > 1)
                    {
                        fading = 1;
                    }

                    // Top group comes from above the screen and bottom group from below, both
                    // toward y = 0.
                    topGroupRect.y = WbGuiComponents.brrr(-Screen.height, 0, fading);
                    bottomGroupRect.y = WbGuiComponents.brrr(Screen.height, 0, fading);

                    if (fading == 1)
                    {
                        guiState = WbMgGuiState.GAME;
                    }
                }
                break;

            case WbMgGuiState.PAUSEMENU:
                {
                    // Waits while the popup is open; a true answer marks exit and keeps PAUSEMENU,
                    // a false one returns to GAME and marks continue.
                    if (!guiManager.isPopUpShown())
                    {
                        if (guiManager.getPopUpValue())
                        {
                            pauseMenuExit = true;
                        }
                        else
                        {
                            guiState = WbMgGuiState.GAME;
                            pauseMenuContinue = true;
                        }
                    }
                }
                break;          

            case WbMgGuiState.GAME:
                {    
                    // Finished popups are removed, and the rest get their update.
                    for (int i = 0; i < arcardePointList.Count; i++)
                    {
                        if (arcardePointList[i].done())
                        {
                            arcardePointList.RemoveAt(i);
                        }
                        else
                        {
                            arcardePointList[i].Update();
                        }
                    }
                }
                break;

            case WbMgGuiState.FADE_OUT:
                {
                    fading += Time.deltaTime * 2;

                    if (fading > 1)
                    {
                        fading = 1;
                    }

                    // The reverse of FADE_IN: groups leave toward the top and bottom, then the
                    // result screen is started.
                    topGroupRect.y = WbGuiComponents.brrr(0, -Screen.height, fading);
                    bottomGroupRect.y = WbGuiComponents.brrr(0, Screen.height, fading);

                    if (fading == 1)
                    {
                        guiState = WbMgGuiState.RESULT;
                        endScreen.showResultScreen();


                    }
                }
                break;
        }

    }

    /// <summary>
    /// IDLE and PREPHASE draw nothing; FADE_IN, GAME, PAUSEMENU and FADE_OUT all draw the HUD.
    /// </summary>
    public override void renderMe()
    {
        switch (guiState)
        {
            case WbMgGuiState.GAMESTART:
                {
                    startScreen.renderMe();
                }
                break;

            case WbMgGuiState.COUNTDOWN:
                {

                    renderCountdown();

                }
                break;

            case WbMgGuiState.FADE_IN:
                {

                    renderGameGui();
                }
                break;
            case WbMgGuiState.GAME:
                {

                    renderGameGui();

                }
                break;

            case WbMgGuiState.PAUSEMENU:
                {
                    renderGameGui();
                }
                break;
            case WbMgGuiState.FADE_OUT:
                {
                    renderGameGui();
                }
                break;
            case WbMgGuiState.RESULT:
                {
                    endScreen.renderMe();
                }
                break;
        }


    }




    /// <summary>
    /// The display box is nested in topGroupRect so it slides with the fade, and time and points
    /// are placed relative to the box.
    /// </summary>
    private void renderGameGui()
    {
        GUI.BeginGroup(topGroupRect);
        renderDisplayBackground();
        GUI.BeginGroup(displayBgRect);

        renderTime();

        renderPoints();
        GUI.EndGroup();
        GUI.EndGroup();
        // Arcade points are drawn after the groups are closed, so their positions are screen
        // coordinates and do not slide.
        for (int i = 0; i < arcardePointList.Count; i++)
        {
            arcardePointList[i].renderMe();
        }
    }



    private void renderDisplayBackground()
    {

        GUI.Label(displayBgRect, "", guiStyleProvider.displayBg);
    }



    private void renderPoints()
    {
        GUI.Label(pointRect, WbTextProvider.getText("13_MG_POINT_DISPLAY") + " " + mgPoints, guiStyleProvider.displayText);
    }

    /// <summary>
    /// Draws mgTime one character at a time with image styles; any character other than a digit or
    /// colon is skipped.
    /// </summary>
    private void renderTime()
    {
        for (int i = 0; i < mgTime.Length; i++)
        {
            switch (mgTime.Substring(i, 1))
            {
                case "0":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[0]);

                    }
                    break;

                case "1":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[1]);

                    }
                    break;

                case "2":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[2]);

                    }
                    break;

                case "3":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[3]);

                    }
                    break;

                case "4":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[4]);

                    }
                    break;

                case "5":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[5]);

                    }
                    break;

                case "6":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[6]);

                    }
                    break;

                case "7":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[7]);

                    }
                    break;

                case "8":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[8]);

                    }
                    break;

                case "9":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, timeWidth, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeDigit[9]);

                    }
                    break;

                // Colons are 6 pixels wide, matching the step used to build timeX.
                case ":":
                    {
                        Rect digitRect = new Rect(timeX[i], timeY, 6, timeHeight);
                        GUI.Label(digitRect, "", guiStyleProvider.timeColon);

                    }
                    break;
            }
        }
    }

    private void renderCountdown()
    {
        GUI.Label(countdownBgRect, "", guiStyleProvider.countdownBg);
		

        // Only one digit is shown per second; at 3 and beyond only the background is drawn.
        switch ((int)countdownTime)
        {
            case 0:
                GUI.Label(actCount3Rect, "", guiStyleProvider.count3);
                break;

            case 1:
                GUI.Label(actCount2Rect, "", guiStyleProvider.count2);
                break;

            case 2:
                GUI.Label(actCount1Rect, "", guiStyleProvider.count1);
                break;
        }
    }

    /// <summary>
    /// Popups are only updated during GAME, so ones added in other states stay frozen until the
    /// game runs.
    /// </summary>
    public void addArcardePoint(int points, Vector2 position)
    {
        arcardePointList.Add(new WbMgArcardePoints(points, position, guiStyleProvider.arcardePoints));
    }

    /// <summary>
    /// Starts the slide out from zero and hands the current points to the end screen; wbUpdate
    /// switches to RESULT when the slide completes.
    /// </summary>
    public void showResult()
    {
        guiState = WbMgGuiState.FADE_OUT;
		if(!vetMinigame)
			WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
			
        fading = 0;
        endScreen.setPoints(mgPoints);
    }

    public void showStartMenu()
    {
        guiState = WbMgGuiState.GAMESTART;
    }

    /// <summary>
    /// Only acts while the game is running; the vet variant only changes the popup text.
    /// </summary>
    public void showPauseMenu()
    {
        if (guiState == WbMgGuiState.GAME)
        {
            if (vetMinigame)
            {
                guiManager.showPopUp(WbTextProvider.getText("13_MG_PAUSE_HEADER"), WbTextProvider.getText("13_VET_PAUSE_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.PROFESSOR, WbPopup.itemToShow.NONE);
            }
            else
            {
                guiManager.showPopUp(WbTextProvider.getText("13_MG_PAUSE_HEADER"), WbTextProvider.getText("13_MG_PAUSE_TEXT"), WbPopup.buttonsToShow.TWO, WbPopup.characterToShow.PROFESSOR, WbPopup.itemToShow.NONE);
            }

            guiState = WbMgGuiState.PAUSEMENU;
        }
    }

    public bool isGameStarted()
    {
        return startScreen.isGameStarted();
    }

    public bool isGameCanceled()
    {
        return startScreen.isGameCanceled();
    }

    public bool isGameRestarted()
    {
        return endScreen.isGameRestarted();
    }

    /// <summary>
    /// False during FADE_IN and PAUSEMENU, so logic can hold gameplay until the HUD is in and while
    /// paused.
    /// </summary>
    public bool isGameRunning()
    {

        return guiState == WbMgGuiState.GAME;
    }

    public bool isGameExit()
    {
        return endScreen.isGameExit();
    }

    public bool isPauseMenuExit()
    {
        return pauseMenuExit;
    }

    public bool isPauseMenuContinue()
    {
        return pauseMenuContinue;
    }

    /// <summary>
    /// Clears only the continue flag, leaving the exit flag as it is.
    /// </summary>
    public void resetPauseMenu()
    {
        pauseMenuContinue = false;
    }


    /// <summary>
    /// Stays true after the countdown, since countdownTime only advances in COUNTDOWN and is
    /// cleared only by resetCountdown.
    /// </summary>
    public bool countdownFinished()
    {
        return countdownTime > 3;
    }
	
    /// <summary>
    /// Does not clear the timer, so resetCountdown must come first for a fresh three-second run.
    /// </summary>
    public void countdownStart()
    {
        guiState = WbMgGuiState.COUNTDOWN;
    }
    public void showPrephase()
    {
        guiState = WbMgGuiState.PREPHASE;
    }
	
	public void idle()
	{
		guiState = WbMgGuiState.IDLE;
	}

    public void showInGameGui()
    {
        guiState = WbMgGuiState.GAME;
    }

    public void resetEndScreen()
    {
        endScreen.resetAnimationStates();
    }

    /// <summary>
    /// Puts the groups one screen height above and below so the next FADE_IN starts off screen.
    /// </summary>
    public void resetGuiFading()
    {
        fading = 0;
        topGroupRect.y = -Screen.height;
        bottomGroupRect.y = Screen.height;
    }

    public void resetCountdown()
    {
        countdownTime = 0;
        beep1Played = false;
        beep2Played = false;
        beep3Played = false;
        beepGoPlayed = false;
        // Each animated rect starts as a point at its target's centre, e.g. (width / 2, height /
        // 2) for the centred digits.
        actCount1Rect = new Rect(count1Rect.x + count1Rect.width / 2, count1Rect.y + count1Rect.height / 2, 0, 0);
        actCount2Rect = new Rect(count2Rect.x + count2Rect.width / 2, count2Rect.y + count2Rect.height / 2, 0, 0);
        actCount3Rect = new Rect(count3Rect.x + count3Rect.width / 2, count3Rect.y + count3Rect.height / 2, 0, 0);
    }


    public void setPoints(int points)
    {
        mgPoints = points;

    }

    /// <summary>
    /// timeX is built once in Start, so later strings need the same length and colon positions to
    /// line up and stay in range.
    /// </summary>
    public void setTime(string time)
    {
        mgTime = time;
    }

    /// <summary>
    /// Passes the type on to both screens so they stay in step.
    /// </summary>
    public void setGameType(WbMgType mgType)
    {
        this.mgType = mgType;
        startScreen.setGameType(this.mgType);
        endScreen.setGameType(this.mgType);
    }


    /// <summary>
    /// Afterwards the screen references are null, so states or calls that use them must not be
    /// reached.
    /// </summary>
    public void destroy()
    {
        Object.Destroy(startScreen);
        Object.Destroy(endScreen);
        startScreen = null;
        endScreen = null;
    }
}
