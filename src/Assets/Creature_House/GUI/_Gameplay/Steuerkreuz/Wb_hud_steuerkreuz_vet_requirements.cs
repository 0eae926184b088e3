/*
 * Draws a card that slides in from above the screen, showing four vertical bars for the current
 * human's energy, fitness, sport and free time, each with an icon, plus the game date and optional
 * percentage tooltips. show() and hide() drive an OFF, IN, GO, OUT, OFF cycle. While the card is
 * not OFF, wbUpdate animates the slide, reads the four stats from WbHuman.getCurrentHuman(), and
 * resizes a bar and rebuilds its text only when that stat changed. renderMe draws from the rects
 * wbUpdate prepared, so Start must run first.
 */
using UnityEngine;

public class Wb_hud_steuerkreuz_vet_requirements : WbBaseBehaviour{

    private enum states{IN,GO,OUT,OFF};
    
    public WbGuiStateSounds guiStateSounds;
    
    public GUIStyle back;       
    /// <summary>
    /// Track and fill styles shared by all four bars.
    /// </summary>
    public GUIStyle indicatorBack;  public GUIStyle indicator;
    /// <summary>
    /// Icon backdrop style, reused for all four rows.
    /// </summary>
    public GUIStyle energyBack;        
    public GUIStyle energyIcon; 
    public GUIStyle fitnessIcon;
    public GUIStyle sportIcon;
    public GUIStyle relaxIcon;
    public GUIStyle date;
    
    private Rect groupRect      = new Rect(10,20,270,420);
    private Rect actGroupRect;
    private Rect contentRect    = new Rect(0,84,64,310);        
    /// <summary>
    /// Each bar's group is a clipping window 9 wide and 69 tall at a full value; the fill rect
    /// inside it is shifted so that only its lower part shows.
    /// </summary>
    private Rect energyIndicatorGroupRect   = new Rect(6,12,9,69);
    private Rect energyIndicatorRect        = new Rect(0,0,9,69);
    private Rect energyIndicatorBackRect    = new Rect(6,12,9,69);
    private Rect energyBackRect             = new Rect(0,12,44,44);
    private Rect energyIconRect             = new Rect(11,17,35,35);
    /// <summary>
    /// Working copy whose y and height follow the stat value; the fixed rect above keeps the
    /// full-bar position.
    /// </summary>
    private Rect actEnergyIndicatorGroupRect;
    
    private Rect fitnessIndicatorGroupRect   = new Rect(6,97,9,69);
    private Rect fitnessIndicatorRect        = new Rect(0,0,9,69);
    private Rect actFitnessIndicatorGroupRect;
    private Rect fitnessBackRect             = new Rect(0,97,44,44);
    private Rect fitnessIconRect             = new Rect(11,102,35,35);
    private Rect fitnessIndicatorBackRect    = new Rect(6,96,9,69);
    
    private Rect sportIndicatorGroupRect   = new Rect(6,181,9,69);
    private Rect sportIndicatorRect        = new Rect(0,0,9,69);
    private Rect actSportIndicatorGroupRect;
    private Rect sportBackRect             = new Rect(0,181,44,44);
    private Rect sportIconRect             = new Rect(11,186,35,35);
    private Rect sportIndicatorBackRect    = new Rect(6,180,9,69);
    
    private Rect relaxIndicatorGroupRect   = new Rect(6,265,9,69);
    private Rect relaxIndicatorRect        = new Rect(0,0,9,69);
    private Rect actRelaxIndicatorGroupRect;
    private Rect relaxBackRect             = new Rect(0,265,44,44);
    private Rect relaxIconRect             = new Rect(11,270,35,35);
    private Rect relaxIndicatorBackRect    = new Rect(6,264,9,69); 
    
    /// <summary>
    /// Screen-space tooltip anchors; x stays 55 and y is recomputed during the slides.
    /// </summary>
    private Vector2 energyTooltip      = new Vector2(55,85);
    private Vector2 fitnessTooltip     = new Vector2(55,85);
    private Vector2 sportTooltip       = new Vector2(55,85);
    private Vector2 relaxTooltip       = new Vector2(55,85);
    
    private string vetEnergyTooltipString;
    private string vetFitnessTooltipString;
    private string vetSportTooltipString;
    private string vetRelaxTooltipString;

    private Rect dateRect         = new Rect( 5,0,53,36);

    private states state = states.OFF;
    
    private float fading = 0f;
    /// <summary>
    /// Holds the stat just read. With no current human it is not updated, so the next comparison
    /// uses whatever it last held, possibly another stat's reading.
    /// </summary>
    private float value = 0f;
    
    /// <summary>
    /// -1 differs from any reading from 0 to 1, so the first update always sizes the bars and
    /// builds their text.
    /// </summary>
    private float vetEnergy  = -1f;
    private float vetFitness = -1f;
    private float vetSport   = -1f;
    private float vetRelax   = -1f;
    
    private int globalOffset;
    private int bouncingOffset;
    private WbTimeSystem timeSystem;
    
    /// <summary>
    /// Vertical spacing between stat rows; the tooltips chain down by this amount.
    /// </summary>
    int offset = 85;
    
    public Wb_hud_steuerkreuz_vet_requirements(){
        
    }

    // Card parked above the screen with its full size; the bars' groups start at their full height
    public void Start(){
        timeSystem = WbTimeSystem.getInstance();
        actGroupRect = new Rect(groupRect.x, -420, groupRect.width, groupRect.height);
        actEnergyIndicatorGroupRect  = energyIndicatorGroupRect;
        actFitnessIndicatorGroupRect = fitnessIndicatorGroupRect;
        actSportIndicatorGroupRect   = sportIndicatorGroupRect;
        actRelaxIndicatorGroupRect   = relaxIndicatorGroupRect;
    }

    public override void wbUpdate(){
        
        if(state != states.OFF){
            switch(state){
                case states.IN:

                    // Checked before advancing, so the card spends one frame at full progress
                    // before GO; that frame returns early and skips the stat refresh and the
                    // horizontal offset.
                    if(fading == 1){
                        state = states.GO;
                        fading = 0;
                        
                        return;
                    }
                    
                    fading = fading + Time.deltaTime*3;
                    if(fading>1){
                        fading = 1;
                    }
                    // Moves the card from -420 toward the resting y through WbGuiComponents.brrr,
                    // with fading as the progress.
                    actGroupRect.y = WbGuiComponents.brrr(-420,groupRect.y,fading);
                
                    energyTooltip.y   = actGroupRect.y +  85;
                    fitnessTooltip.y  = energyTooltip.y +  offset;
                    sportTooltip.y    = fitnessTooltip.y+  offset;
                    relaxTooltip.y    = sportTooltip.y +  offset;

                    if(Mathf.Abs(groupRect.y - actGroupRect.y)<20){
                        bouncingOffset = (int)(20 - Mathf.Abs(groupRect.y - actGroupRect.y));                                                        
                    }else{
                        bouncingOffset = 0;
                    }
                    
                break;
                
                case states.GO:
                    
                break;
                
                case states.OUT:
                    
                    // Here the OFF check follows the move, so the final position and tooltips are
                    // set in the frame the state turns OFF, and the stat refresh below still runs
                    // once more.
                    fading = fading + Time.deltaTime*3;
                    if(fading>1){
                        fading = 1;
                    }
                    actGroupRect.y = Mathf.SmoothStep(groupRect.y,-420,fading);
                    
                    if(fading == 1){
                        state = states.OFF;
                        fading = 0;
                    }                                    
                
                    
                    energyTooltip.y    = actGroupRect.y +  85;
                    fitnessTooltip.y   = energyTooltip.y +  offset;
                    sportTooltip.y     = fitnessTooltip.y+  offset;
                    relaxTooltip.y     = sportTooltip.y +  offset;
                    
                    if(Mathf.Abs(groupRect.y - actGroupRect.y)<20){
                        bouncingOffset = (int)(20 - Mathf.Abs(groupRect.y - actGroupRect.y));                                                        
                    }else{
                        bouncingOffset = 0;
                    }
                    
                    
                    
                break;
            }    
            
            
            // Stats refresh on every frame the card is not OFF, including during the slides, so
            // the bars are current by the time it settles.
            if(WbHuman.getCurrentHuman() != null){
                value = WbHuman.getCurrentHuman().getEnergy();
            }         
            
                        
            if(vetEnergy != value){
                vetEnergy  = value;
                // Bars fill from the bottom. With value 0.25 the height is 17.25, the group moves
                // down 51.75, and the fill moves up 51.75 inside it, so its lower quarter shows
                // where a full bar's lower quarter would be.
                actEnergyIndicatorGroupRect.y= energyIndicatorGroupRect.y + (69 - 69 * value);
                actEnergyIndicatorGroupRect.height= 69 * value;
                energyIndicatorRect.y = -(69 - 69*value); 
                // The (int) cast truncates, so 0.999 shows as 99 percent.
                vetEnergyTooltipString= WbTextProvider.getText("09_HUD_SK_ENERGY")+" "+(int)(value*100)+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");   
            }

            if(WbHuman.getCurrentHuman() != null){
                value = WbHuman.getCurrentHuman().getFitness();
            }                 
                        
            if(vetFitness != value){
                vetFitness  = value;
                actFitnessIndicatorGroupRect.y= fitnessIndicatorGroupRect.y + (69 - 69 * value);
                actFitnessIndicatorGroupRect.height= 69 * value;
                fitnessIndicatorRect.y = -(69 - 69*value);  
                vetFitnessTooltipString= WbTextProvider.getText("09_HUD_SK_FITNESS")+" "+(int)(value*100)+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");          
            }

            if(WbHuman.getCurrentHuman() != null){
                value = WbHuman.getCurrentHuman().getSport();
            }                      

            if(vetSport != value){
                vetSport  = value;
                actSportIndicatorGroupRect.y= sportIndicatorGroupRect.y + (69 - 69 * value);
                actSportIndicatorGroupRect.height= 69 * value;
                sportIndicatorRect.y = -(69 - 69*value);    
                vetSportTooltipString= WbTextProvider.getText("09_HUD_SK_SPORT")+" "+(int)(value*100)+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");         
            } 
            if(WbHuman.getCurrentHuman() != null){
                value = WbHuman.getCurrentHuman().getFreeTime();
            }                       
            if(vetRelax != value){
                vetRelax  = value;
                actRelaxIndicatorGroupRect.y= relaxIndicatorGroupRect.y + (69 - 69 * value);
                actRelaxIndicatorGroupRect.height= 69 * value;
                relaxIndicatorRect.y = -(69 - 69*value);   
                vetRelaxTooltipString= WbTextProvider.getText("09_HUD_SK_FREETIME")+" "+(int)(value*100)+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");          
            } 
            
            // Reapplied every frame while not OFF, so a new setOffset value takes effect
            // immediately.
            actGroupRect.x = groupRect.x + globalOffset;
        }
    }
    
    /// <summary>
    /// The cast truncates toward zero, so 12.7 becomes 12.
    /// </summary>
    public void setOffset(float globalOffset){
        
        this.globalOffset= (int)globalOffset;
                
    }
    
    /// <summary>
    /// Uses Unity's immediate-mode GUI, so it must run during an OnGUI pass; while OFF it draws
    /// nothing.
    /// </summary>
    public void renderMe(bool showTooltips){
        if(state != states.OFF){

            GUI.BeginGroup(actGroupRect);
                GUI.Label(contentRect,"",back);
                
                GUI.Label(energyBackRect,"",energyBack);
                GUI.Label(energyIconRect,"",energyIcon);
                GUI.Label(energyIndicatorBackRect,"",indicatorBack);
                    // This nested group clips the fill to the current bar height; without it the
                    // full-size fill would always look full.
                    GUI.BeginGroup(actEnergyIndicatorGroupRect);
                        GUI.Label(energyIndicatorRect,"",indicator);
                    GUI.EndGroup();
                
                
                GUI.Label(fitnessBackRect,"",energyBack);
                GUI.Label(fitnessIconRect,"",fitnessIcon);
                GUI.Label(fitnessIndicatorBackRect,"",indicatorBack);
                    GUI.BeginGroup(actFitnessIndicatorGroupRect);
                        GUI.Label(fitnessIndicatorRect,"",indicator);
                    GUI.EndGroup();
                

                GUI.Label(sportBackRect,"",energyBack);
                GUI.Label(sportIconRect,"",sportIcon);
                GUI.Label(sportIndicatorBackRect,"",indicatorBack);
                    GUI.BeginGroup(actSportIndicatorGroupRect);
                        GUI.Label(sportIndicatorRect,"",indicator);
                    GUI.EndGroup();
                
                GUI.Label(relaxBackRect,"",energyBack);
                GUI.Label(relaxIconRect,"",relaxIcon);
                GUI.Label(relaxIndicatorBackRect,"",indicatorBack);
                    GUI.BeginGroup(actRelaxIndicatorGroupRect);
                        GUI.Label(relaxIndicatorRect,"",indicator);
                    GUI.EndGroup();
                    
                    
                // The date is fetched on every draw and placed at the top of the card.
                GUI.Label (dateRect,timeSystem.getDate(),date); 
                
            GUI.EndGroup ();
            
            // Drawn after EndGroup in screen coordinates, using the anchors that wbUpdate keeps in
            // step with the card.
            if(showTooltips){
                WbGuiComponents.WbTooltip(energyTooltip  ,vetEnergyTooltipString   ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(fitnessTooltip ,vetFitnessTooltipString  ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(sportTooltip   ,vetSportTooltipString    ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(relaxTooltip   ,vetRelaxTooltipString    ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);    
            }
        }
    }
    
    
    /// <summary>
    /// Starts the slide-in only from OFF and reports whether it did.
    /// </summary>
    public bool show(){
        if(state == states.OFF){
            state = states.IN;
            guiStateSounds.play(6);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Only works from GO, so during the slide-in it returns false and the caller must call again
    /// later.
    /// </summary>
    public bool hide(){
        if(state == states.GO){
             state = states.OUT;
             guiStateSounds.play(7);
             return true;
        }
            
        return false;
    }
    
    /// <summary>
    /// 20 at the resting y, falling to 0 at 20 px or more away, during either slide.
    /// </summary>
    public int getBouncingOffset(){
        return bouncingOffset;
    }
}
