using UnityEngine;

public class WbClickableGameObject : WbTimeObject
{
	public WbRingmenuButton[]  actionButtons;		// The actions that can be triggered on this object via the ringMenu
	public bool	isClickable;						// Is this object allowed to be clicked on?
	public WbClickableGameObjectType type;			// What kind of clickable is this object

	public bool	isHighlightable;					// Determines if the object should be highlighted when hovering over it
	public Material	highlightableMaterial;			// Material to display the highlight with		
	
	protected bool	ringMenuOpen;					// Is the ringMenu currently open for this object?
	protected bool isHighlighted;					// Is this object currently highlighted
	
	private bool	isFlashing;						// If the highlight of this object is active, is it active because the object 
													// is flashing, to indicate importance or because the 
													// object is hightlighted to indicate it is clickable?
	
	private Color originalColor;					// Original color of the materia that gets hightlighted
	private Color flashingColor;					// The color of the flashing object
	private Color highlightColor;					// Color of a highlighted (not flashing) object

	private bool 	loadAction;						// Is an action about to be loaded?
	private bool	loadingStarted;					// Has the loading of the action started yet?
	private string actionGameObject;				// The game object FQN of the action to load
	private WbRingmenuButton[] activeActionButtons;// RingmenyButtons that can be activated
	
	// Called when object is created. this method is the same as 
	// as the Unity21 awake. This method is executed for all objects, 
	// even if the object is not displayed within the 3D-Scene.
	public override void wbAwake() {
		base.wbAwake ();
		// Kept across scene loads; originalColor is read from it only once, here.
		DontDestroyOnLoad(highlightableMaterial);
		originalColor = highlightableMaterial.color;
		// Halfway to white, e.g. (0.2, 0.4, 0.6) becomes (0.6, 0.7, 0.8).
		highlightColor = Color.Lerp(originalColor, Color.white, 0.5f);
	}
	
	// Called when object is created. this method is the same as 
	// as the Unity21 start. This method is executed for all objects, 
	// even if the object is not displayed within the 3D-Scene.
	public override void wbStart () {
		base.wbStart();
		isFlashing =  false;
	}

	
	
	public virtual void OnMouseUp() {
		// Relies on activeActionButtons from the latest OnMouseEnter; with no available actions
		// the ring menu is never shown.
		if(isClickable && (!WbMgMaster.minigameActive) && (!WbDiagnoseLogic.diagnoseActive) && activeActionButtons.Length>0 && WbGuiManager.getInstance ().getGuiState() == WbGuiManager.guiStates.GAME_MENU) {
			// ringMenuOpen is set only if the menu actually opened.
			if(WbHeadUpDisplay.showRingMenu(this)) {
				WbCamTarget.getInstance().centerOnSelectedObject(transform.position);
				ringMenuOpen = true;
			}
		}
	}
	
	public virtual void OnMouseEnter() {
		// Two passes: count, then fill. The filters in both loops must stay identical, or the
		// array gets null slots or an index overflow.
		int numOfButtons = 0;
		// Count the number of buttons that can be used
		foreach (WbRingmenuButton rmb in actionButtons) {
			if(rmb.isActionAvailable()) {
				if(!WbCampaign.isTutorial)
					numOfButtons++;
				else {
					// within the tutorials
					// not show the following actions
					// - open wardrobe
					// - change cloth
					if(rmb.stateToLoad != WbGuiManager.guiStates.CHANGE_CLOTH_SLEEP && rmb.stateToLoad != WbGuiManager.guiStates.CHANGE_CLOTH_SPORT) {
						numOfButtons++;
					}
				}
			}	
		}
		// Make array of active buttons accessable for other classes
		activeActionButtons = new WbRingmenuButton[numOfButtons];
		int n = 0;
		foreach (WbRingmenuButton rmb in actionButtons) {
			if(rmb.isActionAvailable()) {
				if(!WbCampaign.isTutorial) {
					activeActionButtons[n] = rmb;
					n++;
				}
				else {
					// within the tutorials
					// not show the following actions
					// - open wardrobe
					// - change cloth
					if(rmb.stateToLoad != WbGuiManager.guiStates.CHANGE_CLOTH_SLEEP && rmb.stateToLoad != WbGuiManager.guiStates.CHANGE_CLOTH_SPORT) {
						activeActionButtons[n] = rmb;
						n++;
					}
				}
			}
		}			
		
		if(isHighlightable && highlightableMaterial != null && (!WbMgMaster.minigameActive) && (!WbDiagnoseLogic.diagnoseActive) && activeActionButtons.Length>0 && WbGuiManager.getInstance ().getGuiState() == WbGuiManager.guiStates.GAME_MENU) {
			highlightObject();
		}
	}
	
	public virtual void OnMouseExit() {
		// Without a GUI-state check, unhighlighting on exit works in any menu.
		if(isHighlightable && highlightableMaterial != null && (!WbMgMaster.minigameActive) && (!WbDiagnoseLogic.diagnoseActive) && activeActionButtons.Length>0) {
			unHighlightObject();
		}
	}
	
	public virtual void highlightObject() {
		isHighlighted = true;	
	}
	
	public virtual void unHighlightObject() {
		isHighlighted = false;
		// Also overrides a flashing color until the next commonUpdate.
		highlightableMaterial.color = originalColor;
	}
	
	public WbRingmenuButton[] getActionButtons() {
		return activeActionButtons;
	}
	
	public override void commonUpdate() {
		// A hover highlight overrides flashing; flashing resumes once isHighlighted is cleared.
		if(isHighlighted) {
			highlightableMaterial.color = highlightColor;
		}
		else if(isFlashing) {
			// PingPong(t*2, 1) runs 0→1→0 once per second, so the color pulses between original
			// and highlight color.
			flashingColor = Color.Lerp(originalColor, highlightColor, Mathf.PingPong(Time.time * 2, 1));
			highlightableMaterial.color = flashingColor;
		}
		
		// Unhighlight by force if not more in game state 
		if(WbGuiManager.getInstance().getGuiState() != WbGuiManager.guiStates.GAME_MENU) {
			unHighlightObject();
		}
		
		// Polled every frame until the loaded scene's object exists, so the action starts only
		// after loading finishes.
		if(loadAction && GameObject.Find(actionGameObject) != null) {
			WbCamTarget.getInstance().releaseCenterOnSelectedObject();
			unHighlightObject();
			
			GameObject actionObject = GameObject.Find (actionGameObject);
			WbAction action = (WbAction) actionObject.GetComponent (typeof(WbAction));
			action.setSource(this);
			action.setSceneName(actionGameObject);
			action.startAction();
			
			// Cleared so the action is started only once per load.
			loadAction = false;	
		}	
	}	
	
	public void startAction(int actionIndex) {
		unHighlightObject();
		unflashObject();
		// Any failure in finding or unflashing the books is ignored, and the action still
		// proceeds.
		try {
			( (WbClickableGameObject) WbGameObjectManager.getGameObject("house_livingroom/Obj_Liv_Books_1").GetComponent(typeof(WbClickableGameObject))).unflashObject();
			( (WbClickableGameObject) WbGameObjectManager.getGameObject("house_livingroom/Obj_Liv_Books_2").GetComponent(typeof(WbClickableGameObject))).unflashObject();
			( (WbClickableGameObject) WbGameObjectManager.getGameObject("house_livingroom/Obj_Liv_Books_3").GetComponent(typeof(WbClickableGameObject))).unflashObject();
			( (WbClickableGameObject) WbGameObjectManager.getGameObject("house_livingroom/Obj_Liv_Books_4").GetComponent(typeof(WbClickableGameObject))).unflashObject();

		}
		catch {
			
		}
		// While the customer waits, every object except the reception computer is blocked.
		if(WbHouse.getInstance().getIsCustomerInTheHouse() && WbGameLogicManager.getInstance().getCurrentCustomer() != null)
		{
			if(WbGameLogicManager.getInstance().getCurrentCustomer().getCustomerState() == WbCustomerState.WaitForSomething || WbGameLogicManager.getInstance().getCurrentCustomer().getCustomerState() == WbCustomerState.Wait)
			{
				if(this.fullObjectName != "house_reception/Obj_Rec_Computer_A")
				{
					WbCamTarget.getInstance().releaseCenterOnSelectedObject();
					WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("13_ACTION_CUSTOMER_NO_ACTION_HEADER"), WbTextProvider.getText("13_ACTION_CUSTOMER_NO_ACTION"),WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.PROFESSOR, WbPopup.itemToShow.NONE);
					return;
				}
			}
		}
		// Types other than action and setGuiState only unhighlight and unflash.
		if(type == WbClickableGameObjectType.action) {
			// check if there is enough feed to start mg
			if(activeActionButtons[actionIndex].isFeedMg)
			{
				int numberOfFeed = 0;
				// Feed counts sum the normal, medium and premium stock for the pet.
				if(activeActionButtons[actionIndex].actionPrefabPath == "Mg_Feed_Cat")
				{
					numberOfFeed = WbPen.getNrOfFeed(WbPetType.Cat,WbFeedType.Normal) + WbPen.getNrOfFeed(WbPetType.Cat,WbFeedType.Medium) + WbPen.getNrOfFeed(WbPetType.Cat,WbFeedType.Premium);
				}
				else if(activeActionButtons[actionIndex].actionPrefabPath == "Mg_Feed_Dog")
				{
					numberOfFeed = WbPen.getNrOfFeed(WbPetType.Dog,WbFeedType.Normal) + WbPen.getNrOfFeed(WbPetType.Dog,WbFeedType.Medium) + WbPen.getNrOfFeed(WbPetType.Dog,WbFeedType.Premium);
				}
				else if(activeActionButtons[actionIndex].actionPrefabPath == "Mg_Feed_Pig")
				{
					numberOfFeed = WbPen.getNrOfFeed(WbPetType.Pig,WbFeedType.Normal) + WbPen.getNrOfFeed(WbPetType.Pig,WbFeedType.Medium) + WbPen.getNrOfFeed(WbPetType.Pig,WbFeedType.Premium);
				}
				else if(activeActionButtons[actionIndex].actionPrefabPath == "Mg_Feed_Rabbit")
				{
					numberOfFeed = WbPen.getNrOfFeed(WbPetType.Rabbit,WbFeedType.Normal) + WbPen.getNrOfFeed(WbPetType.Rabbit,WbFeedType.Medium) + WbPen.getNrOfFeed(WbPetType.Rabbit,WbFeedType.Premium);
				}
				else if(activeActionButtons[actionIndex].actionPrefabPath == "Mg_Feed_Foal")
				{
					numberOfFeed = WbPen.getNrOfFeed(WbPetType.Foal,WbFeedType.Normal) + WbPen.getNrOfFeed(WbPetType.Foal,WbFeedType.Medium) + WbPen.getNrOfFeed(WbPetType.Foal,WbFeedType.Premium);
				}
				else if(activeActionButtons[actionIndex].actionPrefabPath == "Mg_Feed_Horse")
				{
					numberOfFeed = WbPen.getNrOfFeed(WbPetType.Horse,WbFeedType.Normal) + WbPen.getNrOfFeed(WbPetType.Horse,WbFeedType.Medium) + WbPen.getNrOfFeed(WbPetType.Horse,WbFeedType.Premium);
				}
				// An isFeedMg button with an unmatched prefab path keeps the count at 0 and is
				// refused here.
				if(numberOfFeed == 0)
				{
					WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("13_MG_FEED_NO_FEED_HEADER"), WbTextProvider.getText("13_MG_FEED_NO_FEED"),WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.PROFESSOR, WbPopup.itemToShow.NONE);
					WbCamTarget.getInstance().releaseCenterOnSelectedObject();
					return;
				}
			}
			
			// check if it is possible to the perform the action at that time
			if(activeActionButtons[actionIndex].actionPrefabPath == "VetEatLess" || activeActionButtons[actionIndex].actionPrefabPath == "VetEatMid" ||  activeActionButtons[actionIndex].actionPrefabPath == "VetRelax" || activeActionButtons[actionIndex].actionPrefabPath == "VetSleepLong" || activeActionButtons[actionIndex].actionPrefabPath == "VetSleepMid" ||  activeActionButtons[actionIndex].actionPrefabPath == "VetSleepShort" || activeActionButtons[actionIndex].actionPrefabPath == "VetSleepVeryLong" ||  activeActionButtons[actionIndex].actionPrefabPath == "VetSport")
			{
				// These actions stay blocked while any customer is present, unless that customer
				// is going out.
				if(WbGameLogicManager.getInstance().getCurrentCustomer() != null &&  WbGameLogicManager.getInstance().getCurrentCustomer().getCustomerState() != WbCustomerState.GoOut)
				{
					WbGuiManager.getInstance().showPopUp(WbTextProvider.getText("13_ACTION_CUSTOMER_NO_ACTION_HEADER"), WbTextProvider.getText("13_ACTION_CUSTOMER_NO_ACTION"),WbPopup.buttonsToShow.ONE, WbPopup.characterToShow.PROFESSOR, WbPopup.itemToShow.NONE);
					WbCamTarget.getInstance().releaseCenterOnSelectedObject();
					return;
				}
			}
			
			// Set before loadScene so commonUpdate can find the object as soon as it appears.
			actionGameObject = activeActionButtons[actionIndex].actionPrefabPath;
			loadAction = true;
			WbGuiManager.getInstance().showLoadingLogo();
			WbSceneLoader.loadScene(activeActionButtons[actionIndex].actionPrefabPath);
		}
		else if(type == WbClickableGameObjectType.setGuiState) {
			// Switches GUI state directly; no scene is loaded.
			WbGuiManager.getInstance().setGuiState(activeActionButtons[actionIndex].stateToLoad);
			WbCamTarget.getInstance().releaseCenterOnSelectedObject();
		}
	}
	
	
	public void setRingMenuOpenState(bool state) {
		ringMenuOpen = state;
	}
	
	public bool isObjectHighlighted() {
		return isHighlighted;
	}
	
	public bool isRingMenuOpen () {
		return ringMenuOpen;
	}
	
	public virtual void flashObject() {
		isFlashing = true;	
	}
	
	public virtual void unflashObject() {
		isFlashing = false;
		// Resets the color even if the object is highlighted; commonUpdate reapplies the highlight
		// next frame.
		highlightableMaterial.color = originalColor;
	}
	
	public bool isObjectFlashing() {
		return isFlashing;
	}
}
