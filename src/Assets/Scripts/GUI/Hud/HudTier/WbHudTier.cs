/*
 * Shows a small floating name-and-health panel over every pet and slides in a larger panel with
 * all stats for one pet. wbUpdate keeps one WbSmallTierHud per entry of WbPet.petList and advances
 * each one. It also refreshes the big panel's text and bars and runs its slide animation. renderMe
 * draws the small panels and uses their return values to pick which pet the big panel shows and to
 * start or end it. The selected pet and the state are therefore set during drawing and acted on in
 * the next wbUpdate. fadeOut, hide and show pass visibility on to the small panels.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbHudTier : WbBaseBehaviour {
    public enum states {
        IN,
        GO,
        OUT,
        OFF
    }

    public WbGuiStateSounds guiStateSounds;
    public GUIStyle smallBackStyle;
    public GUIStyle bigBackStyle;
    public GUIStyle indikatorStyle;
    public GUIStyle transparentBack;
    private Rect mainGroupRect;
    private Rect mainRect;
    private Rect hungerGroupRect;
    private Rect sympathyGroupRect;
    private Rect hygieneGroupRect;
    private Rect playGroupRect;
    private Rect healthGroupRect;
    private Rect indikatorRect;
    /// <summary>
    /// The cycle is OFF, then IN (slide in), then GO (shown), then OUT (slide out), then OFF again;
    /// renderMe starts IN and OUT, and wbUpdate finishes them.
    /// </summary>
    private states state;
    private List<WbSmallTierHud> smallHuds;
    /// <summary>
    /// Rises from 0 to 1 over half a second in IN and OUT, then is reset to 0 at the switch to the
    /// next state.
    /// </summary>
    private float fading;
    private WbPet pet;
    /// <summary>
    /// Set by the first fadeOut call and never cleared here, after which show has no effect.
    /// </summary>
    private bool fadingOut;
    private string petName;
    private string entlassungText;
    private float fadeoutVelocity;
    /// <summary>
    /// Passed to each small panel as its range from the current human.
    /// </summary>
    private int distance = 1000;

    // Big panel parked left of the screen, one bar per pet value; starts OFF with no small panels
    public void Start() {
        // Empty, so the first wbUpdate that finds pets builds the small panels.
        smallHuds = new List<WbSmallTierHud>();
        state = states.OFF;
        mainGroupRect = new Rect(-135f, 180f, 135f, 230f);
        mainRect = new Rect(0f, 0f, 135f, 230f);
        // Bar groups start at width 0 and are sized from the pet's values in wbUpdate; each sits
        // 25 px below the previous one.
        sympathyGroupRect = new Rect(45f, 90f, 0f, 12f);
        hygieneGroupRect = new Rect(45f, 115f, 0f, 12f);
        playGroupRect = new Rect(45f, 140f, 0f, 12f);
        hungerGroupRect = new Rect(45f, 165f, 0f, 12f);
        healthGroupRect = new Rect(45f, 190f, 0f, 12f);
        indikatorRect = new Rect(0f, 0f, 73f, 12f);
    }

    public override void wbUpdate() {
        // Rebuilt only when the number of pets differs from the panel count, which also builds the
        // first set; new panels start OFF, so ones that were showing slide in again.
        if (smallHuds.Count != WbPet.petList.Count) {
            smallHuds = new List<WbSmallTierHud>();

            foreach (KeyValuePair<string, WbPet> current in WbPet.petList) {
                smallHuds.Add(new WbSmallTierHud(current.Value, smallBackStyle, distance, indikatorStyle));
            }
        }

        foreach (WbSmallTierHud smallHud in smallHuds) {
            smallHud.update();
        }

        // Text and bars are refreshed only while the panel is showing or animating and a pet is
        // selected.
        if (state != states.OFF && pet != null) {
            petName = WbTextProvider.getText(pet.getNameId());
            int daysToStay = pet.getDaysToStay();

            // Zero or fewer days reads as today and one as tomorrow; for example, 3 gives the
            // release text, a newline, then "3 " and the days text.
            if (daysToStay <= 0) {
                entlassungText = string.Concat(WbTextProvider.getText("14_HUD_RELEASE"), "\n", WbTextProvider.getText("14_HUD_TODAY"));
            }
            else if (daysToStay == 1) {
                entlassungText = string.Concat(WbTextProvider.getText("14_HUD_RELEASE"), "\n", WbTextProvider.getText("14_HUD_TOMORROW"));
            }
            else {
                entlassungText = string.Concat(WbTextProvider.getText("14_HUD_RELEASE"), "\n", daysToStay, " ", WbTextProvider.getText("14_HUD_DAYS"));
            }

            // Each bar group is the value times 73, the indicator width, and clips the indicator
            // to that width; for example, a value of 0.5 shows 36.5 px of the 73 px bar.
            hungerGroupRect.width = pet.getHunger() * 73f;
            sympathyGroupRect.width = pet.getSympathy() * 73f;
            hygieneGroupRect.width = pet.getHygiene() * 73f;
            playGroupRect.width = pet.getPlayValue() * 73f;
            healthGroupRect.width = pet.getHealth() * 73f;
        }

        if (state == states.IN) {
            // The exact compare works because fading is clamped to 1f below; the switch happens on
            // the frame after 1 is reached.
            if (fading == 1f) {
                state = states.GO;
                fading = 0f;
            }
            else {
                fading += Time.deltaTime * 2f;

                if (fading > 1f) {
                    fading = 1f;
                }

                // Slides from x -135, fully off the left edge, to x 30 as fading goes from 0 to 1.
                mainGroupRect.x = WbGuiComponents.brrr(-135f, 30f, fading);
            }
        }
        else if (state != states.GO) {
            if (state == states.OUT) {
                if (fading == 1f) {
                    state = states.OFF;
                    fading = 0f;
                    // Clearing the pet lets renderMe select a new one, which it does only in OFF.
                    pet = null;
                }
                else {
                    fading += Time.deltaTime * 2f;

                    if (fading > 1f) {
                        fading = 1f;
                    }

                    mainGroupRect.x = Mathf.SmoothDamp(mainGroupRect.x, -135f, ref fadeoutVelocity, 0.1f);
                }
            }
            else if (state == states.OFF) {
                // Keeps pulling the panel off screen while OFF, although it is not drawn in that
                // state.
                mainGroupRect.x = Mathf.SmoothDamp(mainGroupRect.x, -135f, ref fadeoutVelocity, 0.1f);
            }
        }
    }

    public void renderMe() {
        foreach (WbSmallTierHud current in smallHuds) {
            // A small panel returns true while its pet is highlighted or has its ring menu open;
            // such a panel opens the big panel only from OFF, so a pet picked during OUT waits
            // until the slide-out ends.
            if (current.renderMe()) {
                if (state == states.OFF) {
                    pet = current.getPet();
                    state = states.IN;
                    guiStateSounds.play(12);
                }
            }
            else if (pet == current.getPet() && state != states.OUT) {
                state = states.OUT;
                guiStateSounds.play(13);
            }
        }

        if (state != states.OFF) {
            GUI.BeginGroup(mainGroupRect);
            // Name and release text share mainRect and are drawn over each other with different
            // styles.
            GUI.Label(mainRect, petName, transparentBack);
            GUI.Label(mainRect, entlassungText, bigBackStyle);
            GUI.BeginGroup(sympathyGroupRect);
            GUI.Label(indikatorRect, "", indikatorStyle);
            GUI.EndGroup();
            GUI.BeginGroup(hygieneGroupRect);
            GUI.Label(indikatorRect, "", indikatorStyle);
            GUI.EndGroup();
            GUI.BeginGroup(playGroupRect);
            GUI.Label(indikatorRect, "", indikatorStyle);
            GUI.EndGroup();
            GUI.BeginGroup(hungerGroupRect);
            GUI.Label(indikatorRect, "", indikatorStyle);
            GUI.EndGroup();
            GUI.BeginGroup(healthGroupRect);
            GUI.Label(indikatorRect, "", indikatorStyle);
            GUI.EndGroup();
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Hides the small panels on the first call only and returns true on every call.
    /// </summary>
    public bool fadeOut() {
        if (!fadingOut) {
            fadingOut = true;
            foreach (WbSmallTierHud current in smallHuds) {
                current.hide();
            }
        }

        return true;
    }

    public void hide() {
        foreach (WbSmallTierHud current in smallHuds) {
            current.hide();
        }
    }

    public void show() {
        if (!fadingOut) {
            foreach (WbSmallTierHud current in smallHuds) {
                current.show();
            }
        }
    }

    public states getState() {
        return state;
    }
}
