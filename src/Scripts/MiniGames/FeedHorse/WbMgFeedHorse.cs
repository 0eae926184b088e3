/*
 * Runs the feed-the-horse mini-game. The controller pointer moves a pitchfork over a raycast
 * plane, and an upward flick with fire held stabs it at the hay bale. With the bale on the fork,
 * the fork turns to the pouring angle, and shaking the nunchuk pours hay. sceneSetup uses up one
 * feed item and places the props, and gameLogicReset puts them back. gameLogicRunning first waits
 * for the GUI countdown, then runs gameRunning until the cratch is full or the bale is empty. It
 * then scores, shows win particles for two seconds and returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbMgFeedHorse : WbMgPetMaster
{
	public WbPetType petType;

	/// <summary>
	/// Hay moved per second of pouring: the bale always loses it, and the cratch gains it only when
	/// the bale is over it.
	/// </summary>
	public float cratchIncreaseValue;

	public Rect cratchPositionBorderRect;

	public Vector3 haybalePosition;

	public Vector3 pitchforkPosition;

	/// <summary>
	/// x is the largest allowed x gap and y the largest allowed z gap between cratch and bale for
	/// poured hay to land.
	/// </summary>
	public Vector2 maxCollisionDistance;

	public Texture2D handCursor;

	public GameObject haybale, pitchfork, cratch, foodParticle, raycastPlane, crossline, particle_win;

	private float abstandX, abstandZ, petTime, oldAngle, destAngleValue,
					vel, hayLevelBale, hayLevelCratch, forkStigFading,
                    maxDistanceToStig, rotationToShake, velToStig,
                    particleTime, haySoundStopTime;

    private string petStringTime;

	private ParticleEmitter theEmitter;

	private Vector3 currentPosCursor, delta;

	private int pathLayer;

	private RaycastHit hit;

	private bool endGame, pauseParticle, pitchforkLocked, isCountdownStarted, 
					countdownFinished, stateInitialized, haybaleParented, stigFork,
					rotDone, particles;
	
    protected override void sceneSetup() {
        base.sceneSetup();

        // The best feed in stock is used. Example: with 0 Premium and 2 Medium, Medium is picked,
        // the gain is 0.75 and the Medium count drops to 1.
        WbFeedType foodType = WbFeedType.Normal;
        // Futter Premium = 0.85
        // Futer Medium = 0.75
        // Futter Normal = 0.65
        increaseAttributeValue = 0.65f;

        if (WbPen.getNrOfFeed(petType, WbFeedType.Premium) > 0) {
            foodType = WbFeedType.Premium;
            increaseAttributeValue = 0.85f;
        } else if (WbPen.getNrOfFeed(petType, WbFeedType.Medium) > 0) {
            foodType = WbFeedType.Medium;
            increaseAttributeValue = 0.75f;
        }
        WbPen.setNrOfFeed(petType, foodType, WbPen.getNrOfFeed(petType, foodType) - 1);

        cratch.name = "Mg_MgFeedPet_Futterkrippe";
        cratch.SetActiveRecursively(true);
        cratch.transform.localPosition = new Vector3(-1354, 0.5f, -3096);
        cratch.transform.localEulerAngles = new Vector3(0, 90, 0);

        haybale.name = "Mg_MgFeedPet_Heuballen";
        haybale.SetActiveRecursively(true);
        haybale.transform.localPosition = haybalePosition;
        haybale.transform.localEulerAngles = new Vector3(0, 180, 0);

        pitchfork.name = "Mg_MgFeedPet_Heugabel";
        pitchfork.SetActiveRecursively(true);
        pitchfork.transform.localEulerAngles = new Vector3(0, 0, 290);

        foodParticle.name = "Mg_MgFeedPet_Partikel";

		particle_win.name = "Mg_MgFeedPet_WinPartikel";

        raycastPlane.name = "Mg_MgFeedPet_RaycastPlane";
        raycastPlane.transform.localPosition = new Vector3(-1383.66f, -11, -3075);
        raycastPlane.transform.localScale = new Vector3(918.5f, 1130, 1850);
        raycastPlane.transform.gameObject.layer = 13;
        // The bitmask has only the plane's layer set (1 << 13), so the pointer raycast hits
        // nothing else.
        pathLayer = 1 << raycastPlane.layer;

        crossline.name = "Mg_MgFeedPet_Crossline";
        crossline.SetActiveRecursively(true);
        crossline.transform.localPosition = new Vector3(3523, -50, -1017);
        crossline.transform.localEulerAngles = new Vector3(0, 0, 0);
        crossline.transform.localScale = new Vector3(10, 10, 10);

        theEmitter = foodParticle.particleEmitter;

        // a full bale; the fork must be this near it to stab it, turns to this angle to pour, stabs on this upward flick
        hayLevelBale = 100;
        maxDistanceToStig = 60;
        rotationToShake = 200;
        velToStig = 1.5f;
    }

    protected override void gameLogicReset() { 
        // Re-runs the per-round setup, then zeroes the levels, countdown, time and points.
        gameLogicInitializing();

        gui.resetGuiFading();
        hayLevelBale = 100;
        hayLevelCratch = 0;

        gui.resetGuiFading();

        ((WbMgFeedHorseGui)gui).setHayLevelBale(hayLevelBale);

        ((WbMgFeedHorseGui)gui).setHayLevelCratch(hayLevelCratch);

		endGame = false;

        pitchfork.transform.localEulerAngles = new Vector3(0, 0, 290);

        // Detaches the bale from the fork so its start position is set in its own space again.
        haybale.transform.parent = null;
        haybale.transform.localPosition = haybalePosition;
        haybale.transform.localEulerAngles = new Vector3(0, 180, 0);

        crossline.transform.localPosition = new Vector3(3523, -50, -1017);

        isCountdownStarted = false;
        countdownFinished = false;
        gui.resetCountdown();

        petTime = 0;
        gui.setTime(WbMgMaster.ConvertTimeToString((int)(petTime * 60)));

        mgPoints = 0;
		gui.setPoints((int)mgPoints);
    }

    protected override void sceneRestore() {
        Debug.Log("MiniGame sceneResore()");
        cratch.SetActiveRecursively(false);
        haybale.SetActiveRecursively(false);
        pitchfork.SetActiveRecursively(false);

        crossline.SetActiveRecursively(false);

        // Destroys every registered prefab instance, then empties the map.
        foreach(KeyValuePair<string, GameObject> prefabComponent in mgPrefabComponent) {
			Debug.Log("GameObject (" + prefabComponent.Value.name + ") wird zerstoert.");
            Destroy(prefabComponent.Value);
        }
        mgPrefabComponent.Clear();

        base.sceneRestore();
    }

    protected override void gameLogicInitializing() {
        theEmitter.minEmission = 0;
        theEmitter.useWorldSpace = true;
        petTime = 0f;

        cursor.showCursor(false);

        hit = new RaycastHit();

        forkStigFading = 0;

        // Matches the fork's reset roll of 290, so SmoothDamp starts from the fork's actual angle.
        oldAngle = 290;

        pitchforkLocked = haybaleParented = stigFork = rotDone = false;
    }

    protected override bool gameLogicRunning() {
        // On the first call this starts the countdown and clears stateInitialized, so the next
        // block runs once the GUI reports the game running.
        if (!isCountdownStarted) {
            isCountdownStarted = true;
            gui.countdownStart();
            stateInitialized = false;
        }

        if(gui.isGameRunning() && !stateInitialized) {
            gui.resetCountdown();
            countdownFinished = true;
            stateInitialized = true;
        }

        // Until the countdown ends, each frame only keeps the game alive.
        if(!countdownFinished) {
            return true;
        }
	
        // Example: bale 0.3, cratchIncreaseValue 20 and a 0.02 s frame leave the bale at -0.1,
        // which ends the game on the next call.
        if (hayLevelCratch > 99.9) {
            endGame = true;
        }

        if (hayLevelBale < 0) {
            endGame = true;
        }

        if (!endGame) {
            petTime += Time.deltaTime;
            gameRunning();
        } else {
            // End sequence: the first frame stops the game and scores, and later frames emit win
            // particles over the cratch for 2 s before false is returned.
            if (particles) {
                particleTime += Time.deltaTime;

                if (particleTime < 2) {
					particle_win.particleEmitter.emit = true;

					particle_win.transform.position = new Vector3(cratch.transform.localPosition.x,
							particle_win.transform.position.y, cratch.transform.localPosition.z);
				} else {
					particle_win.particleEmitter.emit = false;

                    particles = false;

                    particleTime = 0;

                    return false;
                }
            } else {
                gameStop();

                stopSound(4);
                stopSound(5);

                // Faster and fuller scores higher. 30 s with the cratch at 100 gives (55000/30)*1,
                // about 1833, and at 50 it gives 916.
                mgPoints = (int)((55000 / petTime) * (hayLevelCratch / 100));
                gui.setPoints((int)mgPoints);

                particles = true;
            }
        }

        return true;
    }

    protected override void gameLogicPaused() {
		// Remembers whether hay was pouring so gameLogicContinue can restart it.
		if (theEmitter.emit) {
			pauseParticle = true;
		}
		theEmitter.emit = false;

		cursor.resetCursor();

		this.stopSound(4);

		this.stopSound(5);

		// Unlocks the fork so it follows the pointer again after the pause.
		pitchforkLocked = false;
	}

	protected override void gameLogicContinue() {
		
		if (pauseParticle == true) {
			theEmitter.emit = true;
		}
		pauseParticle = false;

		cursor.showCursor(false);
		
        // 0.5 lets the next frame without pouring pass the threshold and stop both hay sounds.
        haySoundStopTime = 0.5f;
	}

	private bool gameStop() {
		theEmitter.emit = false;
		endGame = true;
		
		return true;
	}

	private void gameRunning() {
		petStringTime = WbMgMaster.ConvertTimeToString((int)(petTime * 60));

		gui.setTime(petStringTime);

		((WbMgFeedHorseGui)gui).setHayLevelBale(hayLevelBale);

		((WbMgFeedHorseGui)gui).setHayLevelCratch(hayLevelCratch);

		// While fire is held before a stab the fork stays put; otherwise it follows the pointer.
		if(!pitchforkLocked){
			setPitchforkPosition();
		}

		// Cratch-to-bale gaps that particleSystem checks against maxCollisionDistance.
		abstandX = Mathf.Abs (this.cratch.transform.position.x - this.haybale.transform.position.x);

		abstandZ = Mathf.Abs (this.cratch.transform.position.z - this.haybale.transform.position.z);

		if (haybaleParented) {
			// Keeps the crossline on the carried bale's x and z at height 0.
			crossline.transform.position = new Vector3 (haybale.transform.position.x, 0, haybale.transform.position.z);
		}

		if (stigFork) {

			// forkStigFading climbs 8 per second, so the fork drops from y 150 to 85 in 1/8 s.
			forkStigFading += Time.deltaTime * 8;

			pitchfork.transform.localPosition = new Vector3(pitchfork.transform.localPosition.x, Mathf.Lerp(150, 85, forkStigFading)
			                                                , pitchfork.transform.localPosition.z);					
		}

		if (forkStigFading >= 1) {

			// The stab hits if the fork is within maxDistanceToStig (60) of the bale on both x and
			// z. The bale then becomes a child placed 70 units along the fork's local x; on a miss
			// the fork goes back to y 150.
			if (Mathf.Abs (this.pitchfork.transform.position.x - this.haybale.transform.position.x) <= this.maxDistanceToStig
					&& Mathf.Abs (this.pitchfork.transform.position.z - this.haybale.transform.position.z) <= this.maxDistanceToStig) {

				this.haybale.transform.parent = this.pitchfork.transform;
				this.haybale.transform.localPosition = new Vector3(70, 0, 0);
				this.haybaleParented = true;

			} else {

				this.pitchfork.transform.localPosition = new Vector3(pitchfork.transform.localPosition.x, 150, pitchfork.transform.localPosition.z);

				this.forkStigFading = 0;
			}

			this.stigFork = false;
		}

		// Fire held with no bale locks the fork in place, and an upward controller acceleration
		// above velToStig (1.5) starts the stab.
		if (WbInputProvider.currentProvider.getFireButton() && !this.haybaleParented && !this.stigFork) {

			this.pitchforkLocked = true;

			if (WbInputProvider.currentProvider.getControllerAcclearation().y > this.velToStig) {

				this.playSound (3);

				stigFork = true;

			}

		} else if (this.rotDone){

			// Once turned, the fork follows the nunchuk and each frame checks whether hay should
			// pour.
			this.shakePitchFork();

			this.particleSystem(true);

		} else if (this.haybaleParented && !this.rotDone) {
			
			// Carrying but not yet turned: the fork keeps rotating toward rotationToShake.
			setRotationPitchFork();
		}

		if (WbInputProvider.currentProvider.getFireButtonUp() && pitchforkLocked) {

			pitchforkLocked = false;
		}
		
	}

	private void shakePitchFork () {

		// Yaw follows nunchuk x, and roll is rotationToShake (200) plus nunchuk y.
		pitchfork.transform.localEulerAngles = new Vector3(0, WbInputProvider.currentProvider.getNunchukAcceleration().x, this.rotationToShake + WbInputProvider.currentProvider.getNunchukAcceleration().y);
	}

	private void setPitchforkPosition () {

		// The pointer ray is tested only against the raycast plane, and the fork's height stays at
		// 150.
		if(Physics.Raycast(WbCamMain.getInstance().camera.ScreenPointToRay(WbInputProvider.currentProvider.getControllerPointerPosition()), out hit, Mathf.Infinity , pathLayer)) {

			pitchfork.transform.position = new Vector3(hit.point.x, 150, hit.point.z);
		}
	}

	private void setRotationPitchFork () {
		// SmoothDamp turns the roll from 290 toward 200 over about 0.2 s; rotDone is set only once
		// a step leaves the angle unchanged.
		destAngleValue = Mathf.SmoothDamp(oldAngle, this.rotationToShake, ref vel, 0.2f);

		if (oldAngle == destAngleValue) {
			rotDone = true;
		}
		
		oldAngle = destAngleValue;

		pitchfork.transform.localEulerAngles = new Vector3(0, 0, destAngleValue);
	}
	
	private void particleSystem (bool setEmit) {

		// Hay pours only while the nunchuk acceleration magnitude is above 2.
		if(WbInputProvider.currentProvider.getNunchukAcceleration().magnitude > 2 && setEmit != false) {

			theEmitter.emit = true;

			// Particle lifetime grows with bale height: at y 150 maxEnergy is 1.5.
			theEmitter.maxEnergy = 	this.haybale.transform.position.y * 0.01f;

			theEmitter.transform.position = haybale.transform.position;

			theEmitter.maxEmission = 100;

			// 100*0.5*dt*100: a 0.02 s frame gives 100.
			theEmitter.minEmission = theEmitter.maxEmission * 0.5f * Time.deltaTime * 100;

			theEmitter.maxSize = 40;

			// The bale drains on every pouring frame, whether or not the hay lands in the cratch.
			hayLevelBale -= cratchIncreaseValue * Time.deltaTime;

			if(this.abstandX <= this.maxCollisionDistance.x && this.abstandZ <= this.maxCollisionDistance.y) {

				hayLevelCratch += cratchIncreaseValue * Time.deltaTime;

				this.stopSound(4);

				this.playSound(5);

			} else {
		
				this.stopSound(5);

				this.playSound(4);
				
			}

			// Pouring resets the quiet timer; after 0.5 s without pouring both hay sounds stop.
			this.haySoundStopTime = 0;
			
		} else {
			
			this.haySoundStopTime += Time.deltaTime;

			if (this.haySoundStopTime > 0.5f) {

				this.stopSound(4);
				
				this.stopSound(5);

			}
			
			theEmitter.emit = false;
		}
	}
}
