/*
 * Models a pet pen with a cleanliness value, a pet count and a feed stock. In wbStart each pen
 * takes the slot in the static pens array for its WbPenType. If a pen of that type was already
 * there, it copies that pen's pet count and cleanliness. It then subscribes to content changes and
 * loads its scene. Feed counts sit in one static table shared by all pens: contentChange
 * increments it, and getState and setState turn it into space-separated strings and back.
 * Cleanliness falls on each time step in proportion to the number of pets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum WbPenType {
	CatPen,DogPen,HorsePen,PigPen,RabbitPen,INVALID
};

public class WbPen : WbContent, WbPersistanceable,WbStateable,WbContentObserver {

	public WbPenType currentPenType;
	public Rect penWalkingRect;
	public WbPenExtension penExtension;
	public string penSceneName;
   	public int pencostsPerDay=93;
	private int nrOfPetsInPen;
	
	private string  sceneName;
	
	private float penCleanness=1.0f;
	/// <summary>
	/// Rows are indexed by WbPetType and columns by WbFeedType; being static, it is one stock for
	/// every pen instance.
	/// </summary>
	private static int[,] penFeed = new int[6,3];
	/// <summary>
	/// One slot per WbPenType value before INVALID; getPen and getAllPens read from here.
	/// </summary>
	private static WbPen[] pens = new WbPen[5];
	private GameObject penObject;
	
	public  static WbPen getPen(WbPenType pen){
		return pens[(int) pen];
	}
	
	public static WbPen[] getAllPens(){
		return pens;
	}
	
	public static void clearAllPens(){
		for(int i=0;i<pens.Length;i++){
			pens[i]=null;
		}
	}
	
	override public void wbStart() {
		base.wbStart();
		
		
	// Carries count and cleanliness over from the pen previously registered for this type, so a
	// new instance continues its state.
	if(pens[(int)currentPenType]!=null) {
			nrOfPetsInPen = pens[(int)currentPenType].getNrOfPets();
			penCleanness = pens[(int)currentPenType].getPenCleanness();
		}
		else {
			nrOfPetsInPen = 0;
			penCleanness = 1.0f;
		}
		
		// Overwrites the slot, so getPen returns the most recently started pen of this type.
		pens[(int)currentPenType] = this;
		WbContentProvider.registerContentObserver(this);
		WbSceneLoader.loadScene(penSceneName);
	}
	
	public override bool wbDelete(){
		UnityEngine.Object.Destroy(GameObject.Find(gameObject.name+"_Object"));
		WbContentProvider.removeContentObserver(this);
		return false;
	}
	
	public override void commonUpdate() {
		// The lookup repeats on every update until an object named after this pen plus "_Object"
		// exists.
		if(penObject==null) {
			penObject = GameObject.Find(gameObject.name+"_Object");
		}
	}
	
	public void showPen(bool show) {
		if(penObject!=null) {
			penObject.SetActiveRecursively(show);
		}
	}
	
	public override void onTimeStep(int timeSteps,DateTime gameTime){
		// The drop is pets times steps divided by 1440, e.g. 3 pets over 60 steps lowers
		// cleanliness by 0.125; the result is clamped to 0..1.
		penCleanness = Mathf.Clamp01(penCleanness-(nrOfPetsInPen*((1.0f/1440.0f)*timeSteps)));
	}
	
	public float getPenCleanness() {
		return penCleanness;
	}
	
	public void setPenCleanness(float cleanness) {
		penCleanness = cleanness;
	}
	
	public Rect getPenWalkingRect() {
		return penWalkingRect;
	}
	
	public void setNrOfPets(int nr) {
		nrOfPetsInPen = nr;
		
	}
	
	public int getNrOfPets() {
		return nrOfPetsInPen;
	}
	
	public override void setState(WbObjectState stateObject) {
		try {	
			// Only keys present in the state are applied; other keys are ignored.
			foreach (string key in stateObject.getAttributeKeys()){
				switch (key){	
					case ("CLEANESS"):
						penCleanness = stateObject.getFloatAttribute("CLEANESS");
						break;
					case ("NORMAL_FEED"):
						// Dropping empty entries discards the trailing space written by getState;
						// at most six values are read and rows without a value keep their old
						// count.
						string[] s =stateObject.getStringAttribute("NORMAL_FEED").Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
		
						for(int i=0;i<s.Length && i<6;i++) {
							penFeed[i,0] = Convert.ToInt32(s[i]);			
						}
						break;
					case ("MIDDLE_FEED"):
						string[] s2 =stateObject.getStringAttribute("MIDDLE_FEED").Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
						
						for(int i=0;i<s2.Length && i<6;i++) {
							penFeed[i,1] = Convert.ToInt32(s2[i]);			
						}
				
						break;
					case ("PREMIUM_FEED"):
						string[] s3 =stateObject.getStringAttribute("PREMIUM_FEED").Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
						
						for(int i=0;i<s3.Length && i<6;i++) {
							penFeed[i,2] = Convert.ToInt32(s3[i]);
						}
						
						break;
				}
			}
		}
		catch(KeyNotFoundException) {
			WbMessageConsole.printMessage("WbPen: Fehler beim setzen des Status von "
										  +name, WbMessageType.Error);
	   	}
	}
	
	public override WbObjectState getState(){
		WbObjectState stateObject = new WbObjectState(getFullPrefabPath());
		stateObject.addFloatAttribute("CLEANESS",penCleanness);
	
		
		// Produces six counts each followed by a space, e.g. "0 2 0 0 1 0 ".
		string normalFeedString = "";
		
		for(int i=0;i<6;i++) {
			normalFeedString += penFeed[i,0] + " ";			
		}
		stateObject.addStringAttribute("NORMAL_FEED",normalFeedString);
		
		string middleFeedString = "";
		
		for(int i=0;i<6;i++) {
			middleFeedString += penFeed[i,1] + " ";			
		}
		stateObject.addStringAttribute("MIDDLE_FEED",middleFeedString);
		
		
		string premiumFeedString = "";
		
		for(int i=0;i<6;i++) {
			premiumFeedString += penFeed[i,2] + " ";			
		}
		stateObject.addStringAttribute("PREMIUM_FEED",premiumFeedString);
		
		return stateObject;
	}
	
	public void contentChange(string contentName) {
		// Names look like "FeedPremium_Dog": the part before '_' picks the feed type (Normal if no
		// suffix matches), the part after picks the pet.
		if(contentName.StartsWith("Feed")) {
			WbFeedType feedType = WbFeedType.Normal;
			string feedName = contentName.Split('_')[0];

			if(feedName.EndsWith("Normal")) {
				feedType = WbFeedType.Normal;
			}
			else if(feedName.EndsWith("Medium")) {
				feedType = WbFeedType.Medium;	
			}
			else if(feedName.EndsWith("Premium")) {
				feedType = WbFeedType.Premium;		
			}
			
			string petName = contentName.Split('_')[1];
		
			// A count is added only when the pet matches this pen's type; a horse pen accepts both
			// Foal and Horse.
			if(petName=="Cat" && currentPenType==WbPenType.CatPen) {
				penFeed[(int)WbPetType.Cat,(int)feedType]++;
			}
			else if(petName=="Pig" && currentPenType==WbPenType.PigPen) {
				penFeed[(int)WbPetType.Pig,(int)feedType]++;
			}
			else if(petName=="Foal" && currentPenType==WbPenType.HorsePen) {
				penFeed[(int)WbPetType.Foal,(int)feedType]++;
			}
			else if(petName=="Horse" && currentPenType==WbPenType.HorsePen) {
				penFeed[(int)WbPetType.Horse,(int)feedType]++;
			}
			else if(petName=="Dog" && currentPenType==WbPenType.DogPen) {
				penFeed[(int)WbPetType.Dog,(int)feedType]++;
			}
			else if(petName=="Rabbit" && currentPenType==WbPenType.RabbitPen) {
				penFeed[(int)WbPetType.Rabbit,(int)feedType]++;
			}
		}
		
		
	}
	
	public static int getNrOfFeed(WbPetType petType, WbFeedType feedType) {
		return penFeed[(int)petType,(int)feedType];
	}
	
	public static void setNrOfFeed(WbPetType petType, WbFeedType feedType, int val) {
		penFeed[(int)petType,(int)feedType] = val;
	}
	
	/// <summary>
	/// Zeroes all 18 entries, which empties the stock for every pen.
	/// </summary>
	public static void deleteFoodStorage() {
		for(int i=0;i<6;i++) {
			for(int j=0;j<3;j++) {
				penFeed[i,j] = 0;
			}
		}
		
	}
	
	public void OnDrawGizmosSelected() {
		Gizmos.color = Color.yellow;
		// The rect's x and y map to world x and z; the box is centred on the rect and one unit
		// tall.
		Gizmos.DrawWireCube(new Vector3(penWalkingRect.x+penWalkingRect.width/2f,
										0.0f,
										penWalkingRect.y+penWalkingRect.height/2.0f),
							new Vector3(penWalkingRect.width,1.0f,penWalkingRect.height));
	}
	
	public void setSceneName(string name) {
		sceneName = name;	
	}
}
