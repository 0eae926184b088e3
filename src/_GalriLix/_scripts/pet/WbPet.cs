/*
 * Models one animal patient: its care values, its behaviour state, its movement inside its pen,
 * its stay length and its bill. initPet draws random defaults and sets the Deliver state; setState
 * does the same and then overwrites those defaults from a save. wbStart draws a texture and a name
 * only while textureIndex is still -1, so it skips both for a pet whose setState already restored
 * them. After that, onTimeStep and onNewDay advance the sleep cycle, the care values, health and
 * the countdown to pick-up, while gameUpdate drives walking and animation each frame. Static state
 * is shared by all pets: the ID registry petList, the ID counter, per-type pools of unused
 * materials and names, and the observers that setPetState notifies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class WbPet : WbClickableGameObject, WbPersistanceable, WbStateable
{

	/// <summary>
	/// Chooses which shared material and name pools wbStart draws from, and is passed to the
	/// ailment lookup.
	/// </summary>
	public WbPetType pet = WbPetType.INVALID;
	/// <summary>
	/// Key for WbPen.getPen; the pen supplies the walking rectangle, the cleanness and the pet
	/// count.
	/// </summary>
	public WbPenType pen = WbPenType.INVALID;

    /// <summary>
    /// Animation clip names, played through crossFadeToAnimtion.
    /// </summary>
    public string idleAnimation;
    public string walkAnimation;
    public string sleepAnimation;
    /// <summary>
    /// Target speed that updateIdleState eases toward; the two damping values are the smoothing
    /// times for turning and for speed.
    /// </summary>
    public float walkingSpeed = 1f;
    public float rotationDamping = 0.1f;
    public float moveDamping = 0.1f;
    /// <summary>
    /// x is the hour after which an idle pet may fall asleep (hour &gt; x). y is the hour after
    /// which a sleeping pet may wake, and only while the hour is still below x.
    /// </summary>
    public Vector2 sleepingTime = Vector2.zero;
    /// <summary>
    /// Source arrays used to refill the per-type pools when a pool runs empty.
    /// </summary>
    public string[] petNameIds;
    public Material[] petMaterials;
    /// <summary>
    /// Object whose renderer gets the chosen material.
    /// </summary>
    public GameObject petMaterialObject;
    public Vector3 zSleepEffectOffset;
    /// <summary>
    /// Integer bounds for the random age; Random.Range(int, int) excludes the upper bound, so (2,
    /// 6) gives ages 2 to 5.
    /// </summary>
    public Vector2 ageRange = Vector2.zero;

    /// <summary>
    /// While true, onTimeStep does not switch the pet to Death when health reaches 0.
    /// </summary>
    private bool locked = false;
    /// <summary>
    /// Raised in wbStart and lowered in wbDelete.
    /// </summary>
    public static int nrOfPets = 0;
    private WbPetState currentWbPetState = WbPetState.Idle;
    private Vector3 nextWalkPoint;
    private float velocityRotation;
    private float velocityMove;
    private float currentSpeed;
    private float continueWalking;
    /// <summary>
    /// Grows by timeSteps while an idle pet is past its sleep hour and shrinks while a sleeping pet
    /// is in its waking hours; it is compared against a draw from 0 to 120.
    /// </summary>
    private int sleepingChance = 0;

    //Werte von 0 bis 1.0f
	private float hunger;
	/// <summary>
	/// hygiene does not decay on its own; onTimeStep copies it from the pen cleanness.
	/// </summary>
	private float hygiene;
	private float sympathy;
	private float playValue;
	private float health;
    /// <summary>
    /// Holds a prefab reference until wbStart replaces it with a child instance.
    /// </summary>
    public ParticleEmitter zParticleEmitter;

	private int age;
	private string nameId;
	private string ailmentId;
	private string petId;
	private WbCustomerType customerType;
	/// <summary>
	/// Registry of live pets keyed by petId; setPetId adds entries and wbDelete removes them.
	/// </summary>
	public readonly static Dictionary<string, WbPet> petList = new Dictionary<string, WbPet>();
    /// <summary>
    /// Last ID issued; -1 until the first new pet is initialised or a save supplies a value.
    /// </summary>
    public static long petIdCounter = -1;
    /// <summary>
    /// -1 marks an ambulant pet (see isAmbulant); any other value counts down by one each new day.
    /// </summary>
    private int daysToStay;
    /// <summary>
    /// Length of stay as first set; it caps restDaysToStay and is the day count in getPetCosts.
    /// </summary>
    private int absDaysToStay;
	private int ailmentCosts;
	private int pickUpHour;
    private string currentAnimationName;
    private Collider groundCollider;
    /// <summary>
    /// Static pools shared by every pet of one type; entries are removed as they are handed out, so
    /// the next pet of the same type gets a different material or name until the pool is empty.
    /// </summary>
    private static List<Material> unusedCatMaterials = new List<Material>();
    private static List<Material> unusedPigMaterials = new List<Material>();
    private static List<Material> unusedFoalMaterials = new List<Material>();
    private static List<Material> unusedHorseMaterials = new List<Material>();
    private static List<Material> unusedDogMaterials = new List<Material>();
    private static List<Material> unusedRabbitMaterials = new List<Material>();

    private static List<string> unusedCatNames = new List<string>();
    private static List<string> unusedPigNames = new List<string>();
    private static List<string> unusedFoalNames = new List<string>();
    private static List<string> unusedHorseNames = new List<string>();
    private static List<string> unusedDogNames = new List<string>();
    private static List<string> unusedRabbitNames = new List<string>();
    /// <summary>
    /// Listeners told of every setPetState call.
    /// </summary>
    private static List<WbPetObserver> observer = new List<WbPetObserver>();

    /// <summary>
    /// Only when true does onTimeStep create a pick-up job for this pet.
    /// </summary>
    private bool selfDelete = false;
    /// <summary>
    /// Set once a pick-up job exists; from then on care values and health stop changing.
    /// </summary>
    public bool pickUpActionStarted = false;
    /// <summary>
    /// Lets menuUpdate and miniGameUpdate trigger the idle animation once; gameUpdate clears it at
    /// the end of every call.
    /// </summary>
    private bool isIdleStarted = false;
    private WbHealthTrend healthTrend = WbHealthTrend.Constant;
    /// <summary>
    /// 0 unknown, 1 correct, 2 wrong (therapy), as returned by isDiagCorrect.
    /// </summary>
    private int correctDiag = 0;
    private string loadingName = "";
    /// <summary>
    /// Index into petMaterials of the applied material; -1 means none has been chosen yet, which is
    /// what makes wbStart draw one.
    /// </summary>
    private int textureIndex = -1;
    /// <summary>
    /// True while the pet has not yet been added to its pen's count. The next gameUpdate adds it
    /// and clears the flag, and wbDelete only lowers the pen count once the flag is false.
    /// </summary>
    private bool increasePetCounter = false;
    /// <summary>
    /// True during the pause between walks in updateIdleState.
    /// </summary>
    private bool stopWalking = false;

    /// <summary>
    /// When enabling, each pet is activated first so its renderer can be found, then shown and set
    /// to idle; when disabling, the renderer is hidden before deactivation. If a pet has no
    /// Renderer in its children, the method returns there and the pets that follow it in the
    /// dictionary are left as they were.
    /// </summary>
    public static void enableAllPets(bool enable)
    {
        Renderer renderer;
        if (enable)
        {
            foreach (KeyValuePair<String, WbPet> pair in petList)
            {
                pair.Value.gameObject.SetActiveRecursively(enable);
                renderer =
                    (Renderer)pair.Value.gameObject.GetComponentInChildren(typeof(Renderer));
                if (renderer == null)
                    return;
                renderer.enabled = enable;
                pair.Value.crossFadeToAnimtion(pair.Value.idleAnimation);
            }
        }
        else
        {
            foreach (KeyValuePair<String, WbPet> pair in petList)
            {
                renderer =
                    (Renderer)pair.Value.gameObject.GetComponentInChildren(typeof(Renderer));
                if (renderer == null)
                    return;
                renderer.enabled = enable;
                pair.Value.gameObject.SetActiveRecursively(enable);
            }
        }
    }

    public override void wbStart()
    {
        base.wbStart();

        // Zufällige Textur zuweisen wenn die Tiere nicht aus einem Save geladen sind
        if (textureIndex == -1)
        {
            // A type with no case here gets no texture or name and keeps textureIndex at -1.
            switch (pet)
            {
                case WbPetType.Cat:
                    assignPetTexture(unusedCatMaterials);
                    assignPetName(unusedCatNames);
                    break;

                case WbPetType.Pig:
                    assignPetTexture(unusedPigMaterials);
                    assignPetName(unusedPigNames);
                    break;

                case WbPetType.Foal:
                    assignPetTexture(unusedFoalMaterials);
                    assignPetName(unusedFoalNames);
                    break;

                case WbPetType.Horse:
                    assignPetTexture(unusedHorseMaterials);
                    assignPetName(unusedHorseNames);
                    break;

                case WbPetType.Dog:
                    assignPetTexture(unusedDogMaterials);
                    assignPetName(unusedDogNames);
                    break;

                case WbPetType.Rabbit:
                    assignPetTexture(unusedRabbitMaterials);
                    assignPetName(unusedRabbitNames);
                    break;
            }
        }

        // Replaces the prefab reference with a new instance parented to the pet and raised by
        // zSleepEffectOffset, so the sleep effect moves with the pet; it starts switched off.
        zParticleEmitter = (ParticleEmitter)Instantiate(zParticleEmitter);
        zParticleEmitter.transform.position = transform.position;
        zParticleEmitter.transform.parent = transform;
        zParticleEmitter.transform.position += zSleepEffectOffset;
        zParticleEmitter.emit = false;

        nrOfPets++;
       
        // putOnGround raycasts only against this collider.
        groundCollider = GameObject.Find("out_ground2").collider;
    }

    public override bool wbDelete()
    {
        // Taken out of the time system first, so no further onTimeStep or onNewDay reaches a pet
        // that is being destroyed.
        WbTimeSystem.getInstance().removeTimeObject(this);

        nrOfPets--;

        // Unless the pet is dead, it moves to PickUp so observers hear that it is leaving; the pen
        // count below is lowered only if this pet had already been added to it.
        if (currentWbPetState != WbPetState.Death)
            setPetState(WbPetState.PickUp);

        // Anzahl der Tiere im korrespondierenden Tiergehege verringern
        if (!increasePetCounter && WbPen.getPen(pen) != null)
            WbPen.getPen(pen).setNrOfPets(WbPen.getPen(pen).getNrOfPets() - 1);

        if (petList.ContainsKey(petId))
            petList.Remove(petId);

        WbCamTarget.getInstance().releaseCenterOnSelectedObject();
        unHighlightObject();
        setRingMenuOpenState(false);

        Destroy(gameObject);
        Destroy(this);

        return true;
    }

    /// <summary>
    /// Entry point for a new pet, as opposed to one being loaded.
    /// </summary>
    public void initPet() 
    {
        initPet(false);    
    }

    public void initPet(bool loadedFromSavegame)
    {
        WbMessageConsole.printMessage("Tier " + name + " initalisiert.", WbMessageType.Info);

        if (!loadedFromSavegame)
        {
            // Check whether an old savegame is loaded, in this case the PetIdCounter is nonexistent
            // Old savegames load their pets before the pets's IDs are set
            while (petList.ContainsKey("" + (petIdCounter + 1)))
                petIdCounter++;            //check if ID is taken

            // The loop skips IDs already taken by pets loaded from old saves. For example, with
            // the counter at 4 and IDs 5 and 6 registered, the counter moves to 6 and this pet
            // gets 7.
            setPetId("" + (++petIdCounter));
            increasePetCounter = true;
        }

        // Werte werden mit Zufallswerten gefüllt
        age = UnityEngine.Random.Range((int)ageRange.x, (int) ageRange.y); 
        // pickUpHour is a float draw truncated to int. With opening times 8 and 18 the draw lies
        // in 8..17, so the hour is 8 to 16, and 17 only when the draw is exactly 17.0.
        pickUpHour = (int) UnityEngine.Random.Range(WbGameLogicManager.getInstance().openingTimes.x, WbGameLogicManager.getInstance().openingTimes.y - 1);
		
        // Coin flip; for new pets the pen-capacity check below can force it to true.
        bool isAmbulant = UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f ? true : false;

        // Wenn keine alten Spielstaende geladen werden, berechnen, ob das aktuelle Tier 
        // ambulant sein muss
        if (!loadedFromSavegame)
        {
            // A new pet in a pen already at the capacity for that pen's extension level becomes
            // ambulant. Pets being loaded skip this check.
            if (WbPen.getPen(pen).penExtension == WbPenExtension.Base &&
                WbPen.getPen(pen).getNrOfPets() >= WbGameLogicManager.getInstance().maxNrOfPetsPerAPen)
                    isAmbulant = true;
            else if (WbPen.getPen(pen).penExtension == WbPenExtension.Extension1 &&
                WbPen.getPen(pen).getNrOfPets() >= WbGameLogicManager.getInstance().maxNrOfPetsPerBPen)
                    isAmbulant = true;
            else if (WbPen.getPen(pen).penExtension == WbPenExtension.Extension2 &&
                WbPen.getPen(pen).getNrOfPets() >= WbGameLogicManager.getInstance().maxNrOfPetsPerCPen)
                    isAmbulant = true;
        }
		
		// Both flags are derived from isAmbulant and are always opposite to each other.
		ailmentId = WbAilmentProvider.getRandomAilment(pet, !isAmbulant, isAmbulant);

        //Initial state
        setPetState(WbPetState.Deliver);
    }

    /// <summary>
    /// Only Idle, Sleeping, Death and Therapy have per-frame work; Deliver and PickUp do nothing
    /// here.
    /// </summary>
    public override void gameUpdate()
    {
        switch (currentWbPetState)
        {
            case WbPetState.Idle:
                updateIdleState();                
                break;
            case WbPetState.Sleeping:
                updateSleepingState();
                break;
            case WbPetState.Death:
                updateDeathState();
                break;
            case WbPetState.Therapy:
                updateTherapyState();
                break;
        }

        isIdleStarted = false;

        // Anzahl der Tiere im korrespondierenden Tiergehege wieder erhöhen
        if (increasePetCounter && WbPen.getPen(pen) != null)
        {
            // Deferred pen-count increment set by initPet or setState; it runs on the first
            // gameUpdate and only once.
            WbPen.getPen(pen).setNrOfPets(WbPen.getPen(pen).getNrOfPets() + 1);
            increasePetCounter = false;
        }
    }

    /// <summary>
    /// An idle pet switches to the idle clip while this update runs instead of gameUpdate, so a pet
    /// caught mid-walk does not keep its walk animation.
    /// </summary>
    public override void miniGameUpdate()
    {
        if (!isIdleStarted && currentWbPetState == WbPetState.Idle)
        {
            crossFadeToAnimtion(idleAnimation);
            isIdleStarted = true;
        }
    }

    public override void menuUpdate()
    {
        if (!isIdleStarted && currentWbPetState == WbPetState.Idle)
        {
            crossFadeToAnimtion(idleAnimation);
            isIdleStarted = true;
        }
    }

    // A, B beschreiben eine Linie, P wird auf diese Linie projeziert
    // P' (returnValue) ist die Projektion von P auf AB
    public Vector3 getClosestPointOnLine(Vector3 A, Vector3 B, Vector3 P, bool segmentClamp)
    {
        // Projects P onto the line through A and B using only the x and y components; z is ignored
        // in the dot product and length.
        Vector3 AP = P - A;
        Vector3 AB = B - A;

        // squared magnitude of AB vector
        float magnitudeAB = AB.x * AB.x + AB.y * AB.y; 
        float ABAPproduct = AP.x * AB.x + AP.y * AB.y;
        // Fraction along AB: 0 at A, 1 at B. For A=(0,0,0), B=(2,0,0), P=(3,1,0) it is 6/4 = 1.5,
        // which gives (3,0,0), or B itself when clamped.
        float distance = ABAPproduct / magnitudeAB; 

        // When Segment Clamp is true, this means that the calculated projection point has to be 
        // on this segment and the point shouldn't be projected on the line. That means that the
        // distance between the projected point and P should be the shortest. 
        if (segmentClamp) 
        {
            if (distance < 0)
                distance = 0;
            else if (distance > 1)
                distance = 1;
        }

        Vector3 nextPoint = A + (AB * distance);

        return nextPoint;
    }

    // This method is needed to determine the closest point to escape the rectangle to
    public static bool intersectTwoSegments(Vector2 a, Vector2 b, Vector2 c, Vector2 d, ref Vector2 result)
    {
        // r is the fraction along ab and s the fraction along cd at which the two lines meet. For
        // parallel segments the shared denominator is 0, the float division yields infinity or
        // NaN, and the range test below fails, so the method returns false.
        double r = ((d.x - c.x) * (a.y - c.y) - (d.y - c.y) * (a.x - c.x)) / ((d.y - c.y) * (b.x - a.x) - (d.x - c.x) * (b.y - a.y));
        double s = ((b.x - a.x) * (a.y - c.y) - (b.y - a.y) * (a.x - c.x)) / ((d.y - c.y) * (b.x - a.x) - (d.x - c.x) * (b.y - a.y));

        // Both fractions in [0,1] mean the crossing lies on both segments. For a=(0,0), b=(2,2),
        // c=(0,2), d=(2,0), r = s = -4/-8 = 0.5, so the result is (1,1). result is written only
        // when true is returned.
        if (r >= 0 && r <= 1 && s >= 0 && s <= 1)
        {
            double x = a.x + r * (b.x - a.x);
            double y = a.y + r * (b.y - a.y);

            result.x = (float)x;
            result.y = (float)y;

            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Returns the first crossing of the segment start-end with the rectangle's edges, tested in
    /// the order (x,y)-(x+w,y), right side, bottom side, left side; the first hit is used, not the
    /// nearest. For rect (0,0,10,10), start (5,5) and end (15,5), the right edge gives (10,5).
    /// </summary>
    public Vector2 clampEscapePointToTheRectangle(Vector2 start, Vector2 end, Rect rect)
    {
        Vector2 lineA = new Vector2(rect.x, rect.y);
        Vector2 lineB = new Vector2(rect.x + rect.width, rect.y);
        Vector2 lineC = new Vector2(rect.x, rect.y + rect.height);
        Vector2 lineD = new Vector2(rect.x + rect.width, rect.y + rect.height);

        Vector2 result = new Vector2(); ;
        bool found = false;
        
        //find the first intersection with an edge of the rectangle
        //check top
        if (intersectTwoSegments(start, end, lineA, lineB, ref result))
            found = true;
        else if (intersectTwoSegments(start, end, lineB, lineD, ref result))
            found = true;
        else if (intersectTwoSegments(start, end, lineD, lineC, ref result))
            found = true;
        else if (intersectTwoSegments(start, end, lineC, lineA, ref result))
            found = true;

        // A segment that crosses no edge is returned unchanged at its end point.
        if (!found)
            result = end;

        return result;
    }

	/// <summary>
	/// Runs every frame while sleeping; crossFadeToAnimtion ignores the repeated request, so the
	/// clip is not restarted.
	/// </summary>
	private void updateSleepingState()
	{
        zParticleEmitter.emit = true;
        crossFadeToAnimtion(sleepAnimation);
        //Tier geht schlafen                
	}

    /// <summary>
    /// Unlike crossFadeToAnimtion, this calls CrossFade every frame; setting currentAnimationName
    /// keeps later calls for the sleep clip from fading again.
    /// </summary>
    private void updateDeathState()
    {       
        isClickable = false;
        isHighlightable = false;
        currentAnimationName = sleepAnimation;
        animation.CrossFade(sleepAnimation);

		//Tier ist gestorben. Spieler trägt die Kosten des Falsch-Reps
    }

    private void updateTherapyState() {

    }

    /// <summary>
    /// Called with the number of game time steps since the last call; every rate below is
    /// multiplied by timeSteps.
    /// </summary>
    public override void onTimeStep(int timeSteps, DateTime gameTime) 
    {
        if (currentWbPetState == WbPetState.Idle)
        {
            if (gameTime.Hour > sleepingTime.x)
            {
                // With sleepingChance at 30, a draw below 30 out of 0..120 puts the pet to sleep,
                // a 25% chance; a chance of 120 or more always succeeds.
                if (UnityEngine.Random.Range(0.0f, 120.0f) < sleepingChance)
                {
                    setPetState(WbPetState.Sleeping);
                    crossFadeToAnimtion(sleepAnimation);
                    // Setting 120 (plus this step's timeSteps added below) keeps the waking test
                    // from passing until the count has fallen below 120 again.
                    sleepingChance = 120;
                    zParticleEmitter.emit = true;
                }
                sleepingChance += timeSteps;
            }
        }

        if (currentWbPetState == WbPetState.Sleeping) 
        {
            // With sleepingTime (20, 6), idle pets can fall asleep at hours 21 to 23 and sleeping
            // pets can wake at hours 7 to 19.
            if (gameTime.Hour > sleepingTime.y && gameTime.Hour < sleepingTime.x)
            {
                // The lower sleepingChance has fallen, the likelier the draw exceeds it and the
                // pet wakes.
                if (UnityEngine.Random.Range(0.0f, 120.0f) > sleepingChance)
                {
                    setPetState(WbPetState.Idle);
                    crossFadeToAnimtion(idleAnimation);
                    sleepingChance = 0;
                    zParticleEmitter.emit = false;
                }
                sleepingChance -= timeSteps;
            }        
        }

        if (currentWbPetState == WbPetState.Idle || currentWbPetState == WbPetState.Sleeping)
        {
            if (!pickUpActionStarted)
            {
                // Each of these values falls by 0.0003125 per step, so from 1.0 it reaches 0 after
                // 3200 steps; Clamp01 keeps it at 0 or above.
                hunger = Mathf.Clamp01(hunger - 0.0003125f * timeSteps);

                // Without a pen, hygiene keeps its last value.
                if (WbPen.getPen(pen) != null)
                    hygiene = WbPen.getPen(pen).getPenCleanness();

                sympathy = Mathf.Clamp01(sympathy - 0.0003125f * timeSteps);
                playValue = Mathf.Clamp01(playValue - 0.0003125f * timeSteps);

                // Low and high are counted over the same four values against balance thresholds; a
                // value between the two thresholds counts toward neither.
                int nrOfLowValues = 0;
                if (hunger < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD"))
                    nrOfLowValues++;
                if (hygiene < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD"))
                    nrOfLowValues++;
                if (sympathy < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD"))
                    nrOfLowValues++;
                if (playValue < WbBalanceDataProvider.getBalanceValue("PETVALUE_LOW_TRESHOLD"))
                    nrOfLowValues++;

                int nrOfHighValues = 0;
                if (hunger > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD"))
                    nrOfHighValues++;
                if (hygiene > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD"))
                    nrOfHighValues++;
                if (sympathy > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD"))
                    nrOfHighValues++;
                if (playValue > WbBalanceDataProvider.getBalanceValue("PETVALUE_HIGH_TRESHOLD"))
                    nrOfHighValues++;

                // Health rises only when no action is running and all four values are high:
                // 0.016666668 per step, about 1/60, so from 0 to full in 60 steps.
                if (WbAction.nrOfActiveActions <= 0 && nrOfHighValues == 4)
                {
                    health = Mathf.Clamp01(health + 0.016666668f * timeSteps);
                    healthTrend = WbHealthTrend.Increase;
                }
                else if (WbAction.nrOfActiveActions <= 0 && nrOfLowValues >= 1) 
                {
                    // Loss scales with the number of low values: each costs 0.00069444446 (about
                    // 1/1440) per step, so with two low values full health is gone in 720 steps.
                    // While any action is running, health is left unchanged and the trend reads
                    // Constant.
                    health = Mathf.Clamp01(health - 0.00069444446f * timeSteps * nrOfLowValues);
                    healthTrend = WbHealthTrend.Decrease;
                }
                else
                    healthTrend = WbHealthTrend.Constant;             
                
                // A locked pet stays alive at zero health until it is unlocked.
                if (health <= 0 && !isLocked()) 
                    setPetState(WbPetState.Death);
            }
        }

        // Ambulant pets never reach this branch.
        if (selfDelete && !pickUpActionStarted && !isAmbulant())
        {
            // Triggers once the stay is over and the pick-up hour has come, or as soon as
            // daysToStay is negative or the pet is dead; pickUpActionStarted makes sure only one
            // job is created.
            if ((daysToStay <= 0 && pickUpHour <= gameTime.Hour) || (daysToStay < 0 || getPetState() == WbPetState.Death))
            {
                WbGameLogicManager.getInstance().createNewPickUpJob(this);
                pickUpActionStarted = true;
            } 
        }
    }

    /// <summary>
    /// Dead pets stop counting down.
    /// </summary>
    public override void onNewDay(DateTime gameTime)
    {
        if (currentWbPetState != WbPetState.Death)
        {
            daysToStay--;
        }
    }

    //=======================================================
    // Saving/Loading
    public void setState(WbObjectState stateObject)
    {
        // Runs the new-pet defaults first (random age, ailment and pick-up hour, Deliver state,
        // observer notification) without taking a new ID; the saved attributes below then
        // overwrite them.
        initPet(true); // Doesn't decrease the pet counter anymore
        // So that the first gameUpdate adds this loaded pet to its pen's count.
        increasePetCounter = true;

        //save in variables
        try
        {
            // Keys the switch does not know are skipped.
            foreach (string attributeName in stateObject.getAttributeKeys())
            {
                switch (attributeName)
                {
                    case "POSITION":
                        transform.position = stateObject.getVector3Attribute("POSITION");
                        break;
                        
                    case "ROTATION":
                        transform.eulerAngles = stateObject.getVector3Attribute("ROTATION");
                        break;

                    case "STATE":
                        currentWbPetState = (WbPetState)stateObject.getIntAttribute("STATE");

                        // The state from initPet is still Deliver here, so a saved Idle state also
                        // places the pet at a random spot in its pen; the saved POSITION survives
                        // only if its key is read after this one.
                        setPetState(currentWbPetState);
                        break;

                    case "HUNGER":
                        hunger = stateObject.getFloatAttribute("HUNGER");
                        break;

                    case "HYGIENE":
                        hygiene = stateObject.getFloatAttribute("HYGIENE");
                        break;

                    case "SYMPATHY":
                        sympathy = stateObject.getFloatAttribute("SYMPATHY");
                        break;

                    case "PLAY_VALUE":
                        playValue = stateObject.getFloatAttribute("PLAY_VALUE");
                        break;

                    case "HEALTH":
                        health = stateObject.getFloatAttribute("HEALTH");
                        break;

                    case "AGE":
                        age = stateObject.getIntAttribute("AGE");
                        break;

                    case "NAME_ID":
                        nameId = stateObject.getStringAttribute("NAME_ID");
                        break;

                    case "AILMENT_ID":
                        ailmentId = stateObject.getStringAttribute("AILMENT_ID");
                        break;

                    case "DAYS_TO_STAY":
                        daysToStay = stateObject.getIntAttribute("DAYS_TO_STAY");
                        break;

                    case "ABS_DAYS_TO_STAY":
                        absDaysToStay = stateObject.getIntAttribute("ABS_DAYS_TO_STAY");
                        break;

                    case "PET_LOCKED":
                        locked = stateObject.getBoolAttribute("PET_LOCKED");
                        break;

                    case "PET_ID":
                        // Registers the pet in petList under the saved ID, with # appended if that
                        // ID is already taken.
                        setPetId(stateObject.getStringAttribute("PET_ID"));
                        break;

                    case "CUSTOMER_TYPE":
                        customerType = (WbCustomerType) stateObject.getIntAttribute("CUSTOMER_TYPE");
                        break;

                    case "AILMENT_COSTS":
                        ailmentCosts = stateObject.getIntAttribute("AILMENT_COSTS");
                        break;

                    case "PICK_UP_HOUR":
                        pickUpHour = stateObject.getIntAttribute("PICK_UP_HOUR");
                        break;

                    case "SELF_DELETE":
                        selfDelete = stateObject.getBoolAttribute("SELF_DELETE");
                        break;

                    case "PICK_UP_ACTION_STARTED":
                        pickUpActionStarted = stateObject.getBoolAttribute("PICK_UP_ACTION_STARTED");
                        break;
                    
                    case "PET_ID_COUNTER":
                        // Every saved pet stores the same static counter, so only the first one
                        // read needs to restore it.
                        if (petIdCounter == -1) {               //only modify static for the first instance
                            petIdCounter = stateObject.getLongAttribute("PET_ID_COUNTER");
                        }
                        break;

                    case "TEXTURE_INDEX":
                        textureIndex = stateObject.getIntAttribute("TEXTURE_INDEX");
                        // Applies the saved material directly, bypassing the pools, and keeps
                        // highlighting on that material.
                        petMaterialObject.renderer.material = petMaterials[textureIndex];
                        highlightableMaterial = petMaterialObject.renderer.material;
                        break;
                } 
            }
        }
        catch (System.Collections.Generic.KeyNotFoundException)
        {
            // Only a missing key is caught; any attributes after the failing one are not read, and
            // those already read stay applied.
            WbMessageConsole.printMessage("WbPet: Fehler beim setzen des Status von " + name, WbMessageType.Error);
        }

        correctDiag = 1; // set diag to correct diag - no direct access possible from menu
        // Applies the final state once more, so observers receive the pet's restored ID and state.
        setPetState(currentWbPetState);
    }

    public WbObjectState getState()
    {
        // loadingName, set through setLoadingName, names the saved object; each key written here
        // is read back by the matching case in setState.
        WbObjectState stateObject = new WbObjectState(loadingName);

        stateObject.addVector3Attribute("POSITION", transform.position);
        stateObject.addVector3Attribute("ROTATION", transform.eulerAngles);
        stateObject.addIntAttribute("STATE", (int) currentWbPetState);          
        stateObject.addFloatAttribute("HUNGER", hunger);
        stateObject.addFloatAttribute("HYGIENE", hygiene);
        stateObject.addFloatAttribute("SYMPATHY", sympathy);
        stateObject.addFloatAttribute("PLAY_VALUE", playValue);
        stateObject.addFloatAttribute("HEALTH", health);        
        stateObject.addIntAttribute("AGE", age);
        stateObject.addStringAttribute("NAME_ID", nameId);
        stateObject.addStringAttribute("AILMENT_ID", ailmentId);
        stateObject.addIntAttribute("DAYS_TO_STAY", daysToStay);
        stateObject.addIntAttribute("ABS_DAYS_TO_STAY", absDaysToStay);
        stateObject.addBoolAttribute("PET_LOCKED", locked);
        stateObject.addStringAttribute("PET_ID", petId);
        stateObject.addIntAttribute("CUSTOMER_TYPE", (int) customerType);
        stateObject.addIntAttribute("AILMENT_COSTS", ailmentCosts);
        stateObject.addIntAttribute("PICK_UP_HOUR", pickUpHour);
        stateObject.addBoolAttribute("SELF_DELETE", selfDelete);
        stateObject.addBoolAttribute("PICK_UP_ACTION_STARTED", pickUpActionStarted);
        stateObject.addIntAttribute("TEXTURE_INDEX", textureIndex);
        // Static value, written with every pet.
        stateObject.addLongAttribute("PET_ID_COUNTER", petIdCounter);

        return stateObject;
    }

	public WbPetState getPetState()
	{
		return currentWbPetState;
	}

	public float getHunger()
	{
		return hunger;
	}

	public void setHunger(float value)
	{
		hunger = value;
	}

	public float getHygiene()
	{
		return hygiene;
	}
	
	/// <summary>
	/// The pet's own value is set absolutely, but value is also added to the pen cleanness divided
	/// among the pen's pets. For example, cleanness 0.4 with 4 pets and value 0.2 becomes 0.45. The
	/// next onTimeStep overwrites the pet's hygiene with the pen cleanness.
	/// </summary>
	public void setHygiene(float value)
	{
        hygiene = value;

        WbPen pen = WbPen.getPen(this.pen);
        float oldHygienCount = pen.getPenCleanness();
        float hygieneCount = Mathf.Clamp(oldHygienCount + (1.0f / pen.getNrOfPets()) * value, 0.0f, 1.0f);
        pen.setPenCleanness(hygieneCount);
        
	}
		
	public float getSympathy()
	{
		return sympathy;
	}
		
	public void setSympathy(float value)
	{
		sympathy = value;
	}
			
	public float getPlayValue()
	{
		return playValue;
	}
			
	public void setPlayValue(float value)
	{
		playValue = value;
	}
	
	public float getHealth()
	{
		return health;
	}

	
	public string getNameId()
	{
		return nameId;
	}
	
	public void setNameId(string value)
	{
		nameId = value;
	}
	
	public int getAge()
	{
		return age;
	}
	
	public void setAge(int value)
	{
		age = value;
	}
	
	public string getAilmentId()
	{
		return ailmentId;
	}
	
	public void setAilmentId(string value)
	{
		ailmentId = value;
	}

    /// <summary>
    /// An ambulant pet is marked by daysToStay -1.
    /// </summary>
    public bool isAmbulant()
    {
        return (daysToStay == -1);
    }

    public string getPetId()
    {
        return petId;
    }

    /// <summary>
    /// Re-registers the pet: any old key is removed, then the new ID gets # appended until it is
    /// free ("7" taken gives "7#", then "7##").
    /// </summary>
    public void setPetId(string value)
    {
        if (petId != null && petId != "")
        {
            WbMessageConsole.printMessage("WbPet: ID von " + name + " wurde schon gesetzt. ID wird ersetzt.", WbMessageType.Info);
            if (petList.ContainsKey(petId)) {
                petList.Remove(petId); //if ID changes - remove old ID-Hash
            }
        }

        petId = value;
        while (petList.ContainsKey(petId))
        {
            petId = petId + "#";
            WbMessageConsole.printMessage("WbPet: ID von " + name + " wurde schon gesetzt. ID wird ersetzt durch: " + petId, WbMessageType.Error);
        }

        petList.Add(petId, this);
    }

    /// <summary>
    /// Sets both the remaining days and the cap that restDaysToStay and getPetCosts use.
    /// </summary>
    public void setDaysToStay(int daysToStay)
    {
        absDaysToStay = daysToStay;
        this.daysToStay = daysToStay;
    }

    /// <summary>
    /// Caps the new value at the original stay: with absDaysToStay 5, a request of 8 gives 5 and a
    /// request of 3 gives 3.
    /// </summary>
    public void restDaysToStay(int daysToStay)
    {
        if (daysToStay > absDaysToStay) {
            this.daysToStay = absDaysToStay;
        } else {
            this.daysToStay = daysToStay;
        }
    }

    public int getDaysToStay()
    {
        return daysToStay;
    }

    // Gibt null zurück wenn die Petid nicht gefunden wurde
    public static WbPet getPet(string petId)
    {
    	WbPet p;
        try
        {
            // A missing ID is logged and yields null, not an exception.
            p = petList[petId];
        }
        catch (KeyNotFoundException)
        {
            WbMessageConsole.printMessage("WbPet: Tier " + petId + " nicht vorhanden. Gebe Null zurück.", WbMessageType.Info);
            p = null;
        }

        return p; 
    }

    //===============================================================
    public void setCustomerType(WbCustomerType customerType)
    {
        this.customerType = customerType;
    }

    public WbCustomerType getCustomerType()
    {
        return customerType;
    }
	
	public ParticleEmitter getZParticleEmitter()
	{
		return zParticleEmitter;
	}
	
    public void setSelfDelete(bool selfDelete) {
        this.selfDelete = selfDelete;
    }

    public void setPickUpHour(int pickUpHour)
    {
        this.pickUpHour = pickUpHour;
    }

    /// <summary>
    /// Draws a material at random from the shared pool for this pet's type.
    /// </summary>
    private void assignPetTexture(List<Material> mat)
    {
        // An empty pool is refilled from this pet's petMaterials, so materials repeat only once
        // all of them have been handed out.
        if (mat.Count == 0)
        {
            foreach (Material m in petMaterials)
                mat.Add(m);
        }
        int materialIndex = UnityEngine.Random.Range(0, mat.Count);
        petMaterialObject.renderer.material = mat[materialIndex];
        // Track which texture is assigned to the pet
        for (int i = 0; i < petMaterials.Length; i++)
        {
            // Finds the position of the drawn material in petMaterials, so the save can store an
            // index instead of the material.
            if (mat[materialIndex] == petMaterials[i])
                textureIndex = i;
        }
        // Removed after the index lookup, so the next pet of this type cannot draw the same
        // material until the pool is refilled.
        mat.RemoveAt(materialIndex);
        // Keeps the highlight material in step with the new material.
        highlightableMaterial = petMaterialObject.renderer.material;
    }
    // Beim setze aus der Savegame werden die Namen bereits in setState gesetzt
    // Dadurch kann man sehen ob assignPetName schon von setState aufgerufen wurde
    private void assignPetName(List<string> names)
    {
        // Works the same way as assignPetTexture, using the name pool and petNameIds.
        if (nameId != null && nameId != "")
            return;
    
        if (names.Count == 0)
        {
            foreach (string str in petNameIds)
                names.Add(str);
        }
        int nameIndex = UnityEngine.Random.Range(0, names.Count);
        nameId = names[nameIndex];
        names.RemoveAt(nameIndex);
    }

    /// <summary>
    /// The observer list is static and shared by all pets; adding the same observer again has no
    /// effect.
    /// </summary>
    public static void registerPetObserver(WbPetObserver observer)
    {
        if (!WbPet.observer.Contains(observer))
        {
            WbPet.observer.Add(observer);
        }
    }

    public static void removePetObserver(WbPetObserver observer)
    {
        WbPet.observer.Remove(observer);
    }

    /// <summary>
    /// Repeated requests for the playing clip are ignored, so per-frame callers do not restart the
    /// fade.
    /// </summary>
    public void crossFadeToAnimtion(string animationName)
    {
        if (currentAnimationName == animationName)
            return;

        currentAnimationName = animationName;
        animation.CrossFade(animationName);
    }

    public void setLock()
    {
        locked = true;
    }

    public void unsetLock()
    {
        locked = false;
    }

    public bool isLocked()
    {
        return locked;
    }

    /// <summary>
    /// Index 0 ailment costs, 1 days of stay, 2 weighted pen cost per day, 3 reputation surcharge,
    /// 4 reputation change. A wrong diagnosis or a dead pet gets only a reputation decrease.
    /// </summary>
    public int[] getPetCosts()
    {
        int[] costsArray = new int[5];

        if (isDiagCorrect() == 2 || getPetState() == WbPetState.Death) // falsch - therapie
        {
            costsArray[4] = (int) WbBalanceDataProvider.getBalanceValue("REPUTATION_DECREASE");
            return costsArray;
        }

        costsArray[0] = ailmentCosts;
        costsArray[4] = (int) WbBalanceDataProvider.getBalanceValue("REPUTATION_INCREASE");

        // Ambulant
        if (isAmbulant())
        {
            // Surcharge is ailmentCosts × (reputation − 0.5): with costs 100 and reputation 1.0 it
            // is 50, with reputation 0 it is −50. The cast to int truncates toward zero.
            costsArray[3] = (int)((ailmentCosts * (WbVet.getInstance().getReputation() + 0.5f) 
                - ailmentCosts));
            return costsArray;
        }

        // Stationär
        costsArray[1] = absDaysToStay;
        costsArray[2] = (int)(WbPen.getPen(pen).pencostsPerDay * WbBalanceDataProvider.getBalanceValue("PENCOSTS_WEIGHT"));
        // Same surcharge applied to ailment plus stay: costs 100, 3 days at 20 gives a base of
        // 160, so reputation 1.0 adds 80 and reputation 0 subtracts 80.
        costsArray[3] = (int)((costsArray[0] + costsArray[1] * costsArray[2]) *
            (WbVet.getInstance().getReputation() + 0.5f) - (costsArray[0] + costsArray[1] * costsArray[2]));

        return costsArray;
    }

    public void setAilmentCosts(int costs)
    {
        ailmentCosts = costs;
    }

    // Returns either Increase, Constant or Decrease
    public WbHealthTrend getHealthTrend()
    { 
        return healthTrend;
    }

    /// <summary>
    /// Recorded as 1 for correct and 2 for wrong; 0 stays until one of them is set.
    /// </summary>
    public void setCorrectDiag(bool correctDiag)
    {
        // Save as int because diagnosis is unknown while pickup by standard menu
        if (correctDiag)
            this.correctDiag = 1;
        else
            this.correctDiag = 2;
    }

    // Returns: 1 - correct, 2 - therapy, 0 - unknown (leave pen menu)
    public int isDiagCorrect()
    {
        return correctDiag;
    }

    /// <summary>
    /// Turns the pet toward a point over several frames through a coroutine.
    /// </summary>
    public void turnToPoint(Vector3 _pos) 
    {
        StartCoroutine(turnToCo(_pos));
    }

    public void setLoadingName(string name)
    {
        loadingName = name;
    }

    //Timedriven. Das Tier dreht sich schrittweise zum Punkt _pos.
    IEnumerator turnToCo(Vector3 _pos) 
    {		
        // The target direction is computed once, so the pet turns toward where the point was when
        // the call was made. A target at the pet's own position ends the turn at once.
        Vector3 forceDirection = _pos - transform.position;
        if (forceDirection.magnitude < float.Epsilon)
            yield break;

        forceDirection.Normalize();

        while (true) 
        {
            // Yaw measured from +z toward +x, in degrees; normalising does not change the angle.
            float rotation = Mathf.Atan2(forceDirection.x, forceDirection.z) / Mathf.PI * 180.0f;
            float yAngle = Mathf.SmoothDampAngle(transform.localEulerAngles.y, rotation,
                    ref velocityRotation, rotationDamping);
            transform.eulerAngles = new Vector3(0, yAngle, 0);

            // Stops once within 10 degrees; otherwise waits a frame and damps further.
            // velocityRotation is shared with updateIdleState, so a turn and a walk affect each
            // other's smoothing.
            if (Mathf.Abs(Mathf.DeltaAngle(yAngle, rotation)) > 10.0f)
                yield return 1;
            else
                yield break;
        }
    }

    // Setzt den Zustand des Tieres und benachrichtigt die Beobachter
    public void setPetState(WbPetState state)
    {
        // Observers are notified on every call, including when the state does not change.
        WbPetState oldState = currentWbPetState;
        currentWbPetState = state;

        switch (state)
        {
            case WbPetState.Deliver:
                // Neues Tier: volle Gesundheit, Kundentyp vom bringenden Kunden
                health = 1.0f;
                // Keeps the previous customer type when no customer is current.
                if (WbGameLogicManager.getInstance().getCurrentCustomer() != null)
                    customerType = WbGameLogicManager.getInstance().getCurrentCustomer().customerType;
                break;

            case WbPetState.Idle:
                // Nach der Anlieferung oder Behandlung kommt das Tier ins Gehege
                if (oldState == WbPetState.Deliver || oldState == WbPetState.Therapy)
                {
                    // Only a pet arriving from Deliver or Therapy is placed at a random point of
                    // the pen's walking rectangle, whose x and height map to world x and z; an
                    // Idle set from Sleeping leaves the pet where it is.
                    Rect rect = WbPen.getPen(pen).getPenWalkingRect();
                    transform.position = new Vector3(UnityEngine.Random.Range(rect.x, rect.x + rect.width), transform.position.y,
                        UnityEngine.Random.Range(rect.y, rect.y + rect.height));
                    putOnGround();
                }
                zParticleEmitter.emit = false;
                crossFadeToAnimtion(idleAnimation);
                currentSpeed = 0;
                stopWalking = true;
                // Pause of 2 to 8 seconds of frame time before updateIdleState picks the first
                // walk target.
                continueWalking = UnityEngine.Random.Range(2.0f, 8.0f);
                break;

            // The emitter and sleep clip are switched on by onTimeStep, not here.
            case WbPetState.Sleeping:
                break;

            // Death, Therapy and PickUp switch the sleep effect off; Deliver leaves it as it is.
            default:
                zParticleEmitter.emit = false;
                break;
        }

        foreach (WbPetObserver petObserver in observer)
            petObserver.petChange(petId, state);
    }

    // Tier steht eine Weile und läuft dann zu einem zufälligen Punkt im Gehege
    private void updateIdleState()
    {
        // Pause phase: counts down continueWalking by frame time, then picks a random target
        // inside the pen's walking rectangle.
        if (stopWalking)
        {
            crossFadeToAnimtion(idleAnimation);
            continueWalking -= Time.deltaTime;
            if (continueWalking > 0)
                return;

            Rect rect = WbPen.getPen(pen).getPenWalkingRect();
            nextWalkPoint = new Vector3(UnityEngine.Random.Range(rect.x, rect.x + rect.width), transform.position.y,
                UnityEngine.Random.Range(rect.y, rect.y + rect.height));
            stopWalking = false;
        }

        crossFadeToAnimtion(walkAnimation);

        // Height differences are ignored; the ground snap below sets the height.
        Vector3 direction = nextWalkPoint - transform.position;
        direction.y = 0;
        // Speed eases from 0 up to walkingSpeed after each stop. At walkingSpeed 1 and 60 frames
        // per second, a step is at most about 0.017 units.
        currentSpeed = Mathf.SmoothDamp(currentSpeed, walkingSpeed, ref velocityMove, moveDamping);
        float step = currentSpeed * Time.deltaTime;

        // Snapping when the remaining distance is within one step avoids overshooting the target;
        // the pet then pauses again for 2 to 8 seconds.
        if (direction.magnitude <= step)
        {
            transform.position = new Vector3(nextWalkPoint.x, transform.position.y, nextWalkPoint.z);
            currentSpeed = 0;
            stopWalking = true;
            continueWalking = UnityEngine.Random.Range(2.0f, 8.0f);
        }
        else
        {
            transform.position += direction.normalized * step;

            // Faces the direction of travel with the same damped turning as turnToCo.
            float rotation = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            float yAngle = Mathf.SmoothDampAngle(transform.localEulerAngles.y, rotation, ref velocityRotation, rotationDamping);
            transform.eulerAngles = new Vector3(0, yAngle, 0);
        }

        putOnGround();
    }

    // Setzt das Tier auf die Höhe des Bodens (out_ground2)
    private void putOnGround()
    {
        RaycastHit hit;
        Vector3 position = transform.position;
        // Casts from 1000 units above the pet straight down over 2000 units, against the ground
        // collider only; if nothing is hit or there is no collider, the height is left unchanged.
        if (groundCollider != null && groundCollider.Raycast(new Ray(new Vector3(position.x, position.y + 1000.0f, position.z), Vector3.down), out hit, 2000.0f))
            transform.position = new Vector3(position.x, hit.point.y, position.z);
    }
}
