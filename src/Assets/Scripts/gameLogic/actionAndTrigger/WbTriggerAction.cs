public abstract class WbTriggerAction {

	/// <summary>
	/// The default applies only to actions not created by the campaign parser.
	/// </summary>
	protected int actionPriority = 400;
	protected bool endLogicBlock = false;

	protected WbTriggerAction() {
	}

	/// <summary>
	/// startAction gibt den Startschuss fuer diese Action. Hier werden die
	/// Action-Vorbereitungen getroffen.
	/// </summary>
	public abstract void startAction();

	/// <summary>
	/// Hier wird die Action ausgefuehrt.
	/// </summary>
	public abstract void executeAction();

	/// <summary>
	/// setParameter
	/// </summary>
	/// <param name="key">
	/// A <see cref="System.String"/>
	/// </param>
	/// <param name="value">
	/// A <see cref="System.String"/>
	/// </param>
	public abstract void setParameter(string key, string value);

	/// <summary>
	/// The default has no parameters to report.
	/// </summary>
	public virtual string getParameter() {
		return null;
	}

	public void setActionPriority(int priority) {
		this.actionPriority = priority;
	}

	public int getActionPriority() {
		return this.actionPriority;
	}

	public void setEndLogicBlock(bool endLogicBlock) {
		this.endLogicBlock = endLogicBlock;
	}

	public bool isEndLogicBlock() {
		return this.endLogicBlock;
	}

	public abstract WbTriggerActionType getTriggerActionType();
}
