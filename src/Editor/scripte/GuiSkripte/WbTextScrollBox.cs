/*
 * Shows a text inside a rectangle with a typewriter effect and lets the player scroll it once it
 * grows taller than the visible area. setData sets the layout and resets all state. wbUpdate
 * advances the typing, eases the scroll position and the control cross, and starts or stops the
 * scroll sound. renderMe draws the result with GUI calls, so it must run inside OnGUI. Nothing
 * happens before the first setData.
 */
using UnityEngine;

public class WbTextScrollBox : WbBaseBehaviour
{
	public	GUIStyle	textStyle;
	public	GUIStyle	steuerKreuzStyle;
	public	GUIStyle	pfeilObenStyle;
	public	GUIStyle	pfeilUntenStyle;
	
	private	Rect		textBoxGroupRect;
	private	Rect		textRect;
	private	Rect		visibleTextRect;
	private	Rect		steuerKreuzRect;
	private	Rect		pfeilUpRect;
	private	Rect		pfeilDownRect;
	
	
	private	WbInputProvider	inputProvider;
	
	private	float	typewriterStepTime		= 0.01f;
	private	float	typewriterDeltaTime;
	
	private	float	nextTextPosition		= 0;
	private	float	scrollVelocity			= 0;
	
	private	bool	textToScroll			= false;
	private	bool	scrolling				= false;
	private	bool	canScrollDown			= false;
	private	bool	canScrollUp				= false;
	
	private	string	completeText;
	private	string	textToShow;
	
	private	bool	dataIsSet				= false;
	
	private	float	xScaleVelocity			= 0;
	private	float	yScaleVelocity			= 0;
	
	public void Start()
	{
		inputProvider = WbInputProvider.currentProvider;
	}
	
	
	public override void wbUpdate()
	{
		if (!dataIsSet)	return;
		
		if (textToShow.Length < completeText.Length)
		{
			typewriterDeltaTime += Time.deltaTime;
			
			if (typewriterDeltaTime >= typewriterStepTime)
			{
				// Subtracting keeps the remainder, but at most one character is added per update.
				// At 60 fps (about 0.0167 s per frame) each frame adds one character and the
				// surplus keeps growing.
				typewriterDeltaTime	-= typewriterStepTime;
				
				textToShow = textToShow.Insert(textToShow.Length, completeText.Substring(textToShow.Length,1));
			}
			
			// The measured height plus 3 decides below whether the text overflows the visible
			// area.
			textRect.height = textStyle.CalcHeight(new GUIContent(textToShow), textRect.width) + 3;
		}
		
		if (textRect.height > visibleTextRect.height)
		{
			//Arrow-Steuerkreuz einblenden / animieren
			steuerKreuzRect.width							= Mathf.SmoothDamp(steuerKreuzRect.width, 46, ref xScaleVelocity, 0.2f);
			steuerKreuzRect.height							= Mathf.SmoothDamp(steuerKreuzRect.height, 47, ref yScaleVelocity, 0.2f);
			
			// Keeps the cross centred 27 units from the right edge while it grows from zero size
			// to 46 by 47.
			steuerKreuzRect.x								= textBoxGroupRect.width - (steuerKreuzRect.width / 2 + 27);
			steuerKreuzRect.y								= textBoxGroupRect.height / 2 - steuerKreuzRect.height / 2;
			
			
			textToScroll									= true;
			
			if(inputProvider.getUpButton())
			{
				// Scrolls at 160 units per second. The target stays between 0 (top) and -(text
				// height - visible height), so a 500-high text in a 300-high view gives -200 to 0.
				nextTextPosition							+= Time.deltaTime * 160;
				if (nextTextPosition > 0)					nextTextPosition = 0;
			}
			
			if (nextTextPosition == 0)						canScrollUp = false;
			else											canScrollUp = true;
			
			
			if(inputProvider.getDownButton())
			{
				nextTextPosition							-= Time.deltaTime * 160;	
				if (nextTextPosition < -(textRect.height - visibleTextRect.height))	nextTextPosition = -(textRect.height - visibleTextRect.height);
			}
			
			// Exact comparison works because the clamps assign the bound value itself.
			if(nextTextPosition		== -(textRect.height - visibleTextRect.height))	canScrollDown = false;
			else											canScrollDown = true;
			
			
			// The label eases toward the target over about 0.2 s instead of jumping.
			textRect.y										= Mathf.SmoothDamp(textRect.y, nextTextPosition, ref scrollVelocity, 0.2f);
			
			bool scrollStatus;
			if (Mathf.Abs(nextTextPosition - textRect.y) > 0.1f) scrollStatus = true; else scrollStatus = false;

			// The sound starts when the label moves more than 0.1 away from its target and stops
			// once it settles.
			if(!scrolling)
			{
				if (scrollStatus) WbGlobalSounds.play(GlobalGuiSounds.textScrolling);
			}
			
			if (scrolling && !scrollStatus)
			{
				WbGlobalSounds.stop(GlobalGuiSounds.textScrolling);
			}
			scrolling										= scrollStatus;
		}
		else textToScroll									= false;
	}
	
	public	void renderMe()
	{
		if (!dataIsSet)		return;
		
		GUI.BeginGroup(textBoxGroupRect);
		
			// This inner group clips the label, so a negative textRect.y shifts the text up inside
			// the visible area.
			GUI.BeginGroup(visibleTextRect);
				GUI.Label(textRect, textToShow, textStyle);
			GUI.EndGroup();

			GUI.Label(steuerKreuzRect, "", steuerKreuzStyle);
			
			if (textToScroll)
			{
					if (canScrollUp)							GUI.Label(pfeilUpRect, "", pfeilObenStyle);
					if (canScrollDown)							GUI.Label(pfeilDownRect, "", pfeilUntenStyle);
			}
			
		GUI.EndGroup();
	}	
	
	// Neuer Text fuer die Box im Bereich area: der Text wird von vorne getippt, rechts bleibt Platz fuer das Steuerkreuz
	public	void setData(Rect area, string text)
	{
		textBoxGroupRect	= area;
		// 60 units on the right stay free for the cross and the arrows. The cross starts at zero
		// size so it can grow in.
		visibleTextRect		= new Rect(0, 0, area.width - 60, area.height);
		textRect			= new Rect(0, 0, visibleTextRect.width, 0);
		steuerKreuzRect		= new Rect(area.width - 27, area.height / 2, 0, 0);
		pfeilUpRect			= new Rect(area.width - 50, area.height / 2 - 53, 46, 25);
		pfeilDownRect		= new Rect(area.width - 50, area.height / 2 + 28, 46, 25);
		
		completeText		= text;
		textToShow			= "";
		typewriterDeltaTime	= 0;
		nextTextPosition	= 0;
		scrollVelocity		= 0;
		xScaleVelocity		= 0;
		yScaleVelocity		= 0;
		textToScroll		= false;
		canScrollUp			= false;
		canScrollDown		= false;
		
		dataIsSet			= true;
	}
}
