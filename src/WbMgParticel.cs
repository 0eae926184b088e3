using UnityEngine;


public class WbMgParticel : WbBaseBehaviour
{	
	
	public Texture2D singleSuccess; //Streifen
	public Texture2D sequenceSuccess; //Komplettstreifen
	public Texture2D singleFalse;
	
	private Texture2D currentTexture;
	private float time = 0.0f;
	private bool emit = false;
	private float showingTime = 2;
	
	public void Activate(string showingTexture)
	{
		
			//be sure the reset was done
			emit = true;
			time = 0;
			// An unknown key leaves the previous texture and showingTime in place.
			switch(showingTexture)
			{
			case "success":
                    currentTexture = singleSuccess;
                    showingTime = 2;
			break;
			case "flop":
				currentTexture = singleFalse;
				showingTime = 3;
				break;
			case "complete_success":
				currentTexture = sequenceSuccess;
				showingTime = 5;
				break;
			}
			renderer.material.mainTexture = currentTexture;
		
	}
	
	/*! @brief Overwrites the update function of the parent class: WbBaseBehaviour.*/
	public override void wbUpdate()
	{
		
		if(emit)
		{
			particleEmitter.emit = true;
		}
		else
		{
			particleEmitter.emit = false;
			return;
		}
		// Emission stops on the first frame after time passes showingTime. Once emit is false,
		// time no longer advances.
		if(time > showingTime)
		{
			emit = false;
		}
		time += Time.deltaTime;
	}
	
	
	/*! @brief Reset the states and time, so the texture wont be shown anytime int the game.*/
	public void reset()
	{
		particleEmitter.emit = false;
		emit = false;
		time = 0;
	}
}
