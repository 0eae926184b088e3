/*
 * Trigger action that opens the ABRECHNUNG GUI for a pet looked up by its id. The screen reads
 * that pet through the static getPet. The action stays open until the screen calls
 * billScreenFinished. Without a pet id, it finishes straight away in startAction.
 */
using UnityEngine;

public class WbActShowBillScreen : WbTriggerAction
{

	#region Private Data

	private string petId;

	/// <summary>
	/// Static so the screen can reach the pet without a reference to this action; each started
	/// instance with an id overwrites it.
	/// </summary>
	private static WbPet staticPet;

	private bool screenIsLoading;

	#endregion

	#region Public Method

	public WbActShowBillScreen()
		: base()
	{
	}

	public WbActShowBillScreen(string petId)
		:this()
	{
		this.petId = petId;
	}

	public override void startAction()
	{
		if(petId != null && petId != "")
		{
			staticPet = WbPet.getPet(petId);
		}
		else
		{
			WbGameLogicManager.getInstance().actionfinished();
		}
	}

	public override void executeAction()
	{
		if(!screenIsLoading)
		{
			// Retried on every execute call until setGuiState returns true, after which the GUI
			// state is not requested again.
			screenIsLoading = WbGuiManager.getInstance().setGuiState(WbGuiManager.guiStates.ABRECHNUNG);
		}
	}

	public override void setParameter(string key, string value)
	{
		switch(key)
		{
			case "PET_ID":
				petId = value;
				break;
		}
	}

	public override string getParameter()
	{
		string param = "";

		param += "PET_ID#" + petId;
		return param;
	}

	public static WbPet getPet()
	{
		return staticPet;
	}

	public static void billScreenFinished()
	{
		WbGameLogicManager.getInstance().actionfinished();
	}

	#endregion

	public override WbTriggerActionType getTriggerActionType()
	{
		return WbTriggerActionType.ShowBill;
	}
}
