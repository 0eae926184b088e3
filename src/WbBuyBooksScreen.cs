/*
 * Shows a trader screen where the player buys books, five per animal in six columns, through one
 * WbHaendlerButtonGroup per animal. Awake fixes the column positions and builds the groups.
 * wbUpdate advances the groups each frame and settles a pending purchase once the confirmation
 * popup closes. renderMe draws the groups and turns each group's result into purchase or price-tag
 * state. Both the price tag and the purchase use getContentString to turn an animal and a book
 * index from 0 to 4 into a content id. A book is bought only after a round trip: renderMe sets the
 * buy fields, then a later wbUpdate reads the popup answer.
 */
using UnityEngine;

public class WbBuyBooksScreen : WbHaendlerMenueScreen {
	
	public GUIStyle catStyle;
	public GUIStyle foalStyle;
	public GUIStyle rabbitStyle;
	public GUIStyle dogStyle;
	public GUIStyle pigStyle;
	public GUIStyle horseStyle;
	
	public GUIStyle catStyleFocused;
	public GUIStyle foalStyleFocused;
	public GUIStyle rabbitStyleFocused;
	public GUIStyle dogStyleFocused;
	public GUIStyle pigStyleFocused;
	public GUIStyle horseStyleFocused;
	
	public GUIStyle book1Style;
	public GUIStyle book2Style;
	public GUIStyle book3Style;
	public GUIStyle book4Style;
	public GUIStyle book5Style;
	
	public GUIStyle prizeStyle;
	public GUIStyle prizeBackStyle;
	public GUIStyle hakenStyle;
	public GUIStyle kreuzStyle;
	
	/// <summary>
	/// Top-left corners of the six columns, 158 pixels apart on one row, in coordinates relative to
	/// biggerContentRect.
	/// </summary>
	private Vector2 catPosition;
	private Vector2 foalPosition;
	private Vector2 rabbitPosition;
	private Vector2 dogPosition;
	private Vector2 pigPosition;
	private Vector2 horsePosition;
	
	/// <summary>
	/// Plate rect per column: 10 pixels left of the column and 190 below its top, 118 wide; for the
	/// cat at (62, 100) that gives (52, 290).
	/// </summary>
	private Rect catPrizeBackRect;
	private Rect foalPrizeBackRect;
	private Rect rabbitPrizeBackRect;
	private Rect dogPrizeBackRect;
	private Rect pigPrizeBackRect;
	private Rect horsePrizeBackRect;
	
	/// <summary>
	/// Price text rect per column: 197 below the top and 98 wide, so it sits 10 pixels in from each
	/// side of the plate and 7 below its top edge.
	/// </summary>
	private Rect catPrizeRect;
	private Rect foalPrizeRect;
	private Rect rabbitPrizeRect;
	private Rect dogPrizeRect;
	private Rect pigPrizeRect;
	private Rect horsePrizeRect;
	
	private WbHaendlerButtonGroup catGroup;
	private WbHaendlerButtonGroup foalGroup;
	private WbHaendlerButtonGroup rabbitGroup;
	private WbHaendlerButtonGroup dogGroup;
	private WbHaendlerButtonGroup pigGroup;
	private WbHaendlerButtonGroup horseGroup;
	
	/// <summary>
	/// Content rect of WbHaendlerMenue grown by 20 pixels on every side; rebuilt in each wbUpdate
	/// and used as the GUI group in renderMe.
	/// </summary>
	private Rect biggerContentRect;
	
	/// <summary>
	/// Array last returned by a group's renderMe; renderMe reads index 0 for a purchase and index 1
	/// for the price tag.
	/// </summary>
	private int[] result;
	
	/// <summary>
	/// Price-tag state written while the groups render and drawn at the start of the next renderMe
	/// call: showPrizeSchild shows the plate, and showPrize adds the price of book showPrizeBook of
	/// showPrizeAnimal.
	/// </summary>
	private bool showPrize;
	private bool showPrizeSchild;
	private WbPetType showPrizeAnimal;
	private int showPrizeBook;
	    
	
	/// <summary>
	/// Availability of one animal's five books; refilled right before each group renders, because
	/// all six groups share this one array.
	/// </summary>
	private WbContentAvailability[] actSmallButtonState;
	
	/// <summary>
	/// Purchase waiting for the confirmation popup; buy stays true until wbUpdate sees that the
	/// popup has closed.
	/// </summary>
	private WbPetType  buyBook;
	private int buyBookType;
	private bool buy;
	    
	
	public WbBuyBooksScreen(){
		
	}
	
	
	// Six animal groups of five books in a row, the price tag below each
	public override void Awake(){
		base.Awake();
		
		catPosition=new Vector2(62, 100);
		foalPosition=new Vector2(220, 100);
		rabbitPosition=new Vector2(378, 100);
		dogPosition=new Vector2(536, 100);
		pigPosition=new Vector2(694, 100);
		horsePosition=new Vector2(852, 100);
		
		catPrizeBackRect=new Rect(catPosition.x-10, catPosition.y+190, 118, 45);
		foalPrizeBackRect=new Rect(foalPosition.x-10, foalPosition.y+190, 118, 45);
		rabbitPrizeBackRect=new Rect(rabbitPosition.x-10, rabbitPosition.y+190, 118, 45);
		dogPrizeBackRect=new Rect(dogPosition.x-10, dogPosition.y+190, 118, 45);
		pigPrizeBackRect=new Rect(pigPosition.x-10, pigPosition.y+190, 118, 45);
		horsePrizeBackRect=new Rect(horsePosition.x-10, horsePosition.y+190, 118, 45);
		
		catPrizeRect=new Rect(catPosition.x, catPosition.y+197, 98, 30);
		foalPrizeRect=new Rect(foalPosition.x, foalPosition.y+197, 98, 30);
		rabbitPrizeRect=new Rect(rabbitPosition.x, rabbitPosition.y+197, 98, 30);
		dogPrizeRect=new Rect(dogPosition.x, dogPosition.y+197, 98, 30);
		pigPrizeRect=new Rect(pigPosition.x, pigPosition.y+197, 98, 30);
		horsePrizeRect=new Rect(horsePosition.x, horsePosition.y+197, 98, 30);
		
		// All groups share one array of book styles, in book order 0 to 4.
		GUIStyle[] books=new GUIStyle[]{book1Style, book2Style, book3Style, book4Style, book5Style};
		catGroup=new WbHaendlerButtonGroup(true, catPosition, catStyle, catStyleFocused, catStyle, books, hakenStyle, kreuzStyle);
		foalGroup=new WbHaendlerButtonGroup(true, foalPosition, foalStyle, foalStyleFocused, foalStyle, books, hakenStyle, kreuzStyle);
		rabbitGroup=new WbHaendlerButtonGroup(true, rabbitPosition, rabbitStyle, rabbitStyleFocused, rabbitStyle, books, hakenStyle, kreuzStyle);
		dogGroup=new WbHaendlerButtonGroup(true, dogPosition, dogStyle, dogStyleFocused, dogStyle, books, hakenStyle, kreuzStyle);
		pigGroup=new WbHaendlerButtonGroup(true, pigPosition, pigStyle, pigStyleFocused, pigStyle, books, hakenStyle, kreuzStyle);
		horseGroup=new WbHaendlerButtonGroup(true, horsePosition, horseStyle, horseStyleFocused, horseStyle, books, hakenStyle, kreuzStyle);
		
		// Five entries, one per book, matching the five book styles.
		actSmallButtonState=new WbContentAvailability[5];
	}
	
	
	public override void wbUpdate(){
		if(state!=states.OFF){
			// The first argument is true only in GO, so the other states that are not OFF still
			// update the groups, but with false.
			catGroup.update(state==states.GO, false, false);
			foalGroup.update(state==states.GO, false, false);
			rabbitGroup.update(state==states.GO, false, false);
			dogGroup.update(state==states.GO, false, false);
			pigGroup.update(state==states.GO, false, false);
			horseGroup.update(state==states.GO, false, false);			
			
			// GetComponent runs once for each of the four values; a 900 by 400 content rect
			// becomes 940 by 440, starting 20 pixels further up and left.
			biggerContentRect.x=((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().x-20;
			biggerContentRect.y=((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().y-20;
			biggerContentRect.width=((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().width+40;
			biggerContentRect.height=((WbHaendlerMenue) GetComponent(typeof(WbHaendlerMenue))).getContentRect().height+40;
			
			// Acts only once the popup is gone: a true popup value buys the stored book, and any
			// other value drops the pending purchase. While the popup is shown, buy stays set and
			// nothing happens.
			if(buy && WbGuiManager.getInstance().isPopUpShown()==false){
					if(WbGuiManager.getInstance().getPopUpValue()){
						
						buyBookNow();
						
					} else {
						buy=false;
						}
				}
		}
		
	}
	
	
	public override void renderMe(){
		
		if(state==states.OFF){
			return;
		}
		
		// Every rect below is relative to this enlarged group, not to the screen.
		GUI.BeginGroup(biggerContentRect);
			
		// Uses the flags from the previous renderMe call; they are cleared right after and set
		// again by whichever group asks for a tag, so the tag lags one call behind.
		if(showPrizeSchild){
			switch(showPrizeAnimal){
				case (WbPetType.Cat):
					GUI.Label(catPrizeBackRect, "", prizeBackStyle);
					if(showPrize){
						// The price comes from the content data of the selected book and is
						// formatted by getMoneyString.
						GUI.Label(catPrizeRect, WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getContentString(showPrizeAnimal, showPrizeBook)).price), prizeStyle);
						}
					break;
				case (WbPetType.Foal):
					GUI.Label(foalPrizeBackRect, "", prizeBackStyle);
					if(showPrize){
						GUI.Label(foalPrizeRect, WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getContentString(showPrizeAnimal, showPrizeBook)).price), prizeStyle);
						}
					break;
				case (WbPetType.Rabbit):
					GUI.Label(rabbitPrizeBackRect, "", prizeBackStyle);
					if(showPrize){
						GUI.Label(rabbitPrizeRect, WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getContentString(showPrizeAnimal, showPrizeBook)).price), prizeStyle);
						}
					break;
				case (WbPetType.Dog):
					GUI.Label(dogPrizeBackRect, "", prizeBackStyle);
					if(showPrize){
						GUI.Label(dogPrizeRect, WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getContentString(showPrizeAnimal, showPrizeBook)).price), prizeStyle);
						}
					break;
				case (WbPetType.Pig):
					GUI.Label(pigPrizeBackRect, "", prizeBackStyle);
					if(showPrize){
						GUI.Label(pigPrizeRect, WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getContentString(showPrizeAnimal, showPrizeBook)).price), prizeStyle);
						}
					break;
				case (WbPetType.Horse):
					GUI.Label(horsePrizeBackRect, "", prizeBackStyle);
					if(showPrize){
						GUI.Label(horsePrizeRect, WbHuDButtonRad.getMoneyString(WbContentProvider.getContentData(getContentString(showPrizeAnimal, showPrizeBook)).price), prizeStyle);
						}
					break;
				}
			}
		
		
		showPrize=false;
		showPrizeSchild=false;
		
		// Fill the shared state array with the cat books just before the cat group renders.
		for(int i=0; i<5; i++){
			actSmallButtonState[i]=WbContentProvider.getContentData(getContentString(WbPetType.Cat, i)).getAvailability();
			}
		result=catGroup.renderMe(actSmallButtonState);
		
		
		// result[0] is 0 when nothing was chosen, otherwise the book index plus one; a value of 3
		// buys book 2, that is BookCat_2. A later group that also reports a choice in the same
		// call overwrites buyBook and shows the popup again.
		if(result[0]!=0){
			buyBook=WbPetType.Cat;
			buyBookType=result[0]-1;
			buy=true;
			WbGuiManager.getInstance().showPopUp(
					WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
					WbTextProvider.getText("02_TRADE_POPUP_TEXT"),
					WbPopup.buttonsToShow.TWO,
					WbPopup.characterToShow.HAENDLER,
					WbPopup.itemToShow.NONE);
		}
		
		// A non-zero result[1] asks for the price tag under this column: values 1 to 5 select a
		// book and show its price, and 6 shows the empty plate only. If several groups report, the
		// last one, furthest right, wins.
		if(result[1]!=0){
			showPrizeAnimal=WbPetType.Cat;
			showPrizeSchild=true;
			if(result[1]!=6){
				showPrizeBook=result[1]-1;
				showPrize=true;
				}
			}
		
		// Same steps for the foal column; each block below differs only in pet type and group.
		for(int i=0; i<5; i++){
			actSmallButtonState[i]=WbContentProvider.getContentData(getContentString(WbPetType.Foal, i)).getAvailability();
			}
		result=foalGroup.renderMe(actSmallButtonState);
		
		
		if(result[0]!=0){
			buyBook=WbPetType.Foal;
			buyBookType=result[0]-1;
			buy=true;
			WbGuiManager.getInstance().showPopUp(
					WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
					WbTextProvider.getText("02_TRADE_POPUP_TEXT"),
					WbPopup.buttonsToShow.TWO,
					WbPopup.characterToShow.HAENDLER,
					WbPopup.itemToShow.NONE);
		}
		
		if(result[1]!=0){
			showPrizeAnimal=WbPetType.Foal;
			showPrizeSchild=true;
			if(result[1]!=6){
				showPrizeBook=result[1]-1;
				showPrize=true;
				}
			}
		
		for(int i=0; i<5; i++){
			actSmallButtonState[i]=WbContentProvider.getContentData(getContentString(WbPetType.Rabbit, i)).getAvailability();
			}
		result=rabbitGroup.renderMe(actSmallButtonState);
		
		
		if(result[0]!=0){
			buyBook=WbPetType.Rabbit;
			buyBookType=result[0]-1;
			buy=true;
			WbGuiManager.getInstance().showPopUp(
					WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
					WbTextProvider.getText("02_TRADE_POPUP_TEXT"),
					WbPopup.buttonsToShow.TWO,
					WbPopup.characterToShow.HAENDLER,
					WbPopup.itemToShow.NONE);
		}
		
		if(result[1]!=0){
			showPrizeAnimal=WbPetType.Rabbit;
			showPrizeSchild=true;
			if(result[1]!=6){
				showPrizeBook=result[1]-1;
				showPrize=true;
				}
			}
		
		for(int i=0; i<5; i++){
			actSmallButtonState[i]=WbContentProvider.getContentData(getContentString(WbPetType.Dog, i)).getAvailability();
			}
		result=dogGroup.renderMe(actSmallButtonState);
		
		
		if(result[0]!=0){
			buyBook=WbPetType.Dog;
			buyBookType=result[0]-1;
			buy=true;
			WbGuiManager.getInstance().showPopUp(
					WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
					WbTextProvider.getText("02_TRADE_POPUP_TEXT"),
					WbPopup.buttonsToShow.TWO,
					WbPopup.characterToShow.HAENDLER,
					WbPopup.itemToShow.NONE);
		}
		
		if(result[1]!=0){
			showPrizeAnimal=WbPetType.Dog;
			showPrizeSchild=true;
			if(result[1]!=6){
				showPrizeBook=result[1]-1;
				showPrize=true;
				}
			}
		
		for(int i=0; i<5; i++){
			actSmallButtonState[i]=WbContentProvider.getContentData(getContentString(WbPetType.Pig, i)).getAvailability();
			}
		result=pigGroup.renderMe(actSmallButtonState);
		
		
		if(result[0]!=0){
			buyBook=WbPetType.Pig;
			buyBookType=result[0]-1;
			buy=true;
			WbGuiManager.getInstance().showPopUp(
					WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
					WbTextProvider.getText("02_TRADE_POPUP_TEXT"),
					WbPopup.buttonsToShow.TWO,
					WbPopup.characterToShow.HAENDLER,
					WbPopup.itemToShow.NONE);
		}
		
		if(result[1]!=0){
			showPrizeAnimal=WbPetType.Pig;
			showPrizeSchild=true;
			if(result[1]!=6){
				showPrizeBook=result[1]-1;
				showPrize=true;
				}
			}
		
		for(int i=0; i<5; i++){
			actSmallButtonState[i]=WbContentProvider.getContentData(getContentString(WbPetType.Horse, i)).getAvailability();
			}	
		result=horseGroup.renderMe(actSmallButtonState);
		
		
		if(result[0]!=0){
			buyBook=WbPetType.Horse;
			buyBookType=result[0]-1;
			buy=true;
			WbGuiManager.getInstance().showPopUp(
					WbTextProvider.getText("02_TRADE_POPUP_HEADER"),
					WbTextProvider.getText("02_TRADE_POPUP_TEXT"),
					WbPopup.buttonsToShow.TWO,
					WbPopup.characterToShow.HAENDLER,
					WbPopup.itemToShow.NONE);
		}
		
		if(result[1]!=0){
			showPrizeAnimal=WbPetType.Horse;
			showPrizeSchild=true;
			if(result[1]!=6){
				showPrizeBook=result[1]-1;
				showPrize=true;
				}
			}
		
					
		// Closes the group opened above; the early return for OFF comes before BeginGroup, so the
		// pair stays balanced.
		GUI.EndGroup();
	}
	
	
	/// <summary>
	/// Buys the stored book through WbContentProvider and clears the pending flag, so wbUpdate does
	/// not buy it again in the next frame.
	/// </summary>
	private void buyBookNow(){
		WbContentProvider.buyContent(getContentString(buyBook, buyBookType));
		
		buy=false;
	}
	
	
	/// <summary>
	/// Maps a pet and a book index to the content id used for availability, price and purchase; an
	/// index outside 0 to 4, or a pet without a case, falls through to the empty string.
	/// </summary>
	private string getContentString(WbPetType pet, int bookNumber){
		switch (pet){
			case (WbPetType.Cat):
				if(bookNumber==0){
					 return "BookCat_0";
					} else if(bookNumber==1){
						return "BookCat_1";
						} else if (bookNumber==2){
							return "BookCat_2";
							} else if(bookNumber==3){
								return "BookCat_3";
								} else if(bookNumber==4){
									return "BookCat_4";
									}
						
				break;
			case (WbPetType.Foal):
				if(bookNumber==0){
					 return "BookFoal_0";
					} else if(bookNumber==1){
						return "BookFoal_1";
						} else if (bookNumber==2){
							return "BookFoal_2";
							} else if(bookNumber==3){
								return "BookFoal_3";
								} else if(bookNumber==4){
									return "BookFoal_4";
									}
						
				break;
			case(WbPetType.Rabbit):
				if(bookNumber==0){
					 return "BookRabbit_0";
					} else if(bookNumber==1){
						return "BookRabbit_1";
						} else if (bookNumber==2){
							return "BookRabbit_2";
							} else if(bookNumber==3){
								return "BookRabbit_3";
								} else if(bookNumber==4){
									return "BookRabbit_4";
									}
						
				break;
			case (WbPetType.Dog):
				if(bookNumber==0){
					 return "BookDog_0";
					} else if(bookNumber==1){
						return "BookDog_1";
						} else if (bookNumber==2){
							return "BookDog_2";
							} else if(bookNumber==3){
								return "BookDog_3";
								} else if(bookNumber==4){
									return "BookDog_4";
									}
						
				break;
			case (WbPetType.Pig):
				if(bookNumber==0){
					 return "BookPig_0";
					} else if(bookNumber==1){
						return "BookPig_1";
						} else if (bookNumber==2){
							return "BookPig_2";
							} else if(bookNumber==3){
								return "BookPig_3";
								} else if(bookNumber==4){
									return "BookPig_4";
									}
						
				break;
			case (WbPetType.Horse):
				if(bookNumber==0){
					 return "BookHorse_0";
					} else if(bookNumber==1){
						return "BookHorse_1";
						} else if (bookNumber==2){
							return "BookHorse_2";
							} else if(bookNumber==3){
								return "BookHorse_3";
								}  else if(bookNumber==4){
									return "BookHorse_4";
									}
						
				break;
				
			
			}
		return "";
		}
		
	
	}
