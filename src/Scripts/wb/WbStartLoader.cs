using UnityEngine;

/**
 *	@brief Die Komponente WbStartLoader ist für das Laden des Spiels verantwortlich.
 *
 *	Sie lädt nacheinander die Ladebildschirme und die Spieldaten.
 *	Nach dem die Spieldaten vollständig geladen sind, werden die nicht mehr
 *	benötigten Adminszenen gelöscht und das Hauptmenü angezeigt.
 */
public class WbStartLoader : WbBaseBehaviour {	
	/**
	 *	Die Ladebildschirme, die beim Programmstart angezeigt werden sollen.
	 */
	public string[] logoScenes;
	
	/**
	 *	Der aktuelle Ladebildschirm.
	 */
	private int currentScene;

	//References to instances	
	private WbBalanceDataProvider balancingProvider;
	private WbContentProvider contentProvider;
	private WbAilmentProvider ailmentsProvider;
	private WbTextProvider textProvider;

	private static WbStartLoader instance;

	//------------------------------------------------------
	//Setup Methods
	//------------------------------------------------------

	/**
	 *	@brief Liefert die einzige existierende Instanz der Komponente WbStartLoader.
	 *
	 *	Gibt es noch keine Instanz wird eine WbException geworfen.
	 *
	 *	@return Die einzige Instanz der Komponente WbStartLoader.
	 */
	public static WbStartLoader getInstance(){		
		if(instance == null){
			throw new WbException("Komponente WbStartLoader existiert noch nicht.");
		}
		return instance;
	}

	/**
	 *	Initialisiert die Komponente beim Spielstart.
	 */
	public void Awake(){		
		// The last Awake wins. Until any Awake has run, getInstance throws WbException.
		instance = this;
		// WbGuiManager must already exist when this Awake runs.
		WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.STARTUPSEQUENCE);	
	}
	
	//------------------------------------------------------
	//Run Methods
	//------------------------------------------------------

	/**
	 *	@brief Wird aufgerufen, wenn ein neues Scene im Start-Loader angezeigt wird.
	 * 
	 *	Es wird geprüft, ob ein neues Scene geladen werden muss
	 *	wenn dies der Fall ist, wird dieses geladen. Wenn die letzte
	 *	Szene erreicht ist, werden der Wiimote-Check und der
	 *	Home-Button aktiviert.
	 *	Wenn alle Anzeigen, die angezeigt werden sollen, angezeigt wurden, werden
	 *	der Wiimote-Check und der Home-Button
	 *	deaktiviert, die Adminszenen, die nicht mehr benötigt werden gelöscht,
	 *	und endlich das Hauptmenü angezeigt.
	 */
	public void screenLoaded(){
		// Each call handles the index currentScene. With 3 entries, calls 0 to 2 load screens and
		// call 3 ends startup.
		if(logoScenes.Length > currentScene){
			// This entry initializes the text provider instead of loading a scene.
			if(logoScenes[currentScene] == "text_provider"){
				WbTextProvider.initTextProvider();
			}else{
				WbSceneLoader.loadScene(logoScenes[currentScene]);
			}
			// The home button and remote check are on only while the last screen loads, and off
			// again at the end.
			if(logoScenes.Length-1 == currentScene){
				WbErrorManager.enableHomeButton = true;
				WbErrorManager.enableWiiRemoteCheck = true;
			}
		}else{
			WbErrorManager.enableHomeButton = false;
			WbErrorManager.enableWiiRemoteCheck = false;
			// All four providers must be registered by this point, or a null reference is thrown
			// here.
			destroyAdminScenes();
			WbAudioBgController.getInstance().playMenuMusic();
			WbGameManager.getInstance().loadScene(WbGameManager.MENU_SCENE_NAME, true);
		}		
		// Incremented only after branching, so the checks above use this call's index.
		currentScene++;
	}

	/**
	 *	@brief Löscht die Adminszenen, die nicht mehr benötigt werden.
	 * 
	 *	Die Adminszenen werden beim Betreten der Hauptmenüs nicht mehr benötigt.
	 */
	private void destroyAdminScenes(){
		// Loaded assets are destroyed and their references cleared before their bundle is
		// unloaded.
		for(int currentItem=0; currentItem<textProvider.xmlTextData.Length; currentItem++){
			Destroy(textProvider.xmlTextData[currentItem]);
			textProvider.xmlTextData[currentItem] = null;
		}
		for(int currentItem=0; currentItem<textProvider.xmlErrorTextData.Length; currentItem++){
			Destroy(textProvider.xmlErrorTextData[currentItem]);
			textProvider.xmlErrorTextData[currentItem] = null;
		}
		Destroy(textProvider.gameObject);
		Destroy(textProvider);
		WbGameManager.getInstance().unloadBundle("text_provider");
		
		Destroy(balancingProvider.balanceData);
		balancingProvider.balanceData = null;
		Destroy(balancingProvider.gameObject);
		Destroy(balancingProvider);
		WbGameManager.getInstance().unloadBundle("balancing_provider");
		
		Destroy(contentProvider.contentData);
		contentProvider.contentData=null;
		Destroy(contentProvider.gameObject);
		Destroy(contentProvider);
		WbGameManager.getInstance().unloadBundle("content_provider");
		
		for(int currentItem=0; currentItem<ailmentsProvider.xmlAilmentData.Length; currentItem++){
			Destroy(ailmentsProvider.xmlAilmentData[currentItem]);
			ailmentsProvider.xmlAilmentData[currentItem] = null;
		}
		Destroy(ailmentsProvider.instrumentData);
		ailmentsProvider.instrumentData = null;
		Destroy(ailmentsProvider.gameObject);
		Destroy(ailmentsProvider);
		WbGameManager.getInstance().unloadBundle("ailments_provider");
	}
	
	//------------------------------------------------------
	//Instance methods Methods
	//------------------------------------------------------	

	
	public void registerTextProvider(WbTextProvider textProvider){
		// Must be called before the final screenLoaded call, which destroys this provider.
		this.textProvider=textProvider;
	}
	
	public void registerContentProvider(WbContentProvider contentProvider){
		this.contentProvider=contentProvider;
	}
	
	public void registerAilmentsProvider(WbAilmentProvider ailmentsProvider){
		this.ailmentsProvider = ailmentsProvider;
	}
	
	public void registerBalancingProvider(WbBalanceDataProvider balancingProvider){
		this.balancingProvider = balancingProvider;
	}
}
