/*
 * Draws a card that slides in from above the screen. It has one row per WbPetType value, and each
 * row shows an animal picture and up to five dots, one for each book index 0 to 4 that WbBookshelf
 * reports as read. The card also shows the game date and optional percentage tooltips. show() and
 * hide() drive a state cycle OFF, IN, GO, OUT and back to OFF; wbUpdate advances the slide and
 * moves the tooltip anchors, and renderMe draws only while the state is not OFF. The act rect
 * fields are working copies whose y is rewritten from the fixed layout rects, so Start must run
 * before the first wbUpdate or renderMe.
 */
using UnityEngine;

public class Wb_hud_steuerkreuz_vet_attributes : WbBaseBehaviour{

    /// <summary>
    /// OFF is the resting, hidden state, IN and OUT are timed slides, and GO means shown and still.
    /// </summary>
    private enum states{IN,GO,OUT,OFF};

    /// <summary>
    /// Used by show and hide for the open and close sounds; it must be assigned, or those calls
    /// throw a NullReferenceException.
    /// </summary>
    public WbGuiStateSounds guiStateSounds;

    public GUIStyle      back;
    public GUIStyle      date;

    /// <summary>
    /// Styles for each row's backdrop and for the marker drawn per read book.
    /// </summary>
    public GUIStyle      attributeBack;    
    public GUIStyle      dot;
    
    public GUIStyle      cat;
    public GUIStyle      dog;
    public GUIStyle      horse;
    public GUIStyle      foal;
    public GUIStyle      rabbit;
    public GUIStyle      pig;
    
    private WbTimeSystem timeSystem;
    
    /// <summary>
    /// Layout rects are relative to the card group and describe the first row; every later row adds
    /// i*offset to y.
    /// </summary>
    private Rect    attributeBackRect = new Rect(6,28,50,50);
    private Rect    animalRect        = new Rect(8,1,41,64);
    /// <summary>
    /// Five dot positions, one per book index 0 to 4, placed around the row's backdrop.
    /// </summary>
    private Rect[]  dotRects          = {new Rect(54,43,9,9),new Rect(34,63,9,9),new Rect(31,37,9,9),
                                         new Rect(11,55,9,9),new Rect(6,29,9,9)};

    private Rect   actAttributeBackRect;
    private Rect   actAnimalRect;
    /// <summary>
    /// Per-row copies of the layout rects; only y is ever changed, so x, width and height come from
    /// the copies made in Start.
    /// </summary>
    private Rect[] actDotRects= {new Rect(0,0,0,0),new Rect(0,0,0,0),new Rect(0,0,0,0),
                                 new Rect(0,0,0,0),new Rect(0,0,0,0)};
    
    /// <summary>
    /// Resting screen position of the card; y 20 is where the slide-in ends, and -420, minus the
    /// card height, is just off screen above.
    /// </summary>
    private Rect groupRect      = new Rect(10,20,270,420);
    private Rect actGroupRect;
    private Rect contentRect    = new Rect(0,27,64,320);
    
    private Rect dateRect       = new Rect( 5,0,53,36);

    /// <summary>
    /// Tooltip anchors in screen space; x stays 55 while y is recomputed in wbUpdate during the
    /// slides.
    /// </summary>
    private Vector2 catTooltip        = new Vector2(55,32);
    private Vector2 dogTooltip        = new Vector2(55,32);
    private Vector2 horseTooltip      = new Vector2(55,32);
    private Vector2 foalTooltip       = new Vector2(55,32);
    private Vector2 rabbitTooltip     = new Vector2(55,32);
    private Vector2 pigTooltip        = new Vector2(55,32);
    private string  catTooltipString  ;
    private string  dogTooltipString  ;
    private string  horseTooltipString;
    private string  foalTooltipString ;
    private string  rabbitTooltipString;
    private string  pigTooltipString  ;
    /// <summary>
    /// Scratch count of read books for the row being drawn, reset to 0 at the start of each handled
    /// row.
    /// </summary>
    private int number;
    

    private states state = states.OFF;
    
    /// <summary>
    /// globalOffset shifts the card horizontally, bouncingOffset runs from 0 to 20 as the card
    /// nears its resting y, and fading is the 0 to 1 progress of the current slide.
    /// </summary>
    private int  globalOffset;
    private int  bouncingOffset;
    private float fading = 0f;
    
    /// <summary>
    /// Book counts last used to build each tooltip string; -1 differs from any count 0 to 5, so the
    /// first draw always builds the text.
    /// </summary>
    private int vetCatBooks   = -1;
    private int vetDogBooks   = -1;
    private int vetHorseBooks = -1;
    private int vetFoalBooks  = -1;
    private int vetRabbitBooks= -1;
    private int vetPigBooks   = -1;
    
    /// <summary>
    /// Vertical spacing between rows in pixels, shared by the row layout and the tooltip chain.
    /// </summary>
    int offset = 58;
    
    
    public Wb_hud_steuerkreuz_vet_attributes(){
        
    }

    // Card parked above the screen with its full size; row rects take their size from the first row
    public void Start(){
        // Supplies the date label drawn every frame by renderMe.
        timeSystem = WbTimeSystem.getInstance();
        actGroupRect = new Rect(groupRect.x, -420, groupRect.width, groupRect.height);
        actAttributeBackRect = attributeBackRect;
        actAnimalRect = animalRect;
        for(int i = 0; i < dotRects.Length; i++){
            actDotRects[i] = dotRects[i];
        }
    }

    /// <summary>
    /// Nothing, including the horizontal offset, is updated while the state is OFF.
    /// </summary>
    public override void wbUpdate(){
        
        if(state != states.OFF){
                
            switch(state){
                
                case states.IN:
                    // Adding deltaTime*3 completes a slide in about a third of a second; at 60 fps
                    // each frame adds about 0.05, so about 20 frames. The clamp lets the fading ==
                    // 1 test succeed exactly.
                    fading = fading + Time.deltaTime*3;
                    if(fading>1){
                        fading = 1;
                    }
                    // Moves the card from -420 toward the resting y through WbGuiComponents.brrr,
                    // with fading as the progress.
                    actGroupRect.y = WbGuiComponents.brrr(-420,groupRect.y,fading);
                    
                    // The switch to GO happens in the same frame fading reaches 1, after the final
                    // position is set, so the tooltip lines below still see that final y.
                    if(fading == 1){
                        state = states.GO;
                        fading = 0;
                    }
                
                    // Tooltips follow the card: the first sits 60 below the card top and each
                    // later one sits offset lower, chained in the order cat, dog, foal, horse,
                    // pig, rabbit.
                    catTooltip.y   = actGroupRect.y +  60;
                    dogTooltip.y   = catTooltip.y   +  offset;
                    foalTooltip.y  = dogTooltip.y   +  offset;
                    horseTooltip.y = foalTooltip.y  +  offset;
                    pigTooltip.y   = horseTooltip.y +  offset;
                    rabbitTooltip.y= pigTooltip.y   +  offset;
                    
                    // Within 20 px of the resting y the bounce value grows toward 20; for example
                    // 5 px away gives 15, and 20 px or more gives 0.
                    if(Mathf.Abs(groupRect.y - actGroupRect.y)<20){
                        bouncingOffset = (int)(20 - Mathf.Abs(groupRect.y - actGroupRect.y));                                                        
                    }else{
                        bouncingOffset = 0;
                    }
                    
                break;                
                // While shown, the position, tooltips and bouncingOffset keep the values from the
                // last IN frame.
                case states.GO:
                    
                break;
                case states.OUT:
                    // This test runs before advancing, so the frame after fading reaches 1
                    // switches to OFF and returns, skipping the horizontal offset update.
                    if(fading == 1){
                        state = states.OFF;
                        fading = 0;
                    
                    return;
                }
                    fading = fading + Time.deltaTime*3;
                    if(fading>1){
                        fading = 1;
                    }
                    // Uses Unity's SmoothStep to ease from the resting y up to -420.
                    actGroupRect.y = Mathf.SmoothStep(groupRect.y,-420,fading);
                    
                
                    catTooltip.y    = actGroupRect.y +  60;
                    dogTooltip.y    = catTooltip.y   +  offset;
                    foalTooltip.y   = dogTooltip.y   +  offset;
                    horseTooltip.y  = foalTooltip.y  +  offset;
                    pigTooltip.y    = horseTooltip.y +  offset;
                    rabbitTooltip.y = pigTooltip.y   +  offset;
                    
                    if(Mathf.Abs(groupRect.y - actGroupRect.y)<20){
                        bouncingOffset = (int)(20 - Mathf.Abs(groupRect.y - actGroupRect.y));                                                        
                    }else{
                        bouncingOffset = 0;
                    }
                    
                break;
            }
        
        
            
            // Reapplied every frame while not OFF, so a new setOffset value moves the card without
            // showing it again.
            actGroupRect.x = groupRect.x + globalOffset;
        }
    }
    
    /// <summary>
    /// The cast truncates toward zero, so 12.7 becomes 12 and -3.9 becomes -3; the value is applied
    /// at the next wbUpdate that is not in OFF.
    /// </summary>
    public void setOffset(float globalOffset){
        
        this.globalOffset= (int)globalOffset;
                
    }
    
    /// <summary>
    /// Uses Unity's immediate-mode GUI, so it has to be called during an OnGUI pass; while OFF it
    /// draws nothing.
    /// </summary>
    public void renderMe(bool showTooltips){

        if(state != states.OFF){

            // Everything until EndGroup is positioned relative to the card and clipped to it.
            GUI.BeginGroup(actGroupRect);
            GUI.Label(contentRect,"",back);
            
            int i = 0;
            // One row per WbPetType value in the enum's declared order; i is the row index that
            // pushes each row down by offset.
            foreach(WbPetType petType in System.Enum.GetValues(typeof(WbPetType))){
                
                actAttributeBackRect.y = attributeBackRect.y+i*offset;
                GUI.Label(actAttributeBackRect,"",attributeBack);
                
                actAnimalRect.y = animalRect.y+i*offset;
                // A pet type without a case here still gets a backdrop and a row slot, but no
                // picture, dots or tooltip text update.
                switch(petType){
                    
                    case WbPetType.Cat:
                        GUI.Label(actAnimalRect,"",cat);

                        number = 0;
                        
                        // Each read book moves its dot copy into this row and draws it; an unread
                        // book draws nothing, which leaves a gap at that position.
                        if(WbBookshelf.isBookRead(petType,0)){
                            actDotRects[0].y = dotRects[0].y+i*offset;
                            GUI.Label(actDotRects[0],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,1)){
                            actDotRects[1].y = dotRects[1].y+i*offset;
                            GUI.Label(actDotRects[1],"",dot);
                            number++;
                        }
                                                 
                        if(WbBookshelf.isBookRead(petType,2)){
                            actDotRects[2].y = dotRects[2].y+i*offset;
                            GUI.Label(actDotRects[2],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,3)){
                            actDotRects[3].y = dotRects[3].y+i*offset;
                            GUI.Label(actDotRects[3],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,4)){
                            actDotRects[4].y = dotRects[4].y+i*offset;
                            GUI.Label(actDotRects[4],"",dot);
                            number++;
                        }
                        
                        // Each read book counts as 20 percent, so books 0 and 3 read gives 40 and
                        // all five give 100. The text lookup and string join run only when the
                        // count changes.
                        if(number != vetCatBooks){
                            vetCatBooks = number;
                            catTooltipString  = WbTextProvider.getText("00_ANIMAL_CAT")+" "+vetCatBooks*20+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");
                        }                        
                        
                    break;
                    
                    // Same steps as the cat row, with the dog picture, count field and text key.
                    case WbPetType.Dog:
                        GUI.Label(actAnimalRect,"",dog);
                        
                        number = 0;
                        
                        if(WbBookshelf.isBookRead(petType,0)){
                            actDotRects[0].y = dotRects[0].y+i*offset;
                            GUI.Label(actDotRects[0],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,1)){
                            actDotRects[1].y = dotRects[1].y+i*offset;
                            GUI.Label(actDotRects[1],"",dot);
                            number++;
                        }
                                                 
                        if(WbBookshelf.isBookRead(petType,2)){
                            actDotRects[2].y = dotRects[2].y+i*offset;
                            GUI.Label(actDotRects[2],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,3)){
                            actDotRects[3].y = dotRects[3].y+i*offset;
                            GUI.Label(actDotRects[3],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,4)){
                            actDotRects[4].y = dotRects[4].y+i*offset;
                            GUI.Label(actDotRects[4],"",dot);
                            number++;
                        }
                        
                         if(number != vetDogBooks){
                            vetDogBooks = number;
                            dogTooltipString  = WbTextProvider.getText("00_ANIMAL_DOG")+" "+vetDogBooks*20+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");
                        }  
                    break;
                    
                    // Same steps again for the horse row, with its own count field and tooltip
                    // string.
                    case WbPetType.Horse:
                        GUI.Label(actAnimalRect,"",horse);
                        
                        number = 0;
                        
                        if(WbBookshelf.isBookRead(petType,0)){
                            actDotRects[0].y = dotRects[0].y+i*offset;
                            GUI.Label(actDotRects[0],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,1)){
                            actDotRects[1].y = dotRects[1].y+i*offset;
                            GUI.Label(actDotRects[1],"",dot);
                            number++;
                        }
                                                 
                        if(WbBookshelf.isBookRead(petType,2)){
                            actDotRects[2].y = dotRects[2].y+i*offset;
                            GUI.Label(actDotRects[2],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,3)){
                            actDotRects[3].y = dotRects[3].y+i*offset;
                            GUI.Label(actDotRects[3],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,4)){
                            actDotRects[4].y = dotRects[4].y+i*offset;
                            GUI.Label(actDotRects[4],"",dot);
                            number++;
                        }
                        
                         if(number != vetHorseBooks){
                            vetHorseBooks = number;                           
                            horseTooltipString= WbTextProvider.getText("00_ANIMAL_HORSE")+" "+vetHorseBooks*20+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");
                        }  
                    break;
                    
                    case WbPetType.Foal:
                        GUI.Label(actAnimalRect,"",foal);
                        
                        number = 0;
                        
                        if(WbBookshelf.isBookRead(petType,0)){
                            actDotRects[0].y = dotRects[0].y+i*offset;
                            GUI.Label(actDotRects[0],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,1)){
                            actDotRects[1].y = dotRects[1].y+i*offset;
                            GUI.Label(actDotRects[1],"",dot);
                            number++;
                        }
                                                 
                        if(WbBookshelf.isBookRead(petType,2)){
                            actDotRects[2].y = dotRects[2].y+i*offset;
                            GUI.Label(actDotRects[2],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,3)){
                            actDotRects[3].y = dotRects[3].y+i*offset;
                            GUI.Label(actDotRects[3],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,4)){
                            actDotRects[4].y = dotRects[4].y+i*offset;
                            GUI.Label(actDotRects[4],"",dot);
                            number++;
                        }
                        
                         if(number != vetFoalBooks){
                            vetFoalBooks = number;
                            foalTooltipString = WbTextProvider.getText("00_ANIMAL_FOAL")+" "+vetFoalBooks*20+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");
                        }  
                    break;
                    
                    case WbPetType.Rabbit:
                        GUI.Label(actAnimalRect,"",rabbit);
                        
                        number = 0;
                        
                        if(WbBookshelf.isBookRead(petType,0)){
                            actDotRects[0].y = dotRects[0].y+i*offset;
                            GUI.Label(actDotRects[0],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,1)){
                            actDotRects[1].y = dotRects[1].y+i*offset;
                            GUI.Label(actDotRects[1],"",dot);
                            number++;
                        }
                                                 
                        if(WbBookshelf.isBookRead(petType,2)){
                            actDotRects[2].y = dotRects[2].y+i*offset;
                            GUI.Label(actDotRects[2],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,3)){
                            actDotRects[3].y = dotRects[3].y+i*offset;
                            GUI.Label(actDotRects[3],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,4)){
                            actDotRects[4].y = dotRects[4].y+i*offset;
                            GUI.Label(actDotRects[4],"",dot);
                            number++;
                        }
                        
                         if(number != vetRabbitBooks){
                            vetRabbitBooks = number;
                            rabbitTooltipString = WbTextProvider.getText("00_ANIMAL_RABBIT")+" "+vetRabbitBooks*20+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");
                        }  
                    break;
                    
                    // The pig row repeats the pattern; its tooltip is the last one in the chain
                    // built in wbUpdate.
                    case WbPetType.Pig:
                        GUI.Label(actAnimalRect,"",pig);
                        
                        number = 0;
                        
                        if(WbBookshelf.isBookRead(petType,0)){
                            actDotRects[0].y = dotRects[0].y+i*offset;
                            GUI.Label(actDotRects[0],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,1)){
                            actDotRects[1].y = dotRects[1].y+i*offset;
                            GUI.Label(actDotRects[1],"",dot);
                            number++;
                        }
                                                 
                        if(WbBookshelf.isBookRead(petType,2)){
                            actDotRects[2].y = dotRects[2].y+i*offset;
                            GUI.Label(actDotRects[2],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,3)){
                            actDotRects[3].y = dotRects[3].y+i*offset;
                            GUI.Label(actDotRects[3],"",dot);
                            number++;
                        }
                         
                        if(WbBookshelf.isBookRead(petType,4)){
                            actDotRects[4].y = dotRects[4].y+i*offset;
                            GUI.Label(actDotRects[4],"",dot);
                            number++;
                        }
                        
                         if(number != vetPigBooks){
                            vetPigBooks = number;
                            pigTooltipString = WbTextProvider.getText("00_ANIMAL_PIG")+" "+vetPigBooks*20+" "+WbTextProvider.getText("00_PERCENT_SYMBOL");
                        }  
                    break;
                }
                i++;
            }
            // The date is fetched from the time system on every draw and placed inside the card
            // group.
            GUI.Label (dateRect,timeSystem.getDate(),date);
            GUI.EndGroup ();
            
            // Tooltips are drawn after EndGroup, in screen coordinates, which is why wbUpdate
            // moves their anchors along with actGroupRect.y.
            if(showTooltips){
                WbGuiComponents.WbTooltip(catTooltip   ,catTooltipString   ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(dogTooltip   ,dogTooltipString   ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(horseTooltip ,horseTooltipString ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(foalTooltip  ,foalTooltipString  ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(rabbitTooltip,rabbitTooltipString,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
                WbGuiComponents.WbTooltip(pigTooltip   ,pigTooltipString   ,WbGuiComponents.tooltipArrowDirection.RIGHT,300);
            }
        }
    }
  
    /// <summary>
    /// Starts the slide-in only from OFF and reports whether it did; calls during IN, GO or OUT are
    /// ignored and return false.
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
    /// Starts the slide-out only from GO, so a hide during the slide-in returns false and the card
    /// still finishes opening; the caller must call again once it is shown.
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
    /// After the int truncation, 0 px from the resting y gives 20 and 7.5 px gives 12.
    /// </summary>
    public int getBouncingOffset(){
        return bouncingOffset;
    }

}
