/*
 * Draws immediate-mode GUI buttons and tooltips and provides two easing curves. WbButton is called
 * once per button on every OnGUI event. Static fields carry hover focus, the previous pass's
 * highest control ID and the last ID between calls, so all buttons share a single hover-focus
 * slot. When a newly hovered button takes that slot, wbUpdate later sees the change through
 * setComponentWithRumble and triggers one controller rumble. Start must have run before a ring
 * menu or trader button repaints, because their shadow styles are read through the static
 * instance.
 */
using System;
using UnityEngine;

public class WbGuiComponents : WbBaseBehaviour
{
    /// <summary>
    /// Hint passed to GUIUtility.GetControlID on every WbButton call, so all buttons draw their IDs
    /// with the same hint.
    /// </summary>
    private static int WbMTKWiiButtonhash = "MTKButtonHint".GetHashCode();
    /// <summary>
    /// Control ID of the button that currently holds hover focus; 0 means none. A button may take
    /// focus on hover only while this is 0 or already its own ID.
    /// </summary>
    public static int componentWithFocus = 0;
    /// <summary>
    /// Set together with componentWithFocus on hover and cleared when the mouse leaves that button;
    /// setComponentWithRumble compares it with lastComponentWithFocus.
    /// </summary>
    private static int newComponentWithFocus = 0;
    private static int lastComponentWithFocus = 0;
    private static WbGuiComponents instance;
    public GUIStyle ringmenueShadow;
    public GUIStyle traderButtonShadow;
    /// <summary>
    /// Shared scratch rectangle for an enlarged button; its values are overwritten on every
    /// expanded repaint.
    /// </summary>
    private static Rect buttonExpandRect = new Rect();
    /// <summary>
    /// Split point for brrr: before it the curve eases in, and after it there is one small dip of
    /// depth amplitude.
    /// </summary>
    private static float border = 0.65f;
    /// <summary>
    /// Segment ends for macHuepfHuepf, ascending within 0..1. Each segment after the first adds one
    /// dip.
    /// </summary>
    private static float[] borders = new float[4] { 0.1f, 0.35f, 0.7f, 0.9f };
    private static float amplitude = 0.025f;
    /// <summary>
    /// This relies on amplitude being initialised first, since static initialisers run in textual
    /// order; moving amplitude below this line would put 0 in the first slot.
    /// </summary>
    private static float[] amplitudes = new float[4] { amplitude, 0.035f, 0.045f, 0.01f};
    private static bool mouseOver = false;
    private static bool pressed = false;
    /// <summary>
    /// Highest control ID seen in the last completed pass of button calls, used to detect that the
    /// set of drawn buttons changed.
    /// </summary>
    private static int numberOfButtons = 0;
    private static int lastId = 0;

    public void Start()
    {
        WbGuiComponents.instance = this;
    }

    public static bool[] WbButton(Rect rect, bool isEnabled, bool hasFocus, GUIStyle buttonStyle, int expandOnFocus)
    {
        return WbGuiComponents.WbButton(rect, isEnabled, hasFocus, buttonStyle, expandOnFocus, "", "");
    }

    public static bool[] WbButton(Rect rect, bool isEnabled, bool hasFocus, GUIStyle buttonStyle, int expandOnFocus, string text)
    {
        return WbGuiComponents.WbButton(rect, isEnabled, hasFocus, buttonStyle, expandOnFocus, text, "");
    }

    /// <summary>
    /// Checks once per update whether a different button took hover focus since the last check; if
    /// so, one rumble is triggered.
    /// </summary>
    public override void wbUpdate()
    {
        WbGuiComponents.setComponentWithRumble();
    }

    public static bool[] WbButton(Rect rect, bool isEnabled, bool hasFocus, GUIStyle buttonStyle, int expandOnFocus, string text, string tooltipText)
    {
        return WbGuiComponents.WbButton(rect, isEnabled, hasFocus, buttonStyle, expandOnFocus, text, tooltipText, WbButtonType.standartButton);
    }

    /// <summary>
    /// Returns two flags. [0] is true when the mouse hovers the button, and [1] is true only on the
    /// MouseUp that completes a click inside rect. hasFocus marks a button as focused from outside
    /// and bypasses the shared hover slot. expandOnFocus is the percentage by which the drawn rect
    /// grows while the button is hovered or focused.
    /// </summary>
    public static bool[] WbButton(Rect rect, bool isEnabled, bool hasFocus, GUIStyle buttonStyle, int expandOnFocus, string text, string tooltipText, WbButtonType type)
    {
        int controlId = GUIUtility.GetControlID(WbMTKWiiButtonhash, FocusType.Passive);
        Event current = Event.current;
        // Both flags are static and reset on every call, so the returned array describes only the
        // current button.
        WbGuiComponents.mouseOver = false;
        WbGuiComponents.pressed = false;
        // The code relies on control IDs growing within one OnGUI pass, so an ID smaller than the
        // previous one means a new pass began, and lastId then holds the last pass's highest ID.
        // If that differs from the stored count, the set of buttons changed and hover focus is
        // cleared, so a stale ID cannot block every button. Example: the older pass ended at 9,
        // the last one ended at 12, and the next pass starts at 5, so focus resets.
        if (WbGuiComponents.lastId > controlId)
        {
            if (WbGuiComponents.numberOfButtons != WbGuiComponents.lastId)
                WbGuiComponents.componentWithFocus = 0;
            WbGuiComponents.numberOfButtons = WbGuiComponents.lastId;
        }
        WbGuiComponents.lastId = controlId;
        // Without external focus the button competes for the shared hover slot. With it, the
        // button only reports mouseOver when the mouse is inside and buttons aren't blocked; it
        // never takes the slot and never plays the rollover sound.
        if (!hasFocus)
        {
            if (rect.Contains(current.mousePosition))
            {
                // A button takes the slot only if the slot is free or already its own, buttons are
                // not globally blocked, and the button is enabled. The rollover sound, which is
                // the same for every type, plays only when the slot was free, so it does not
                // repeat while the mouse stays on the button.
                if ((WbGuiComponents.componentWithFocus == 0 || WbGuiComponents.componentWithFocus == controlId) && (!WbGuiManager.blockButtons && isEnabled))
                {
                    if (WbGuiComponents.componentWithFocus == 0)
                    {
                        switch (type)
                        {
                            case WbButtonType.standartButton:
                                WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
                                break;
                            case WbButtonType.discardButton:
                                WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
                                break;
                            case WbButtonType.backButton:
                                WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
                                break;
                            case WbButtonType.tastaturButton:
                                WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
                                break;
                            case WbButtonType.acceptButton:
                                WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
                                break;
                            case WbButtonType.ringmenueButton:
                                WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
                                break;
                            case WbButtonType.traderButton:
                                WbGlobalSounds.play(GlobalGuiSounds.buttonRollover);
                                break;
                        }
                    }
                    WbGuiComponents.mouseOver = true;
                    WbGuiComponents.componentWithFocus = controlId;
                    WbGuiComponents.newComponentWithFocus = controlId;
                }
            }
            else
            {
                // When the mouse is outside, the button gives up focus only if it holds it,
                // leaving another button's focus intact.
                if (WbGuiComponents.newComponentWithFocus == controlId)
                    WbGuiComponents.newComponentWithFocus = 0;
                if (WbGuiComponents.componentWithFocus == controlId)
                    WbGuiComponents.componentWithFocus = 0;
            }
        }
        else if (rect.Contains(current.mousePosition) && !WbGuiManager.blockButtons)
            WbGuiComponents.mouseOver = true;
        switch (current.type)
        {
            case EventType.MouseDown:
                if (current.button == 0)
                {
                    // A left press inside an enabled button captures hotControl and consumes the
                    // event, so buttons handled later in the same pass see it as used. It then
                    // plays the click sound for the button's type. A press elsewhere only releases
                    // hotControl if this button held it.
                    if (isEnabled && !WbGuiManager.blockButtons && rect.Contains(current.mousePosition))
                    {
                        GUIUtility.hotControl = controlId;
                        Event.current.Use();
                        switch (type)
                        {
                            case WbButtonType.standartButton:
                                WbGlobalSounds.play(GlobalGuiSounds.standartButtonClicked);
                                break;
                            case WbButtonType.discardButton:
                                WbGlobalSounds.play(GlobalGuiSounds.discardButtonClicked);
                                break;
                            case WbButtonType.backButton:
                                WbGlobalSounds.play(GlobalGuiSounds.backButtonClicked);
                                break;
                            case WbButtonType.tastaturButton:
                                WbGlobalSounds.play(GlobalGuiSounds.typeWriterButtonClicked);
                                break;
                            case WbButtonType.acceptButton:
                                WbGlobalSounds.play(GlobalGuiSounds.acceptButtonClicked);
                                break;
                            case WbButtonType.ringmenueButton:
                                WbGlobalSounds.play(GlobalGuiSounds.standartButtonClicked);
                                break;
                            case WbButtonType.traderButton:
                                WbGlobalSounds.play(GlobalGuiSounds.standartButtonClicked);
                                break;
                        }
                    }
                    else if (isEnabled && !WbGuiManager.blockButtons && GUIUtility.hotControl == controlId)
                        GUIUtility.hotControl = 0;
                    break;
                }
                break;
            case EventType.MouseUp:
                // A click counts only when the left button is released over the same button that
                // captured the press. Releasing outside just drops hotControl, so dragging off the
                // button cancels the click.
                if (current.button == 0 && GUIUtility.hotControl == controlId)
                {
                    if (isEnabled && rect.Contains(current.mousePosition))
                    {
                        GUIUtility.hotControl = 0;
                        WbGuiComponents.pressed = true;
                        Event.current.Use();
                        break;
                    }
                    if (isEnabled && GUIUtility.hotControl == controlId)
                        GUIUtility.hotControl = 0;
                    break;
                }
                break;
            case EventType.Repaint:
                // Tooltip and enlargement apply only on Repaint, and only for enabled, unblocked
                // buttons that are hovered or focused.
                if (WbGuiComponents.mouseOver || hasFocus)
                {
                    if (isEnabled && !WbGuiManager.blockButtons)
                    {
                        WbGuiManager.getInstance().setToolip(tooltipText);
                        // Example: expandOnFocus 10 on a 100x40 rect at (200,100) gives x 195, y
                        // 98, width 110 and height 44, so the button grows evenly around its
                        // centre.
                        if (expandOnFocus > 0)
                        {
                            WbGuiComponents.buttonExpandRect.x = (float)(rect.x - (double)rect.width * expandOnFocus / 100.0 / 2.0);
                            WbGuiComponents.buttonExpandRect.y = (float)(rect.y - (double)rect.height * expandOnFocus / 100.0 / 2.0);
                            WbGuiComponents.buttonExpandRect.width = (float)(rect.width + (double)rect.width * expandOnFocus / 100.0);
                            WbGuiComponents.buttonExpandRect.height = (float)(rect.height + (double)rect.height * expandOnFocus / 100.0);
                            rect = WbGuiComponents.buttonExpandRect;
                        }
                    }
                }
                // Ring menu and trader buttons first draw their shadow style with the same rect
                // and state flags, so the main style is drawn on top of it.
                if (type == WbButtonType.ringmenueButton)
                {
                    if (isEnabled)
                        WbGuiComponents.instance.ringmenueShadow.Draw(rect, text, (WbGuiComponents.mouseOver || hasFocus) && !WbGuiManager.blockButtons, GUIUtility.hotControl == controlId, isEnabled, false);
                    else
                        WbGuiComponents.instance.ringmenueShadow.Draw(rect, text, false, true, false, false);
                }
                else if (type == WbButtonType.traderButton)
                {
                    if (isEnabled)
                        WbGuiComponents.instance.traderButtonShadow.Draw(rect, text, (WbGuiComponents.mouseOver || hasFocus) && !WbGuiManager.blockButtons, GUIUtility.hotControl == controlId, isEnabled, false);
                    else
                        WbGuiComponents.instance.traderButtonShadow.Draw(rect, text, false, true, false, false);
                }
                // Disabled buttons draw with isActive set and hover, on and focus off, so they
                // always show the style's active state, independent of the mouse.
                if (isEnabled)
                {
                    buttonStyle.Draw(rect, text, (WbGuiComponents.mouseOver || hasFocus) && !WbGuiManager.blockButtons, GUIUtility.hotControl == controlId, isEnabled, false);
                    break;
                }
                buttonStyle.Draw(rect, text, false, true, false, false);
                break;
        }
        return new bool[2]{ WbGuiComponents.mouseOver, WbGuiComponents.pressed };
    }

    /// <summary>
    /// Rumbles once when hover focus moves to a different nonzero button since the last call.
    /// Moving off all buttons (0) only records the change, so returning to the same button later
    /// rumbles again.
    /// </summary>
    private static void setComponentWithRumble()
    {
        if (WbGuiComponents.lastComponentWithFocus != WbGuiComponents.newComponentWithFocus && WbGuiComponents.newComponentWithFocus != 0)
            WbInputProvider.currentProvider.controllerForceFeedback(WbForceFeedbackType.ButtonRumble);
        WbGuiComponents.lastComponentWithFocus = WbGuiComponents.newComponentWithFocus;
    }

    /// <summary>
    /// Draws a tooltip box plus an arrow whose tip sits at pos. The arrow points in direction, and
    /// the box lies on the opposite side of pos. A maxWidth of 0 means no width limit.
    /// </summary>
    public static void WbTooltip(Vector2 pos, string tooltipText, WbGuiComponents.tooltipArrowDirection direction, float maxWidth)
    {
        // Only draws on Repaint; on layout or input events the method does nothing.
        if (Event.current.type != EventType.Repaint)
            return;
        GUIStyle tooltipStyle = WbGuiManager.getInstance().getTooltipStyle();
        Vector2 textSize = tooltipStyle.CalcSize(new GUIContent(tooltipText));
        Vector2 boxPosition = Vector2.zero;
        Vector2 sideArrowSize = new Vector2(36f, 20f);
        Vector2 verticalArrowSize = new Vector2(20f, 36f);
        float height;
        float width;
        // With a limit, height is measured with wrapping at maxWidth and width is capped at it.
        // Without a limit, the single-line size is used, plus one pixel of width.
        if (maxWidth != 0f)
        {
            height = tooltipStyle.CalcHeight(new GUIContent(tooltipText), maxWidth);
            width = textSize.x > maxWidth ? maxWidth : textSize.x;
        }
        else
        {
            height = textSize.y;
            width = textSize.x + 1f;
        }
        // Example for RIGHT: with pos (500,300) and text measuring 100x20, the box lands at
        // (353,285). That leaves the 100 width, the 36 arrow width and an 11 pixel gap to the left
        // of pos, and the box is vertically centred, then raised 5.
        switch (direction)
        {
            case WbGuiComponents.tooltipArrowDirection.RIGHT:
                boxPosition = new Vector2(pos.x - width - sideArrowSize.x - 11f, pos.y - height / 2f - 5f);
                break;
            case WbGuiComponents.tooltipArrowDirection.UP:
                boxPosition = new Vector2(pos.x - width / 2f, pos.y + verticalArrowSize.y + 5f);
                break;
            case WbGuiComponents.tooltipArrowDirection.LEFT:
                boxPosition = new Vector2(pos.x + sideArrowSize.x + 8f, pos.y - height / 2f - 5f);
                break;
            case WbGuiComponents.tooltipArrowDirection.DOWN:
                boxPosition = new Vector2(pos.x - width / 2f, pos.y - height - verticalArrowSize.y - 3f);
                break;
        }
        Rect position1 = new Rect(boxPosition.x, boxPosition.y, width, height);
        // Border and overflow are set only for the box draw and zeroed afterwards, so the arrow
        // draws below use the style without them. Whatever values the shared style held before,
        // they are zero when the method returns.
        tooltipStyle.border.left = 9;
        tooltipStyle.border.right = 14;
        tooltipStyle.border.bottom = 13;
        tooltipStyle.border.top = 7;
        tooltipStyle.overflow.left = 10;
        tooltipStyle.overflow.right = 16;
        tooltipStyle.overflow.top = 5;
        tooltipStyle.overflow.bottom = 20;
        tooltipStyle.Draw(position1, tooltipText, false, false, false, false);
        tooltipStyle.border.left = 0;
        tooltipStyle.border.right = 0;
        tooltipStyle.border.top = 0;
        tooltipStyle.border.bottom = 0;
        tooltipStyle.overflow.left = 0;
        tooltipStyle.overflow.right = 0;
        tooltipStyle.overflow.top = 0;
        tooltipStyle.overflow.bottom = 0;
        // The arrow is drawn with the same style. For each direction, a different combination of
        // the four state flags selects which state background GUIStyle uses.
        switch (direction)
        {
            case WbGuiComponents.tooltipArrowDirection.RIGHT:
                Rect position2 = new Rect(pos.x - sideArrowSize.x - 1f, pos.y - sideArrowSize.y / 2f, sideArrowSize.x, sideArrowSize.y);
                tooltipStyle.Draw(position2, true, false, false, false);
                break;
            case WbGuiComponents.tooltipArrowDirection.UP:
                Rect position3 = new Rect(pos.x - verticalArrowSize.x / 2f, pos.y, verticalArrowSize.x, verticalArrowSize.y);
                tooltipStyle.Draw(position3, true, false, true, false);
                break;
            case WbGuiComponents.tooltipArrowDirection.LEFT:
                Rect position4 = new Rect(pos.x, pos.y - sideArrowSize.y / 2f, sideArrowSize.x, sideArrowSize.y);
                tooltipStyle.Draw(position4, false, false, false, true);
                break;
            case WbGuiComponents.tooltipArrowDirection.DOWN:
                Rect position5 = new Rect(pos.x - verticalArrowSize.x / 2f, pos.y - verticalArrowSize.y / 2f - 10f, verticalArrowSize.x, verticalArrowSize.y);
                tooltipStyle.Draw(position5, false, false, true, true);
                break;
        }
    }

    /// <summary>
    /// Eases from start to end. Below border the factor follows 1 - cos and rises from 0 to 1;
    /// after border it dips once by amplitude and returns to 1 at position 1. Example: position
    /// 0.325 gives about 0.293, and 0.825, the middle of the dip, gives 0.975. Negative positions
    /// count as 0, and positions above 1 are not clamped.
    /// </summary>
    public static float brrr(float start, float end, float position)
    {
        position = position < 0f ? 0f : position;
        if (position < WbGuiComponents.border)
            position = (float)(1.0 - Mathf.Sin(position / WbGuiComponents.border * (Mathf.PI / 2f) + Mathf.PI / 2f));
        else
            position = (float)(1.0 - Mathf.Sin((position - WbGuiComponents.border) / (1f - WbGuiComponents.border) * Mathf.PI) * (double)WbGuiComponents.amplitude);
        return start + (end - start) * position;
    }

    /// <summary>
    /// Uses the same ease-in as brrr up to borders[0], followed by four dips whose depths are
    /// amplitudes[0..3], one between each pair of successive borders. The factor is back at 1 at
    /// each border and at position 1. Example: 0.225 lies midway between 0.1 and 0.35, so the
    /// factor is 1 - 0.025 = 0.975.
    /// </summary>
    public static float macHuepfHuepf(float start, float end, float position)
    {
        position = position < 0f ? 0f : position;
        if (position < WbGuiComponents.borders[0])
            position = (float)(1.0 - Mathf.Sin(position / WbGuiComponents.borders[0] * (Mathf.PI / 2f) + Mathf.PI / 2f));
        else if (position < WbGuiComponents.borders[1])
            position = (float)(1.0 - Mathf.Sin((position - WbGuiComponents.borders[0]) / (WbGuiComponents.borders[1] - WbGuiComponents.borders[0]) * Mathf.PI) * (double)WbGuiComponents.amplitudes[0]);
        else if (position < WbGuiComponents.borders[2])
            position = (float)(1.0 - Mathf.Sin((position - WbGuiComponents.borders[1]) / (WbGuiComponents.borders[2] - WbGuiComponents.borders[1]) * Mathf.PI) * (double)WbGuiComponents.amplitudes[1]);
        else if (position < WbGuiComponents.borders[3])
            position = (float)(1.0 - Mathf.Sin((position - WbGuiComponents.borders[2]) / (WbGuiComponents.borders[3] - WbGuiComponents.borders[2]) * Mathf.PI) * (double)WbGuiComponents.amplitudes[2]);
        else
            position = (float)(1.0 - Mathf.Sin((position - WbGuiComponents.borders[3]) / (1f - WbGuiComponents.borders[3]) * Mathf.PI) * (double)WbGuiComponents.amplitudes[3]);
        return start + (end - start) * position;
    }

    public enum tooltipArrowDirection
    {
        LEFT,
        UP,
        RIGHT,
        DOWN,
    }
}
