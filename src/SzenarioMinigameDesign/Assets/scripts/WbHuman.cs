/*
 * Base for the vet and keeper humans. It holds energy, fitness, sport, free time and health, each
 * kept in 0..1 by Mathf.Clamp01. Static slots hold both humans, and setCurrentHumanType picks
 * which one getCurrentHuman returns. On each time step four of the values fall linearly, and
 * health rises or falls depending on how many of them cross the balance thresholds.
 */
using UnityEngine;

public abstract class WbHuman : WbTimeObject {
	
	protected static WbHuman currentHuman = null;
	protected static WbHuman vetHuman = null;
	protected static WbHuman keeperHuman = null;
	
	protected static WbHumanType currentHumanType;
	
	//Mensch-Charakteristiken
		//Ausgangswerte sind 1
	protected float energy = 1f;		
	protected float fitness = 1f;	
	protected float sport = 1f;
	protected float freeTime = 1f;
	protected float health = 1f;
		
	
	public static void setCurrentHumanType(WbHumanType type) {
		// Any type other than Vet selects the keeper slot.
		if(type == WbHumanType.Vet) {
			currentHuman = vetHuman;
			currentHumanType = WbHumanType.Vet;
		}
		else {
			currentHuman = keeperHuman;
			currentHumanType = WbHumanType.Keeper;
		}
	}
	
	public static WbHumanType getCurrentHumanType() {
		return  currentHumanType;
	}
	
	public static WbHuman getCurrentHuman() {
		return currentHuman;
	}
		
	/// <summary>
	/// Each step lowers the four values by 0.00034722223, so a value starting at 1 reaches 0 after
	/// about 2880 steps.
	/// </summary>
	public override void onTimeStep(int timeSteps, System.DateTime gameTime) {
		//Die Werte nehmen über die Zeit im Spielverlauf auch ab.
		energy = Mathf.Clamp01(energy - timeSteps*0.00034722223f);   
		fitness = Mathf.Clamp01(fitness - timeSteps*0.00034722223f); 
		sport = Mathf.Clamp01(sport - timeSteps*0.00034722223f);
		freeTime = Mathf.Clamp01(freeTime - timeSteps*0.00034722223f);
		
		//Health kann auch zu und abnehmen.
		int vetValueMaxRed=0;
		if(energy < WbBalanceDataProvider.getBalanceValue("VETVALUE_LOW_TRESHOLD"))
			vetValueMaxRed++;
		if(fitness < WbBalanceDataProvider.getBalanceValue("VETVALUE_LOW_TRESHOLD"))
			vetValueMaxRed++;
			
		if(sport < WbBalanceDataProvider.getBalanceValue("VETVALUE_LOW_TRESHOLD"))
			vetValueMaxRed++;
		if(freeTime < WbBalanceDataProvider.getBalanceValue("VETVALUE_LOW_TRESHOLD"))
			vetValueMaxRed++;
			
		int vetValueMaxAdd=0;
		if(energy > WbBalanceDataProvider.getBalanceValue("VETVALUE_HIGH_TRESHOLD"))
			vetValueMaxAdd++;
		if(fitness > WbBalanceDataProvider.getBalanceValue("VETVALUE_HIGH_TRESHOLD"))
			vetValueMaxAdd++;	
		if(sport > WbBalanceDataProvider.getBalanceValue("VETVALUE_HIGH_TRESHOLD"))
			vetValueMaxAdd++;
		if(freeTime > WbBalanceDataProvider.getBalanceValue("VETVALUE_HIGH_TRESHOLD"))
			vetValueMaxAdd++;	
			
		// Health only changes while no action is active. It rises by 0.00069444446 per step when
		// all four values exceed the high threshold. Otherwise it falls by that rate times the
		// number of values below the low threshold, so two low values over 10 steps cost about
		// 0.0139.
		if(WbAction.nrOfActiveActions<=0 && vetValueMaxAdd==4)
		{
			health = Mathf.Clamp01(health + 0.00069444446f*timeSteps);					
		}
		else if(WbAction.nrOfActiveActions<=0 && vetValueMaxRed>=1) {
			health = Mathf.Clamp01(health - (0.00069444446f*timeSteps*vetValueMaxRed)); 
		}
			
	}



	public float getEnergy() {
		return energy;	
	}
	
	/// <summary>
	/// The setters clamp to 0..1, so out-of-range input is stored as the nearest bound.
	/// </summary>
	public void setEnergy(float value) {
		energy=Mathf.Clamp01(value);	
	}
	
	
	public float getFitness() {
		return fitness;	
	}
	
	public void setFitness(float value) {
		fitness=Mathf.Clamp01(value);	
	}
	
	public float getSport() {
		return sport;	
	}
	
	public void setSport(float value) {
		sport=Mathf.Clamp01(value);	
	}
	
	public float getFreeTime() {
		return freeTime;	
	}
	
	public void setFreeTime(float value) {
		freeTime=Mathf.Clamp01(value);	
	}
	
	public float getHealth() {
		return health;	
	}
	
	public void setHealth(float value) {
		health=Mathf.Clamp01(value);
	}

}
