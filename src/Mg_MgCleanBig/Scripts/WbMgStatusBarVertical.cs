/*
 * Draws a vertical status bar with IMGUI labels: a fill indicator clipped to an inner group
 * rectangle, plus background, border and scale styles chosen by statusType.
 */
using UnityEngine;

public class WbMgStatusBarVertical : WbBaseBehaviour
{
    private float currentProcent;
    public GUIStyle statusBorder;
    public GUIStyle statusIndicator;
    public GUIStyle statusScala;
    public GUIStyle statusBg;
    public Rect statusBgRect;
    private Rect statusIndicatorRect;
    public Rect offsetRect;
    private Rect statusIndicatorGroupRect;

    private float value;

    private Rect statusScalaRect;

    public WbMgStatusBarType statusType;

    public Rect statusBorderRect;

    // The indicator fills offsetRect (relative to the background) from below; the scala lies over the border
    public void Start()
    {
        // A setStatus call made before Start used a zero-size group, so Start recomputes the fill
        // from the stored percentage.
        statusIndicatorGroupRect = new Rect(statusBgRect.x + offsetRect.x, statusBgRect.y + offsetRect.y, offsetRect.width, offsetRect.height);
        statusScalaRect = statusBorderRect;
        setStatus(currentProcent);
    }

    public void setStatus(float statusValue)
    {
        currentProcent = statusValue;
        // Example: a group height of 200 at 25% gives value 50 and an indicator at y 150, 50 high,
        // anchored to the group's bottom.
        value = statusIndicatorGroupRect.height * currentProcent / 100;
        statusIndicatorRect = new Rect(0, statusIndicatorGroupRect.height - value, statusIndicatorGroupRect.width, value);
    }

    /// <summary>
    /// Must be called during OnGUI. Feed draws the border last, over the fill; Clean draws the
    /// scale last.
    /// </summary>
    public void renderMe()
    {
        switch (statusType)
        {
            case WbMgStatusBarType.Feed:
                GUI.Label(statusBgRect, "", statusBg);
                GUI.BeginGroup(statusIndicatorGroupRect);
                GUI.Label(statusIndicatorRect, "", statusIndicator);
                GUI.EndGroup();
                GUI.Label(statusBorderRect, "", statusBorder);
                break;

            case WbMgStatusBarType.Clean:
                GUI.Label(statusBorderRect, "", statusBorder);
                GUI.BeginGroup(statusIndicatorGroupRect);
                GUI.Label(statusIndicatorRect, "", statusIndicator);
                GUI.EndGroup();
                GUI.Label(statusScalaRect, "", statusScala);

                break;
        }
    }

    public enum WbMgStatusBarType
    {
        Feed,
        Clean
    }
}
