using UnityEngine;

/// <summary>
/// Shows minigame highscores for one category: two columns (left and right) for Play, and one
/// middle column for every other category.
/// </summary>
public class WbScoreScreen : WbBuchhaltungScreen{

	
	//graphics for the Cards
	public GUIStyle tropfenStyle;
	public GUIStyle backStyle;
	public GUIStyle bigTextStyle;
	
	//space to draw the Star and Points
	//for the left containder
	private Rect tropfenLeftRect 	= new Rect(113, 169, 56, 30);
	/// <summary>
	/// The back rects' x values are animated; these initial values are the resting positions the IN
	/// animation ends on.
	/// </summary>
	private Rect backLeftRect		= new Rect(77, 93, 123, 200);
	private Rect bigTextLeftRect	= new Rect(118,185,111,113);
	private Rect gameNameLeftRect	= new Rect(116, 366, 118, 55);
		
	//for the middle container
	private Rect tropfenMiddleRect	= new Rect(249,169,56,30);
	private Rect backMiddleRect		= new Rect(224,93,123,200);
	private Rect bigTextMiddleRect	= new Rect(267,185,111,113);
	private Rect gameNameMiddleRect	= new Rect(265, 366, 118, 55);
		
	//for the right container
	private Rect tropfenRightRect	= new Rect(385,169,56,30);
	private Rect backRightRect		= new Rect(367,93,123,200);
	private Rect bigTextRightRect	= new Rect(413,185,111,113);
	private Rect gameNameRightRect	= new Rect(412, 366, 118, 55);
	
	//private var containing the shown Screen
	private WbMgCategoryType categoryType;
	
	//private var containing the MgType information of the actual mg
	private WbMgType mgType1;
	private WbMgType mgType2;
	
	//score variables
	private int value1;
	private int value2;
	
	//game name variable
	private string game1;
	private string game2;
	
	/// <summary>
	/// Fetched once, when the instance is created, so a later text lookup change is not picked up.
	/// </summary>
	private string mostPointsString = WbTextProvider.getText("H_TEXT_DAYS2WIN");
	
	//animal variable to store the animal and update if the animal is changed
	private WbPetType shownAnimal;
	
	
	//constructor
	public WbScoreScreen() : base(){
		
	}
	
	public override void wbUpdate(){
		base.wbUpdate();

		if(state != WbBuchhaltungScreen.states.OFF){
			//update if animal really changed
			if(actAnimal != shownAnimal){
				shownAnimal = actAnimal;
				setData();
			}

			//update the mini card animations
			if(state == WbBuchhaltungScreen.states.IN){
					//update the smooth step animation
				backLeftRect.x 		= WbGuiComponents.brrr(-478, 77, fading);
				backMiddleRect.x 	= WbGuiComponents.brrr(-309, 224, fading);
				backRightRect.x 	= WbGuiComponents.brrr(-140, 367, fading);
				
				// Fires only when fading is exactly 1f. Resetting it to 0 lets the next phase
				// animate from its start.
				if(fading == 1f){
					fading = 0f;
					state = WbBuchhaltungScreen.states.GO;
				}
			}else if(state == WbBuchhaltungScreen.states.GO){
				
			}else if(state == WbBuchhaltungScreen.states.OUT){
					//update the smooth step animation
				backLeftRect.x 	= Mathf.SmoothStep(77, 600, fading);
				backMiddleRect.x = Mathf.SmoothStep(224, 770, fading);
				backRightRect.x   = Mathf.SmoothStep(367, 940, fading);
				
				if(fading == 1f){
					fading = 0f;
					// Needs a WbBuchhaltung on the same GameObject; GetComponent returns null
					// otherwise and the call throws.
					state = WbBuchhaltungScreen.states.OFF;
					((WbBuchhaltung)GetComponent(typeof(WbBuchhaltung))).setScreen(nextScreen);
				}
			}
		}
	}
	
	public override void renderMe(Rect contentRect){
		
		if(state != WbBuchhaltungScreen.states.OFF){
			//call super class
			base.renderMe(contentRect);
			
			GUI.BeginGroup(contentRect);
				//update Cards
				//only draw the right column if its a play band
				if(categoryType == WbMgCategoryType.Play){
					// "" + value turns the int score into the label text.
					GUI.Label(backLeftRect, "" + value1, backStyle);
					// Empty text, so only the style's graphic is drawn.
					GUI.Label(tropfenLeftRect, "", tropfenStyle);
			
					GUI.Label(backRightRect, "" + value2, backStyle);
					GUI.Label(tropfenRightRect, "", tropfenStyle);
			
					// Names and texts use fixed rects, so they are drawn only in GO, after the
					// cards have stopped moving.
					if(state == WbBuchhaltungScreen.states.GO){
						//game names
						GUI.Label(gameNameLeftRect, game1, bigTextStyle);
						GUI.Label(gameNameRightRect, game2, bigTextStyle);
						
						GUI.Label(bigTextLeftRect, mostPointsString, bigTextStyle);
						GUI.Label(bigTextRightRect, mostPointsString, bigTextStyle);
					}
				}else{
					GUI.Label(backMiddleRect, "" + value1, backStyle);
					GUI.Label(tropfenMiddleRect, "", tropfenStyle);
					
					if(state == WbBuchhaltungScreen.states.GO){
						GUI.Label(gameNameMiddleRect, game1, bigTextStyle);
						GUI.Label(bigTextMiddleRect, mostPointsString, bigTextStyle);
					}
				}
				
			GUI.EndGroup();
		}
	}

	
	//sets the screen type and updates the data it has to show
	public void setType(WbMgCategoryType categoryTyp){
		// The category must be set before setData, which branches on it.
		categoryType = categoryTyp;
		setData();
	}
	//sets the data according to the given screen
	public void setData(){
		// With no default case, an unlisted category keeps the header, type and game fields from
		// the previous call.
		switch(categoryType){				//do all the steps necessary to initialize the labels and everything
			case WbMgCategoryType.Clean:
				//show the magazin background
				type = screenTypes.ANIMAL_PAGER_PART;
				
				//set the header Text
				headerText = WbTextProvider.getText("03_01_01_SCORE_CLEAN_HEADER");

				//do the right stuff for the animal
				if(actAnimal == WbPetType.Cat){
					mgType1 = WbMgType.CleanCat; 
					game1 = WbTextProvider.getText("13_TITLE_HEADER_CLEANCAT");
				}else if (actAnimal == WbPetType.Dog){
					mgType1 = WbMgType.CleanDog;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_CLEANDOG");
				}else if(actAnimal == WbPetType.Foal){
					mgType1 = WbMgType.CleanFoal;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_CLEANFOAL");
				}else if(actAnimal == WbPetType.Rabbit){
					mgType1 = WbMgType.CleanRabbit;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_CLEANRABBIT");
				}else if(actAnimal == WbPetType.Horse){
						mgType1 = WbMgType.CleanHorse;
						game1 = WbTextProvider.getText("13_TITLE_HEADER_CLEANHORSE");
				}else{
					// Every pet type not matched above, including any added later, falls back to
					// the pig minigame.
					mgType1 = WbMgType.CleanPig;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_CLEANPIG");
				}
				break;
				
			case WbMgCategoryType.Pet:
				//show the magazin background
				type = screenTypes.ANIMAL_PAGER_PART;
				//set the header Text
				headerText = WbTextProvider.getText("03_01_01_SCORE_PET_HEADER");
				//do the right stuff for the animal
				if(actAnimal == WbPetType.Cat){
					mgType1 = WbMgType.PetCat; 
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PETCAT");
				}else if (actAnimal == WbPetType.Dog){
					mgType1 = WbMgType.PetDog;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PETDOG");
				}else if(actAnimal == WbPetType.Foal){
					mgType1 = WbMgType.PetFoal;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PETFOAL");
				}else if(actAnimal == WbPetType.Rabbit){
					mgType1 = WbMgType.PetRabbit;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PETRABBIT");
				}else if(actAnimal == WbPetType.Horse){
					mgType1 = WbMgType.PetHorse;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PETHORSE");
				}else{
					mgType1 = WbMgType.PetPig;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PETPIG");
				}
				break;
			
			case WbMgCategoryType.Feed:
				//show the magazin background
				type = screenTypes.ANIMAL_PAGER_PART;
				//set the header Text
				headerText = WbTextProvider.getText("03_01_01_SCORE_FEED_HEADER");
				
				//do the right stuff for the animal
				if(actAnimal == WbPetType.Cat){
					mgType1 = WbMgType.FeedCat; 
					game1 = WbTextProvider.getText("13_TITLE_HEADER_FEEDCAT");
				}else if (actAnimal == WbPetType.Dog){
					mgType1 = WbMgType.FeedDog;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_FEEDDOG");
				}else if(actAnimal == WbPetType.Foal){
					mgType1 = WbMgType.FeedFoal;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_FEEDFOAL");
				}else if(actAnimal == WbPetType.Rabbit){
					mgType1 = WbMgType.FeedRabbit;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_FEEDRABBIT");
				}else if(actAnimal == WbPetType.Horse){
					mgType1 = WbMgType.FeedHorse;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_FEEDHORSE");
				}else{
					mgType1 = WbMgType.FeedPig;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_FEEDPIG");
				}
				break;
			
			case WbMgCategoryType.Play:
				//show the magazin background
				type = screenTypes.ANIMAL_PAGER_PART;
				//set the header Text
				headerText = WbTextProvider.getText("03_01_01_SCORE_PLAY_HEADER");
				
				//do the right stuff for the animal
				if(actAnimal == WbPetType.Cat){
					// Only Play sets mgType2 and game2. In other categories they keep stale
					// values, but they are read only for Play.
					mgType1 = WbMgType.PlayCat01;
					mgType2 = WbMgType.PlayCat02; 
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PLAY01CAT");
					game2 = WbTextProvider.getText("13_TITLE_HEADER_PLAY02CAT");
				}else if (actAnimal == WbPetType.Dog){
					mgType1 = WbMgType.PlayDog01;
					mgType2 = WbMgType.PlayDog02;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PLAY01DOG");
					game2 = WbTextProvider.getText("13_TITLE_HEADER_PLAY02DOG");
				}else if(actAnimal == WbPetType.Foal){
					mgType1 = WbMgType.PlayFoal01;
					mgType2 = WbMgType.PlayFoal02;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PLAY01FOAL");
					game2 = WbTextProvider.getText("13_TITLE_HEADER_PLAY02FOAL");
				}else if(actAnimal == WbPetType.Rabbit){
					mgType1 = WbMgType.PlayRabbit01;
					mgType2 = WbMgType.PlayRabbit02;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PLAY01RABBIT");
					game2 = WbTextProvider.getText("13_TITLE_HEADER_PLAY02RABBIT");
				}else if(actAnimal == WbPetType.Horse){
					mgType1 = WbMgType.PlayHorse01;
					mgType2 = WbMgType.PlayHorse02;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PLAY01HORSE");
					game2 = WbTextProvider.getText("13_TITLE_HEADER_PLAY02HORSE");
				}else{
					mgType1 = WbMgType.PlayPig01;
					mgType2 = WbMgType.PlayPig02;
					game1 = WbTextProvider.getText("13_TITLE_HEADER_PLAY01PIG");
					game2 = WbTextProvider.getText("13_TITLE_HEADER_PLAY02PIG");
				}
				break;
				
			case WbMgCategoryType.VetEat:
				//just show the full picture
				type = screenTypes.NO_PAGER;
				//set the header Text
				headerText = WbTextProvider.getText("03_01_01_SCORE_VETEAT_HEADER");
				mgType1 = WbMgType.VetEat;
				game1 = WbTextProvider.getText("13_TITLE_HEADER_VETEAT");
				break;
				
			case WbMgCategoryType.VetSport:
				//just show the full picture
				type = screenTypes.NO_PAGER;
				//set the header Text
				headerText = WbTextProvider.getText("03_01_01_SCORE_VETSPORT_HEADER");
				mgType1 = WbMgType.VetSport;
				game1 = WbTextProvider.getText("13_TITLE_HEADER_VETSPORT");
				break;	
				
			case WbMgCategoryType.VetFreetime:
				//just show the full picture
				type = screenTypes.NO_PAGER;
				//set the header Text
				headerText = WbTextProvider.getText("03_01_01_SCORE_VETFREETIME_HEADER");
				mgType1 = WbMgType.VetFreetime;
				game1 = WbTextProvider.getText("13_TITLE_HEADER_VETFREETIME");
				break;	
		
		}
		
		//get the highscore points of the mg
		if(categoryType == WbMgCategoryType.Play){
			// The second score is fetched only for Play, matching the two-column layout in
			// renderMe.
			value1 = WbGamerProfile.getCurrentProfile().getHighscorePoints(mgType1);
			value2 = WbGamerProfile.getCurrentProfile().getHighscorePoints(mgType2);
		}else{
			value1 = WbGamerProfile.getCurrentProfile().getHighscorePoints(mgType1);
		}

	}
}
