/*
 * GUI state objects register with WbGuiManager on Start, which makes their isGuiState current.
 * They then set the cursor from enableCursor, overriding the cursor that hideLoadingLogo showed.
 */
using UnityEngine;

public class WbGuiStateBase : WbBaseBehaviour
{
	public	WbGuiManager.guiStates			isGuiState;
	public	bool							enableCursor				= true;
	
	public virtual void Start()
	{
		WbGuiManager.getInstance().registerGuiStateObject(this);
		
		WbCursor.getInstance().showCursor(enableCursor);
	}
	
	public virtual void renderMe()			{}

	public virtual bool fadeOut()			{	return true; }
}
