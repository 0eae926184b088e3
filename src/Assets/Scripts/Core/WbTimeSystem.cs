public partial class WbTimeSystem : WbGameObject, WbPersistanceable, WbStateable {
   /// <summary>
   /// Set in wbAwake; getInstance throws until then.
   /// </summary>
   private static WbTimeSystem instance;

   /// <summary>
   /// Whole game minutes elapsed since the last init or reset; each time step adds one minute.
   /// </summary>
   private long gameTime;
   /// <summary>
   /// Real seconds accumulated that have not yet become whole steps.
   /// </summary>
   private float deltaTime;

   /// <summary>
   /// Real seconds per game minute at a speed factor of 1.
   /// </summary>
   public float timeStepInSeconds=1.0f;
   public int startHour = 8; 
   
   /// <summary>
   /// Objects notified on each step and each day change; registering one twice has no effect.
   /// </summary>
   private System.Collections.Generic.List<WbTimeObject> timeObjects = new System.Collections.Generic.List<WbTimeObject>();
   private float speedUpFactor = 1.0f;
   /// <summary>
   /// Current in-game date and clock, advanced together with gameTime.
   /// </summary>
   private System.DateTime timeStructure;

   public const short STATE_PLAY = 0;
   public const short STATE_PAUSE = 1;

   private short timerState;
   /// <summary>
   /// Day of the month last seen, used to detect a date change.
   /// </summary>
   private int oldDay;

   private int dayCounter = 1;

   public WbTimeSystem () {
   }

   public static WbTimeSystem getInstance () {
      if (instance == null)
         throw new WbException ("Komponente WbTimeSystem existiert noch nicht", false);
      return instance;
   }

   public override void wbAwake() {
      base.wbAwake();
      // From here on, getInstance returns this object.
      instance = this;
      WbMessageConsole.printMessage("Initalisiere WbTimeSystem", WbMessageType.Info);
      initTime();
   }

   public override void wbStart() {
      // Start reinitialises the clock, which discards any time set between awake and start.
      initTime();
   }

   public void setStartHour(int startHour){
      // Clears the hour and then adds the new one, keeping the date and minutes; 14:35 with
      // startHour 9 gives 9:35. The startHour field is not changed.
      timeStructure = timeStructure.AddHours(-timeStructure.Hour);
      timeStructure = timeStructure.AddHours(startHour);
   }

   public override void commonUpdate (){
      // Time advances only when the timer is not paused, at least one time object is registered,
      // no popup is shown, and the GUI is in the game menu or loading state.
      if (timerState == STATE_PAUSE || timeObjects.Count < 1 || (WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.GAME_MENU && WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.GAME_MENU && WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.LOADING) || WbGuiManager.getInstance().isPopUpShown())
         return;
      deltaTime += UnityEngine.Time.deltaTime;
      // Example: a 1 s step at speed 4 makes each step 0.25 s long; 0.6 s accumulated gives 2
      // steps, and the remaining 0.1 s carries over.
      int timeSteps = (int) (deltaTime / (timeStepInSeconds / speedUpFactor));
      if (timeSteps > 0) {
         // The day check runs before the clock is advanced. A midnight crossing is therefore
         // reported on the next frame that advances, before that frame's steps are added.
         if (oldDay != timeStructure.Day) {
            oldDay = timeStructure.Day;
            dayChange();
         }
         gameTime += timeSteps;
         timeStructure = timeStructure.AddMinutes(timeSteps);
         timeStepChange(timeSteps);
         // Keeps only the fractional remainder, so no real time is lost between frames.
         deltaTime %= (timeStepInSeconds / speedUpFactor);
      }
   }

   private void timeStepChange (int timeSteps){
      for (int i = 0; i < timeObjects.Count; i++){
         // Hands each object the clock after the steps were added.
         timeObjects[i].onTimeStep(timeSteps, timeStructure);
      }
   }

   private void dayChange (){
      foreach (WbTimeObject timeObject in timeObjects){
         timeObject.onNewDay(timeStructure);
      }
      // Counts day changes, starting from 1 after initTime.
      dayCounter++;
   }
   
   public void setTimerState (short state){
      WbMessageConsole.printMessage("Setze Timer auf Status " + state, WbMessageType.Info);
      timerState = state;
   }

   public short getTimerState (){
      return timerState;
   }

   public void resetTimer () {
      deltaTime = 0.0f;
      // The clock date and the day counter stay as they are; only the elapsed game minutes and the
      // sub-step remainder are cleared.
      gameTime = 0;
   }

   public void registerTimeObject (WbTimeObject timeObject) {
      WbMessageConsole.printMessage("Fuege " + timeObject.ToString() + " zum Zeitsystem hinzu.", WbMessageType.Info);
      if (!timeObjects.Contains(timeObject))
         timeObjects.Add(timeObject);
   }

   public void removeTimeObject (WbTimeObject timeObject) {
      WbMessageConsole.printMessage("Entferne " + timeObject.ToString() + " aus dem Zeitsystem.", WbMessageType.Info);
      if (timeObjects.Contains(timeObject))
         timeObjects.Remove(timeObject);
   }

   public void removeAllTimeObjects () {
      WbMessageConsole.printMessage("Entferne alle TimeObjects aus dem Zeitsystem.", WbMessageType.Info);
      timeObjects.Clear();
   }

   public long getGameTime () {
      return gameTime;
   }

   public float getSpeedUpFactor () {
      return speedUpFactor;
   }

   public void setSpeedUpFactor (float speedUp) {
      WbMessageConsole.printMessage("Setze Speed-Up Faktor auf " + speedUp, WbMessageType.Info);
      speedUpFactor = speedUp;
   }

   public System.DateTime getDateTime () {
      return timeStructure;
   }

   public string getTime () {
      return timeStructure.ToShortTimeString();
   }

   public string getDate () {
      // Fixed day.month.year pattern, whatever the current culture.
      return timeStructure.ToString("dd.MM.yyyy");
   }
   
   public int getDayCounter(){
      return dayCounter;
   }

   /// <summary>
   /// Saves the clock to the minute; seconds and the sub-step remainder are not kept.
   /// </summary>
   public WbObjectState getState () {
      WbObjectState state = new WbObjectState(getFullPrefabPath());
      
      state.addLongAttribute("YEAR", timeStructure.Year);
      state.addLongAttribute("MONTH", timeStructure.Month);
      state.addLongAttribute("DAY", timeStructure.Day);
      state.addLongAttribute("HOUR", timeStructure.Hour);
      state.addLongAttribute("MINUTE", timeStructure.Minute);
      state.addLongAttribute("GAME_TIME", gameTime);
      state.addIntAttribute("OLD_DAY", oldDay);
      state.addIntAttribute("DAY_COUNTER", dayCounter);

      return state;
   }

   /// Startet die Spielzeit neu: heutiges Datum um startHour, Tageszaehler 1.
   public void initTime () {
      timeStructure = System.DateTime.Today.AddHours(startHour);
      oldDay = timeStructure.Day;
      dayCounter = 1;
      gameTime = 0;
      deltaTime = 0.0f;
   }

   public void setState (WbObjectState stateObject) {
      try {
         // Seconds are set to 0, matching what getState saved.
         timeStructure = new System.DateTime((int) stateObject.getLongAttribute("YEAR"), (int) stateObject.getLongAttribute("MONTH"),
            (int) stateObject.getLongAttribute("DAY"), (int) stateObject.getLongAttribute("HOUR"), (int) stateObject.getLongAttribute("MINUTE"), 0);
         gameTime = stateObject.getLongAttribute("GAME_TIME");
         oldDay = stateObject.getIntAttribute("OLD_DAY");
         dayCounter = stateObject.getIntAttribute("DAY_COUNTER");
      } catch (System.Collections.Generic.KeyNotFoundException) {
         WbMessageConsole.printMessage("Fehler beim setzen des Status von " + name, WbMessageType.Error);
      }
   }
}
