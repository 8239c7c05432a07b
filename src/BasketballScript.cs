/*
 * Tracks one shot ball's contact flags and turns them into the basket and miss tallies held in
 * GameScript's static fields. Collision exits set the floor, rim and backboard flags and spawn
 * short-lived sound clones. Update awards a basket once both score flags and aboveRim are set.
 * OnDisable records a miss, with air-ball or brick flags.
 */
using System;
using UnityEngine;

[Serializable]
public class BasketballScript : MonoBehaviour
{
	public GameObject bounceSound1;
	
	public GameObject bounceSound2;
	
	public GameObject backboardSound;
	
	public GameObject rimSound;
	
	public GameObject shootSound;
	
	public GameObject bounceSound1Object;
	
	public GameObject bounceSound2Object;
	
	public GameObject backboardSoundObject;
	
	public GameObject rimSoundObject;
	
	public bool hitRim;
	
	public bool hitSomething;
	
	public bool hitScore1;
	
	public bool hitScore2;
	
	public bool hitScore3;
	
	public bool hitFloor;
	
	public bool aboveRim;
	
	public bool processedBasketball;
	
	public Vector3 shootPosition;
	
	private Transform myTransform;
	
	private Rigidbody myRigidbody;
	
	public virtual void Start()
	{
		myTransform = transform;
		myRigidbody = rigidbody;
		// The launch point is captured once here, and Update compares its z against -12.5 to flag
		// a long shot.
		shootPosition = myTransform.position;
		hitRim = false;
		hitSomething = false;
		hitScore1 = false;
		hitScore2 = false;
		hitScore3 = false;
		hitFloor = false;
		processedBasketball = false;
		
	}
	
	public virtual void OnDisable()
	{
		if ((!hitScore1 || !hitScore2 || !hitScore3)) {
			GameScript.consecutiveMisses++;
			GameScript.totalMissCounter++;
			GameScript.consecutiveHits = 0;
			GameScript.toProcessMiss = true;
			if ((hitFloor && !hitSomething)) {
				GameScript.toProcessAirBall = true;
			}
			
			if ((hitFloor && hitSomething)) {
				GameScript.toProcessBrick = true;
			}
			
		}
		
	}
	
	public virtual void Update()
	{
		// processedBasketball keeps the same basket from being counted again on later frames until
		// unprocessball clears it one second later.
		if ((hitScore1 && hitScore2 && aboveRim && !processedBasketball)) {
			GameScript.consecutiveHits++;
			// Every second consecutive basket adds one to timeleft: a streak reaching 2 or 4 adds
			// time, while 1 or 3 does not.
			if (0 == GameScript.consecutiveHits % 2) {
				GameScript.timeleft++;
			}
			
			GameScript.totalHitsCounter++;
			GameScript.consecutiveMisses = 0;
			GameScript.toProcessScore = true;
			processedBasketball = true;
			if (shootPosition.z <= -12.5f) {
				GameScript.toProcessDowntown = true;
			}
			
			hitScore1 = false;
			hitScore2 = false;
			aboveRim = false;
			Invoke("unprocessball", 1);
		}
		
	}
	
	public virtual void OnCollisionExit(Collision other)
	{
		if (other.gameObject.name == "floor") {
			hitFloor = true;
			// Clearing both score flags on a floor bounce means a basket needs both flags set
			// again after the bounce.
			hitScore1 = false;
			hitScore2 = false;
			if (0 != GameScript.sound_setting) {
				UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(bounceSound1, myTransform.position, Quaternion.identity), 2f);
			}
			
		}
		
		if (other.gameObject.name == "rim") {
			// Only one rim sound clone exists at a time, and each exit from the rim schedules its
			// destruction three seconds later.
			if ((0 != GameScript.sound_setting && !rimSoundObject)) {
				rimSoundObject = (GameObject)UnityEngine.Object.Instantiate(rimSound, myTransform.position, Quaternion.identity);
			}
			
			UnityEngine.Object.Destroy(rimSoundObject, 3f);
			hitRim = true;
			hitSomething = true;
		}
		
		if ((other.gameObject.name == "basketballstand" || other.gameObject.name == "backboardCollision")) {
			hitSomething = true;
			var velocity = myRigidbody.velocity;
			// Zeroing the z velocity stops the ball's travel along z after it strikes the stand or
			// backboard; the backboard sound plays only when the ball is at z 8 or beyond.
			velocity.z = 0;
			myRigidbody.velocity = velocity;
			
			if (0 != GameScript.sound_setting) {
				if (!(myTransform.position.z < 8)) {
					UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(backboardSound, myTransform.position, Quaternion.identity), 2f);
				} else {
					UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(bounceSound2, myTransform.position, Quaternion.identity), 2f);
				}
				
			}
			
		}
		
	}
	
	public virtual void unprocessball()
	{
		processedBasketball = false;
	}
}
