/*
 * Runs the startup splash sequence as a timed state machine. wbUpdate advances a fading timer from
 * 0 to 1 and moves through an opening fade, then a per-screen fade in, hold and fade out, then a
 * final fade. renderMe turns the same state and timer into alpha values. Start picks the screen
 * list by language, and each screen's enum value indexes its rect and style. WbStartLoader is told
 * a screen is loaded after each non-title fade in and again after the final fade; non-title
 * screens move on only after nextScreen is called, and the title screen waits for the acknowledge
 * button.
 */
using System;
using UnityEngine;

public class WbStartupSequence : WbGuiStateBase
{
    private WbInputProvider inputProvider;
    public GUIStyle backGroundStyle;
    public GUIStyle[] startUpStyles;
    public GUIStyle titleScreenMiddleStyle;
    public GUIStyle titleScreenLeftStyle;
    public GUIStyle titleScreenRightStyle;
    public GUIStyle pressKeyStyle;
    public GUIStyle nunchuckTextStyle;
    public GUIStyle[] LogoStyle;
    private Rect[] startUpRects;
    private Rect titleScreenGroup;
    private Rect titleScreenMiddleRect;
    private Rect titleScreenLeftRect;
    private Rect titleScreenRightRect;
    private Rect pressKeyTextRect;
    private Rect LogoRect;
    /// <summary>
    /// Current phase of the sequence; fading measures the progress within it.
    /// </summary>
    private WbStartupSequence.states state;
    public WbStartupSequence.screens[] normalSequence;
    public WbStartupSequence.screens[] dutchSequence;
    /// <summary>
    /// wbUpdate and renderMe read sequenceToUse[index] directly, so the chosen array needs at least
    /// one entry.
    /// </summary>
    private WbStartupSequence.screens[] sequenceToUse;
    private int numberOfLogos;
    private int index;
    /// <summary>
    /// Set when leaving the title screen; from then on the full-screen background is no longer
    /// drawn.
    /// </summary>
    private bool backGroundOff;
    /// <summary>
    /// Blink value for the title prompt, rising from 0 to 1 and back once every two seconds.
    /// </summary>
    private float textAlpha;
    /// <summary>
    /// Progress of the current phase from 0 to 1. In GO it counts seconds instead and may exceed 1.
    /// </summary>
    private float fading;
    /// <summary>
    /// Set by nextScreen; a non-title screen needs it before it may fade out.
    /// </summary>
    private bool nextScreenAllowed;
    private bool fadeInComplete;
    private static WbStartupSequence instance;

    /// <summary>
    /// Throws WbException until Awake has stored the instance.
    /// </summary>
    public static WbStartupSequence getInstance()
    {
        if (WbStartupSequence.instance == null)
            throw new WbException("Komponente WbStartupSequence existiert noch nicht.");
        return WbStartupSequence.instance;
    }

    public void Awake()
    {
        WbStartupSequence.instance = this;
    }

    public override void Start()
    {
        this.inputProvider = WbInputProvider.currentProvider;
        this.sequenceToUse = WbTextProvider.getLanguage() == WbLanguage.Dutch ? this.dutchSequence : this.normalSequence;
        this.numberOfLogos = this.sequenceToUse.Length;
        Vector2 guiSize = WbGuiManager.getInstance().aspectRatio;
        // Seven rects, one per non-negative screens value, all the same centred 800x450 box; for
        // example, a 1280x720 GUI places each at (240,135).
        this.startUpRects = new Rect[7];
        for (int i = 0; i < this.startUpRects.Length; ++i)
            this.startUpRects[i] = new Rect((guiSize.x - 800f) / 2f, (guiSize.y - 450f) / 2f, 800f, 450f);
        this.titleScreenGroup = new Rect(0.0f, 0.0f, guiSize.x, guiSize.y);
        // Title layout uses fixed 320-wide side columns and a middle that takes the rest: at 1280
        // wide the middle is 640 wide and starts at x 320.
        this.titleScreenLeftRect = new Rect(0.0f, 0.0f, 320f, guiSize.y);
        this.titleScreenMiddleRect = new Rect(320f, 0.0f, guiSize.x - 640f, guiSize.y);
        this.titleScreenRightRect = new Rect(guiSize.x - 320f, 0.0f, 320f, guiSize.y);
        this.LogoRect = new Rect((guiSize.x - 640f) / 2f, 80f, 640f, 360f);
        this.pressKeyTextRect = new Rect(0.0f, guiSize.y - 160f, guiSize.x, 60f);
        base.Start();
    }

    public override void wbUpdate()
    {
        this.textAlpha = Mathf.PingPong(Time.time, 1f);
        if (this.state == WbStartupSequence.states.STARTING)
        {
            // Every phase follows the same pattern: add time, clamp to exactly 1 once past 1, and
            // switch phase on the next update when fading equals 1. The exact == 1f checks only
            // hold because of that clamp. This opening fade takes about one second.
            if (this.fading == 1f)
            {
                this.state = WbStartupSequence.states.FADEIN;
                this.fading = 0.0f;
            }
            else
            {
                this.fading += Time.deltaTime * 1f;
                if (this.fading <= 1f)
                    return;
                this.fading = 1f;
            }
        }
        else if (this.state == WbStartupSequence.states.FADEIN)
        {
            if (this.fading == 1f)
            {
                this.state = WbStartupSequence.states.GO;
                this.fading = 0.0f;
                this.fadeInComplete = true;
                // The title screen does not report here; every other screen tells WbStartLoader it
                // has faded in.
                if (this.sequenceToUse[this.index] != WbStartupSequence.screens.MTKSTART)
                    WbStartLoader.getInstance().screenLoaded();
            }
            else
            {
                // Fade in and fade out run at double speed, about half a second each.
                this.fading += Time.deltaTime * 2f;
                if (this.fading <= 1f)
                    return;
                this.fading = 1f;
            }
        }
        else if (this.state == WbStartupSequence.states.GO)
        {
            // The title screen leaves on the acknowledge button. Other screens need more than one
            // second of hold (fading > 1) and a prior nextScreen call. Until then fading keeps
            // counting.
            if (this.sequenceToUse[this.index] == WbStartupSequence.screens.MTKSTART && this.inputProvider.getAcknowledgeButtonDown())
                this.switchScreen();
            else if (this.fading > 1f && this.sequenceToUse[this.index] != WbStartupSequence.screens.MTKSTART && this.nextScreenAllowed)
                this.switchScreen();
            else
                this.fading += Time.deltaTime;
        }
        else if (this.state == WbStartupSequence.states.FADEOUT)
        {
            if (this.fading == 1f)
            {
                // Each screen needs its own nextScreen call before it can leave its hold.
                this.nextScreenAllowed = false;
                // Example with three screens: after index 2 fades out, index stays 2 and the final
                // fade begins, so renderMe still reads a valid entry.
                if (this.index < this.numberOfLogos - 1)
                {
                    ++this.index;
                    this.state = WbStartupSequence.states.FADEIN;
                }
                else
                    this.state = WbStartupSequence.states.FINISHING;
                this.fading = 0.0f;
            }
            else
            {
                this.fading += Time.deltaTime * 2f;
                if (this.fading <= 1f)
                    return;
                this.fading = 1f;
            }
        }
        else
        {
            // FINISHED returns here, so the sequence does nothing further once it is finished.
            if (this.state != WbStartupSequence.states.FINISHING)
                return;
            if (this.fading == 1f)
            {
                this.state = WbStartupSequence.states.FINISHED;
                this.fading = 0.0f;
                WbStartLoader.getInstance().screenLoaded();
            }
            else
            {
                this.fading += Time.deltaTime * 1f;
                if (this.fading <= 1f)
                    return;
                this.fading = 1f;
            }
        }
    }

    public override void renderMe()
    {
        // Rendering uses two alpha passes: first the background follows the opening and final
        // fades, then the screen content follows the per-screen fades.
        if (this.state == WbStartupSequence.states.STARTING)
            WbGuiManager.setGlobalAlphaValue(this.fading);
        else if (this.state == WbStartupSequence.states.FINISHING)
            WbGuiManager.setGlobalAlphaValue(1f - this.fading);
        else if (this.state == WbStartupSequence.states.FINISHED)
            WbGuiManager.setGlobalAlphaValue(0.0f);
        else
            WbGuiManager.setGlobalAlphaValue(1f);
        if (!this.backGroundOff)
            GUI.Label(new Rect(0.0f, 0.0f, Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor, Screen.height), "", this.backGroundStyle);
        WbGuiManager.setGlobalAlphaValue(1f);
        // During STARTING, FINISHING and FINISHED the screen content is drawn at alpha 0.
        if (this.state == WbStartupSequence.states.FADEIN)
            WbGuiManager.setGlobalAlphaValue(this.fading);
        else if (this.state == WbStartupSequence.states.FADEOUT)
            WbGuiManager.setGlobalAlphaValue(1f - this.fading);
        else if (this.state == WbStartupSequence.states.GO)
            WbGuiManager.setGlobalAlphaValue(1f);
        else
            WbGuiManager.setGlobalAlphaValue(0.0f);
        if (this.sequenceToUse[this.index] == WbStartupSequence.screens.MTKSTART)
        {
            GUI.BeginGroup(this.titleScreenGroup);
            GUI.Label(this.titleScreenLeftRect, "", this.titleScreenLeftStyle);
            GUI.Label(this.titleScreenMiddleRect, "", this.titleScreenMiddleStyle);
            GUI.Label(this.titleScreenRightRect, "", this.titleScreenRightStyle);
            // LogoStyle is indexed by the language enum's integer value, so it needs an entry for
            // each language value in use.
            GUI.Label(this.LogoRect, "", this.LogoStyle[(int)WbTextProvider.getLanguage()]);
            // The prompt blinks only while the title screen is in GO and waiting for input.
            if (this.state == WbStartupSequence.states.GO)
            {
                WbGuiManager.setGlobalAlphaValue(this.textAlpha);
                GUI.Label(this.pressKeyTextRect, WbTextProvider.getText("25_TEXT_PRESSABUTTON"), this.pressKeyStyle);
                WbGuiManager.setGlobalAlphaValue(1f);
            }
            GUI.EndGroup();
        }
        else if (this.sequenceToUse[this.index] == WbStartupSequence.screens.NUNCHUCK)
        {
            // startUpRects and startUpStyles are both indexed by the screen's enum value.
            GUI.Label(this.startUpRects[(int)this.sequenceToUse[this.index]], "", this.startUpStyles[(int)this.sequenceToUse[this.index]]);
            GUI.BeginGroup(this.titleScreenGroup);
            GUI.Label(this.pressKeyTextRect, WbTextProvider.getText("CONT_02"), this.nunchuckTextStyle);
            GUI.EndGroup();
        }
        else
            GUI.Label(this.startUpRects[(int)this.sequenceToUse[this.index]], "", this.startUpStyles[(int)this.sequenceToUse[this.index]]);
        // Alpha is reset to 1 so that GUI drawn after this method is not faded.
        WbGuiManager.setGlobalAlphaValue(1f);
    }

    private void switchScreen()
    {
        // Only a screen in its hold can start fading out, so triggers during fades are ignored.
        if (this.state != WbStartupSequence.states.GO)
            return;
        this.state = WbStartupSequence.states.FADEOUT;
        this.fading = 0.0f;
        if (this.sequenceToUse[this.index] != WbStartupSequence.screens.MTKSTART)
            return;
        // Leaving the title screen switches the background off for the rest of the sequence.
        this.backGroundOff = true;
    }

    /// <summary>
    /// Lets the current non-title screen move on after its hold. It also clears fadeInComplete, so
    /// screenFadedIn returns false until the next fade in completes.
    /// </summary>
    public void nextScreen()
    {
        this.nextScreenAllowed = true;
        this.fadeInComplete = false;
    }

    public bool screenFadedIn()
    {
        return this.fadeInComplete;
    }

    /// <summary>
    /// Values index startUpRects and startUpStyles. OFF is -1 and is not a valid index into either.
    /// </summary>
    public enum screens
    {
        OFF = -1,
        NINTENDO = 0,
        LORVEVEX = 1,
        VALBEZO = 2,
        ZENVAZA = 3,
        JALRAVIO = 4,
        MTKSTART = 5,
        NUNCHUCK = 6,
    }

    /// <summary>
    /// Declared in the order the sequence passes through, although wbUpdate sets each transition
    /// explicitly.
    /// </summary>
    private enum states
    {
        STARTING,
        FADEIN,
        GO,
        FADEOUT,
        FINISHING,
        FINISHED,
    }
}
