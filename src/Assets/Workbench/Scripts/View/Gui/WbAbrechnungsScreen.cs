using UnityEngine;

/// <summary>
/// Screen class that presents the stats summary of the treatment
/// </summary>
public class WbAbrechnungsScreen : WbGuiStateBase {
	
	/// enum type of screen
	private enum screenTypes
	{
		HEALED,
		NOT_HEALED
	}

	/// enum state of screen
	private enum states
	{
		IN,
		GO,
		OUT,
		OFF
	}

	/// style of the darken
	public GUIStyle darkenStyle;
	/// style of the screen background
	public GUIStyle screenBackStyle;
	/// style of the ok-button
	public GUIStyle buttonStyle;
	/// style of the header
	public GUIStyle headerStyle;
	/// style of the schnoerkeldings
	public GUIStyle schnoerkeldingStyle;
	/// style of the darkened schnoerkeldings
	public GUIStyle darkSchnoerkeldingStyle;
	/// style of the light rose coloured background card
	public GUIStyle hellrosaCardStyle;
	/// style of the dark rose coloured background card
	public GUIStyle dunkelrosaCardStyle;
	/// style array of the animal icons
	public GUIStyle[] animalStyle;
	/// style array of the darkened animal icons
	public GUIStyle[] darkAnimalStyle;
	/// style for the text
	public GUIStyle textStyle;
	/// style fpr wrapping text
	public GUIStyle wrapTextStyle;
	/// style fpr the overall meney text
	public GUIStyle textOverallStyle;
	/// style fpr the overall meney value
	public GUIStyle textOverallValueStyle;
	/// style of the reputation indicator text
	public GUIStyle textReputationStyle;
	
	/// Rect of the full screen area
	private Rect fullScreenRect;
	/// Rect of the main screen area
	private Rect mainScreenGroupRect;
	/// Rect of the main screen area
	private Rect mainScreenRect;
	/// Rect of the button area
	private Rect buttonRect;
	/// Rect of the header area
	private Rect headerRect;
	/// Rect of the schnoerkeldings area
	private Rect schnoerkeldingRect;
	/// Rect of the light rose coloured card at up
	private Rect hellrosaCardObenRect;
	/// Rect of the light rose coloured card at down
	private Rect hellrosaCardUntenRect;
	/// Rect of the dark rose coloured card
	private Rect dunkelrosaCardRect;
	/// Rect of the animal icon area
	private Rect animalRect;
	/// Rect of the name label area
	private Rect nameRect;
	/// Rect of the name value area
	private Rect nameValueRect;
	/// Rect of the age label area
	private Rect ageRect;
	/// Rect of the age value area
	private Rect ageValueRect;
	/// Rect of the disease label area
	private Rect diseaseRect;
	/// Rect of the disease value area
	private Rect diseaseValueRect;
	/// Rect of the cost label area
	private Rect costsRect;
	/// Rect of the cost value area
	private Rect costsValueRect;
	/// Rect of the housing label area
	private Rect housingRect;
	/// Rect of the housing value area
	private Rect housingValueRect;
	/// Rect of the bonus label area
	private Rect bonusRect;
	/// Rect of the bones value area
	private Rect bonusValueRect;
	/// Rect of the overall label area
	private Rect overallRect;
	/// Rect of the overall value area
	private Rect overallValueRect;
	/// Rect of the reputation label area
	private Rect reputationRect;
	/// Rect of the message label area
	private Rect messageRect;

	/// text on the name label
	private string nameString;
	/// text of the name value
	private string nameValueString;
	/// text on the age label
	private string ageString;
	/// text of the age value
	private string ageValueString;
	/// text on the disease label
	private string diseaseString;
	/// text on the disease value
	private string diseaseValueString;
	/// text on the cost label
	private string costsString;
	/// text of the costs part
	private string costsValueString;
	/// text on the housing label
	private string housingString;
	/// text of the housing part
	private string housingValueString;
	/// text on the bonus label
	private string bonusString;
	/// text of the bonus part
	private string bonusValueString;
	/// text on the overall label
	private string overallString;
	/// text of the overall part
	private string overallValueString;
	/// text of the reputation part
	private string reputationString;
	/// text of the message
	private string messageString;

	/// action type of the screen
	private screenTypes screenType;
	/// lifecycle state of the screen
	private states state;
	/// pet type of  the current treatment
	private WbPetType petType;
	/// pet object of the current treatment
	private WbPet pet;
	/// reputation change value
	private float reputationValue;
	/// money change value
	private int moneyValue;
	/// fading monitoring value
	private float fading;

	/// title text of the screen
	private string headerText = "";
	
	/// default constructor
	public WbAbrechnungsScreen ()
	{
		
	}

	/// sets the areas and fills the bill of the pet the bill action hands over (costs from the pet, reputation in percent)
	public override void Start ()
	{
		// Layout is in the GUI manager's aspect-ratio units. The panel is centred horizontally,
		// e.g. a width of 1280 gives x = (1280 - 700) / 2 = 290. It starts at y -500, above the
		// visible area, so the fade-in can slide it down to 28.
		Vector2 aspectRatio = WbGuiManager.getInstance().aspectRatio;
		fullScreenRect = new Rect(0, 0, aspectRatio.x, aspectRatio.y);
		mainScreenGroupRect = new Rect((aspectRatio.x - 700) / 2, -500, 700, 660);
		mainScreenRect = new Rect(0, 0, 700, 660);
		// The header is drawn outside the panel group, so it keeps its own screen position and
		// slides separately, starting at -55.
		headerRect = new Rect((aspectRatio.x - 500) / 2, -55, 500, 80);
		schnoerkeldingRect = new Rect(250, 50, 200, 40);
		dunkelrosaCardRect = new Rect(40, 90, 620, 470);
		hellrosaCardObenRect = new Rect(60, 110, 580, 180);
		hellrosaCardUntenRect = new Rect(60, 310, 580, 200);
		animalRect = new Rect(80, 130, 120, 120);
		nameRect = new Rect(220, 130, 150, 40);
		nameValueRect = new Rect(380, 130, 240, 40);
		ageRect = new Rect(220, 180, 150, 40);
		ageValueRect = new Rect(380, 180, 240, 40);
		diseaseRect = new Rect(220, 230, 150, 40);
		diseaseValueRect = new Rect(380, 230, 240, 40);
		costsRect = new Rect(80, 325, 280, 36);
		costsValueRect = new Rect(400, 325, 220, 36);
		housingRect = new Rect(80, 365, 280, 36);
		housingValueRect = new Rect(400, 365, 220, 36);
		bonusRect = new Rect(80, 405, 280, 36);
		bonusValueRect = new Rect(400, 405, 220, 36);
		overallRect = new Rect(80, 455, 280, 40);
		overallValueRect = new Rect(400, 455, 220, 40);
		// The message area covers the same space as the cost rows. renderMe draws one or the other
		// depending on screenType.
		messageRect = new Rect(80, 325, 540, 170);
		reputationRect = new Rect(60, 520, 580, 36);
		buttonRect = new Rect(275, 580, 150, 56);

		// The pet is handed over by the bill action and must be set before this screen starts.
		// Indices 0 to 4 of costs are read, so it needs at least five entries.
		pet = WbActShowBillScreen.getPet();
		petType = pet.pet;
		int[] costs = pet.getPetCosts();
		screenType = (pet.isDiagCorrect() == 2 || pet.getPetState() == WbPetState.Death) ? screenTypes.NOT_HEALED : screenTypes.HEALED;
		// A pet counts as not healed if it died or if isDiagCorrect returns 2. Every other result
		// is treated as healed.
		moneyValue = costs[0] + costs[1] * costs[2] + costs[3];
		// The reputation change comes in whole percent, so 5 becomes 0.05 when added to the vet's
		// reputation.
		reputationValue = costs[4] / 100.0f;

		string currency = " " + WbTextProvider.getText("00_CURRENCY_SYMBOL");
		headerText = WbTextProvider.getText("24_BILL_HEADER");
		nameString = WbTextProvider.getText("24_BILL_NAME");
		nameValueString = WbTextProvider.getText(pet.getNameId());
		ageString = WbTextProvider.getText("DIAG_INFO_START_AGE");
		// Age is in months and is shown in years from 24 months on. Mathf.RoundToInt rounds halves
		// to even: 30 months gives 2.5 and shows 2, and 42 months gives 3.5 and shows 4. At 23
		// months and below it shows months.
		ageValueString = pet.getAge() > 23 ? Mathf.RoundToInt(pet.getAge() / 12.0f) + " " + WbTextProvider.getText("DIAG_INFO_START_YEARS") : pet.getAge() + " " + WbTextProvider.getText("DIAG_INFO_START_MONTHS");
		diseaseString = WbTextProvider.getText("24_BILL_DISEASE");
		// The ailment is registered with the provider only to get an id for the diagnosis text
		// lookup, and it is removed right after. Keep add and remove paired so the provider is
		// left as it was.
		string ailmentId = WbAilmentProvider.currentProvider.addPetAilment(petType, pet.getAilmentId());
		diseaseValueString = WbTextProvider.getText(WbAilmentProvider.getStringContent(petType, ailmentId, "diagnosisTextID"));
		WbAilmentProvider.currentProvider.removePetAilment(petType, ailmentId);
		costsString = WbTextProvider.getText("24_BILL_COSTS");
		costsValueString = costs[0] + currency;
		housingString = WbTextProvider.getText("24_BILL_HOUSING") + " (" + costs[1] + " x " + costs[2] + currency + ")";
		housingValueString = costs[1] * costs[2] + currency;
		bonusString = WbTextProvider.getText("24_BILL_BONUS");
		bonusValueString = costs[3] + currency;
		overallString = WbTextProvider.getText("24_BILL_TOTAL");
		overallValueString = moneyValue + currency;
		messageString = WbTextProvider.getText(pet.getPetState() == WbPetState.Death ? "24_BILL_DEAD" : "24_BILL_NOT_HEALED");
		// Only positive values get an explicit "+". Negative numbers carry their own "-", and zero
		// shows as a plain 0.
		reputationString = WbTextProvider.getText("24_BILL_REPUTATION") + " " + (costs[4] > 0 ? "+" : "") + costs[4] + " " + WbTextProvider.getText("00_PERCENT_SYMBOL");

		// Starts in IN with fading at its default 0, so the first update plays the fade-in sound.
		state = states.IN;
		base.Start();
	}

	
	/// overwriting of the process function in all lifecycles
	public override void wbUpdate ()
	{
		if (state == states.OFF) {
			return;
		}

		
		if(state==states.IN)
		{
			// fading is exactly 0 only on the first IN frame, so the sound plays once.
			if(fading==0){
				WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
			}
			// The switch relies on an exact compare with 1. The clamp below makes fading land on 1
			// after about one second (deltaTime * 1). Resetting it to 0 lets OUT start from 0 and
			// play its own sound.
			if(fading==1){
				fading=0;
				state=states.GO;
			}
			else
			{
				fading+=Time.deltaTime * 1;
				if(fading>1)
				{
					fading=1;
				}
				mainScreenGroupRect.y=WbGuiComponents.brrr(-500,28,fading);
				headerRect.y=WbGuiComponents.brrr(-55,45,fading);
			}
		}
		else if(state==states.GO)
		{
			return;
		}
		else if(state==states.OUT)
		{
			// The bill is applied once, because the same frame sets OFF and wbUpdate returns at
			// once for OFF. Money and reputation are credited for healed and not healed pets
			// alike; only the pet counter depends on HEALED.
			if(fading==1){
				fading=0;
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney()+moneyValue);
				WbVet.getInstance().setReputation(WbVet.getInstance().getReputation()+reputationValue);
				if(screenType==screenTypes.HEALED){
					WbPetCounter.increaseCounter(pet.pet);
				}
				state=states.OFF;
				WbActShowBillScreen.billScreenFinished();
			}
			else
			{	
				if(fading==0){
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
				}
				fading+=Time.deltaTime * 1;
				if(fading>1)
				{
					fading=1;
				}
				// The panel slides down towards Screen.height while the header moves back up to
				// -55.
				mainScreenGroupRect.y=Mathf.SmoothStep(28,Screen.height,fading);
				headerRect.y=Mathf.SmoothStep(45,-55,fading);
			}
		}
	}

	/// all visible elements of the screen ar rendered here (Unitys BUILD-IN-SYSTEM)
	public override void renderMe ()
	{

		if (state == states.OFF) {
			return;
		}
		

		if(state == states.IN)
		{
			// The darkening alpha follows the fade, 0 to 1 in IN and 1 to 0 in OUT. It is reset to
			// 1 so the panel itself draws fully opaque.
			WbGuiManager.setGlobalAlphaValue (fading);
			GUI.Label (fullScreenRect, "", darkenStyle);
			WbGuiManager.setGlobalAlphaValue (1);
		}
		else if (state == states.OUT) 
		{
			WbGuiManager.setGlobalAlphaValue (1- fading);
			GUI.Label (fullScreenRect, "", darkenStyle);
			WbGuiManager.setGlobalAlphaValue (1);
		}
		else
		{
			GUI.Label(fullScreenRect,"",darkenStyle);
		}

		// Rects inside the group are relative to mainScreenGroupRect, so changing its y moves the
		// whole panel.
		GUI.BeginGroup(mainScreenGroupRect);
			GUI.Label(mainScreenRect,"",screenBackStyle);
			
			GUI.Label(dunkelrosaCardRect,"",dunkelrosaCardStyle);
			GUI.Label(hellrosaCardObenRect,"",hellrosaCardStyle);
			GUI.Label(hellrosaCardUntenRect,"",hellrosaCardStyle);
			if(screenType==screenTypes.HEALED)
			{
				GUI.Label(schnoerkeldingRect,"",schnoerkeldingStyle);
			}
			else
			{
				GUI.Label(schnoerkeldingRect,"",darkSchnoerkeldingStyle);
			}
			

			GUI.Label(nameRect,nameString,textStyle);
			GUI.Label(nameValueRect,nameValueString,textStyle);
			GUI.Label(ageRect,ageString,textStyle);
			GUI.Label(ageValueRect,ageValueString,textStyle);
			GUI.Label(diseaseRect,diseaseString,textStyle);
			GUI.Label(diseaseValueRect,diseaseValueString,textStyle);

			if(screenType==screenTypes.HEALED)
			{
				// animalStyle and darkAnimalStyle are indexed by the WbPetType value, so both need
				// an entry for every pet type in enum order.
				GUI.Label(animalRect,"",animalStyle[(int)petType]);
			
				GUI.Label(costsRect,costsString,textStyle);
				GUI.Label(costsValueRect,costsValueString,textStyle);
				GUI.Label(housingRect,housingString,textStyle);
				GUI.Label(housingValueRect,housingValueString,textStyle);
				GUI.Label(bonusRect,bonusString,textStyle);
				GUI.Label(bonusValueRect,bonusValueString,textStyle);
				GUI.Label(overallRect,overallString,textOverallStyle);
				GUI.Label(overallValueRect,overallValueString,textOverallValueStyle);
			}
			else
			{
				GUI.Label(animalRect,"",darkAnimalStyle[(int)petType]);
				GUI.Label(messageRect,messageString,wrapTextStyle);
			}
			GUI.Label(reputationRect,reputationString,textReputationStyle);

			// The second argument is true only in GO. Clicking Ok switches to OUT, and the bill is
			// applied when the fade-out ends.
			if(WbGuiComponents.WbButton(buttonRect,(state==states.GO),false,buttonStyle, 10,"Ok")[1])
			{
				state=states.OUT;
			}
		GUI.EndGroup();
		// The header is drawn after the group, in screen coordinates and on top of the panel.
		GUI.Label(headerRect,headerText,headerStyle);
	}
}
