using UnityEngine;

public abstract class WbGameObject: WbBaseBehaviour {
	
	public string fullObjectName;
	public bool activateOnRegister=false;
	
	
	/// <summary>
	/// Registers under fullObjectName, survives scene loads and starts inactive. wbStart only runs
	/// once WbGameObjectManager activates the object.
	/// </summary>
	public new void Start() {
		WbGameObjectManager.registerGameObject(this);
		DontDestroyOnLoad(this);
		gameObject.SetActiveRecursively(false);
		wbAwake();
		if(activateOnRegister)
			WbGameObjectManager.activateGameObject(fullObjectName);
	}
	
	
	///<summary>
	///Initialisierungs- und Setup-Methode fuer Objekte, die von der WbGameObjectManager erstellt werden.
	///Wird unmittelbar nach Unity-Start() aufgerufen!
	///</summary>
	public virtual void wbAwake() {}
	
	///<summary>
	///Initialisierungs- und Setup-Methode fuer Objekte, die von der WbGameObjectManager erstellt werden.
	///Wird im letzen Frame des Ladens aufgerufen!
	///</summary>
	public virtual void wbStart() {}
	
	/// <summary>
	///Methode fuer Sonderbehandlung beim Loeschen des Objektes notwendig (Versteckte Objekte, usw)
	///</summary>
	/// <returns>
	///Objekt kann geloescht werden (und wird aus der GameObjectlist entfernt
	/// </returns>
	public virtual bool wbDelete() { return false; }
	
	public string getFullPrefabPath() {
		return fullObjectName;
	}
	
	public void setFullPrefabPath(string name) {
		fullObjectName=name;
	}
	
	/// <summary>
	/// Exactly one of the three updates runs per frame: minigame while any action is active, menu
	/// while the GUI is neither GAME_MENU nor OFF, otherwise game. commonUpdate always runs.
	/// </summary>
	public override void wbUpdate() {
		if(WbAction.nrOfActiveActions > 0)
			miniGameUpdate();
		else if(WbGuiManager.getInstance().getGuiState()!=WbGuiManager.guiStates.GAME_MENU && WbGuiManager.getInstance().getGuiState()!=WbGuiManager.guiStates.OFF)
			menuUpdate();
		else
			gameUpdate();
		
		commonUpdate();
	}
	public virtual void gameUpdate(){}
	public virtual void menuUpdate(){}
	public virtual void miniGameUpdate(){}
	public virtual void commonUpdate(){}
	
}
