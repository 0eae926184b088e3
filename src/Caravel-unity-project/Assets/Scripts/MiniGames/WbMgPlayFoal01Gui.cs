/*
 * Draws a sliding round banner on top of the shared mini-game GUI. newRound counts the round,
 * calls showPrephase and starts a slide-in from y -300 to the screen centre; hideRound starts a
 * slide-out to the bottom edge, after which the banner is hidden. The slides advance only while
 * guiState is PREPHASE, and the banner is drawn in PREPHASE and PAUSEMENU.
 */
using UnityEngine;

public class WbMgPlayFoal01Gui : WbMgGuiMaster
{
    private enum RoundDisplayStates
    {
        IN,
        IDLE,
        OUT,
    }

    private int round;
    private bool roundVisible;
    private float fadeTime;

    public GUIStyle[] roundStyles;
    public GUIStyle roundTextStyle;
    private Rect roundRect;
    private Rect actRoundRect;
    public Rect actRoundTextRect;

    private RoundDisplayStates roundState;

    public WbMgPlayFoal01Gui()
    {
    }

    public override void Start()
    {
        base.Start();
        // Rundenanzeige in der Bildmitte, zu Beginn oberhalb des Bildes
        roundRect = new Rect(Screen.width / 2f - 112, Screen.height / 2f - 112, 224, 224);
        actRoundRect = new Rect(roundRect.x, -300, roundRect.width, roundRect.height);
    }

    public override void wbUpdate()
    {
        base.wbUpdate();

        #region roundStates
        if (guiState == WbMgGuiState.PREPHASE)
        {
            switch (roundState)
            {
                case RoundDisplayStates.IN:
                    // fadeTime rises by 2 per second, so each slide takes half a second; it is
                    // clamped to exactly 1 so the == 1 test ends the slide.
                    fadeTime += Time.deltaTime * 2f;
                    if (fadeTime > 1f)
                    {
                        fadeTime = 1f;
                    }
                    actRoundRect.y = WbGuiComponents.brrr(-300, roundRect.y, fadeTime);
                    if (fadeTime == 1f)
                    {
                        fadeTime = 0f;
                        actRoundRect.y = roundRect.y;
                        roundState = RoundDisplayStates.IDLE;
                    }
                    break;
                case RoundDisplayStates.OUT:
                    fadeTime += Time.deltaTime * 2f;
                    if (fadeTime > 1f)
                    {
                        fadeTime = 1f;
                    }
                    // SmoothStep eases from the centred y down to Screen.height, the bottom edge;
                    // roundVisible is cleared at the end.
                    actRoundRect.y = Mathf.SmoothStep(Screen.height / 2f - 112, Screen.height, fadeTime);
                    if (fadeTime == 1f)
                    {
                        fadeTime = 0f;
                        roundVisible = false;
                        roundState = RoundDisplayStates.IDLE;
                    }
                    break;
            }
        }
        #endregion
    }

    public override void renderMe()
    {
        base.renderMe();

        if (guiState == WbMgGuiState.PREPHASE || guiState == WbMgGuiState.PAUSEMENU)
        {
            renderRound();
        }
    }

    public void renderRound()
    {
        if (roundVisible == true)
        {
            // roundStyles[round - 1] needs newRound called since resetRound and one style per
            // round; the text rect is relative to the banner because of the group.
            GUI.Label(actRoundRect, "", roundStyles[round - 1]);
            GUI.BeginGroup(actRoundRect);
            GUI.Label(actRoundTextRect, WbTextProvider.getText("13_MG_PLAY_FOAL_01_ROUND"), roundTextStyle);
            GUI.EndGroup();
        }
    }

    public void newRound()
    {
        round++;
        roundState = RoundDisplayStates.IN;
        showPrephase();
        roundVisible = true;
        fadeTime = 0.0f;
    }

    public void hideRound()
    {
        roundState = RoundDisplayStates.OUT;
    }
    public void resetRound()
    {
        // WbMgPlayFoal01 calls this on reset, so the next newRound shows round 1.
        round = 0;
    }
}
