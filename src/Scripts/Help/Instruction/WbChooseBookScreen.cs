/*
 * Runs a pet chapter chooser as a state machine: wbUpdate advances the animation and transitions
 * each frame, while renderMe draws the panel and turns button clicks into state changes. restart
 * puts it into IN, where the panel and header slide in and, on the first run only, the background
 * darkens. GO then waits for a chapter button. A chapter or the back button sets OUT, which slides
 * the panel away and either starts the chosen WbBook or returns to the game menu. Instrument books
 * skip the chooser and open the first book directly.
 */
using UnityEngine;

public class WbChooseBookScreen : WbGuiStateBase {

	public GUIStyle screenBackStyle;
	public GUIStyle breakButtonStyle;
	public GUIStyle backButtonStyle;
	public GUIStyle darkenStyle;
	public GUIStyle headerStyle;
	public GUIStyle animalIconStyle;
	public GUIStyle iconBackStyle;
	public GUIStyle beigeCardStyle;
	public GUIStyle buttonStyle;
	public GUIStyle bookStyle;
	public GUIStyle kanteStyle;
	public GUIStyle leftButtonStyle;
	public GUIStyle seitenAnzeigeStyle;
	public GUIStyle rightButtonStyle;
	public GUIStyle instrumentBookBackStyle;

	private Rect fullScreenRect;
	private Rect mainGroupRect;
	private Rect screenRect;
	private Rect headerRect;
	private Rect animalIconRect;
	private Rect iconBackRect;
	private Rect bookRect;
	private Rect beigeCardRect;
	private Rect button1Rect;
	private Rect button2Rect;
	private Rect button3Rect;
	private Rect button4Rect;
	private Rect button5Rect;
	private Rect kanteRect;
	private Rect breakButtonRect;

	
	private string headerText;
	private string chapter1Text;
	private string chapter2Text;
	private string chapter3Text;
	private string chapter4Text;
	private string chapter5Text;

	public WbBookType bookType;
	public WbPetType petType;
	public WbBook[] books;

	/// <summary>
	/// Index into books of the picked chapter, or -1 while none is picked. OUT uses it to choose
	/// between starting a book and leaving, and renderMe only draws a book when it is 0 or more.
	/// </summary>
	private int bookChoosen;
	/// <summary>
	/// Animation progress from 0 to 1 within the current state. Each transition resets it to 0, so
	/// the fading == 0 checks run on a state's first frame.
	/// </summary>
	private float fading;

	private WbChooseBookScreen.states state;
	
	/// <summary>
	/// Alpha of the full-screen darkening label drawn in renderMe.
	/// </summary>
	public float backFading;

	/// <summary>
	/// True until the first IN finishes, and IN only animates backFading while it is true. Later
	/// restarts therefore leave the darkening at whatever value the last OUT left.
	/// </summary>
	private bool firstIn = true;

	/*
	 * setup: the chapter chooser slides in; its header is the pet, each chapter is named by its book's first page
	 */
	public void Awake()
	{
		// Coordinates are in a 1280x720 layout. The main group starts at y -500, above the screen,
		// and the header at y 700, so IN can slide both in. screenRect through button5Rect are
		// relative to the group because renderMe draws them inside GUI.BeginGroup(mainGroupRect).
		// The chapter buttons sit 85 apart (130, 215, ... 470).
		fullScreenRect = new Rect(0, 0, 1280, 720);
		mainGroupRect = new Rect(190, -500, 900, 660);
		screenRect = new Rect(0, 0, 900, 660);
		headerRect = new Rect(190, 700, 900, 61);
		bookRect = new Rect(60, 60, 780, 560);
		iconBackRect = new Rect(120, 120, 300, 300);
		animalIconRect = new Rect(145, 145, 250, 250);
		beigeCardRect = new Rect(480, 100, 320, 480);
		kanteRect = new Rect(440, 60, 20, 560);
		breakButtonRect = new Rect(820, 10, 70, 70);
		button1Rect = new Rect(510, 130, 260, 65);
		button2Rect = new Rect(510, 215, 260, 65);
		button3Rect = new Rect(510, 300, 260, 65);
		button4Rect = new Rect(510, 385, 260, 65);
		button5Rect = new Rect(510, 470, 260, 65);

		// Instrument books never show the chooser, so the header and chapter texts are only loaded
		// otherwise. This branch needs at least five books, each with a first header id.
		if(bookType != WbBookType.InstrumentBook)
		{
			// The pet enum value is cast to int and used as the index into these six text keys.
			headerText = WbTextProvider.getText(new string[]{"00_ANIMAL_CAT", "00_ANIMAL_DOG", "00_ANIMAL_FOAL", "00_ANIMAL_HORSE", "00_ANIMAL_PIG", "00_ANIMAL_RABBIT"}[(int)petType]);
			chapter1Text = WbTextProvider.getText(books[0].headerIds[0]);
			chapter2Text = WbTextProvider.getText(books[1].headerIds[0]);
			chapter3Text = WbTextProvider.getText(books[2].headerIds[0]);
			chapter4Text = WbTextProvider.getText(books[3].headerIds[0]);
			chapter5Text = WbTextProvider.getText(books[4].headerIds[0]);
		}
		bookChoosen = -1;
	}

	/*
	 * execute code
	 */
	public override void wbUpdate()
	{
		if(state == WbChooseBookScreen.states.OFF)
			return;
		switch(state)
		{
			case states.IN:
				// Plays the fade-in sound only on the state's first frame, while fading is still
				// 0.
				if(fading == 0)
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
				// The transition happens on the frame after fading reached 1, when the rects
				// already hold their end positions. Instrument books go straight to BOOK; the
				// others wait for a choice in GO.
				if(fading == 1)
				{
					state = bookType == WbBookType.InstrumentBook ? WbChooseBookScreen.states.BOOK : WbChooseBookScreen.states.GO;
					firstIn = false;
					fading = 0;
					
					break;
				}
				
				// At a speed of 1 per second the slide takes about one second, e.g. about 60
				// frames at a deltaTime of 0.0167.
				fading += Time.deltaTime * 1;
				
				// Clamping to exactly 1 is what lets the fading == 1 checks fire.
				if(fading > 1) 
					fading = 1;
				
				if(firstIn)
					backFading = fading;
				
				// Both rects are moved by WbGuiComponents.brrr from their off-screen starts (-500
				// and 700) to their resting y values (28 and 49) as fading grows.
				mainGroupRect.y = WbGuiComponents.brrr(-500, 28, fading);
				headerRect.y = WbGuiComponents.brrr(700, 49, fading);

				
				break;
			case WbChooseBookScreen.states.GO:
				// do nothing
			
				break;
			
			case WbChooseBookScreen.states.BOOK:
			
				// Starts the first book once for instrument books. Setting bookChoosen to 0 keeps
				// this from repeating on later frames.
				if(bookType == WbBookType.InstrumentBook && bookChoosen == -1)
				{
					bookChoosen = 0;	
					books[bookChoosen].startBook();
				}

			
				break;
			
			case WbChooseBookScreen.states.OUT:
				
				if(fading == 0)
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);

				if(fading == 1)
				{
					// No chapter was picked (back button), so the chooser turns off and control
					// goes back to the game menu.
					if(bookChoosen == -1)
					{
						state = WbChooseBookScreen.states.OFF;
						fading = 0;
						WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.GAME_MENU);
					}
		
					else
					{
						// A chapter was picked, so that book is opened and the pet and index are
						// passed to WbBookshelf.readBook.
						state = WbChooseBookScreen.states.BOOK;
						fading = 0;
						books[bookChoosen].startBook();
						WbBookshelf.readBook(petType, bookChoosen);
					}

					break;
				}

				// Leaving runs at 1.5 per second, about two thirds of a second.
				fading += Time.deltaTime * 1.5f;
				
				if(fading > 1) 
					fading = 1;
						
				// The darkening fades out only when leaving without a book, so it stays behind an
				// opened book.
				if(bookChoosen == -1)
					backFading = 1 - fading;
				
				// With SmoothStep easing, the group slides down to Screen.height and the header up
				// to -55, both off screen.
				mainGroupRect.y = Mathf.SmoothStep(28,Screen.height,fading);
				headerRect.y = Mathf.SmoothStep(49, -55, fading);
				break;
			}
		
	}

	/*
	 * draw the current screen
	 */
	public override void renderMe()
	{
		// The darkening is drawn with backFading as the global alpha, then alpha is reset to 1 so
		// everything after it draws opaque.
		WbGuiManager.setGlobalAlphaValue(backFading);
		GUI.Label(fullScreenRect, "", darkenStyle);
		WbGuiManager.setGlobalAlphaValue(1);

		// In BOOK the chosen book draws itself, and the chooser below is hidden.
		if((state == states.BOOK) && bookChoosen >= 0)
			books[bookChoosen].renderMe();

		if(bookType != WbBookType.InstrumentBook && state != states.BOOK)
		{
			GUI.BeginGroup(mainGroupRect);
			GUI.Label(screenRect, "", screenBackStyle);
			GUI.Label(bookRect, "", bookStyle);
			GUI.Label(beigeCardRect, "", beigeCardStyle);
			GUI.Label(iconBackRect, "", iconBackStyle);
			GUI.Label(animalIconRect, "", animalIconStyle);
			GUI.Label(kanteRect, "", kanteStyle);
			
			// Element 1 of WbButton's result is taken as the click. Buttons get state == GO as
			// their enabled flag, so they only respond once the slide-in is done.
			if(WbGuiComponents.WbButton(breakButtonRect, state == states.GO, false, breakButtonStyle, 0, "", "", WbButtonType.backButton)[1])
				state = states.OUT;

			// A chapter button is also enabled only when its content entry, looked up via
			// getContentString, is Bought. A click records the index and starts OUT, which then
			// opens the book.
			if(WbGuiComponents.WbButton(button1Rect,
			                            state == states.GO && WbContentProvider.getContentData(getContentString(petType,0)).getAvailability() == WbContentAvailability.Bought, false, buttonStyle, 10, chapter1Text)[1])
			{
				bookChoosen = 0;
				state = states.OUT;
			}
			if(WbGuiComponents.WbButton(button2Rect,
			                            state == states.GO&& WbContentProvider.getContentData(getContentString(petType,1)).getAvailability() == WbContentAvailability.Bought, false, buttonStyle, 10, chapter2Text)[1])
			{
				bookChoosen = 1;
				state = states.OUT;
			}

			if(WbGuiComponents.WbButton(button3Rect,
			                            state == states.GO&& WbContentProvider.getContentData(getContentString(petType,2)).getAvailability() == WbContentAvailability.Bought, false, buttonStyle, 10, chapter3Text)[1])
			{
				bookChoosen = 2;
				state = states.OUT;
			}
			
			if(WbGuiComponents.WbButton(button4Rect,
			                            state == states.GO&& WbContentProvider.getContentData(getContentString(petType,3)).getAvailability() == WbContentAvailability.Bought, false, buttonStyle, 10, chapter4Text)[1])
			{
				bookChoosen = 3;
				state = states.OUT;
			}

			if(WbGuiComponents.WbButton(button5Rect,
			                            state == states.GO&& WbContentProvider.getContentData(getContentString(petType,4)).getAvailability() == WbContentAvailability.Bought, false, buttonStyle, 10, chapter5Text)[1])
			{
				bookChoosen = 4;
				state = states.OUT;
			}


			GUI.EndGroup();
			// The header is drawn after EndGroup, so headerRect is in screen coordinates.
			GUI.Label(headerRect, headerText, headerStyle);
		}
	
	}

	/*
	 * setup the screens initial positions
	 */
	public void restart()
	{
		// Clears the previous choice and starts the slide-in. IN relies on fading being 0, which
		// each completed transition leaves it at.
		bookChoosen = -1;
		state = WbChooseBookScreen.states.IN;
	}

	/// <summary>
	/// Builds the content key as Book, the pet name, an underscore and the index, for indices 0 to
	/// 4; e.g. (Dog, 2) gives BookDog_2. Other pets or indices fall through to the last return.
	/// </summary>
	private string getContentString(WbPetType pet, int bookNumber)
	{
		switch(pet)
		{
		case WbPetType.Cat:
			if(bookNumber == 0)
				return "BookCat_0";
			if(bookNumber == 1)
				return "BookCat_1";
			if(bookNumber == 2)
				return "BookCat_2";
			if(bookNumber == 3)
				return "BookCat_3";
			if(bookNumber == 4)
				return "BookCat_4";
			break;

		case WbPetType.Foal:
			if(bookNumber == 0)
				return "BookFoal_0";
			if(bookNumber == 1)
				return "BookFoal_1";
			if(bookNumber == 2)
				return "BookFoal_2";
			if(bookNumber == 3)
				return "BookFoal_3";
			if(bookNumber == 4)
				return "BookFoal_4";
			break;

		case WbPetType.Rabbit:
			if(bookNumber == 0)
				return "BookRabbit_0";
			if(bookNumber == 1)
				return "BookRabbit_1";
			if(bookNumber == 2)
				return "BookRabbit_2";
			if(bookNumber == 3)
				return "BookRabbit_3";
			if(bookNumber == 4)
				return "BookRabbit_4";
			break;
			
		case WbPetType.Dog:
			if(bookNumber == 0)
				return "BookDog_0";
			if(bookNumber == 1)
				return "BookDog_1";
			if(bookNumber == 2)
				return "BookDog_2";
			if(bookNumber == 3)
				return "BookDog_3";
			if(bookNumber == 4)
				return "BookDog_4";
			break;

		case WbPetType.Pig:
			if(bookNumber == 0)
				return "BookPig_0";
			if(bookNumber == 1)
				return "BookPig_1";
			if(bookNumber == 2)
				return "BookPig_2";
			if(bookNumber == 3)
				return "BookPig_3";
			if(bookNumber == 4)
				return "BookPig_4";
			break;

		case WbPetType.Horse:
			if(bookNumber == 0)
				return "BookHorse_0";
			if(bookNumber == 1)
				return "BookHorse_1";
			if(bookNumber == 2)
				return "BookHorse_2";
			if(bookNumber == 3)
				return "BookHorse_3";
			if(bookNumber == 4)
				return "BookHorse_4";
			break;
		}

		return "";
			                          
	}
	
	/// <summary>
	/// IN slides in, GO waits for a choice, OUT slides away, BOOK shows the chosen book, and OFF
	/// makes wbUpdate return at once.
	/// </summary>
	private enum states
	{
		IN,
		GO,
		OUT,
		BOOK,
		OFF
	}
}
