/*
 * Shows the selected animal's stock of three feed grades as three sack images, each with a count
 * label below it, on a panel that slides in from the left and out to the right. wbUpdate re-reads
 * the counts from WbPen into foodValue when actAnimal differs from shownAnimal, and runs the
 * IN/GO/OUT transition by moving innerContentRect.x. renderMe draws everything inside that moving
 * rect.
 */
using UnityEngine;

public class WbFutterbestandScreen : WbBuchhaltungScreen {
	
	public GUIStyle premiumFood;
	public GUIStyle mediumFood;
	public GUIStyle normalFood;
	public GUIStyle foodBack;
	
	private Rect premiumFoodRect = new Rect(0, 0, 100, 100);
	private Rect mediumFoodRect = new Rect(0, 0, 100, 100);
	private Rect normalFoodRect = new Rect(0, 0, 100, 100);
	
	private Rect premiumFoodBackRect = new Rect(0, 0, 60, 30);
	private Rect mediumFoodBackRect = new Rect(0, 0, 60, 30);
	private Rect normalFoodBackRect = new Rect(0, 0, 60, 30);
	
	private Rect innerContentRect = new Rect(0,0,800,400);
	
	/// <summary>
	/// Index 0 is normal, 1 is medium and 2 is premium, both where wbUpdate fills the array and
	/// where renderMe shows it.
	/// </summary>
	private int[] foodValue = new int[3];
	private WbPetType shownAnimal;
	
	// Drei Saecke nebeneinander mit Tier-Blaettern; der Bestand des ersten Tiers wird beim ersten Zeigen gelesen
	public override void Start () {
		base.Start();
		type = screenTypes.ANIMAL_PAGER_PART;
		shownAnimal = WbPetType.INVALID;
		// Sacks are 171 apart. Each 60-wide count label starts 20 right of its sack, which centres
		// it under the 100-wide sack (20+60+20). Its y of 270 is 10 below the sack's bottom edge
		// at 260.
		normalFoodRect.x = 70;		normalFoodRect.y = 160;
		mediumFoodRect.x = 241;		mediumFoodRect.y = 160;
		premiumFoodRect.x = 412;	premiumFoodRect.y = 160;
		normalFoodBackRect.x = 90;	normalFoodBackRect.y = 270;
		mediumFoodBackRect.x = 261;	mediumFoodBackRect.y = 270;
		premiumFoodBackRect.x = 432;	premiumFoodBackRect.y = 270;
	}
	
	public override void wbUpdate () {
		base.wbUpdate();
		if(state!=states.OFF){
			// Counts are read only when the selection changes, so the numbers stay as read while
			// the same animal stays shown.
			if(actAnimal!=shownAnimal){
				shownAnimal = actAnimal;
				foodValue[0] = WbPen.getNrOfFeed(actAnimal, WbFeedType.Normal);
				foodValue[1] = WbPen.getNrOfFeed(actAnimal, WbFeedType.Medium);
				foodValue[2] = WbPen.getNrOfFeed(actAnimal, WbFeedType.Premium);
			}
			switch(state){
				case states.IN:
					innerContentRect.x = WbGuiComponents.brrr(-500,0,fading);
					if(fading==1){
						fading = 0;
						state = states.GO;
					}
					break;
				case states.GO:
					break;
				case states.OUT:
					// SmoothStep slides the panel right from 0 to 600; for example, fading 0.5
					// gives x = 300. The state changes only when fading is exactly 1.
					innerContentRect.x = Mathf.SmoothStep(0,600,fading);
					if(fading==1){
						fading=0;
						state = states.OFF;
						GetComponent<WbBuchhaltung>().setScreen(nextScreen);
					}
					break;
			}
		}
	}
	
	public override void renderMe (Rect contentRect) {
		if(state!=states.OFF){
			base.renderMe(contentRect);
			GUI.BeginGroup(contentRect);
			
			GUI.BeginGroup(innerContentRect);
			
			GUI.Label(premiumFoodBackRect,""+foodValue[2],foodBack);
			GUI.Label(premiumFoodRect,"",premiumFood);
			
			GUI.Label(mediumFoodBackRect,""+foodValue[1],foodBack);
			GUI.Label(mediumFoodRect,"",mediumFood);
			
			GUI.Label(normalFoodBackRect,""+foodValue[0],foodBack);
			GUI.Label(normalFoodRect,"",normalFood);
			
			GUI.EndGroup();
			
			GUI.EndGroup();
		}
	}
}
