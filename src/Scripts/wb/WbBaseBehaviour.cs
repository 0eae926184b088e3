using UnityEngine;

/**
 * @brief Basisklasse für Komponenten, die nur außerhalb der Spielpause aktualisiert werden.
 *
 * Jede Komponente, die so arbeiten soll, wird von WbBaseBehaviour abgeleitet.
 * Update() von Unity3D wird in der abgeleiteten Klasse nicht benutzt, stattdessen wird wbUpdate() überschrieben.
 */
public class WbBaseBehaviour : MonoBehaviour {

	/// <summary>
	/// Subclasses override wbUpdate instead of Update, so all of them stop while the game is
	/// paused.
	/// </summary>
	private void Update() {
		if(!WbGameManager.getInstance().getGamePaused()) {
			wbUpdate();
		}
	}
	
	/**
	 * @brief Wird in jedem Frame aufgerufen, solange das Spiel nicht pausiert ist.
	 */
	public virtual void wbUpdate() {
	}
}
