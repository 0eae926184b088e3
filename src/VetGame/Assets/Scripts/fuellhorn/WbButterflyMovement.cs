/*
 * Flies a butterfly toward random target points inside a box. It picks a new target after a random
 * wait, or once it comes within 250 units of the current target. Each update it turns toward the
 * target, moves along its facing at vel units per second and adds a random vertical wobble.
 * initButterfly sets the box and the wait range; until it is called, both corners are zero, so a
 * target picked in Start lies at the origin.
 */
using System;
using UnityEngine;

public class WbButterflyMovement : WbBaseBehaviour
{
	public Vector2 butterflyAmplitude;
	public Vector2 butterflyPeriod;
	public float aniVel;
	private Vector3 nextNode;
	private float nextChangeTime = 0.0f;
	private float destAngleValue;
	private float targetAngle;
	private Vector3 distance;
	public float vel = 120.0f;
	private float minTimeToWait = 2.0f;
	private float maxTimeToWait = 6.0f;
	private Vector3 bottomLeft;
	private Vector3 upperRight;
	private bool disappearMode = false;

	public void Start()
	{
		setNextNode();
		setNextChangeTime();
		gameObject.animation.Play("fly");
		gameObject.animation["fly"].speed = 0.3f;
	}

	public override void wbUpdate()
	{
		// Time.time is compared with an absolute deadline set by setNextChangeTime, e.g. a pick at
		// 10 s with waits of 2 to 6 s gives a deadline between 12 s and 16 s.
		if((Time.time >= nextChangeTime) || (Vector3.Distance(nextNode, gameObject.transform.position) < 250.0f))
		{
			setNextNode();
			setNextChangeTime();
		}
		
		// lookat
		gameObject.transform.LookAt(nextNode, Vector3.up);
		
		// calc new position
		gameObject.transform.localPosition = gameObject.transform.localPosition + gameObject.transform.forward * Time.deltaTime * vel;
		// The wobble is a random amplitude times the sine of Time.time at a random rate. It is
		// added once per frame without Time.deltaTime, so its total per second grows with the
		// frame rate.
		gameObject.transform.localPosition = gameObject.transform.localPosition + new Vector3(0.0f, (UnityEngine.Random.Range(butterflyAmplitude.x, butterflyAmplitude.y) * Mathf.Sin(UnityEngine.Random.Range(butterflyPeriod.x, butterflyPeriod.y) * Time.time)), 0.0f);
	}
	
	public void setNextNode()
	{
		nextNode.x = UnityEngine.Random.Range(bottomLeft.x, upperRight.x);
		nextNode.y = UnityEngine.Random.Range(bottomLeft.y, upperRight.y);
		nextNode.z = UnityEngine.Random.Range(bottomLeft.z, upperRight.z);
	}
	
	public void setNextChangeTime()
	{
		nextChangeTime = Time.time;
		nextChangeTime += UnityEngine.Random.Range(minTimeToWait, maxTimeToWait);
	}
	
	public void initButterfly(Vector3 bottomLeft, Vector3 upperRight, float minTimeToWait, float maxTimeToWait)
	{
		this.bottomLeft = bottomLeft;
		this.upperRight = upperRight;
		this.minTimeToWait = minTimeToWait;
		this.maxTimeToWait = maxTimeToWait;
	}

	public void setDisappearMode(Vector3 initialPoint)
	{
		// Only the target's height changes here, and the whole target is replaced again at the
		// next pick.
		nextNode.y = initialPoint.y;
		disappearMode = true;
	}

	public void setAppearMode(Vector3 initialPoint)
	{
		gameObject.transform.localPosition = initialPoint;
		disappearMode = false;
	}
}
