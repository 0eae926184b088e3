/*
 * Pushes this object toward negative x when particles hit it, then pins and flushes it at x -1765.
 * Each hit restarts a push whose strength falls linearly to zero over forceTime. At the limit, the
 * parent's splash emitter runs for about maxParticleEnergy seconds, a sound plays, and the
 * parent's setClean is called. reset() lets this happen again, and pause() freezes all movement
 * and timers.
 */
using UnityEngine;

public class WbMgScat : WbBaseBehaviour {

	/// <summary>
	/// forceAge starts at 1000, far past forceTime, so no push runs until the first particle hit
	/// sets it to 0.
	/// </summary>
	private float force = 120, forceTime = 1, forceAge = 1000, maxParticleEnergy = 0.5f;

	private WbMgCleanSmall parentObject;

	private bool flushAway, setClean, setPause;

	private float emitTime;

	private bool emitSplash;

	private bool soundPlayed;

	public void OnParticleCollision () {

		// Hits during a flush are ignored, so they cannot start a new push.
		if (!this.flushAway)
			this.forceAge = 0;

	}

	public override void wbUpdate() {

		if (!this.setPause) {

			if (this.forceAge < this.forceTime) {
				this.forceAge = this.forceAge + Time.deltaTime;

				this.forceAge = Mathf.Clamp (this.forceAge, 0, this.forceTime);

				// Example: force 120, forceTime 1, one 0.25 s frame after a hit gives forceAge
				// 0.25, a 0.75 and factor 0.75*120*0.25 = 22.5 units to the left.
				float a = 1 - this.forceAge / this.forceTime;

				float factor = a * this.force * Time.deltaTime;

				transform.position = transform.position + new Vector3 (-factor, 0, 0);
			}

			// Schmutz kommt an das Ende der Badewanne

			if (this.transform.position.x <= -1765 && !this.setClean) {

				// The splash timer counts up from the current push age until it passes
				// maxParticleEnergy.
				this.emitTime = this.forceAge;

				this.parentObject.goGorgeWaterParticle.transform.localPosition = this.transform.position;

				this.parentObject.goGorgeWaterParticle.particleEmitter.emit = true;

				this.transform.position = new Vector3 (-1765, this.transform.position.y, this.transform.position.z);

				this.flushAway = true;

				if (!this.soundPlayed) {

					this.parentObject.playSound (5);

					// soundPlayed is not cleared by reset(), so each object plays this sound once.
					this.soundPlayed = true;

				}

				this.parentObject.setClean(this.transform.position);

				// The setClean flag keeps this block from running again until reset().
				this.setClean = true;

				// Ends any running push.
				this.forceAge = this.forceTime;

				this.emitSplash = true;

			}

			if (this.emitSplash) {

				this.emitTime += Time.deltaTime;

				if (this.emitTime > this.maxParticleEnergy) {

					this.parentObject.goGorgeWaterParticle.particleEmitter.emit = false;

					this.emitSplash = false;

				}

			}

			if (this.flushAway) {

				if (this.transform.position.z < -2135) {

					this.transform.position = transform.position - new Vector3(0, 50, 0);

					this.flushAway = false;

				}

			}

		}

	}

	public void reset() {

		this.flushAway = false;

		this.setClean = false;

	}

	public void pause(bool gamePaused) {

		if (gamePaused) {

			setPause = true;

		} else {


			setPause = false;
		}
			
	}

	public void SetParentObject(WbMgCleanSmall parent) {

		this.parentObject = parent;

	}
	
}
