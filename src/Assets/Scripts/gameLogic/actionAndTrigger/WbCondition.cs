/// <summary>
/// Klasse WbCondition
///
/// Abstrakte Oberklasse fuer Conditions.
/// Conditions ueberpruefen die errechenbaren Aktionen auf ihre Erfuellung.
/// Sind alle Conditions eines Triggers erfuellt, wird der Trigger ausgeloest.
/// </summary>
public abstract class WbCondition {
	
	/// <summary>
	/// Stays -1 until the campaign parser numbers the condition.
	/// </summary>
	private int conditionNr = -1;
	
	protected WbCondition() {
	}
	
	/// <summary>
	/// Checks the condition.
	/// Prueft sie Condition auf Erfuellung
	/// </summary>
	/// <returns>
	/// overwritten
	/// </returns>
	public abstract bool checkCondition();
	
	/// <summary>
	/// Sets the parameter.
	/// Setzt die Parameter fuer die Condition. Hierdurch wird definiert, wann die
	/// Condition erfuellt ist.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	/// <param name='value'>
	/// Value.
	/// </param>
	public abstract void setParameter(string key, string value);
	
	/// <summary>
	/// gibt null zurueck wenn der status nicht von interesse ist. z.B Time Condition
	/// </summary>
	/// <returns>
	/// The state.
	/// </returns>
	public virtual string getConditionState() {
		// Null means nothing is saved for this condition; WbCampaign.getState skips it.
		return null;
	}
	
	public abstract string getStateString();
	
	/// <summary>
	/// setter fuer die conditionstate
	/// </summary>
	/// <param name='stateString'>
	/// State string.
	/// </param>
	public virtual void setConditionState(string stateString) {
	}
	
	//set-getter
	public void setConditionNumber(int nr) {
		this.conditionNr = nr;
	}
	
	public int getConditionNumber() {
		return this.conditionNr;
	}
}
