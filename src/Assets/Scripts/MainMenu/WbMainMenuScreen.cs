/*
 * Base class for main-menu sub-screens: it slides a header and a content panel in and out and
 * offers a return button. WbMainMenu calls startRendering to enter IN, setBackScreen to record
 * where the return button leads, and fadeOut to enter OUT. Each frame, wbUpdate moves the panel
 * and renderMe draws it. Subclasses can override onShowUp, which runs on the first IN update of
 * each showing.
 */
using UnityEngine;

public class WbMainMenuScreen : WbBaseBehaviour
{
	/// <summary>
	/// ON and SLIDEIN are aliases of IN and compare equal to it. Awake sets OFF, and in that state
	/// nothing is updated or drawn.
	/// </summary>
	public enum states
	{
		IN,
		GO,
		OUT,
		OFF,
		ON = IN,
		SLIDEIN = IN
	}

	protected string headerText = string.Empty;

	protected WbMainMenuGUIStyleProvider guiStyleProvider;

	private Rect headerRect = new Rect(0f, -686f, 1280f, 61f);

	protected Rect contentRect = new Rect(0f, 141f, 1280f, 579f);

	private Rect mainBackRect = new Rect(0f, 0f, 1280f, 579f);

	private Rect returnButtonRect = new Rect(833f, 10f, 147f, 58f);

	protected WbMainMenuScreen.states state;

	protected bool renderBackButton = true;

	protected WbMainMenu.screens backScreen;

	protected WbMainMenu.screens nextScreen;

	protected float fading;

	protected bool goBack;

	/// <summary>
	/// Set again during OUT, so the next IN calls onShowUp and plays the fade-in sound once more.
	/// </summary>
	private bool justShownUp = true;

	public virtual void Awake()
	{
		this.state = WbMainMenuScreen.states.OFF;
		this.guiStyleProvider = base.GetComponent<WbMainMenuGUIStyleProvider>();
	}

	public virtual void onShowUp()
	{
	}

	public override void wbUpdate()
	{
		if (this.state != WbMainMenuScreen.states.OFF)
		{
			if (this.state != WbMainMenuScreen.states.IN)
			{
				if (this.state != WbMainMenuScreen.states.GO)
				{
					if (this.state == WbMainMenuScreen.states.OUT)
					{
						// The fade-out sound plays only on a pass where fading is exactly 0.
						if (this.fading == 0f)
						{
							WbGlobalSounds.play(GlobalGuiSounds.windowFadeOut);
						}
						this.fading += Time.deltaTime * 2f;
						if (this.fading > 1f)
						{
							this.fading = 1f;
						}
						// Fading advances at 2 per second, so this takes 0.5 s. The content drops
						// from y 141 toward the bottom edge, and the header rises above the top.
						this.contentRect.y = Mathf.SmoothStep(141f, Screen.height, this.fading);
						this.headerRect.y = Mathf.SmoothStep(122f, -this.headerRect.height, this.fading);
						this.justShownUp = true;
					}
				}
			}
			else
			{
				// IN advances at 1.5 per second, about 0.67 s. The content moves up from
				// Screen.height to 141, and the header moves down to 122.
				this.fading += Time.deltaTime * 1.5f;
				if (this.fading > 1f)
				{
					this.fading = 1f;
				}
				if (this.justShownUp)
				{
					this.onShowUp();
					WbGlobalSounds.play(GlobalGuiSounds.windowFadeIn);
					this.justShownUp = false;
				}
				this.contentRect.y = WbGuiComponents.brrr(Screen.height, 141f, this.fading);
				this.headerRect.y = WbGuiComponents.brrr(-this.headerRect.height, 122f, this.fading);
			}
		}
	}

	public virtual void renderMe()
	{
		if (this.state != WbMainMenuScreen.states.OFF)
		{
			GUI.Label(this.headerRect, this.headerText, this.guiStyleProvider.headerStyle);
			GUI.BeginGroup(this.contentRect);
			GUI.Label(this.mainBackRect, string.Empty, this.guiStyleProvider.mainBackStyle);
			// The return button stores backScreen as nextScreen, sets goBack and starts the
			// slide-out. This class only records the target.
			if (this.renderBackButton && WbGuiComponents.WbButton(this.returnButtonRect, true, false, this.guiStyleProvider.returnButtonStyle, 0, string.Empty, string.Empty, WbButtonType.backButton)[1])
			{
				this.nextScreen = this.backScreen;
				this.goBack = true;
				this.state = WbMainMenuScreen.states.OUT;
			}
			GUI.EndGroup();
		}
	}

	public void setBackScreen(WbMainMenu.screens backScreen)
	{
		this.backScreen = backScreen;
	}

	public void startRendering()
	{
		this.state = WbMainMenuScreen.states.IN;
	}

	public void fadeOut()
	{
		this.state = WbMainMenuScreen.states.OUT;
	}
}
