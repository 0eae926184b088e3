/*
 * Shows a HUD card that slides in from above with four vertical bars for the current human's
 * energy, fitness, sport and free time, each with an icon and its own tooltip, plus the game date.
 * The slide runs through the cycle OFF, IN, GO, OUT: show() starts IN, wbUpdate() animates the
 * card and settles it in GO, hide() starts OUT, and wbUpdate() ends in OFF. While the card is not
 * OFF, wbUpdate() also reads the four stats and rebuilds a bar's clip rects and tooltip text only
 * when that stat changed. renderMe() draws what was last stored.
 */
using UnityEngine;

public class Wb_hud_steuerkreuz_kep_requirements : WbBaseBehaviour
{
    private enum states
    {
        IN,
        GO,
        OUT,
        OFF
    }

    /// <summary>
    /// Last value shown for each bar; starting at -1 makes the first update differ unless the stat
    /// is exactly -1, so the bars and tooltip strings are built on the first non-OFF frame.
    /// </summary>
    private float vetEnergy = -1f;

    private float vetFitness = -1f;

    private float vetSport = -1f;

    private float vetRelax = -1f;

    private Wb_hud_steuerkreuz_kep_requirements.states state;

    private float fading;

    /// <summary>
    /// Scratch value shared by all four stats; when there is no current human it is not refreshed,
    /// so a bar compares against whatever was read last, or 0 before any read.
    /// </summary>
    private float value;

    /// <summary>
    /// Vertical spacing of the four tooltips, each 85 pixels below the one before.
    /// </summary>
    private int offset = 85;

    private int globalOffset;

    private int bouncingOffset;

    public WbGuiStateSounds guiStateSounds;

    public GUIStyle back;

    public GUIStyle indicatorBack;

    public GUIStyle indicator;

    public GUIStyle energyBack;

    public GUIStyle energyIcon;

    public GUIStyle fitnessIcon;

    public GUIStyle sportIcon;

    public GUIStyle relaxIcon;

    public GUIStyle date;

    private Rect groupRect;

    private Rect actGroupRect;

    private Rect contentRect;

    /// <summary>
    /// Each bar uses a base clip group, the full 69-pixel indicator inside it, and an act clip
    /// group whose top moves down as the stat falls, so only the lower part of the bar stays
    /// visible.
    /// </summary>
    private Rect energyIndicatorGroupRect;

    private Rect energyIndicatorRect;

    private Rect energyIndicatorBackRect;

    private Rect energyBackRect;

    private Rect energyIconRect;

    private Rect actEnergyIndicatorGroupRect;

    private Rect fitnessIndicatorGroupRect;

    private Rect fitnessIndicatorRect;

    private Rect actFitnessIndicatorGroupRect;

    private Rect fitnessBackRect;

    private Rect fitnessIconRect;

    private Rect fitnessIndicatorBackRect;

    private Rect sportIndicatorGroupRect;

    private Rect sportIndicatorRect;

    private Rect actSportIndicatorGroupRect;

    private Rect sportBackRect;

    private Rect sportIconRect;

    private Rect sportIndicatorBackRect;

    private Rect relaxIndicatorGroupRect;

    private Rect relaxIndicatorRect;

    private Rect actRelaxIndicatorGroupRect;

    private Rect relaxBackRect;

    private Rect relaxIconRect;

    private Rect relaxIndicatorBackRect;

    /// <summary>
    /// Tooltip anchors in outer coordinates; x is fixed at 55 and y follows the card while it
    /// slides.
    /// </summary>
    private Vector2 energyTooltip;

    private Vector2 fitnessTooltip;

    private Vector2 sportTooltip;

    private Vector2 relaxTooltip;

    private string vetEnergyTooltipString;

    private string vetFitnessTooltipString;

    private string vetSportTooltipString;

    private string vetRelaxTooltipString;

    private Rect dateRect;

    private WbTimeSystem timeSystem = null;

    // Same card as the vet's requirements; starts OFF, parked above the screen
    public void Start()
    {
        this.state = Wb_hud_steuerkreuz_kep_requirements.states.OFF;
        this.timeSystem = WbTimeSystem.getInstance();
        this.groupRect = new Rect(10f, 20f, 270f, 420f);
        this.actGroupRect = new Rect(10f, -420f, 270f, 420f);
        this.contentRect = new Rect(0f, 84f, 64f, 310f);
        this.dateRect = new Rect(5f, 0f, 53f, 36f);
        this.energyIndicatorGroupRect = new Rect(6f, 12f, 9f, 69f);
        this.energyIndicatorRect = new Rect(0f, 0f, 9f, 69f);
        this.energyIndicatorBackRect = new Rect(6f, 12f, 9f, 69f);
        this.energyBackRect = new Rect(0f, 12f, 44f, 44f);
        this.energyIconRect = new Rect(11f, 17f, 35f, 35f);
        this.fitnessIndicatorGroupRect = new Rect(6f, 97f, 9f, 69f);
        this.fitnessIndicatorRect = new Rect(0f, 0f, 9f, 69f);
        this.fitnessIndicatorBackRect = new Rect(6f, 96f, 9f, 69f);
        this.fitnessBackRect = new Rect(0f, 97f, 44f, 44f);
        this.fitnessIconRect = new Rect(11f, 102f, 35f, 35f);
        this.sportIndicatorGroupRect = new Rect(6f, 181f, 9f, 69f);
        this.sportIndicatorRect = new Rect(0f, 0f, 9f, 69f);
        this.sportIndicatorBackRect = new Rect(6f, 180f, 9f, 69f);
        this.sportBackRect = new Rect(0f, 181f, 44f, 44f);
        this.sportIconRect = new Rect(11f, 186f, 35f, 35f);
        this.relaxIndicatorGroupRect = new Rect(6f, 265f, 9f, 69f);
        this.relaxIndicatorRect = new Rect(0f, 0f, 9f, 69f);
        this.relaxIndicatorBackRect = new Rect(6f, 264f, 9f, 69f);
        this.relaxBackRect = new Rect(0f, 265f, 44f, 44f);
        this.relaxIconRect = new Rect(11f, 270f, 35f, 35f);
        this.actEnergyIndicatorGroupRect = this.energyIndicatorGroupRect;
        this.actFitnessIndicatorGroupRect = this.fitnessIndicatorGroupRect;
        this.actSportIndicatorGroupRect = this.sportIndicatorGroupRect;
        this.actRelaxIndicatorGroupRect = this.relaxIndicatorGroupRect;
        this.energyTooltip = new Vector2(55f, 85f);
        this.fitnessTooltip = new Vector2(55f, 85f);
        this.sportTooltip = new Vector2(55f, 85f);
        this.relaxTooltip = new Vector2(55f, 85f);
    }

    /// <summary>
    /// Runs the slide and then polls the four stats. The polling also runs in GO, but not while
    /// OFF, and not in the frame where OUT turns into OFF, because of the early return there.
    /// </summary>
    public override void wbUpdate()
    {
        if (this.state != Wb_hud_steuerkreuz_kep_requirements.states.OFF)
        {
            if (this.state == Wb_hud_steuerkreuz_kep_requirements.states.IN)
            {
                this.fading += Time.deltaTime * 3f;
                if (this.fading > 1f)
                {
                    this.fading = 1f;
                }
                this.actGroupRect.y = WbGuiComponents.brrr(-420f, this.groupRect.y, this.fading);
                if (this.fading == 1f)
                {
                    this.state = Wb_hud_steuerkreuz_kep_requirements.states.GO;
                    this.fading = 0f;
                }
                // Tooltips stack from 85 pixels below the card top; with the card at y 20 they sit
                // at 105, 190, 275 and 360.
                this.energyTooltip.y = this.actGroupRect.y + 85f;
                this.fitnessTooltip.y = this.energyTooltip.y + this.offset;
                this.sportTooltip.y = this.fitnessTooltip.y + this.offset;
                this.relaxTooltip.y = this.sportTooltip.y + this.offset;
                if (Mathf.Abs(this.groupRect.y - this.actGroupRect.y) < 20f)
                {
                    this.bouncingOffset = (int)(20f - Mathf.Abs(this.groupRect.y - this.actGroupRect.y));
                }
                else
                {
                    this.bouncingOffset = 0;
                }
            }
            if (this.state == Wb_hud_steuerkreuz_kep_requirements.states.OUT)
            {
                // The end test runs before advancing, so the card is drawn one more frame fully up
                // before it becomes OFF.
                if (this.fading == 1f)
                {
                    this.state = Wb_hud_steuerkreuz_kep_requirements.states.OFF;
                    this.fading = 0f;
                    return;
                }
                this.fading += Time.deltaTime * 3f;
                if (this.fading > 1f)
                {
                    this.fading = 1f;
                }
                this.actGroupRect.y = Mathf.SmoothStep(this.groupRect.y, -420f, this.fading);
                this.energyTooltip.y = this.actGroupRect.y + 85f;
                this.fitnessTooltip.y = this.energyTooltip.y + this.offset;
                this.sportTooltip.y = this.fitnessTooltip.y + this.offset;
                this.relaxTooltip.y = this.sportTooltip.y + this.offset;
                if (Mathf.Abs(this.groupRect.y - this.actGroupRect.y) < 20f)
                {
                    this.bouncingOffset = (int)(20f - Mathf.Abs(this.groupRect.y - this.actGroupRect.y));
                }
                else
                {
                    this.bouncingOffset = 0;
                }
            }
            // getCurrentHuman() is called again for each stat, so each read checks for null on its
            // own.
            if (WbHuman.getCurrentHuman() != null)
            {
                this.value = WbHuman.getCurrentHuman().getEnergy();
            }
            // Exact float comparison; the bar and its string are rebuilt only when the stat
            // differs from the last shown value.
            if (this.vetEnergy != this.value)
            {
                this.vetEnergy = value;
                // Worked example for 0.25: the clip group starts 51.75 lower at y 63.75 and is
                // 17.25 high. The indicator is moved up 51.75 inside it, so the bar stays in place
                // and only its bottom quarter shows. A value of 1 shows the full 69 pixels, and 0
                // gives height 0.
                this.actEnergyIndicatorGroupRect.y = this.energyIndicatorGroupRect.y + (69f - 69f * this.value);
                this.actEnergyIndicatorGroupRect.height = 69f * this.value;
                this.energyIndicatorRect.y = -(69f - 69f * this.value);
                // The percentage is truncated, so 0.456 shows as 45; it is placed between the
                // localized label and the percent symbol.
                this.vetEnergyTooltipString = WbTextProvider.getText("09_HUD_SK_ENERGY") + " " + (int)(this.value * 100f) + " " + WbTextProvider.getText("00_PERCENT_SYMBOL");
            }
            if (WbHuman.getCurrentHuman() != null)
            {
                this.value = WbHuman.getCurrentHuman().getFitness();
            }
            if (this.vetFitness != this.value)
            {
                this.vetFitness = value;
                this.actFitnessIndicatorGroupRect.y = this.fitnessIndicatorGroupRect.y + (69f - 69f * this.value);
                this.actFitnessIndicatorGroupRect.height = 69f * this.value;
                this.fitnessIndicatorRect.y = -(69f - 69f * this.value);
                this.vetFitnessTooltipString = WbTextProvider.getText("09_HUD_SK_FITNESS") + " " + (int)(this.value * 100f) + " " + WbTextProvider.getText("00_PERCENT_SYMBOL");
            }
            if (WbHuman.getCurrentHuman() != null)
            {
                this.value = WbHuman.getCurrentHuman().getSport();
            }
            if (this.vetSport != this.value)
            {
                this.vetSport = value;
                this.actSportIndicatorGroupRect.y = this.sportIndicatorGroupRect.y + (69f - 69f * this.value);
                this.actSportIndicatorGroupRect.height = 69f * this.value;
                this.sportIndicatorRect.y = -(69f - 69f * this.value);
                this.vetSportTooltipString = WbTextProvider.getText("09_HUD_SK_SPORT") + " " + (int)(this.value * 100f) + " " + WbTextProvider.getText("00_PERCENT_SYMBOL");
            }
            if (WbHuman.getCurrentHuman() != null)
            {
                this.value = WbHuman.getCurrentHuman().getFreeTime();
            }
            if (this.vetRelax != this.value)
            {
                this.vetRelax = value;
                this.actRelaxIndicatorGroupRect.y = this.relaxIndicatorGroupRect.y + (69f - 69f * this.value);
                this.actRelaxIndicatorGroupRect.height = 69f * this.value;
                this.relaxIndicatorRect.y = -(69f - 69f * this.value);
                this.vetRelaxTooltipString = WbTextProvider.getText("09_HUD_SK_FREETIME") + " " + (int)(this.value * 100f) + " " + WbTextProvider.getText("00_PERCENT_SYMBOL");
            }
            // Refreshed in every non-OFF state, so setOffset() also moves a resting card.
            this.actGroupRect.x = this.groupRect.x + this.globalOffset;
        }
    }

    /// <summary>
    /// Stores the sideways shift for the next wbUpdate(), dropping the fraction toward zero.
    /// </summary>
    public void setOffset(float globalOffset)
    {
        this.globalOffset = (int)globalOffset;
    }

    /// <summary>
    /// Draws nothing while OFF; each bar's nested group clips its indicator to the height set in
    /// wbUpdate().
    /// </summary>
    public void renderMe(bool showTooltips)
    {
        if (this.state != Wb_hud_steuerkreuz_kep_requirements.states.OFF)
        {
            GUI.BeginGroup(this.actGroupRect);
            GUI.Label(this.contentRect, "", this.back);
            GUI.Label(this.energyBackRect, "", this.energyBack);
            GUI.Label(this.energyIconRect, "", this.energyIcon);
            GUI.Label(this.energyIndicatorBackRect, "", this.indicatorBack);
            // This group's rect is relative to the card group, and the indicator inside it is
            // relative to this clip group.
            GUI.BeginGroup(this.actEnergyIndicatorGroupRect);
            GUI.Label(this.energyIndicatorRect, "", this.indicator);
            GUI.EndGroup();
            // The fitness, sport and relax backgrounds reuse the energyBack style.
            GUI.Label(this.fitnessBackRect, "", this.energyBack);
            GUI.Label(this.fitnessIconRect, "", this.fitnessIcon);
            GUI.Label(this.fitnessIndicatorBackRect, "", this.indicatorBack);
            GUI.BeginGroup(this.actFitnessIndicatorGroupRect);
            GUI.Label(this.fitnessIndicatorRect, "", this.indicator);
            GUI.EndGroup();
            GUI.Label(this.sportBackRect, "", this.energyBack);
            GUI.Label(this.sportIconRect, "", this.sportIcon);
            GUI.Label(this.sportIndicatorBackRect, "", this.indicatorBack);
            GUI.BeginGroup(this.actSportIndicatorGroupRect);
            GUI.Label(this.sportIndicatorRect, "", this.indicator);
            GUI.EndGroup();
            GUI.Label(this.relaxBackRect, "", this.energyBack);
            GUI.Label(this.relaxIconRect, "", this.relaxIcon);
            GUI.Label(this.relaxIndicatorBackRect, "", this.indicatorBack);
            GUI.BeginGroup(this.actRelaxIndicatorGroupRect);
            GUI.Label(this.relaxIndicatorRect, "", this.indicator);
            GUI.EndGroup();
            GUI.Label(this.dateRect, this.timeSystem.getDate(), this.date);
            GUI.EndGroup();
            // All four tooltips are drawn after EndGroup, in outer coordinates, so the card group
            // does not clip them.
            if (showTooltips)
            {
                WbGuiComponents.WbTooltip(this.energyTooltip, this.vetEnergyTooltipString, WbGuiComponents.tooltipArrowDirection.RIGHT, 300f);
                WbGuiComponents.WbTooltip(this.fitnessTooltip, this.vetFitnessTooltipString, WbGuiComponents.tooltipArrowDirection.RIGHT, 300f);
                WbGuiComponents.WbTooltip(this.sportTooltip, this.vetSportTooltipString, WbGuiComponents.tooltipArrowDirection.RIGHT, 300f);
                WbGuiComponents.WbTooltip(this.relaxTooltip, this.vetRelaxTooltipString, WbGuiComponents.tooltipArrowDirection.RIGHT, 300f);
            }
        }
    }

    /// <summary>
    /// Starts the slide-in only from OFF, passing 6 to guiStateSounds; in any other state it
    /// returns false and changes nothing.
    /// </summary>
    public bool show()
    {
        if (this.state == Wb_hud_steuerkreuz_kep_requirements.states.OFF)
        {
            this.state = Wb_hud_steuerkreuz_kep_requirements.states.IN;
            this.guiStateSounds.play(6);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the slide-out only from GO, passing 7 to guiStateSounds; a call during IN or OUT
    /// returns false and is not remembered.
    /// </summary>
    public bool hide()
    {
        if (this.state == Wb_hud_steuerkreuz_kep_requirements.states.GO)
        {
            this.state = Wb_hud_steuerkreuz_kep_requirements.states.OUT;
            this.guiStateSounds.play(7);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Value last stored by wbUpdate(): 20 minus the distance to the resting y when that distance
    /// is under 20 pixels, else 0; it is not recomputed in GO or OFF.
    /// </summary>
    public int getBouncingOffset()
    {
        return this.bouncingOffset;
    }
}
