/*
 * Shows one diploma per animal on the animal pager. After the base animation each wbUpdate checks
 * whether the paged animal changed and, if it did, reloads whether the diploma was obtained and
 * its texts. The diploma sheet slides in from the left during IN, switches the page to GO when
 * that finishes, and slides out to the right during OUT before telling the book to show
 * nextScreen.
 */
using UnityEngine;

public class WbDiplomeScreen : WbBuchhaltungScreen {

	public GUIStyle diplomBack;
	public GUIStyle diplomErhalten;
	public GUIStyle diplomNichtErhalten;
	public GUIStyle kronenStyle;
	public GUIStyle headerTextStyle;
	public GUIStyle textStyle;
	
	Rect diplomBackRect;
	Rect schlaufeRect;
	Rect kronenRect;
	Rect animalIconRect;
	Rect headerTextRect;
	Rect textRect;
	Rect innerContentRect;
	
	/// <summary>
	/// Recomputed from WbBookshelf.allBooksRead whenever the shown animal changes, so a value set
	/// from outside lasts only until then.
	/// </summary>
	public bool erhalten;
	
	/// <summary>
	/// Animal whose data is loaded; starting at INVALID forces a load on the first active update.
	/// </summary>
	WbPetType shownAnimal;
	
	string diplomHeaderText;
	string diplomText;	
	string noDiplomText;
	
	// Diplom mit Tier-Blaettern; das erste Tier wird beim ersten Zeigen gelesen
	public override void Start () {
		// base.Start must run first to copy the shared styles and build the pager layout.
		base.Start();
		type = screenTypes.ANIMAL_PAGER_FULL;
		shownAnimal = WbPetType.INVALID;
		
		// The inner sheet starts 500 to the left and slides to x 0 during IN.
		innerContentRect = new Rect(-500,0,582,460);
		diplomBackRect = new Rect(40,20,502,420);
		schlaufeRect = new Rect(60,300,110,130);
		kronenRect = new Rect(241,30,100,60);
		animalIconRect = new Rect(420,320,100,95);
		headerTextRect = new Rect(80,100,422,50);
		textRect = new Rect(80,160,422,130);
	}
	
	public override void wbUpdate () {
		base.wbUpdate();
		
		if (state != states.OFF) {
			// Paging only changes actAnimal; this check picks up the change on the next update.
			if (actAnimal != shownAnimal) {
				shownAnimal = actAnimal;
				erhalten = WbBookshelf.allBooksRead(actAnimal);
				
				setStrings();
			}
			
			// IN
			if (state == states.IN) {
				innerContentRect.x = WbGuiComponents.brrr(-500,0,fading);
				
				// IN ends here because the base never leaves IN itself, and the reset lets a later
				// OUT start from 0.
				if (fading == 1.0f) {
					fading = 0.0f;
					
					state = states.GO;
				} 
			// GO
			} else if (state == states.GO) {
				
			// OUT
			} else if (state == states.OUT) {
				innerContentRect.x = Mathf.SmoothStep(0,600,fading);
				
				// Setting OFF first stops this page's updates and drawing before the book starts
				// the next screen's IN.
				if (fading == 1.0f) {
					fading = 0.0f;
					state = states.OFF;
					
					((WbBuchhaltung)GetComponent(typeof(WbBuchhaltung))).setScreen(nextScreen);
				}
			}
		}
	}
	
	public override void renderMe (Rect contentRect) {
		if (state != states.OFF) {
			base.renderMe(contentRect);
			GUI.BeginGroup(contentRect);
				GUI.BeginGroup(innerContentRect);

					GUI.Label(diplomBackRect,"",diplomBack);
					
					// An obtained diploma shows crown, ribbon, full icon and texts; otherwise it
					// shows the other ribbon, the low icon and the no-diploma text in header
					// style.
					if (erhalten) {
						GUI.Label(kronenRect,"",kronenStyle);
						GUI.Label(schlaufeRect,"",diplomErhalten);
						GUI.Label(animalIconRect,"",animalIcons[(int)actAnimal]);
						GUI.Label(headerTextRect,diplomHeaderText,headerTextStyle);
						GUI.Label(textRect,diplomText,textStyle);
					} else {
						GUI.Label(schlaufeRect,"",diplomNichtErhalten);
						GUI.Label(animalIconRect,"",lowAnimalIcons[(int)actAnimal]);
						GUI.Label(textRect,noDiplomText,headerTextStyle);
					}
					
				GUI.EndGroup();
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Loads the text keys for the current animal. An animal outside these six keeps the previous
	/// diploma texts, while the no-diploma text is loaded every time.
	/// </summary>
	void setStrings () {
		switch(actAnimal) {
		case WbPetType.Cat:
			diplomHeaderText = WbTextProvider.getText("03_07_CATDIPLOM_HEADER");
			diplomText = WbTextProvider.getText("03_07_CATDIPLOM_TEXT");
			break;
		case WbPetType.Dog:
			diplomHeaderText = WbTextProvider.getText("03_07_DOGDIPLOM_HEADER");
			diplomText = WbTextProvider.getText("03_07_DOGDIPLOM_TEXT");
			break;
		case WbPetType.Pig:
			diplomHeaderText = WbTextProvider.getText("03_07_PIGDIPLOM_HEADER");
			diplomText = WbTextProvider.getText("03_07_PIGDIPLOM_TEXT");
			break;
		case WbPetType.Rabbit:
			diplomHeaderText = WbTextProvider.getText("03_07_RABBITDIPLOM_HEADER");
			diplomText = WbTextProvider.getText("03_07_RABBITDIPLOM_TEXT");
			break;
		case WbPetType.Foal:
			diplomHeaderText = WbTextProvider.getText("03_07_FOALDIPLOM_HEADER");
			diplomText = WbTextProvider.getText("03_07_FOALDIPLOM_TEXT");
			break;
		case WbPetType.Horse:
			diplomHeaderText = WbTextProvider.getText("03_07_HORSEDIPLOM_HEADER");
			diplomText = WbTextProvider.getText("03_07_HORSEDIPLOM_TEXT");
			break;
		}
		
		noDiplomText = WbTextProvider.getText("03_07_NODIPLOM");
	}
}
