/*
 * A dress-up model for the vet that turns body and hair GameObjects on and off, tints the hair and
 * swaps the textures on the active body's two materials. Start copies the current look from the
 * WbVet singleton and applies hair, colour, body and textures. The switch methods step through
 * bodies, hair, colours and texture lists, wrapping at both ends, and reapply the result. The vet
 * state decides which texture family the upper and lower indices move: sport, sleep, or in Allday
 * trousers, work or skirt by body type. setValuesOnRealVet writes the choices back to WbVet.
 */
using UnityEngine;
using System;

public class WbVetToDress : WbBaseBehaviour {
	
	public enum vetStates{Allday =0,Sport=3,Sleep=2};
	public enum alldayBodyIndices{HoseShirt=0,Kittel=1,RockBluse=3};
	
	/// <summary>
	/// Bodies and hairStyles are indexed by the int value of WbVetBody and WbVetHair, so their
	/// order must match those enums.
	/// </summary>
	public GameObject[] bodies;
	public GameObject[] hairStyles;
	public GameObject vetToDressObject;
	/// <summary>
	/// Each texture family keeps its own upper and lower index, so switching body keeps each
	/// family's last choice.
	/// </summary>
	public Texture2D[] sleep,sport,work,trousers,skirt;
	public Color[] hairColors;
	
	
	private int sleepUpperTexIndex=0,sportUpperTexIndex=0,workUpperTexIndex=0,trousersUpperTexIndex=0,skirtUpperTexIndex=0,
	sleepLowerTexIndex=0,sportLowerTexIndex=0,workLowerTexIndex=0,trousersLowerTexIndex=0,skirtLowerTexIndex=0;
	private int colorIndex=0;

	/// <summary>
	/// alldayBodyType holds the everyday body while bodyType may show the sport or sleep outfit, so
	/// returning to Allday restores it.
	/// </summary>
	public WbVetBody alldayBodyType;
	
	private Array hairTypEnValues;
	
	public void Start () {
		
		// The hair enum values are cached so switchHair can turn a position back into a WbVetHair.
		hairTypEnValues = Enum.GetValues(typeof (WbVetHair));
		// The real vet's values are read first, because the set calls after it index arrays with
		// them.
		getValuesFromRealVet();
		setHair();
		setColor();
		setBodyType();
		setTextures ();
	}
	
	private vetStates state = vetStates.Allday;
	public WbVetBody bodyType = WbVetBody.HoseShirt;
	
	public void setVetState(vetStates state){		
		// Each state picks its own body: Sport uses RockBluse, Sleep uses Schlafanzug, Allday the
		// stored everyday body; hair, colour and textures are then reapplied.
		this.state = state;
		disableAllBodies();
		
		switch (state) {
		case vetStates.Sport:
			bodyType = WbVetBody.RockBluse;
			break;
		case vetStates.Sleep:
			bodyType = WbVetBody.Schlafanzug;
			break;
		case vetStates.Allday:
			bodyType = alldayBodyType;			
			break;

		}
		setBodyType();
		setHair();
		setColor();
		setTextures();
	}

	private void disableAllBodies(){
		for(int i=0; i<bodies.Length; i++){
			bodies[i].active = false;
		}
	}

	private void disableAllHair(){
		for(int i=0; i<hairStyles.Length; i++){
			hairStyles[i].active = false;
			
		}
	}
	
	public WbVetHair hairType=WbVetHair.Long;

	public void switchColor(bool forward){
		if(forward){
			// E.g. with 5 colours, index 4 goes to 0 forward, and 0 goes back to 4.
			colorIndex = (colorIndex+1)%hairColors.Length;
		}else{
			colorIndex--;
			if(colorIndex<0){
				colorIndex = hairColors.Length-1;
			}
		}
		
		setColor();
	}
	
	private void setColor(){
		for(int i=0; i<hairStyles.Length; i++){
			// Every hair object gets the colour, active or not, so switching hair keeps the tint.
			hairStyles[i].renderer.material.color = hairColors[colorIndex];	
		}
	}

	
	public void switchHair(bool forward){
		if(forward){
			// Hair cycles over four positions: forward from 3 gives 0, back from 0 gives 3.
			hairType = (WbVetHair)hairTypEnValues.GetValue((((int)hairType+1)%4));
		}else{
			int hairIndex = ((int)hairType-1);
			if(hairIndex <0) hairIndex = 3;
			hairType = (WbVetHair)hairTypEnValues.GetValue(hairIndex);
		}
		setHair();
		
	}
	
	private void setHair(){
		disableAllHair();
		hairStyles[(int)hairType].active = true;
	}

	public void switchStyle(bool forward){
		if(forward){
			// Only HoseShirt, Kittel and RockBluse are cycled; any other body matches no case and
			// is kept.
			switch (bodyType) {
			
			case WbVetBody.HoseShirt:
				bodyType = WbVetBody.Kittel;
				break;
			case WbVetBody.Kittel:
				bodyType = WbVetBody.RockBluse;
				break;
			case WbVetBody.RockBluse:
				bodyType = WbVetBody.HoseShirt;
				break;		

			}

			
		}else{
			switch (bodyType) {
			
			case WbVetBody.HoseShirt:
				bodyType = WbVetBody.RockBluse;
				break;
			case WbVetBody.Kittel:
				bodyType = WbVetBody.HoseShirt;
				break;
			case WbVetBody.RockBluse:
				bodyType = WbVetBody.Kittel;
				break;

			}
		}
		// The chosen style becomes the everyday body used by setVetState(Allday) and
		// setValuesOnRealVet.
		alldayBodyType = bodyType;
		setBodyType();
		setTextures();
	}
	
	private void setBodyType(){
		disableAllBodies();
		bodies[(int)bodyType].active = true;
	}

	public void switchUpperTexture(bool forward){
		
		
		// The index moved depends on state and, in Allday, on the body: HoseShirt moves trousers,
		// Kittel moves work, any other body moves skirt.
		switch (state) {
		case vetStates.Sport:
			if(forward){sportUpperTexIndex = (sportUpperTexIndex+1)%sport.Length;}else{sportUpperTexIndex--;if(sportUpperTexIndex<0){sportUpperTexIndex = sport.Length-1;}}
			break;
		case vetStates.Sleep:
			if(forward){sleepUpperTexIndex = (sleepUpperTexIndex+1)%sleep.Length;}else{sleepUpperTexIndex--;if(sleepUpperTexIndex<0){sleepUpperTexIndex = sleep.Length-1;}}
			break;
		case vetStates.Allday:
			if(bodyType == WbVetBody.HoseShirt){
				if(forward){trousersUpperTexIndex = (trousersUpperTexIndex+1)%trousers.Length;}else{trousersUpperTexIndex--;if(trousersUpperTexIndex<0){trousersUpperTexIndex = trousers.Length-1;}}
			}else{
				if(bodyType == WbVetBody.Kittel){					
					if(forward){workUpperTexIndex = (workUpperTexIndex+1)%work.Length;}else{workUpperTexIndex--;if(workUpperTexIndex<0){workUpperTexIndex = work.Length-1;}}
				}else{
					if(forward){skirtUpperTexIndex = (skirtUpperTexIndex+1)%skirt.Length;}else{skirtUpperTexIndex--;if(skirtUpperTexIndex<0){skirtUpperTexIndex = skirt.Length-1;}}

				}
			}
			break;
		}
			setTextures ();
	}
	
	public void switchLowerTexture(bool forward){
		
		
		switch (state) {
		case vetStates.Sport:
			if(forward){sportLowerTexIndex = (sportLowerTexIndex+1)%sport.Length;}else{sportLowerTexIndex--;if(sportLowerTexIndex<0){sportLowerTexIndex = sport.Length-1;}}
			break;
		case vetStates.Sleep:
			if(forward){sleepLowerTexIndex = (sleepLowerTexIndex+1)%sleep.Length;}else{sleepLowerTexIndex--;if(sleepLowerTexIndex<0){sleepLowerTexIndex = sleep.Length-1;}}
			break;
		case vetStates.Allday:
			if(bodyType == WbVetBody.HoseShirt){
				if(forward){trousersLowerTexIndex = (trousersLowerTexIndex+1)%trousers.Length;}else{trousersLowerTexIndex--;if(trousersLowerTexIndex<0){trousersLowerTexIndex = trousers.Length-1;}}
			}else{
				if(bodyType == WbVetBody.Kittel){					
					if(forward){workLowerTexIndex = (workLowerTexIndex+1)%work.Length;}else{workLowerTexIndex--;if(workLowerTexIndex<0){workLowerTexIndex= work.Length-1;}}
				}else{
					if(forward){skirtLowerTexIndex = (skirtLowerTexIndex+1)%skirt.Length;}else{skirtLowerTexIndex--;if(skirtLowerTexIndex<0){skirtLowerTexIndex= skirt.Length-1;}}
					
				}
			}
			break;
		}
		setTextures ();
			
	}



	/// <summary>
	/// Upper and lower textures go to the body's materials 0 and 1, except for HoseShirt and
	/// Kittel, where upper goes to material 1 and lower to material 0.
	/// </summary>
	private void setTextures(){
		
		switch (state) {
		case vetStates.Sport:
			bodies[(int)bodyType].renderer.materials[0].mainTexture=sport[sportUpperTexIndex];
			bodies[(int)bodyType].renderer.materials[1].mainTexture=sport[sportLowerTexIndex];
			break;
		case vetStates.Sleep:
			bodies[(int)bodyType].renderer.materials[0].mainTexture=sleep[sleepUpperTexIndex];
			bodies[(int)bodyType].renderer.materials[1].mainTexture=sleep[sleepLowerTexIndex];
			break;
		case vetStates.Allday:
			if(bodyType == WbVetBody.HoseShirt){
				bodies[(int)bodyType].renderer.materials[1].mainTexture=trousers[trousersUpperTexIndex];
				bodies[(int)bodyType].renderer.materials[0].mainTexture=trousers[trousersLowerTexIndex];
			}else{
				if(bodyType == WbVetBody.Kittel){									
					bodies[(int)bodyType].renderer.materials[1].mainTexture=work[workUpperTexIndex];
					bodies[(int)bodyType].renderer.materials[0].mainTexture=work[workLowerTexIndex];
				}else{
					bodies[(int)bodyType].renderer.materials[0].mainTexture=skirt[skirtUpperTexIndex];
					bodies[(int)bodyType].renderer.materials[1].mainTexture=skirt[skirtLowerTexIndex];
					
				}
			}
			break;
		
		}		
	}
	
	public int getColorIndex(){
		return colorIndex;
	}
	
	
	public WbVetBody getBodyType(){
		return bodyType;
	}
	
	public void setValuesOnRealVet(){

		Texture2D chosenAlldayUpper,chosenAlldayLower;
		int chosenAlldayUpperIndex,chosenAlldayLowerIndex;
		

		// Only the everyday family that matches alldayBodyType is saved, as one upper and one
		// lower index; the other Allday families are not passed on.
		if(alldayBodyType == WbVetBody.HoseShirt){
			chosenAlldayUpper = trousers[trousersUpperTexIndex]; 
			chosenAlldayLower = trousers[trousersLowerTexIndex];
			chosenAlldayUpperIndex = trousersUpperTexIndex;
			chosenAlldayLowerIndex = trousersLowerTexIndex;
		}else{
			if(alldayBodyType == WbVetBody.Kittel){					
				chosenAlldayUpper = work[workUpperTexIndex]; 
				chosenAlldayLower = work[workLowerTexIndex];
				chosenAlldayUpperIndex = workUpperTexIndex;
				chosenAlldayLowerIndex = workLowerTexIndex;
			}else{
				chosenAlldayUpper = skirt[skirtUpperTexIndex]; 
				chosenAlldayLower = skirt[skirtLowerTexIndex];
				chosenAlldayUpperIndex = skirtUpperTexIndex;
				chosenAlldayLowerIndex = skirtLowerTexIndex;
			}
		}
		
		
		WbVet.getInstance().setStyle(sportUpperTexIndex,sleepUpperTexIndex,chosenAlldayUpperIndex,
		                             sportLowerTexIndex,sleepLowerTexIndex,chosenAlldayLowerIndex,colorIndex,alldayBodyType,hairType);
	}
	
	public void getValuesFromRealVet(){
		alldayBodyType = WbVet.getInstance().bodyType;
		if(state == vetStates.Allday) bodyType = alldayBodyType;
		hairType = WbVet.getInstance().hairType;
		// The array is read as 0 sport upper, 1 sport lower, 2 sleep upper, 3 sleep lower, 4 and 5
		// everyday upper and lower, and 6 hair colour.
		int[] values = WbVet.getInstance().getStyle();
		sleepUpperTexIndex = values[2];
		sportUpperTexIndex = values[0];
		// The Allday indices are reset to 0, and only the family of the saved body gets values 4
		// and 5 below.
		workUpperTexIndex = 0 ;
		trousersUpperTexIndex = 0 ; 
		skirtUpperTexIndex = 0 ;
		
		sleepLowerTexIndex = values[3];
		sportLowerTexIndex = values[1];
		workLowerTexIndex = 0 ;
		trousersLowerTexIndex = 0 ;
		skirtLowerTexIndex = 0 ;
		
		colorIndex = values[6];
		
		if(alldayBodyType == WbVetBody.HoseShirt){
			trousersUpperTexIndex = values[4];
			trousersLowerTexIndex = values[5];
		}else{
			if(alldayBodyType == WbVetBody.Kittel){					
				workUpperTexIndex = values[4];
				workLowerTexIndex = values[5];
			}else{
				skirtUpperTexIndex = values[4];
				skirtLowerTexIndex = values[5];
			}
		}

		
		
	}
	
}
