using UnityEngine;

/// <summary>
/// Logic class of dirty faces of pet sponge in clean big.
/// </summary>
/// <see cref="WbBaseBehaviour"/>
public class WbMgDirtFaces : WbBaseBehaviour {

	#region Attributes
	// Attributes

	// Dirt attributes
	
	/// <summary>
	/// Dirt lifetime of the faces.
	/// </summary>
    private int dirtLifetime;
	
	// Bubbles attributes
	
	/// <summary>
	/// Maximal emission value of the bubbles.
	/// </summary>
    public float bubbleMaxEmissionVal;
	
	/// <summary>
	/// Boolean value if puget can be washed or not.
	/// </summary>
    private bool washPetSponge;
	
	/// <summary>
	/// Alpha value of the dirt material on the faces.
	/// </summary>
    private float alpha;
	
	/// <summary>
	/// Boolean value if splash bubbles can be shown.
	/// </summary>
    private bool splashBubble;
	
	/// <summary>
	/// Boolean value if bubbles can be created.
	/// </summary>
    private bool waterEmpty;
	
	/// <summary>
	/// Boolean value if bubbles are drawn over a face.
	/// </summary>
    private bool bubbleOverFace;
	
	/// <summary>
	/// Boolean value if the dirt faces become completly clean.
	/// </summary>
    private bool dirtAway;
	
	/// <summary>
	/// Bubble counter value of particle movement on the face.
	/// </summary>
    private float bubbleCounter;

    // Particle movement
	
	/// <summary>
	/// Position of watercursor in the last frame.
	/// </summary>
    private Vector2 oldPosCursor;
	
	/// <summary>
	/// Position of watercursor in the current frame.
	/// </summary>
    private Vector2 currentPosCursor;
	
	/// <summary>
	/// Object's parent GameObject.
	/// </summary>
    private WbMgCleanBig parentObject;
	
	/// <summary>
	/// Boolean value if water cursor is over a face.
	/// </summary>
    private bool mouseOver;
	#endregion

	#region non_functional_methods
	/// <summary>
	/// A face starts fully dirty: 150 water particles wash it clean.
	/// </summary>
	public void Awake()
	{
		dirtLifetime = 150;
		alpha = 1.0f;
	}

	// Collider of particles
	
	/// <summary>
	/// Collider function of the particles.
	/// </summary>
    public void OnParticleCollision()
    {
        if (!dirtAway)
        {
            dirtLifetime--;
            // Each hit lowers alpha by 1/300, so after the 150 hits the dirt is still half visible
            // (1 - 150/300 = 0.5). wbUpdate fades the rest.
            alpha -= 1.0f / 300;
            renderer.material.color = new Color(1, 0.7f, 0, alpha);
            if (dirtLifetime <= 0)
            {
                // This reports once, because dirtAway blocks this branch afterwards.
                parentObject.setClean("dirt");
                dirtLifetime = 0;
                dirtAway = true;
            }
        }
        else if (splashBubble)
        {
            // Once the face is clean, each hit shrinks bubble emission by 5 *
            // bubbleMaxEmissionVal. Going below 0 clamps it and reports the bubbles cleared once.
            particleEmitter.maxEmission -= 5.0f * bubbleMaxEmissionVal;
            if (particleEmitter.maxEmission < 0)
            {
                particleEmitter.maxEmission = 0;
                parentObject.setClean("splashBubbles");
                splashBubble = false;
            }
        }
    }

	// Every frame update
	
	/// <summary>
	/// Update of the game logic.
	/// </summary>
    public override void wbUpdate()
    {
        if (dirtAway && alpha != 0)
        {
            // The remaining alpha fades by 1/150 per frame, so from 0.5 it takes 75 frames. The
            // alpha != 0 check ends the fade once it reaches 0.
            alpha -= 1.0f / 150.0f;

            if (alpha < 0)
            {
                alpha = 0;
            }

            renderer.material.color = new Color(0.8f, 0.44f, 0, alpha);
        }
    }
	
	// Mouse movements
	
	/// <summary>
	/// Mouse over function.
	/// </summary>
    public void OnMouseOver()
    {
        if (waterEmpty || !washPetSponge)
        {
            return;
        }

        if (!mouseOver)
        {
            mouseOver = true;
        }
        if (washPetSponge && !bubbleOverFace)
        {
            // Each frame over the face adds one bubble step and draws water through
            // subVerticalStatusBar. Size and emission lerp by bubbleCounter/10, so at step 7 they
            // reach 8.7 and 29.4 before being set to 12 and 42, and the face counts as foamed.
            if (bubbleCounter < 7)
			{
				particleEmitter.rndVelocity = new Vector3(5, 1, 5);

				if (!waterEmpty)
				{
					bubbleCounter += 1.0f;
					particleEmitter.maxSize = Mathf.Lerp(1, 12, bubbleCounter / 10.0f);
					particleEmitter.maxEmission = Mathf.Lerp(0, 42, bubbleCounter / 10.0f);
					parentObject.subVerticalStatusBar();
				}
            }
            else
            {
                bubbleOverFace = true;
                particleEmitter.maxEmission = 42;
                particleEmitter.maxSize = 12;
                parentObject.setClean("bubbles");
            }
        }
    }
	
	/// <summary>
	/// Mouse exit function.
	/// </summary>
    public void OnMouseExit()
    {
        if (mouseOver)
        {
            mouseOver = false;
        }
    }
	#endregion

	#region getter_setter
	// Getter and Setter
	
	/// <summary>
	/// Setter fot parent GameObject of this object.
	/// </summary>
	/// <param name='parent'>
	/// Parent object.
	/// </param>
    public void SetParentObject(WbMgCleanBig parent)
    {
        parentObject = parent;
    }
  
	/// <summary>
	/// Sets the bubbles max emission.
	/// </summary>
	/// <param name='bubbleMaxEmissionVal'>
	/// Bubble max emission value.
	/// </param>
    public void setBubblesMaxEmission(float bubbleMaxEmissionVal)
    {
        this.bubbleMaxEmissionVal = bubbleMaxEmissionVal;
    }
  
	/// <summary>
	/// All faces is clean setter method.
	/// </summary>
	/// <param name='washState'>
	/// Wash state of faces.
	/// </param>
    public void allFacesClean(bool washState)
    {
        this.washPetSponge = washState;
    }

	/// <summary>
	/// Sets the splash bubbles boolean value.
	/// </summary>
	/// <param name='splashBubble'>
	/// Splash bubble boolean value.
	/// </param>
    public void splashBubbles(bool splashBubble)
    {
        this.splashBubble = splashBubble;
    }
  
	/// <summary>
	/// Status bar whether isEmpty or not.
	/// </summary>
	/// <param name='setEmpty'>
	/// Set empty status bar value.
	/// </param>
    public void statusbarEmpty(bool setEmpty)
    {
        this.waterEmpty = setEmpty;
    }

	/// <summary>
	/// Gets the mouse over boolean value.
	/// </summary>
	/// <returns>
	/// Mouse over boolean value
	/// </returns>
    public bool getMouseOver()
    {
        return mouseOver;
    }
	#endregion
}
