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

    public void setStatus(float statusValue)
    {
        currentProcent = statusValue;
    }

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
