/*
 * Shows a HUD card that slides in from above with six animal rows of four activity icons, lit
 * according to the keeper's current task, plus the game date and one tooltip. show() moves the
 * card from OFF to IN and stores the tooltip text. wbUpdate() animates the card down and settles
 * it in GO, hide() moves GO to OUT, and wbUpdate() then slides the card back up and finally sets
 * OFF. renderMe() draws nothing while OFF and otherwise draws the positions that wbUpdate() last
 * stored. setOffset() shifts the card sideways, and getBouncingOffset() exposes a value that grows
 * as the card nears its resting height.
 */
using UnityEngine;

public class Wb_hud_steuerkreuz_kep_attributes : WbBaseBehaviour
{
    /// <summary>
    /// Card lifecycle: OFF is hidden, IN slides in, GO rests in place and OUT slides out; only
    /// show() leaves OFF and only hide() leaves GO.
    /// </summary>
    private enum states
    {
        IN,
        GO,
        OUT,
        OFF
    }

    private WbTimeSystem timeSystem = null;

    private Wb_hud_steuerkreuz_kep_attributes.states state;

    /// <summary>
    /// Progress of the current slide from 0 to 1, advanced by 3 per second, so a slide takes about
    /// a third of a second; it is reset to 0 when IN turns into GO and when OUT turns into OFF.
    /// </summary>
    private float fading;

    /// <summary>
    /// Vertical distance in pixels between rows; row i is drawn i * 59 below row 0, so the pig row
    /// (i = 5) sits 295 pixels lower.
    /// </summary>
    private int offset = 59;

    /// <summary>
    /// Horizontal shift added to groupRect.x each frame while the card is not OFF; setOffset() sets
    /// it, truncated to whole pixels.
    /// </summary>
    private int globalOffset;

    /// <summary>
    /// 0 while the card is 20 or more pixels from its resting y, otherwise 20 minus that distance,
    /// so it rises toward 20 as the card settles; it is not recomputed in GO or OFF and keeps its
    /// last value there.
    /// </summary>
    private int bouncingOffset;

    /// <summary>
    /// Text of the single tooltip; it is only refreshed when show() is called, so a task change
    /// while the card stays open shows up only after the next show() call.
    /// </summary>
    private string toolTipText;

    public WbGuiStateSounds guiStateSounds;

    public GUIStyle back;

    public GUIStyle seperator;

    public GUIStyle date;

    public GUIStyle cleaning;

    public GUIStyle palming;

    public GUIStyle feeding;

    public GUIStyle playing;

    public GUIStyle cleaningOff;

    public GUIStyle palmingOff;

    public GUIStyle feedingOff;

    public GUIStyle playingOff;

    public GUIStyle cat;

    public GUIStyle dog;

    public GUIStyle horse;

    public GUIStyle foal;

    public GUIStyle rabbit;

    public GUIStyle pig;

    /// <summary>
    /// Base positions of the four activity icons in row 0, inside the card group; the act copies
    /// below get their y moved per row while drawing, so these stay untouched.
    /// </summary>
    private Rect cleaningRect;

    private Rect palmingRect;

    private Rect feedingRect;

    private Rect playingRect;

    private Rect actCleaningRect;

    private Rect actPalmingRect;

    private Rect actFeedingRect;

    private Rect actPlayingRect;

    private Rect catRect;

    private Rect dogRect;

    private Rect horseRect;

    private Rect foalRect;

    private Rect rabbitRect;

    private Rect pigRect;

    /// <summary>
    /// Tooltip anchor in outer screen coordinates; x stays at 245 and y follows the card, 60 pixels
    /// below its top, while it slides.
    /// </summary>
    private Vector2 tooltip;

    /// <summary>
    /// Resting position of the card; actGroupRect is the position actually drawn and starts at y
    /// -420, so the 420-high card ends exactly at the top edge and is fully hidden.
    /// </summary>
    private Rect groupRect;

    private Rect actGroupRect;

    private Rect contentRect;

    private Rect dateRect;

    private Rect seperatorRect;

    private Rect actSeperatorRect;

    // Six pen rows (cat, dog, horse, foal, rabbit, pig) of four task icons; starts OFF, parked above the screen
    public void Start()
    {
        this.state = Wb_hud_steuerkreuz_kep_attributes.states.OFF;
        this.timeSystem = WbTimeSystem.getInstance();
        this.groupRect = new Rect(10f, 20f, 270f, 420f);
        this.actGroupRect = new Rect(10f, -420f, 270f, 420f);
        this.contentRect = new Rect(0f, 27f, 240f, 360f);
        this.dateRect = new Rect(5f, 0f, 53f, 36f);
        this.seperatorRect = new Rect(0f, 84f, 240f, 4f);
        this.actSeperatorRect = this.seperatorRect;
        this.cleaningRect = new Rect(55f, 38f, 40f, 40f);
        this.playingRect = new Rect(100f, 38f, 40f, 40f);
        this.palmingRect = new Rect(145f, 38f, 40f, 40f);
        this.feedingRect = new Rect(190f, 38f, 40f, 40f);
        this.actCleaningRect = this.cleaningRect;
        this.actPlayingRect = this.playingRect;
        this.actPalmingRect = this.palmingRect;
        this.actFeedingRect = this.feedingRect;
        this.catRect = new Rect(6f, 28f, 41f, 50f);
        this.dogRect = new Rect(6f, 28f + this.offset, 41f, 50f);
        this.horseRect = new Rect(6f, 28f + 2 * this.offset, 41f, 50f);
        this.foalRect = new Rect(6f, 28f + 3 * this.offset, 41f, 50f);
        this.rabbitRect = new Rect(6f, 28f + 4 * this.offset, 41f, 50f);
        this.pigRect = new Rect(6f, 28f + 5 * this.offset, 41f, 50f);
        this.tooltip = new Vector2(245f, 32f);
    }

    /// <summary>
    /// Advances the slide once per call; in GO only the x shift is refreshed, and in OFF nothing
    /// changes.
    /// </summary>
    public override void wbUpdate()
    {
        if (this.state != Wb_hud_steuerkreuz_kep_attributes.states.OFF)
        {
            if (this.state == Wb_hud_steuerkreuz_kep_attributes.states.IN)
            {
                // IN: fading is clamped to 1 so the exact transition test below can match.
                this.fading += Time.deltaTime * 3f;
                if (this.fading > 1f)
                {
                    this.fading = 1f;
                }
                // The card's y comes from WbGuiComponents.brrr, given the start -420, the target
                // groupRect.y and the clamped progress.
                this.actGroupRect.y = WbGuiComponents.brrr(-420f, this.groupRect.y, this.fading);
                // The switch to GO happens in the same frame that fading reaches 1, after y was
                // already set with the full progress.
                if (this.fading == 1f)
                {
                    this.state = Wb_hud_steuerkreuz_kep_attributes.states.GO;
                    this.fading = 0f;
                }
                // The tooltip rides along with the card so it stays next to it during the slide.
                this.tooltip.y = this.actGroupRect.y + 60f;
                // Worked example: a card at y 8 with a resting y of 20 has distance 12, so
                // bouncingOffset = (int)(20 - 12) = 8; at a distance of 20 or more it is 0.
                if (Mathf.Abs(this.groupRect.y - this.actGroupRect.y) < 20f)
                {
                    this.bouncingOffset = (int)(20f - Mathf.Abs(this.groupRect.y - this.actGroupRect.y));
                }
                else
                {
                    this.bouncingOffset = 0;
                }
            }
            // IN can never turn into OUT within one call, because only hide() sets OUT and hide()
            // requires GO.
            if (this.state == Wb_hud_steuerkreuz_kep_attributes.states.OUT)
            {
                // Unlike IN, the end test runs before advancing, so once fading hits 1 the card is
                // drawn one more frame fully up before the state becomes OFF; the early return
                // also skips the x update below.
                if (this.fading == 1f)
                {
                    this.state = Wb_hud_steuerkreuz_kep_attributes.states.OFF;
                    this.fading = 0f;
                    return;
                }
                this.fading += Time.deltaTime * 3f;
                if (this.fading > 1f)
                {
                    this.fading = 1f;
                }
                // Mathf.SmoothStep eases from the resting y to -420. For example, fading 0.5 gives
                // 20 + 0.5 * (-440) = -200. Fading 0.1 is eased to 0.028, which gives y of about
                // 7.68, so bouncingOffset becomes (int)(20 - 12.32) = 7.
                this.actGroupRect.y = Mathf.SmoothStep(this.groupRect.y, -420f, this.fading);
                this.tooltip.y = this.actGroupRect.y + 60f;
                if (Mathf.Abs(this.groupRect.y - this.actGroupRect.y) < 20f)
                {
                    this.bouncingOffset = (int)(20f - Mathf.Abs(this.groupRect.y - this.actGroupRect.y));
                }
                else
                {
                    this.bouncingOffset = 0;
                }
            }
            // Applied in every non-OFF state, so setOffset() also moves a resting card; the y
            // values stay as they are in GO.
            this.actGroupRect.x = this.groupRect.x + this.globalOffset;
        }
    }

    /// <summary>
    /// Stores the sideways shift for the next wbUpdate(); the cast drops the fraction toward zero,
    /// so 12.7 becomes 12 and -3.5 becomes -3.
    /// </summary>
    public void setOffset(float globalOffset)
    {
        this.globalOffset = (int)globalOffset;
    }

    /// <summary>
    /// Draws the card with Unity's immediate-mode GUI; everything between BeginGroup and EndGroup
    /// is placed relative to actGroupRect, so only the group moves during the slide.
    /// </summary>
    public void renderMe(bool showTooltips)
    {
        if (this.state != Wb_hud_steuerkreuz_kep_attributes.states.OFF)
        {
            GUI.BeginGroup(this.actGroupRect);
            // The background is drawn first so that the rows, icons and date are painted over it.
            GUI.Label(this.contentRect, "", this.back);
            // Six rows, one per animal, in the order cat, dog, horse, foal, rabbit, pig.
            for (int i = 0; i < 6; i++)
            {
                // Five separators for six rows: the one for row i sits at 84 + i * 59, that is 84,
                // 143, 202, 261 and 320, and row 5 gets none.
                if (i <= 4)
                {
                    this.actSeperatorRect.y = this.seperatorRect.y + i * this.offset;
                    GUI.Label(this.actSeperatorRect, "", this.seperator);
                }
                // Every case draws the same four icons in the order cleaning, playing, palming,
                // feeding, each in its lit style or its Off style, and then the row's animal
                // picture.
                switch (i)
                {
                    case 0:
                        // The shared act rect is moved to this row, e.g. row 0 puts the icons at y
                        // 38 and row 3 at 38 + 177 = 215.
                        this.actCleaningRect.y = this.cleaningRect.y + i * this.offset;
                        // An icon is lit when the keeper's task is this row's pen, which lights
                        // all four icons of that row, or when the task is that icon's activity,
                        // which lights that column in every row.
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.CatPen ||
												WbKeeper.getInstance().getTask() == WbKeeperTask.Cleaning)
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaning);
                        }
                        else
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaningOff);
                        }

                        this.actPlayingRect.y = this.playingRect.y + i * this.offset;
												if (WbKeeper.getInstance().getTask() == WbKeeperTask.CatPen ||
												WbKeeper.getInstance().getTask() == WbKeeperTask.Playing)
                        {
                            GUI.Label(this.actPlayingRect, "", this.playing);
                        }
                        else
                        {
                            GUI.Label(this.actPlayingRect, "", this.playingOff);
                        }

                        this.actPalmingRect.y = this.palmingRect.y + i * this.offset;
												if (WbKeeper.getInstance().getTask() == WbKeeperTask.CatPen ||
												WbKeeper.getInstance().getTask() == WbKeeperTask.Petting)
                        {
                            GUI.Label(this.actPalmingRect, "", this.palming);
                        }
                        else
                        {
                            GUI.Label(this.actPalmingRect, "", this.palmingOff);
                        }

                        this.actFeedingRect.y = this.feedingRect.y + i * this.offset;
												if (WbKeeper.getInstance().getTask() == WbKeeperTask.CatPen ||
												WbKeeper.getInstance().getTask() == WbKeeperTask.Feeding)
                        {
                            GUI.Label(this.actFeedingRect, "", this.feeding);
                        }
                        else
                        {
                            GUI.Label(this.actFeedingRect, "", this.feedingOff);
                        }

                        // Animal pictures have fixed rects set in Start(), so they need no per-row
                        // adjustment.
                        GUI.Label(this.catRect, "", this.cat);
                        break;
                    case 1:
                        this.actCleaningRect.y = this.cleaningRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.DogPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Cleaning)
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaning);
                        }
                        else
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaningOff);
                        }

                        this.actPlayingRect.y = this.playingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.DogPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Playing)
                        {
                            GUI.Label(this.actPlayingRect, "", this.playing);
                        }
                        else
                        {
                            GUI.Label(this.actPlayingRect, "", this.playingOff);
                        }

                        this.actPalmingRect.y = this.palmingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.DogPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Petting)
                        {
                            GUI.Label(this.actPalmingRect, "", this.palming);
                        }
                        else
                        {
                            GUI.Label(this.actPalmingRect, "", this.palmingOff);
                        }

                        this.actFeedingRect.y = this.feedingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.DogPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Feeding)
                        {
                            GUI.Label(this.actFeedingRect, "", this.feeding);
                        }
                        else
                        {
                            GUI.Label(this.actFeedingRect, "", this.feedingOff);
                        }

                        GUI.Label(this.dogRect, "", this.dog);
                        break;
                    // The horse and foal rows both test HorseFoalPen, so that task lights both
                    // rows together.
                    case 2:
                        this.actCleaningRect.y = this.cleaningRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Cleaning)
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaning);
                        }
                        else
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaningOff);
                        }

                        this.actPlayingRect.y = this.playingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Playing)
                        {
                            GUI.Label(this.actPlayingRect, "", this.playing);
                        }
                        else
                        {
                            GUI.Label(this.actPlayingRect, "", this.playingOff);
                        }

                        this.actPalmingRect.y = this.palmingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Petting)
                        {
                            GUI.Label(this.actPalmingRect, "", this.palming);
                        }
                        else
                        {
                            GUI.Label(this.actPalmingRect, "", this.palmingOff);
                        }

                        this.actFeedingRect.y = this.feedingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Feeding)
                        {
                            GUI.Label(this.actFeedingRect, "", this.feeding);
                        }
                        else
                        {
                            GUI.Label(this.actFeedingRect, "", this.feedingOff);
                        }

                        GUI.Label(this.horseRect, "", this.horse);
                        break;
                    // Same tests as the horse row, with every icon drawn 59 pixels lower.
                    case 3:
                        this.actCleaningRect.y = this.cleaningRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Cleaning)
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaning);
                        }
                        else
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaningOff);
                        }

                        this.actPlayingRect.y = this.playingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Playing)
                        {
                            GUI.Label(this.actPlayingRect, "", this.playing);
                        }
                        else
                        {
                            GUI.Label(this.actPlayingRect, "", this.playingOff);
                        }

                        this.actPalmingRect.y = this.palmingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Petting)
                        {
                            GUI.Label(this.actPalmingRect, "", this.palming);
                        }
                        else
                        {
                            GUI.Label(this.actPalmingRect, "", this.palmingOff);
                        }

                        this.actFeedingRect.y = this.feedingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.HorseFoalPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Feeding)
                        {
                            GUI.Label(this.actFeedingRect, "", this.feeding);
                        }
                        else
                        {
                            GUI.Label(this.actFeedingRect, "", this.feedingOff);
                        }

                        GUI.Label(this.foalRect, "", this.foal);
                        break;
                    case 4:
                        this.actCleaningRect.y = this.cleaningRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.RabbitPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Cleaning)
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaning);
                        }
                        else
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaningOff);
                        }

                        this.actPlayingRect.y = this.playingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.RabbitPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Playing)
                        {
                            GUI.Label(this.actPlayingRect, "", this.playing);
                        }
                        else
                        {
                            GUI.Label(this.actPlayingRect, "", this.playingOff);
                        }

                        this.actPalmingRect.y = this.palmingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.RabbitPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Petting)
                        {
                            GUI.Label(this.actPalmingRect, "", this.palming);
                        }
                        else
                        {
                            GUI.Label(this.actPalmingRect, "", this.palmingOff);
                        }

                        this.actFeedingRect.y = this.feedingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.RabbitPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Feeding)
                        {
                            GUI.Label(this.actFeedingRect, "", this.feeding);
                        }
                        else
                        {
                            GUI.Label(this.actFeedingRect, "", this.feedingOff);
                        }

                        GUI.Label(this.rabbitRect, "", this.rabbit);
                        break;
                    case 5:
                        this.actCleaningRect.y = this.cleaningRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.PigPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Cleaning)
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaning);
                        }
                        else
                        {
                            GUI.Label(this.actCleaningRect, "", this.cleaningOff);
                        }

                        this.actPlayingRect.y = this.playingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.PigPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Playing)
                        {
                            GUI.Label(this.actPlayingRect, "", this.playing);
                        }
                        else
                        {
                            GUI.Label(this.actPlayingRect, "", this.playingOff);
                        }

                        this.actPalmingRect.y = this.palmingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.PigPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Petting)
                        {
                            GUI.Label(this.actPalmingRect, "", this.palming);
                        }
                        else
                        {
                            GUI.Label(this.actPalmingRect, "", this.palmingOff);
                        }

                        this.actFeedingRect.y = this.feedingRect.y + i * this.offset;
                        if (WbKeeper.getInstance().getTask() == WbKeeperTask.PigPen ||
                                WbKeeper.getInstance().getTask() == WbKeeperTask.Feeding)
                        {
                            GUI.Label(this.actFeedingRect, "", this.feeding);
                        }
                        else
                        {
                            GUI.Label(this.actFeedingRect, "", this.feedingOff);
                        }

                        GUI.Label(this.pigRect, "", this.pig);
                        break;
                    // Not reached, since the loop only yields 0 to 5.
                    default:
                        break;
                }
            }
            // Drawn last inside the group, so the date lies over the background and the cat
            // picture where their rects overlap.
            GUI.Label(this.dateRect, this.timeSystem.getDate(), this.date);
            GUI.EndGroup();
            // The tooltip is drawn after EndGroup, so its position is in outer coordinates and the
            // card group does not clip it.
            if (showTooltips)
            {
                WbGuiComponents.WbTooltip(this.tooltip, this.toolTipText, WbGuiComponents.tooltipArrowDirection.RIGHT, 300f);
            }
        }
    }

    /// <summary>
    /// Maps a keeper task to its localized text key; any task not listed gives an empty string.
    /// </summary>
    public string getTooltipText(WbKeeperTask task)
    {
        switch (task)
        {
            case WbKeeperTask.CatPen:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_CATPEN");
            case WbKeeperTask.DogPen:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_DOGPEN");
            case WbKeeperTask.RabbitPen:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_RABBITPEN");
            case WbKeeperTask.PigPen:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_PIGPEN");
            case WbKeeperTask.HorseFoalPen:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_HORSEFOALPEN");
            case WbKeeperTask.Petting:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_PETTING");
            case WbKeeperTask.Cleaning:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_CLEANING");
            case WbKeeperTask.Feeding:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_FEEDING");
            case WbKeeperTask.Playing:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_PLAYING");
            case WbKeeperTask.DoNothing:
                return WbTextProvider.getText("09_HUD_SK_KEPATTR_DONOTHING");
            default:
                return "";
        }
    }

    /// <summary>
    /// The tooltip text is refreshed before the state test, so calling show() on an open card
    /// updates the text without restarting the slide. Only from OFF does it start IN, pass 6 to
    /// guiStateSounds and return true.
    /// </summary>
    public bool show()
    {
        this.toolTipText = this.getTooltipText(WbKeeper.getInstance().getTask());
        if (this.state == Wb_hud_steuerkreuz_kep_attributes.states.OFF)
        {
            this.state = Wb_hud_steuerkreuz_kep_attributes.states.IN;
            this.guiStateSounds.play(6);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only a card resting in GO can start sliding out. During IN or OUT, or when OFF, the call
    /// changes nothing and returns false, so a hide() during the slide-in is dropped, not queued.
    /// </summary>
    public bool hide()
    {
        if (this.state == Wb_hud_steuerkreuz_kep_attributes.states.GO)
        {
            this.state = Wb_hud_steuerkreuz_kep_attributes.states.OUT;
            this.guiStateSounds.play(7);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the value last stored by wbUpdate(), which grows from 0 to 20 as the card nears its
    /// resting y.
    /// </summary>
    public int getBouncingOffset()
    {
        return this.bouncingOffset;
    }
}
