using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dialogsystem class, tha manages character dialogwith textbubbles
/// 
/// </summary>

public class WbDialogsystem:WbGuiStateBase {
	/// <summary>
	/// bubblestates of the system in its lifecycle
	/// 
	/// </summary>
	private enum bubbleStates{
		IN,
		ACTIVE,
		INACTIVE,
		OUT,
		OFF
	}
	


	/// <summary>
	/// characters, that could apper at the screen
	/// 
	/// </summary>
	private enum character{
		VET,
		TP,
		BOY,
		GIRL,
		MAN,
		OLDMAN,
		WOMAN,
		PROF	
	}
	
	
	private WbInputProvider inputProvider;

	/// <summary>
	/// wrapper enum for style arrays, to specifiy one character in a special mood
	/// 
	/// </summary>
	private enum characterIconIndizes{
		/// <summary>
		/// characterIcons is indexed by this enum and must follow its order, with VET_HAPPY last at
		/// index 15.
		/// </summary>
		VET_NEUTRAL,
		VET_SAD,
		TP_HAPPY,
		TP_NEUTRAL,
		BOY_HAPPY,
		BOY_SAD,
		GIRL_HAPPY,
		GIRL_SAD,
		MAN_HAPPY,
		MAN_SAD,
		OLDMAN_HAPPY,
		OLDMAN_SAD,
		WOMAN_HAPPY,
		WOMAN_SAD,
		PROF_HAPPY,
		VET_HAPPY
	}

	/// <summary>
	/// icon styles for characters
	/// 
	/// </summary>
	public GUIStyle[] characterIcons;
	/// <summary>
	/// style of the tlk bubble for person talking from the left side
	/// 
	/// </summary>
	public GUIStyle leftBubbleStyle;
	/// <summary>
	/// style of the tlk bubble for person talking from the right side
	/// 
	/// </summary>
	public GUIStyle rightBubbleStyle;
	/// <summary>
	/// style of the acknowledge indicator
	/// 
	/// </summary>
	public GUIStyle AButtonStyle;
	/// <summary>
	/// style of the pressed acknowledge indicator
	/// 
	/// </summary>
	public GUIStyle AButtonPressedStyle;
	
	/// <summary>
	/// style of the text in the bubbles
	/// 
	/// </summary>
	public GUIStyle textStyle;

	/// eara of the left bubble group
	private Rect leftBubbleGroupRect;
	/// area of the right bubble groud
	private Rect rightBubbleGroupRect;

	/// area of the left bubble
	private Rect leftBubbleRect;
	/// area of the right bubble
	private Rect rightBubbleRect;

	/// area of the left character icon
	private Rect leftCharacterRect;
	/// area of the right character icon
	private Rect rightCharacterRect;

	/// area of the left acknowledge indicator
	private Rect leftAButtonRect;
	/// area of the right acknowledge indicator
	private Rect rightAButtonRect;

	/// area of the left bubble text
	private Rect leftTextRect;
	/// area of the right bubble text
	private Rect rightTextRect;


	/// bubblestate of the left bubble
	private bubbleStates leftBubbleState;
	/// bubblestate of the right bubble
	private bubbleStates rightBubbleState;

	/// fading value for left bubbles
	private float leftBubbleFading;
	/// fading value for right bubbles
	private float rightBubbleFading;

	/// icon style of the left character
	private characterIconIndizes leftCharacterIconIndizes;
	/// actual left character
	private character leftCharacter;

	/// icon style of the right character
	private characterIconIndizes rightCharacterIconIndizes;
	/// actual right character
	private character rightCharacter;

	/// actual left bubble texts (cutted to fit into the bubbles)
	private List<string> leftText;
	/// actual right bubble texts (cutted to fit into the bubbles)
	private List<string> rightText;

	/// actual left bubble text for the typewriter effect
	private string actLeftText;
	/// actual right bubble text for the typewriter effect
	private string actRightText;

	/// actual left index for the text sequence in the bubble
	private int leftIndex;
	/// actual right index for the text sequence in the bubble
	private int rightIndex;

	/// sequence of the ids
	private string[] ids;
	/// actual index for the id sequence
	private int index;

	/// next character
	private character nextChara;
	/// next icon style
	private characterIconIndizes nextCharaIcon;
	/// next text array before cutting
	private List<string> nextText;


	/// is true when the acknowledge button ist pressed
	private bool pressed;


	/// flag for switching process (right)
	private bool rightSwitching;
	/// flag for switching process (left)
	private bool leftSwitching;
	/// is true if the sequence is at its end (or INactive)
	private bool finished;
	/// is true when the sequence and the system is finished
	private bool closed;
	/// typewriterstep time
	private float typeWriterStep;


	/// default constructor
	public WbDialogsystem() {
	
	}

	/// sets the areas, both bubbles off, reads the id sequence from the dialog action and starts its first bubble
	public override void Start() {
		inputProvider = WbInputProvider.currentProvider;
		// This is the width in GUI units. The right group starts just beyond it and slides in by
		// its own width of 628.
		float screenWidth = Screen.width / WbGuiManager.getInstance().aspectRatioStretchFactor;

		// The left group starts at x -600, exactly its own width past the left edge.
		leftBubbleGroupRect = new Rect(-600, 410, 600, 140);
		rightBubbleGroupRect = new Rect(screenWidth, 565, 628, 140);
		leftCharacterRect = new Rect(0, 10, 120, 120);
		leftBubbleRect = new Rect(120, 0, 480, 140);
		leftTextRect = new Rect(150, 15, 420, 95);
		leftAButtonRect = new Rect(545, 95, 40, 40);
		rightBubbleRect = new Rect(0, 0, 480, 140);
		rightCharacterRect = new Rect(480, 10, 120, 120);
		rightTextRect = new Rect(30, 15, 420, 95);
		rightAButtonRect = new Rect(425, 95, 40, 40);

		// Both sides start OFF, so controllBubbles puts the first line on the left.
		leftBubbleState = bubbleStates.OFF;
		rightBubbleState = bubbleStates.OFF;
		ids = WbActShowDialog.getDialogData();

		base.Start();
		nextBubble();
	}

	/// process overwriting for all states
	public override void wbUpdate() {

		// Bubbles slide in over about one second and slide out in about half a second (deltaTime *
		// 2).
		if (leftBubbleState == bubbleStates.IN) {
			if(leftBubbleFading==0){			
				this.GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundsIndex.VISUALIZE);
			}
			leftBubbleFading+=Time.deltaTime * 1;
			if(leftBubbleFading>1)
			{
				leftBubbleFading=1;
			}

			leftBubbleGroupRect.x=WbGuiComponents.brrr(-600,28,leftBubbleFading);

			if(leftBubbleFading==1){
				leftBubbleState=bubbleStates.ACTIVE;
				leftBubbleFading=0;
			}
		}

		if (leftBubbleState == bubbleStates.ACTIVE) {
			if(actLeftText.Length<leftText[leftIndex].Length){
				// typeWriterStep is shared by both sides and reset to 0 rather than reduced, so at
				// most one character appears per frame. At 60 fps it grows by about 0.67 per frame
				// and passes 1 every second frame, giving about 30 characters per second.
				typeWriterStep+=Time.deltaTime * 40;
				if(typeWriterStep>1){	
					typeWriterStep=0;
					actLeftText=actLeftText.Insert(actLeftText.Length,leftText[leftIndex].Substring(actLeftText.Length,1));
					this.GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundsIndex.SPEAKING);
				}
			}
			// The first release shows the rest of the current chunk. The next release moves to the
			// following chunk, and after the last chunk the next id in the sequence is dispatched.
			if(inputProvider.getAcknowledgeButtonUp())
			{
				if(actLeftText.Length<leftText[leftIndex].Length)
				{
					actLeftText=leftText[leftIndex];
				}
				else
				{
					if(leftIndex<leftText.Count-1)
					{
						actLeftText="";
						leftIndex++;
					}
					else
					{
						nextBubble();
					}
				}
			}
		}

		if (leftBubbleState == bubbleStates.OUT) {
			if(leftBubbleFading==0){			
				this.GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundsIndex.NEUTRALIZE);
			}
			// When a side has faded out and the sequence is finished, the dialog closes. If the
			// side was moved out to make room instead, controllBubbles runs again, and with this
			// side now OFF it loads the waiting line into it.
			if(leftBubbleFading==1){
				leftBubbleFading=0;
				leftBubbleState=bubbleStates.OFF;
				if(finished)
				{
					//buble cylce ended with finished sequence
					closed=true;
				}
				else{
					
					if(leftSwitching)
					{
						//switching of sides during sequence
						leftSwitching=false;
						controllBubbles();
					}
				}
				// Returns early, so the other side and the close handling below wait for a later
				// frame.
				return;
			}
			else{
				leftBubbleFading+=Time.deltaTime * 2;
				if(leftBubbleFading>1)
				{
					leftBubbleFading=1;
				}
				
				leftBubbleGroupRect.x=Mathf.SmoothStep(28,-600,leftBubbleFading);
			}
		}




		if (rightBubbleState == bubbleStates.IN) {
			if(rightBubbleFading==0){			
				this.GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundsIndex.VISUALIZE);
			}
			rightBubbleFading+=Time.deltaTime * 1;
			if(rightBubbleFading>1)
			{
				rightBubbleFading=1;
			}
			
			rightBubbleGroupRect.x=WbGuiComponents.brrr(Screen.width/WbGuiManager.getInstance().aspectRatioStretchFactor,
			                                            Screen.width/WbGuiManager.getInstance().aspectRatioStretchFactor-628,rightBubbleFading);
			
			if(rightBubbleFading==1){
				rightBubbleState=bubbleStates.ACTIVE;
				rightBubbleFading=0;
			}
		}
		
		if (rightBubbleState == bubbleStates.ACTIVE) {
			if(actRightText.Length<rightText[rightIndex].Length){
				typeWriterStep+=Time.deltaTime * 40;
				if(typeWriterStep>1){
					typeWriterStep=0;
					actRightText=actRightText.Insert(actRightText.Length,rightText[rightIndex].Substring(actRightText.Length,1));
					this.GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundsIndex.SPEAKING);
				}
			}
			if(inputProvider.getAcknowledgeButtonUp())
			{
				if(actRightText.Length<rightText[rightIndex].Length)
				{
					actRightText=rightText[rightIndex];
				}
				else
				{
					if(rightIndex<rightText.Count-1)
					{
						actRightText="";
						rightIndex++;
					}
					else
					{
						nextBubble();
					}
				}
			}
		}
		
		if (rightBubbleState == bubbleStates.OUT) {
			if(rightBubbleFading==0){			
				this.GetComponent<WbGuiStateSounds>().play((int)WbGuiStateSounds.soundsIndex.NEUTRALIZE);
			}
			if(rightBubbleFading==1){
				rightBubbleFading=0;
				rightBubbleState=bubbleStates.OFF;
				if(finished){
					//buble cylce ended with finished sequence
					closed=true;
				}
				else{
					
					if(rightSwitching)
					{
						//switching of sides during sequence
						rightSwitching=false;
						controllBubbles();
					}
				}
				return;
			}
			else{
				rightBubbleFading+=Time.deltaTime * 2;
				if(rightBubbleFading>1)
				{
					rightBubbleFading=1;
				}
				
				rightBubbleGroupRect.x=Mathf.SmoothStep(Screen.width/WbGuiManager.getInstance().aspectRatioStretchFactor-628,
				                                        Screen.width/WbGuiManager.getInstance().aspectRatioStretchFactor,rightBubbleFading);
			}
		}

		// pressed only drives the pressed look of the acknowledge indicator.
		if(inputProvider.getAcknowledgeButton())
		{
			pressed=true;
		}
		else{
			pressed=false;
		}

		// This runs once per dialog, because closed is cleared and both sides are set OFF right
		// after the action is notified.
		if (closed) {
			WbActShowDialog.dialogFinished();
			closed=false;
			leftBubbleState=bubbleStates.OFF;
			rightBubbleState=bubbleStates.OFF;
			this.GetComponent<WbGuiStateSounds>().remove();
		}
	}
	


	public override void renderMe()
	{


		// Both groups are always drawn. When OFF they sit outside the visible area.
		GUI.BeginGroup(leftBubbleGroupRect);
			GUI.Label(leftCharacterRect,"",characterIcons[(int)leftCharacterIconIndizes]);
			GUI.Label(leftBubbleRect,"",leftBubbleStyle);
			// The text lists stay null until a line has been loaded to that side.
			if(leftText!=null){
				GUI.Label(leftTextRect,actLeftText,textStyle);
			}
			if(leftBubbleState==bubbleStates.ACTIVE)
			{
				if(pressed)
				{
					GUI.Label(leftAButtonRect,"",AButtonPressedStyle);
				}
				else
				{
					GUI.Label(leftAButtonRect,"",AButtonStyle);
				}
			}
		GUI.EndGroup();


		GUI.BeginGroup(rightBubbleGroupRect);
		GUI.Label(rightCharacterRect,"",characterIcons[(int)rightCharacterIconIndizes]);
		GUI.Label(rightBubbleRect,"",rightBubbleStyle);
		if(rightText!=null){
			GUI.Label(rightTextRect,actRightText,textStyle);
		}
		if(rightBubbleState==bubbleStates.ACTIVE)
		{
			if(pressed)
			{
				GUI.Label(rightAButtonRect,"",AButtonPressedStyle);
			}
			else
			{
				GUI.Label(rightAButtonRect,"",AButtonStyle);
			}
		}
		GUI.EndGroup();
	}
	
	/// calls the next bubble in the sequence
	private void nextBubble()
	{
		// Past the last id the sequence is finished and every side still shown fades out. index
		// advances only after a line has been dispatched.
		if(index>=ids.Length)
		{
			finished=true;
			controllBubbles();
		}
		else
		{
			decodeID(ids[index]);
			controllBubbles();
			index++;
		}
	}

	/// controlls the rules for all possible sides, dependent on the character and the following characters
	private void controllBubbles ()
	{
		if (finished) {
			if(leftBubbleState!=bubbleStates.OFF){
				leftBubbleState=bubbleStates.OUT;
			}
			if(rightBubbleState!=bubbleStates.OFF){
				rightBubbleState=bubbleStates.OUT;
			}
		}
		else{//sequence is running

			// A free left side always takes the next line first.
			if(leftBubbleState==bubbleStates.OFF){
				leftIndex=0;
				leftCharacter=nextChara;
				leftText=nextText;
				actLeftText="";
				leftCharacterIconIndizes=nextCharaIcon;	
				leftBubbleState=bubbleStates.IN;
			}else{
				// The same speaker talks again on the left. The left side fades out with
				// leftSwitching and comes back with the new line once OFF. On the other side,
				// INACTIVE fades out and ACTIVE becomes INACTIVE. The INACTIVE check must come
				// first, or a side just set INACTIVE would be pushed out in the same call.
				if(leftCharacter==nextChara)//same character
				{
					leftBubbleState=bubbleStates.OUT;
					leftSwitching=true;
					
					if(rightBubbleState==bubbleStates.INACTIVE)
					{
						rightBubbleState=bubbleStates.OUT;
					}
					if(rightBubbleState==bubbleStates.ACTIVE){
						rightBubbleState=bubbleStates.INACTIVE;
					}
				}
				else//switch character on this side
				{
					// A new speaker arrives while the right side is free. The left side stays
					// visible but inactive, and the right side takes the line.
					if(rightBubbleState==bubbleStates.OFF){
						leftBubbleState=bubbleStates.INACTIVE;
						
						rightIndex=0;
						rightCharacter=nextChara;
						rightText=nextText;
						actRightText="";
						rightCharacterIconIndizes=nextCharaIcon;	
						rightBubbleState=bubbleStates.IN;
					}
					else{
						if(rightCharacter==nextChara)//same character as on other side
						{
							rightBubbleState=bubbleStates.OUT;
							rightSwitching=true;

							if(leftBubbleState==bubbleStates.INACTIVE)
							{
								leftBubbleState=bubbleStates.OUT;
							}
							if(leftBubbleState==bubbleStates.ACTIVE){
								leftBubbleState=bubbleStates.INACTIVE;
							}
						}
						else{
							// Neither side shows the next speaker, so the left side makes room.
							// The line goes to the left once that side is OFF.
							leftBubbleState=bubbleStates.OUT;
							leftSwitching=true;
							
							if(rightBubbleState==bubbleStates.INACTIVE)
							{
								rightBubbleState=bubbleStates.OUT;
							}
							if(rightBubbleState==bubbleStates.ACTIVE){
								rightBubbleState=bubbleStates.INACTIVE;
							}
						}
					}
				}
			}
		}
	}
	
	/// decode the next id in the sequence, including text, charactertype and mood
	private void decodeID(string ID)
	{	
		// Ids are matched by substring, and the first match in this order wins. Neutral boy, girl,
		// man and woman ids use the sad icon. An id matching none keeps the previous character and
		// icon.
		if(ID.IndexOf("VETHappy")>=0) {
			nextCharaIcon=characterIconIndizes.VET_HAPPY;
			nextChara=character.VET;
		}
		else if(ID.IndexOf("VETNeutral")>=0) {
			nextCharaIcon=characterIconIndizes.VET_NEUTRAL;
			nextChara=character.VET;
		}
		else if(ID.IndexOf("VETSad")>=0) {
			nextCharaIcon=characterIconIndizes.VET_SAD;
			nextChara=character.VET;
		}
		else if(ID.IndexOf("TPNeutral")>=0) {
			nextCharaIcon=characterIconIndizes.TP_NEUTRAL;
			nextChara=character.TP;
		}
		else if(ID.IndexOf("TPHappy")>=0) {
			nextCharaIcon=characterIconIndizes.TP_HAPPY;
			nextChara=character.TP;
		}
		else if(ID.IndexOf("JungeHappy")>=0) {
			nextCharaIcon=characterIconIndizes.BOY_HAPPY;
			nextChara=character.BOY;
		}
		else if(ID.IndexOf("JungeSad")>=0 || ID.IndexOf("JungeNeutral")>=0) {
			nextCharaIcon=characterIconIndizes.BOY_SAD;
			nextChara=character.BOY;
		}
		else if(ID.IndexOf("MaedchenHappy")>=0) {
			nextCharaIcon=characterIconIndizes.GIRL_HAPPY;
			nextChara=character.GIRL;
		}
		else if(ID.IndexOf("MaedchenSad")>=0 || ID.IndexOf("MaedchenNeutral")>=0) {
			nextCharaIcon=characterIconIndizes.GIRL_SAD;
			nextChara=character.GIRL;
		}
		else if(ID.IndexOf("MannHappy")>=0) {
			nextCharaIcon=characterIconIndizes.MAN_HAPPY;
			nextChara=character.MAN;
		}
		else if(ID.IndexOf("MannSad")>=0 || ID.IndexOf("MannNeutral")>=0) {
			nextCharaIcon=characterIconIndizes.MAN_SAD;
			nextChara=character.MAN;
		}
		else if(ID.IndexOf("FrauHappy")>=0) {
			nextCharaIcon=characterIconIndizes.WOMAN_HAPPY;
			nextChara=character.WOMAN;
		}
		else if(ID.IndexOf("FrauSad")>=0 || ID.IndexOf("FrauNeutral")>=0) {
			nextCharaIcon=characterIconIndizes.WOMAN_SAD;
			nextChara=character.WOMAN;
		}
		else if(ID.IndexOf("ProfHappy")>=0) {
			nextCharaIcon=characterIconIndizes.PROF_HAPPY;
			nextChara=character.PROF;
		}

		nextText = cutString(WbTextProvider.getText(ID));

	}

	/// cuts the given string to fit into the character bubble
	private List<string> cutString (string text)
	{
		
		List <string> cuttedTexts = new List<string> ();
		// The text fits if its height plus a margin of 10 is within the 95-high text rect. The
		// left rect is used for both sides, since both are 420 x 95.
		if (leftTextRect.height >= textStyle.CalcHeight (new GUIContent (text), leftTextRect.width) + 10) {
			cuttedTexts.Add (text);

		} else {
			// Space-separated words are added while they still fit. On overflow the fitting part
			// is stored, and the outer loop starts a new chunk with the word that did not fit,
			// because i was not advanced. For example, if "a b" fits but "a b c" does not, the
			// result is "a b " and "c ". Every chunk keeps a trailing space.
			string[] arr = text.Split (new char[]{' '});
			int i = 0;
			bool completeList = false;
			bool stringsDetunated = false;
			string txt = "";
			string expTxt = "";

			while (!completeList) {

				txt = "";
				expTxt = "";
				stringsDetunated = false;
				while (!stringsDetunated && !completeList) {
					expTxt +=  arr [i] + " ";

					if (leftTextRect.height >= textStyle.CalcHeight (new GUIContent (expTxt), leftTextRect.width) + 10) {
						txt = expTxt;
						i++;
						if (i == arr.Length) {

							completeList = true;
							cuttedTexts.Add (txt);
								
						} 
					} else {
						cuttedTexts.Add (txt);
						stringsDetunated = true;
							
					}
					
				}
				

				
			}

		}
		
		return cuttedTexts;
	}
}
