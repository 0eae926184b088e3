/*
 * Holds the player's vet character: money, reputation, the inherited energy, fitness, sport,
 * free-time and health values, and its outfit and hair. wbAwake stores the object as the static
 * instance returned by getInstance and as the current human, so getInstance throws until that has
 * run. Outfit choices live in textureIndex as seven indices, plus bodyType and hairType. setStyle
 * applies them by showing one body renderer and one hair renderer and assigning textures, and the
 * changeDress methods swap between the all-day, sport and sleeping bodies. getState and setState
 * save and restore all of this, with the outfit stored as nine space-separated numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WbVet : WbHuman, WbPersistanceable, WbStateable
{
	private static WbVet instance;
	private int money;
	private float reputation;
	public Texture2D[] sleepTextures;
	public Texture2D[] sportTextures;
	public Texture2D[] workTextures;
	public Texture2D[] trousersTextures;
	public Texture2D[] skirtTextures;
	public Color[] hairColors;
	public Vector3 respawnPoint;
	private Texture2D allDayUpperTexture;
	private Texture2D allDayLowerTexture;
	// Alle Bodys
	public WbVetBody bodyType;
	// Alle Haarstile
	public WbVetHair hairType;
	// Index für die Textures der Skinparts
	public int[] textureIndex;
	/// <summary>
	/// Indexed by (int)WbVetBody; slot 3 is the one that receives the sport textures.
	/// </summary>
	public GameObject[] taBody;
	// Liste mit allen Haarvarianten
	public GameObject[] taHair;
	private bool allDayUpperChanged;
	private bool allDayLowerChanged;
	/// <summary>
	/// Units per second at full stick deflection, used by gameUpdate.
	/// </summary>
	private float walkingSpeed = 200.0f;
	private bool walking;
	
	public static WbVet getInstance()
	{
		if (instance == null) 
		{
			throw new WbException("Komponente WbVet existiert noch nicht");
		}
		
		return instance;
	}
	
	public override void wbAwake()
	{
		base.wbAwake();
		instance = this;
		WbVet.vetHuman = this;
		WbVet.currentHuman = this;
	}
	
	public override void wbStart()
	{
		base.wbStart();
		// Default Dress Texture
		this.allDayLowerTexture = this.workTextures[0];
		this.allDayUpperTexture = this.workTextures[0];
		this.bodyType 	= WbVetBody.Kittel;
		this.hairType 	= WbVetHair.Long;
		Renderer ph;
		
		for(int i = 0; i < taBody.Length; i++)
		{
			ph = (Renderer)taBody[i].GetComponent(typeof(Renderer));
			DontDestroyOnLoad(ph.renderer.material);
			// Only the renderer whose index equals the body type is shown; every other body
			// renderer is hidden.
			if(i == (int)bodyType)
			{
				if(bodyType == WbVetBody.HoseShirt || bodyType == WbVetBody.Kittel)
				{
					ph.enabled = true;
					ph.renderer.materials[1].mainTexture = this.workTextures[0];
					ph.renderer.materials[0].mainTexture = this.workTextures[0];
				}
				
				else
				{
					ph.enabled = true;
					ph.renderer.materials[0].mainTexture = this.workTextures[0];
					ph.renderer.materials[1].mainTexture = this.workTextures[0];
				}
			}
			
			else
			{
				ph.enabled = false;
			}
		}
		
		for(int i = 0; i < taHair.Length; i++)
		{
			ph = (Renderer)taHair[i].GetComponent(typeof(Renderer));
			DontDestroyOnLoad(ph.renderer.material);
			if(i == (int)hairType)
			{
				ph.enabled = true;
				ph.renderer.material.color = this.hairColors[0];
			}
			
			else
			{
				ph.enabled = false;
			}
		}
	}
	
	public override bool wbDelete()
	{
		// Resets the stats to new-game values: 1000 money and 1 for every float stat. textureIndex
		// must hold at least seven entries, and the visible renderers are left unchanged.
		money 				= 1000;
		reputation 			= 1f;
		energy 				= 1f;
		fitness 			= 1f;
		sport 				= 1f;
		freeTime 			= 1f;
		health 				= 1f;
		
		textureIndex[0] = 0;
		textureIndex[1] = 0;
		textureIndex[2] = 0;
		textureIndex[3] = 0;
		textureIndex[4] = 0;
		textureIndex[5] = 0;
		textureIndex[6] = 0;
		return false;
	}
	
	public void enableTA(bool enable)
	{
		Renderer ph;
		// Only the currently selected body and hair renderers are toggled; the others keep their
		// state.
		ph = (Renderer)taBody[(int)this.bodyType].GetComponent(typeof(Renderer));
		ph.enabled = enable;
		ph = (Renderer)taHair[(int)this.hairType].GetComponent(typeof(Renderer));
		ph.enabled = enable;
		
		// Wenn man nicht als TA spielt ist der Raytrace ignoriert damit keine benötigten TA Rechte entstehen.
		if(enable)
		{
			instance.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		else
		{
			instance.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		}
	}
	
	public void setMoney(int money)
	{
		WbMessageConsole.printMessage("Setze Geld der TA auf "+ money +".", WbMessageType.Info);
		// The log shows the requested amount, while a negative amount is stored as 0.
		if(money < 0)
		{
			this.money = 0;
		}
		else
		{
			this.money = money;
		}
	}
	
	public int getMoney()
	{
		return this.money;
	}
	
	public void setReputation(float reputation)
	{
		// Kept between 0 and 1, e.g. 1.4 is stored as 1.
		this.reputation = Mathf.Clamp01(reputation);
	}
	
	public float getReputation()
	{
		return this.reputation;
	}
	
	// Der Analogstick lässt die TA relativ zur Blickrichtung der Kamera laufen, solange sie der aktuelle Mensch ist
	// und die Kamerataste nicht gehalten wird.
	public override void gameUpdate()
	{
		Vector2 stick = WbInputProvider.currentProvider.getControllerAnalogStickPosition();
		// A squared length above 0.01 means the stick is pushed more than 0.1 of its range, so
		// tiny deflections do not count as walking.
		bool walk = currentHuman == this && !WbInputProvider.currentProvider.getCamRotationActiveButton() && stick.sqrMagnitude > 0.01f;
		if(walk)
		{
			// Turns the stick vector by the camera target's yaw, so pushing the stick up walks the
			// way the camera faces. For example, stick (0,1) with a yaw of 90 gives direction
			// (1,0,0) and a facing of atan2(1,0) = 90 degrees.
			Vector3 direction = Quaternion.Euler(0, WbCamTarget.getInstance().transform.eulerAngles.y, 0) * new Vector3(stick.x, 0, stick.y);
			((CharacterController)GetComponent(typeof(CharacterController))).Move(direction * walkingSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0);
		}
		// Cross-fades only when walking starts or stops, not every frame; without a walk clip, no
		// animation is changed.
		if(walk != walking && animation["walk"] != null)
		{
			animation.CrossFade(walk ? "walk" : "idle");
		}
		walking = walk;
	}
	
	public void OnControllerColliderHit(ControllerColliderHit hit)
	{
	}
	
	
	public void setState(WbObjectState stateObject)
	{
		try
		{
			foreach(string attributKey in stateObject.getAttributeKeys())
			{
				switch(attributKey)
				{
					case "POSITION":
						this.transform.position = stateObject.getVector3Attribute("POSITION");
						break;
					case "ROTATION":
						this.transform.eulerAngles = stateObject.getVector3Attribute("ROTATION");
						break;
					case "MONEY":
						// Money and reputation are taken as stored, without the clamping done by
						// setMoney and setReputation.
						this.money = stateObject.getIntAttribute("MONEY");
						break;
					case "REPUTATION":
						this.reputation = stateObject.getFloatAttribute("REPUTATION");
						break;
					case "ENERGY":
						this.energy = stateObject.getFloatAttribute("ENERGY");
						break;
					case "FITNESS":
						this.fitness = stateObject.getFloatAttribute("FITNESS");
						break;
					case "SPORT":
						this.sport = stateObject.getFloatAttribute("SPORT");
						break;
					case "FREE_TIME":
						this.freeTime = stateObject.getFloatAttribute("FREE_TIME");
						break;
					case "HEALTH":
						this.health = stateObject.getFloatAttribute("HEALTH");
						break;
					// Outfit
					case "OUTFIT":
                        // Expects the nine numbers written by getState: seven textureIndex
                        // entries, then the body type and hair type. They are reordered below
                        // because setStyle's parameter order differs from textureIndex order.
                        // Fewer than nine parts throw IndexOutOfRangeException, and a non-numeric
                        // part throws FormatException; neither is caught here.
                        string[] parts = stateObject.getStringAttribute("OUTFIT").Split(' ');
						int[] intParts = new int[parts.Length];
						for(int i=0;i<parts.Length;i++){
							intParts[i] = Convert.ToInt32(parts[i]);	
						}
						setStyle(Convert.ToInt32(parts[0]),Convert.ToInt32(parts[2]),
          					Convert.ToInt32(parts[4]),Convert.ToInt32(parts[1])
          					,Convert.ToInt32(parts[3]),Convert.ToInt32(parts[5])
          					,Convert.ToInt32(parts[6]),(WbVetBody) Convert.ToInt32(parts[7]),
          					(WbVetHair) Convert.ToInt32(parts[8])
          				);
						break;
					case "KEEPER":
						if(stateObject.getIntAttribute("KEEPER")==(int)WbContentAvailability.NotAvailable){
							WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").contentAvailbale();	
						}
						break;
				}
			}
			
		}
		catch (KeyNotFoundException)
		{
			WbMessageConsole.printMessage("WbVet: " + "Fehler beim setzen des Status von " + name, WbMessageType.Error);
		}
	}
	
	public WbObjectState getState()
	{
		WbObjectState state = new WbObjectState(this.getFullPrefabPath());
		state.addVector3Attribute("POSITION", this.transform.position);
		state.addVector3Attribute("ROTATION", this.transform.eulerAngles);
		state.addIntAttribute("MONEY", money);
		state.addFloatAttribute("REPUTATION", reputation);
		state.addFloatAttribute("ENERGY", energy);
		state.addFloatAttribute("FITNESS", fitness);
		state.addFloatAttribute("SPORT", sport);
		state.addFloatAttribute("FREE_TIME", freeTime);
		state.addFloatAttribute("HEALTH", health);
		// Example: "0 1 0 0 2 2 3 1 0" means sport upper 0, sport lower 1, sleep upper and lower
		// 0, all-day upper and lower 2, hair colour 3, body type 1 and hair type 0.
		state.addStringAttribute("OUTFIT", textureIndex[0] + " " +textureIndex[1] + " " + textureIndex[2] +" " + textureIndex[3]+" " 
        	+ textureIndex[4]+ " " + textureIndex[5]+ " " + textureIndex[6]+ " " + (int)bodyType+ " " + (int)hairType);
		state.addIntAttribute("KEEPER",(int)WbContentProvider.getContentData("human_keeper/Obj_Human_Keeper").getAvailability());
		return state;
	}
	
	public void setStyle(int sportUpperTexIndex, int sleepUpperTexIndex, int allDayUpperTexIndex, int sportLowerTexIndex, int sleepLowerTexIndex, 
               int allDayLowerTexIndex, int hairColorIndex, WbVetBody alldayBody, WbVetHair hairType)
	{
		// Alle Index befüllen
		textureIndex[0] = sportUpperTexIndex;
		textureIndex[1] = sportLowerTexIndex;
		textureIndex[2] = sleepUpperTexIndex;
		textureIndex[3] = sleepLowerTexIndex;
        
        
        // Picks the texture set for the all-day body. Any other body value, such as Schlafanzug,
        // leaves the previous all-day textures in place.
        switch(alldayBody)
		{
			case WbVetBody.HoseShirt:
				allDayUpperTexture = trousersTextures[allDayUpperTexIndex];
				allDayLowerTexture = trousersTextures[allDayLowerTexIndex];
				break;
			case WbVetBody.Kittel:
				allDayUpperTexture = workTextures[allDayUpperTexIndex];
				allDayLowerTexture = workTextures[allDayLowerTexIndex];
				break;
			case WbVetBody.RockBluse:
				allDayUpperTexture = skirtTextures[allDayUpperTexIndex];
				allDayLowerTexture = skirtTextures[allDayLowerTexIndex];
				break;
		}
		
		textureIndex[4] = allDayUpperTexIndex;
		textureIndex[5] = allDayLowerTexIndex;
		textureIndex[6] = hairColorIndex;
		
		// Debug
		string df = ""; 
		for(int i = 0; i<textureIndex.Length; i++)
		{ df += textureIndex[i]; }
        
		// Body
		Renderer ph;
		// When the body changes, the old body's renderer is hidden before bodyType is replaced, so
		// only one all-day body stays visible.
		if( this.bodyType != alldayBody )
		{
			ph = (Renderer)taBody[(int)bodyType].GetComponent(typeof(Renderer));
			ph.enabled = false;
			bodyType = alldayBody;
		}
		
		ph = (Renderer)taBody[(int)bodyType].GetComponent(typeof(Renderer));
		ph.enabled = true;
		
		// HoseShirt and Kittel take the upper texture on material slot 1 and the lower on slot 0;
		// other bodies use the reverse order. changeDressToAllday repeats this rule.
		if( bodyType == WbVetBody.HoseShirt || bodyType == WbVetBody.Kittel)
		{
			ph.renderer.materials[1].mainTexture = this.allDayUpperTexture;
			ph.renderer.materials[0].mainTexture = this.allDayLowerTexture;
		}
		else
		{
			ph.renderer.materials[0].mainTexture = this.allDayUpperTexture;
			ph.renderer.materials[1].mainTexture = this.allDayLowerTexture;
		}
		
			
        
		// Haare
		if( this.hairType != hairType )
		{
			// The parameter hairType shadows the field, so this.hairType is still the old style
			// here, and it is hidden before the field is updated.
			ph = (Renderer)taHair[(int)this.hairType].GetComponent(typeof(Renderer));
			ph.enabled = false;
			this.hairType = hairType;
			ph = (Renderer)taHair[(int)this.hairType].GetComponent(typeof(Renderer));    
			ph.enabled = true;
			ph.renderer.material.color = this.hairColors[textureIndex[6]];
		}
		
		else
		{
			ph = (Renderer)taHair[(int)this.hairType].GetComponent(typeof(Renderer));
			ph.renderer.material.color = this.hairColors[textureIndex[6]];
		}
	}
	
	public int[] getStyle()
	{
		// Returns the stored array itself, so a caller that changes it alters the saved outfit
		// indices.
		return this.textureIndex;
	}

	public void changeDressToSport()
	{
		Renderer ph;
		
		// The current body is hidden unless it is RockBluse. Slot 3 then gets sport texture
		// textureIndex[0] on material 0 and textureIndex[1] on material 1.
		if( bodyType != WbVetBody.RockBluse)
		{
			ph = (Renderer)this.taBody[(int)this.bodyType].GetComponent(typeof(Renderer));
			ph.enabled = false;
		}
		
		ph = (Renderer)this.taBody[3].GetComponent(typeof(Renderer));
		ph.enabled = true;
		ph.renderer.materials[0].mainTexture = this.sportTextures[this.textureIndex[0]];
		ph.renderer.materials[1].mainTexture = this.sportTextures[this.textureIndex[1]];
	}

	public void changeDressToSleeping()
	{
		Renderer ph;
		
		// Sleep textures come from textureIndex[2] for material 0 and textureIndex[3] for material
		// 1.
		if( bodyType != WbVetBody.Schlafanzug ) 
		{
			ph = (Renderer)this.taBody[(int)this.bodyType].GetComponent(typeof(Renderer));
			ph.enabled = false; 
		}
		//Schlafanzug
		ph = (Renderer)this.taBody[(int)WbVetBody.Schlafanzug].GetComponent(typeof(Renderer));
		ph.enabled = true;
		ph.renderer.materials[0].mainTexture = this.sleepTextures[this.textureIndex[2]];
		ph.renderer.materials[1].mainTexture = this.sleepTextures[this.textureIndex[3]];
	}
	
	public void changeDressToAllday(bool sleeping)
	{
		Renderer ph;
		
		// The caller states which outfit is being left: true hides the Schlafanzug body and false
		// hides slot 3. The all-day body is then shown again with its stored textures.
		if( sleeping )
		{
			ph = (Renderer)this.taBody[(int)WbVetBody.Schlafanzug].GetComponent(typeof(Renderer));
			ph.enabled = false;
		}
		else
		{
			ph = (Renderer)this.taBody[3].GetComponent(typeof(Renderer));
			ph.enabled = false;
		}
		
		ph = (Renderer)this.taBody[(int)this.bodyType].GetComponent(typeof(Renderer));
		ph.enabled = true;
		
		if( bodyType == WbVetBody.HoseShirt || bodyType == WbVetBody.Kittel)
		{
			ph.renderer.materials[1].mainTexture = this.allDayUpperTexture;
			ph.renderer.materials[0].mainTexture = this.allDayLowerTexture;
		}
		else
		{
			ph.renderer.materials[0].mainTexture = this.allDayUpperTexture;
			ph.renderer.materials[1].mainTexture = this.allDayLowerTexture;
		}
	}
}
