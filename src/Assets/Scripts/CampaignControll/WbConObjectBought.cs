/// <summary>
/// Campaign condition that tracks purchases reported by the content provider, in one of three modes
/// chosen through setParameter. With CHECK_TP_FIRED set it only asks whether the named content is
/// currently Available. With CHECK_PENSTUFF set it counts, per pen, how many of four extension
/// items are Bought, and passes once every pen has at least two. Otherwise it counts purchase
/// notifications matching OBJECT_NAME (the exact key, or any feed key containing it when CHECK_FOOD
/// is set) against NR_OF_OBJECTS. The constructor registers the instance as a content observer, and
/// only the counter is saved and restored as a state string.
/// </summary>
public class WbConObjectBought : WbCondition, WbContentObserver {
   /// <summary>
   /// Content key to compare against; empty until OBJECT_NAME is set. In food mode it is matched as
   /// a substring of feed keys rather than as a full key.
   /// </summary>
   private string contentName = "";
   /// <summary>
   /// Target count; the default of one lets a plain purchase condition pass after a single matching
   /// purchase.
   /// </summary>
   private int maxNrOfObjects=1;
   /// <summary>
   /// Matching purchases seen so far. contentName raises it, the first plain-mode checkCondition
   /// may seed it once, and getConditionState saves it.
   /// </summary>
   private int nrOfCurrentObjects;
   private bool checkFood;
   /// <summary>
   /// Set by the first plain-mode checkCondition so that the seeding from already-bought content
   /// happens only once.
   /// </summary>
   private bool initCheck;
   private bool penstuff;
   private bool keeper;
   /// <summary>
   /// Bought extension count per pen, indexed cat 0, pig 1, foal 2, dog 3, rabbit 4; each slot
   /// ranges from 0 to 4.
   /// </summary>
   private int[] penStuff;

   public WbConObjectBought() {
      // Registration comes first so that later purchases reach contentChange. The pen counts below
      // are taken in every mode, because the mode flags are only set later through setParameter.
      WbContentProvider.registerContentObserver(this);
      penStuff = new int[5];
      // Rabbit extensions go to slot 4. The groups below are not in slot order, so keep each
      // group's index when editing.
      if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
         penStuff[4]++;
      if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A_Ext_Limb").getAvailability() == WbContentAvailability.Bought)
         penStuff[4]++;
      if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_B_Ext_Flower").getAvailability() == WbContentAvailability.Bought)
         penStuff[4]++;
      if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_C_Ext_Hole").getAvailability() == WbContentAvailability.Bought)
         penStuff[4]++;

      if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A_Ext_Cattree").getAvailability() == WbContentAvailability.Bought)
         penStuff[0]++;
      if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
         penStuff[0]++;
      if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_B_Ext_Climbingtree").getAvailability() == WbContentAvailability.Bought)
         penStuff[0]++;
      if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_C_Ext_Cattreeball").getAvailability() == WbContentAvailability.Bought)
         penStuff[0]++;

      if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A_Ext_Bone").getAvailability() == WbContentAvailability.Bought)
         penStuff[3]++;
      if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
         penStuff[3]++;
      if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_B_Ext_Ball").getAvailability() == WbContentAvailability.Bought)
         penStuff[3]++;
      if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_C_Ext_Limb").getAvailability() == WbContentAvailability.Bought)
         penStuff[3]++;

      if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A_Ext_Claycourt").getAvailability() == WbContentAvailability.Bought)
         penStuff[2]++;
      if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
         penStuff[2]++;
      if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_B_Ext_Waterhole").getAvailability() == WbContentAvailability.Bought)
         penStuff[2]++;
      if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_C_Ext_Scratchingpost").getAvailability() == WbContentAvailability.Bought)
         penStuff[2]++;

      if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
         penStuff[1]++;
      if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A_Ext_Scratchingpost").getAvailability() == WbContentAvailability.Bought)
         penStuff[1]++;
      if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_B_Ext_Wallowmud").getAvailability() == WbContentAvailability.Bought)
         penStuff[1]++;
      if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_C_Ext_Waterhole").getAvailability() == WbContentAvailability.Bought)
         penStuff[1]++;
   }

   /// <summary>
   /// The mode checks run in a fixed priority: keeper beats penstuff, which beats the counter, so
   /// when several flags are set only the first takes effect.
   /// </summary>
   public override bool checkCondition() {
      if (keeper)
         return WbContentProvider.getContentData(contentName).getAvailability() == WbContentAvailability.Available;
      if (penstuff)
         return ((penStuff[0] >= 2) && (penStuff[1] >= 2) && (penStuff[2] >= 2) && (penStuff[3] >= 2) && (penStuff[4] >= 2));
      // On the first plain-mode call, an object bought before this condition existed counts as
      // one. This only happens if nothing was counted yet, so a purchase already seen through
      // contentChange is not counted twice. Food mode skips this seeding.
      if (!initCheck && !checkFood) { //init counter
         if (nrOfCurrentObjects == 0 && WbContentProvider.getContentData(contentName).getAvailability() == WbContentAvailability.Bought) //zaehle alle objekte die bereits verfuegbar sind
            nrOfCurrentObjects++;
         initCheck = true;
      }
      // Example: with NR_OF_OBJECTS 3, one earlier purchase seeded plus two later notifications
      // gives 3 >= 3, which is true.
      return nrOfCurrentObjects >= maxNrOfObjects;
   }

   /// <summary>
   /// Called by the content provider with the key of each changed content item.
   /// </summary>
   public void contentChange(string contentName) {
      // Keeper mode reads availability directly in checkCondition, so change notifications are
      // ignored.
      if (keeper)
         return;
      if (penstuff) {
         // The pen counts are rebuilt from scratch on every change instead of incremented. They
         // therefore mirror current availability even when the changed key is unrelated or is
         // reported more than once.
         penStuff = new int[5];
         if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
            penStuff[4]++;
         if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_A_Ext_Limb").getAvailability() == WbContentAvailability.Bought)
            penStuff[4]++;
         if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_B_Ext_Flower").getAvailability() == WbContentAvailability.Bought)
            penStuff[4]++;
         if (WbContentProvider.getContentData("pen_rabbit/Obj_Pen_Rabbit_C_Ext_Hole").getAvailability() == WbContentAvailability.Bought)
            penStuff[4]++;

         if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A_Ext_Cattree").getAvailability() == WbContentAvailability.Bought)
            penStuff[0]++;
         if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
            penStuff[0]++;
         if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_B_Ext_Climbingtree").getAvailability() == WbContentAvailability.Bought)
            penStuff[0]++;
         if (WbContentProvider.getContentData("pen_cat/Obj_Pen_Cat_C_Ext_Cattreeball").getAvailability() == WbContentAvailability.Bought)
            penStuff[0]++;

         if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A_Ext_Bone").getAvailability() == WbContentAvailability.Bought)
            penStuff[3]++;
         if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
            penStuff[3]++;
         if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_B_Ext_Ball").getAvailability() == WbContentAvailability.Bought)
            penStuff[3]++;
         if (WbContentProvider.getContentData("pen_dog/Obj_Pen_Dog_C_Ext_Limb").getAvailability() == WbContentAvailability.Bought)
            penStuff[3]++;

         if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A_Ext_Claycourt").getAvailability() == WbContentAvailability.Bought)
            penStuff[2]++;
         if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
            penStuff[2]++;
         if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_B_Ext_Waterhole").getAvailability() == WbContentAvailability.Bought)
            penStuff[2]++;
         if (WbContentProvider.getContentData("pen_foal/Obj_Pen_Foal_C_Ext_Scratchingpost").getAvailability() == WbContentAvailability.Bought)
            penStuff[2]++;

         if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A_Ext_House").getAvailability() == WbContentAvailability.Bought)
            penStuff[1]++;
         if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_A_Ext_Scratchingpost").getAvailability() == WbContentAvailability.Bought)
            penStuff[1]++;
         if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_B_Ext_Wallowmud").getAvailability() == WbContentAvailability.Bought)
            penStuff[1]++;
         if (WbContentProvider.getContentData("pen_pig/Obj_Pen_Pig_C_Ext_Waterhole").getAvailability() == WbContentAvailability.Bought)
            penStuff[1]++;
      } else {
         // The parameter shadows the field, so this.contentName is the configured name. Plain mode
         // counts each key equal to it; food mode counts any key that contains both "Feed" and the
         // configured name. Every notification adds one, so a key reported twice counts twice.
         if (!checkFood && contentName == this.contentName) //zaehle alle gekauften objekte bzw. alles was so heisst
            nrOfCurrentObjects++;
         else if (checkFood && contentName.Contains("Feed") && contentName.Contains(this.contentName)) //zaehle alle Feeds bzw. alles was den Namen enthaelt
            nrOfCurrentObjects++;
      }
   }

   /// <summary>
   /// Unknown keys are ignored. Numeric and boolean values go through Convert, which throws on text
   /// it cannot parse.
   /// </summary>
   public override void setParameter(string key, string value) {
      switch (key) {
         case "OBJECT_NAME":
            contentName = value;
            break;
         case "NR_OF_OBJECTS":
            maxNrOfObjects = System.Convert.ToInt32(value);
            break;
         case "CHECK_FOOD":
            checkFood = System.Convert.ToBoolean(value);
            break;
         case "CHECK_PENSTUFF":
            penstuff = System.Convert.ToBoolean(value);
            break;
         case "CHECK_TP_FIRED":
            keeper = System.Convert.ToBoolean(value);
            break;
      }
   }

   public override string getStateString() {
      return (nrOfCurrentObjects + " von " + maxNrOfObjects + " des Objektes " + contentName + " gekauft");
   }

   /// <summary>
   /// Saves only the counter; the mode, name and target come from setParameter again.
   /// </summary>
   public override string getConditionState() {
      return "" + nrOfCurrentObjects;
   }

   public override void setConditionState(string stateString) {
      // Takes the second space-separated token as the counter, so the string passed in must
      // contain at least two tokens.
      nrOfCurrentObjects = System.Convert.ToInt32(stateString.Split(' ')[1]);
   }
}
