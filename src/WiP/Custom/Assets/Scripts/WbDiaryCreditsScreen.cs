using UnityEngine;

public class WbDiaryCreditsScreen : WbDiaryScreen {

	public string[] headerIDs;
	public string[] textIDs;
	
	public GUIStyle headerStyle;
	public GUIStyle textStyle;
	public GUIStyle herzchenStyle;
	
	private string[] headerStrings;
	private string[] textStrings;
	
	private Rect rosaCardRect;
	private Rect textGroupRect;
	private Rect completeCreditsRect;
	
	private Rect[] creditHeaderRect;
	private Rect[] textRect;
	private Rect herzchenRect;

	private float height;
	
	public WbDiaryCreditsScreen() : base(){}
	
	float space1 = 10f, space2 = 30f;

	public override void wbUpdate ()
	{
		base.wbUpdate();
		if(state != states.OFF)
		{
			switch (state) {
			
			case states.IN: //	blenden bildschirm ein
				if(fading == 1f)
				{
					fading = 0;
					state = states.GO;
				}
				break;
				
			case states.GO:
				completeCreditsRect.y -= Time.deltaTime*70f;
					
				if(completeCreditsRect.y <= -completeCreditsRect.height)
				{
					completeCreditsRect.y = textGroupRect.height;
				}
				
				break;
				
			case states.OUT:
				if(fading == 1f)
				{
					fading = 0;
					state = states.OFF;
					((WbDiary)GetComponent(typeof(WbDiary))).switchToScreen(nextScreen, goBack);
					goBack = false;
					reset();
				}
				break;
			}
		}
	}
	

	
	public override void renderMe ()
	{
		if(state != states.OFF)
		{
		
			base.renderMe ();
			
			GUI.BeginGroup(contentRect);
			
			GUI.Label(rosaCardRect, "", guiStyleProvider.rosaCardStyle);
			
			GUI.BeginGroup(textGroupRect);
			
				GUI.Label(herzchenRect, "", herzchenStyle);
				GUI.BeginGroup(completeCreditsRect);
				for (int i = 0; i < headerIDs.Length; i++) {
					GUI.Label(creditHeaderRect[i], headerStrings[i], headerStyle);
					GUI.Label(textRect[i], textStrings[i], textStyle);
				}
				GUI.EndGroup();
			
			GUI.EndGroup();
			GUI.EndGroup();
		
		}
	}
	
	
	private void reset()
	{
		completeCreditsRect.y = textGroupRect.height;
	}
}
