/*
 * Runs a timed basketball shooting round driven by touch input. Start resets the shared static
 * counters, reads the saved sound setting and game mode, starts a once-per-second countdown from
 * 90 and spawns a ball two seconds later. Each frame, processGameTouches lets a touch grab a ball,
 * drag it sideways with an on-screen hand, and throw it on release with a velocity derived from
 * the swipe. The countdown only ticks after the first grab; at zero it stores consecutiveHits in
 * the five-entry high score table and the running total, then loads scene 2. FixedUpdate plays
 * sounds, draws score and clock digits as textures, and handles the start and end scene changes.
 */
using UnityEngine;
using System;

[Serializable]
public class GameScript : MonoBehaviour
{
	public static Vector2 centerControl = new Vector2( 240f, 240f );
	
	public GameObject ball;
	public GameObject playerCube;	
	public bool insertedScore;
	public GUITexture exitButtonTexture;

	/// <summary>
	/// These flags are static, so any script can set them through the class without a reference;
	/// Start clears only toProcessScore and toProcessMiss.
	/// </summary>
	public static bool toProcessScore;
	public static bool toProcessMiss;
	public static bool toProcessAirBall;
	public static bool toProcessBrick;
	public static bool toProcessDowntown;
	public static bool toPlayMissSound;
	public static bool toPlayGoodSound;
	public static bool toPlayBadSound;

	public int quitDelay;
	public float delayNewBall;
	public bool gameEnding;
	public static bool timeToMove;
	
	public static int sound_setting;
	public int music_setting;
	
	public GameObject successSound;
	public GameObject whistleSound;
	public GameObject timeOutSound;
	
	public bool quitGame;
	public bool nowQuit;
	
	public static bool shotBall;
	public static int gameMode;
	public static int gameScore;
	public float moveStep;
	public float powerStep;
	
	public static int consecutiveMisses;
	public static int consecutiveHits;
	public static int totalMissCounter;
	public static int totalHitsCounter;
	
	public bool timeOut;
	public bool gameOver;
	public bool gameOn;
	public bool makeWhistle;
	
	public float delayGameStart;
	public float delayGameEnd;

	/// <summary>
	/// Possible values of gameMode, which Start reads from the "gameMode" PlayerPrefs key through
	/// setGameMode.
	/// </summary>
	public static int threePointMode = 1;
	public static int horseMode = 2;
	public static int practiceMode = 3;
	public static int freeStyleMode = 4;
	public static int debugMode = 5;
	
	public Vector3 playerup;
	public Transform balldrop;
	
		public float fpsTimer;

	public Transform balls;
	
	//For Countdown//
	public GUITexture hands;
	public MeshRenderer t1;
	public MeshRenderer t2;
	public MeshRenderer t3;
	public MeshRenderer s1;
	public MeshRenderer s2;
	public MeshRenderer s3;
	/// <summary>
	/// ts lets s1sec count down and becomes true on the first grab; once tu is true, FixedUpdate
	/// stops redrawing the digits.
	/// </summary>
	public bool ts;
	public bool tu;
	/// <summary>
	/// Seconds remaining in the round: Start sets 90, s1sec lowers it and clamps it at 0.
	/// </summary>
	public static int timeleft;
	/// <summary>
	/// Digit textures indexed 0 to 9; the clock array is also indexed by whole minutes.
	/// </summary>
	public Texture[] zzzzzzzzzclock;
	public Texture[] zzzzzzzzzscore;
	//For Countdown//
	
	public bool blewlastwhistle;
	
	
	iPhoneKeyboard keyboard;
	Touch touch;
	Camera myCamera;

	public hoopmover thehoopmover;
	
	public bool calledhoopmover;
	
	public int d1;
	public int d2;	
	public int d3;	
	public int d4;	
	
	public float fingerspeed1 = 0;
	public float fingerspeed2 = 0;
	public float fingerspeed3 = 0;
	
	/// <summary>
	/// fingerloc1 is the touch point when a grab is tried and fingerloc2 the point on release;
	/// their difference sets the throw.
	/// </summary>
	public Vector2 fingerloc1;
	public Vector2 fingerloc2;
	public Vector2 fingerloc3;	
	
	public float time1 = 0;
	public float time2 = 0;
	public float time3 = 0;
	
	Vector2 screenSize;
	/// <summary>
	/// Screen height divided by 480, so swipe lengths are measured against a 480-pixel-tall screen;
	/// on a 960-pixel screen a 200-pixel swipe counts as 100.
	/// </summary>
	float modifierY;

	public Rigidbody theball;
	public Vector3 throwforce;
	public Vector3 speedtoapply;
	public Vector2 pixeldiff;
	public bool hitsomething;
	public bool first;
	public RaycastHit hit;
	public bool hasaball = false;
	/// <summary>
	/// Counts consecutive stationary touch samples; above 100 the held ball is let go.
	/// </summary>
	public int stacount = 0;
	

	public virtual void gotohighscores() 
	{
		Application.LoadLevel (2);
	}
	
	/// <summary>
	/// Called every second by the InvokeRepeating set up in Start. Because timeleft stays at 0,
	/// blewlastwhistle makes sure the end-of-round scoring and scene change run only once.
	/// </summary>
	public virtual void s1sec()
	{
	   if(ts)	
		timeleft-=1;
	   if(timeleft<0)
	   timeleft=0;
	   if (timeleft == 0 && !blewlastwhistle) 
	   {
		 	if (sound_setting != 0) 
		 	{
		 	GameObject toSoundObject = (GameObject)Instantiate (whistleSound, transform.position, Quaternion.identity);	
			Destroy (toSoundObject, 3);
			}
				blewlastwhistle = true;

			// The round's score is consecutiveHits; "currentscore" and "newScore" are stored for
			// the next scene.
			insertScore (consecutiveHits);
			AddToTotalPoints ( consecutiveHits );
			PlayerPrefs.SetInt ("currentscore", consecutiveHits);
			PlayerPrefs.SetInt ("newScore", 1);
			// The three-second delay matches the lifetime of the whistle sound object.
			Invoke ("gotohighscores", 3.0f);
	   }
	   if(timeleft<0)
	   tu=true;
	}
	
	/// <summary>
	/// Adds only while the stored total is below 1000, so the last addition can pass it: 990 plus
	/// 25 stores 1015, and no later score is added.
	/// </summary>
	public virtual void  AddToTotalPoints( int score ) 
	{
		int oldscore = PlayerPrefs.GetInt( "TotalPoints" );
		
		if(oldscore<1000)
		{
			oldscore+=score;
			PlayerPrefs.SetInt ("TotalPoints", oldscore);
		}
	}
	/// <summary>
	/// Keeps five entries, stored as "score,name" strings under the prefix plus an index of 0 to 4,
	/// with index 0 as the highest; the prefix depends on the "GameType" key.
	/// </summary>
	public virtual void  insertScore(int score) 
	{
		int numberOfEntries = 5;
		string scoreKey;
		if (PlayerPrefs.GetInt("GameType") == 0)
			scoreKey = " Your Best Scores ";
		else
			scoreKey = "Advanced ";
		scoreKey += "score";
		string [] scores=new string [numberOfEntries];
		for(int n=0; n < numberOfEntries; n++)
		{
			// Missing slots are seeded with a zero score, so parsing below always finds a number.
			if(!PlayerPrefs.HasKey(scoreKey + n))
			{
				PlayerPrefs.SetString(scoreKey + n, "0,No Score");
			}
			scores[n] = PlayerPrefs.GetString(scoreKey + n);
		}
		// Inserts before the first entry the score strictly beats and pushes lower entries down,
		// dropping the last: with 50,40,30,20,10, a score of 35 lands at index 2, giving
		// 50,40,35,30,20. A tie goes below the equal entry. newScoreIndex ends as the insert
		// index, or -1 if no entry was beaten.
		for(int n=0; n < numberOfEntries; n++)
		{
			// ","[0] is the comma character, so the split leaves the numeric score in the first
			// field.
			string[] tScore = scores[n].Split(","[0]);
				float savedScore = float.Parse (tScore[0]);
			if(score > savedScore)
			{
				for(int i=scores.Length - 1; i > n; i--)
					scores[i] = scores[i - 1];
				scores[n] = score + ",Player";
				PlayerPrefs.SetInt ("newScoreIndex", n);
				break;
			}
			PlayerPrefs.SetInt ("newScoreIndex", -1);
		}
		for(int n=0; n < numberOfEntries; n++)
		{
			PlayerPrefs.SetString(scoreKey + n, scores[n]);
		}
	}
	/// <summary>
	/// 125.7 seconds truncates to 125, giving 2 minutes and 5 seconds, shown as "02:05".
	/// </summary>
	public virtual string  secondsToTimeString(float seconds) 
	{
		int s = (int)seconds;
		int minutes = s / 60;
		int secs = s - (minutes * 60);
		return padNumber (minutes) + ":" + padNumber (secs);
	}

	public static string padNumber( int n ) 
	{
		if (n >= 10)
			return string.Empty + n;
		else
			return "0" + n;
	}
	
	/// <summary>
	/// Left-pads with zeros to six characters: 42 becomes "000042", and values of 100000 or more
	/// are returned unchanged.
	/// </summary>
	public static string padLargeNumber( int n ) 
	{
		if (n >= 10) {
			if (n >= 100) {
				if ( n >= 1000 ) {
					if ( n >= 10000 ) {
						if ( n >= 100000 ) {
							return string.Empty + n;
						} else {
							return "0" + n;
						}
					} else {
						return "00" + n;
					}
				} else {
					return "000" + n;
				}
			} else {
				return "0000" + n;
			}
		} else {
			return "00000" + n;
		}
	}

	/// <summary>
	/// Only the assignment to the static gameMode has an effect; both mode checks return with no
	/// further work.
	/// </summary>
	public virtual void  setGameMode(int m) 
	{
		gameMode = m;
		if (gameMode == freeStyleMode) 
		{
			return;
		}
		if (gameMode == threePointMode) 
		{
			return;
		}
	}
	
	/// <summary>
	/// Spawns the balls prefab at balldrop's position and rotation; Start schedules this two
	/// seconds in.
	/// </summary>
	public virtual void  makeballs() 
	{
		Instantiate (balls, balldrop.position, balldrop.rotation);
	}
	// Use this for initialization
	public virtual void  Start()
	{
		// Turns off every autorotation direction so the keyboard keeps a fixed orientation.
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		
		myCamera = Camera.main;
		screenSize.x = Screen.width;
		screenSize.y = Screen.height;
		modifierY = screenSize.y / 480.0F;
		calledhoopmover = false;
		blewlastwhistle = false;
		  timeleft=90;
		// The first tick comes after one second, then one every second.
		InvokeRepeating ("s1sec", 1, 1);
		hasaball = false;
		Invoke("makeballs",  2.0f);
		insertedScore = false;
		sound_setting = PlayerPrefs.GetInt ("sound_setting");
		music_setting = 0;
		
		// Raises the player cube to height 7; a grabbed ball is later held at 7.6.
		int hoopflight = 7;
		playerup = playerCube.transform.position;
		playerup.y = hoopflight;
		playerCube.transform.position = playerup;
		
		toProcessScore = false;
		toProcessMiss = false;
		timeToMove = false;
		
		consecutiveHits = 0;
		totalHitsCounter = 0;
		totalMissCounter = 0;
		consecutiveMisses = 0;
		
		moveStep = 0.5f;
		powerStep = 0.0025f;
		
		quitDelay = 0;
		delayGameEnd = 0;
		gameOver = false;
		gameOn = false;
		
		gameScore = 0;
		quitGame = false;
		
		setGameMode (PlayerPrefs.GetInt("gameMode"));
	}
	
	public virtual void  processGameTouches()
	{
			if (Input.GetKeyUp (KeyCode.Escape)) 
			{
				Application.LoadLevel ("MainMenu_Scene");
			}
			 for (int i = 0; i < Input.touchCount; i++) 
			 {
			 
         		 // stacount is shared by every touch in the loop, so any non-stationary touch
         		 // resets it.
         		 touch = Input.GetTouch(i);
         		 if( touch.phase == TouchPhase.Stationary)
         		 stacount += 1;
         		 else
         		 stacount = 0;
         		 // After a long hold, the ball is given back to physics and counts as no longer
         		 // held.
         		 if(stacount>100)
         		{
         			hasaball=false;
         			if(theball!=null)
         			{
					if(theball.rigidbody!=null)
					{
						theball.rigidbody.isKinematic=false;
						theball.rigidbody.useGravity	=true;
         				}
         			}
         		}

         		 // The Moved and Ended branches below hang off this if's else, so they run only
         		 // while a ball is held.
         		 if (!hasaball)
         		 {
         		 	if( touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
         			{
         			
         				// The touch point is shifted up by 10% of the screen height before testing
         				// it against the exit button.
         				if(exitButtonTexture.HitTest( new Vector2 (touch.position.x, touch.position.y + Screen.height * 0.1f )))
         				Application.LoadLevel ("MainMenu_Scene");
         				if(!hasaball)
						{
							
							// Casts from the camera through the touch point, out to 5 units.
							if (!Physics.Raycast(myCamera.ScreenPointToRay(touch.position), out hit, 5)) 
								hitsomething = false;
							else
								hitsomething = true;


							if(hitsomething)
							{
							// Hits without a rigidbody, or with a kinematic one such as a ball
							// already held, can't be grabbed.
							if(hit.rigidbody==null ||hit.rigidbody.isKinematic)
							{
								hasaball = false;	
							}
							else
							if(hit.transform.tag=="ball") 
							{
								hasaball = true;
								
								ts=true;
								if(!calledhoopmover)
								{
									thehoopmover.playerisactive();
								}
								theball=hit.rigidbody;

								if(theball.rigidbody!=null)
								{
									theball.rigidbody.isKinematic=false;
									theball.rigidbody.useGravity	=true;
								}
								// The held ball is left kinematic with no gravity, so the position
								// writes below place it directly and physics doesn't pull it away.
								theball.rigidbody.isKinematic=true;
								theball.rigidbody.useGravity	=false;
								
								
								 var ballPosition = theball.transform.position;
								 	ballPosition.y = 7.6f;
								 	theball.transform.position = ballPosition;
								
								

								// The hand is a GUITexture placed in viewport units, so the touch
								// x goes to the 0–1 viewport range, and the ball's x is mapped
								// back to the world at depth 3.5.
								var handX = myCamera.ScreenToViewportPoint(new Vector3(touch.position.x , touch.position.y , 3.5f)).x;
								var handPosition = hands.transform.position;	handPosition.x = handX; hands.transform.position = handPosition;
								
								// Raised hand height while holding; the lowered height is written
								// on a miss or on release.
								var handRaised = hands.transform.position;	handRaised.y = -0.1656832f; hands.transform.position = handRaised;		
										
								var ballX = myCamera.ViewportToWorldPoint(new Vector3(hands.transform.position.x, hands.transform.position.y, 3.5f)).x;
								var ballAtHand = theball.transform.position;	ballAtHand.x = ballX; theball.transform.position = ballAtHand;	
								
								var ballForward = theball.transform.position;	ballForward.z = 15.2f; theball.transform.position = ballForward;													
								
							}
							else
							{
								hasaball = false;
								var handLowered = hands.transform.position;	handLowered.y = -0.2212386f; hands.transform.position = handLowered;
							}							
							}
								
							// The swipe start is reset on every grab attempt, so the throw is
							// measured from the last Began or Moved sample before holding.
							fingerspeed1 = 0;
							fingerloc1 = touch.position;
							time1 = Time.time; 
							
							var fingerX = myCamera.ScreenToViewportPoint(new Vector3(touch.position.x , touch.position.y , 3.5f)).x;	
							var handAtFinger = hands.transform.position;	handAtFinger.x = fingerX; hands.transform.position = handAtFinger;									
							
						}
         		 
         		 }
         		 }
         		else
         		if(touch.phase ==TouchPhase.Moved)
         		{
         		// The hand and the held ball follow the finger's x, with the ball's depth kept at
         		// 15.2.
         		var handX = myCamera.ScreenToViewportPoint(new Vector3(touch.position.x , touch.position.y , 3.5f)).x;	
							var handPosition = hands.transform.position;	handPosition.x = handX; hands.transform.position = handPosition;		
							
							if(hasaball)
							{
							var ballX = myCamera.ViewportToWorldPoint(new Vector3(hands.transform.position.x, hands.transform.position.y, 3.5f)).x;
								var ballAtHand = theball.transform.position;	ballAtHand.x = ballX; theball.transform.position = ballAtHand;	
								
								var ballForward = theball.transform.position;	ballForward.z = 15.2f; theball.transform.position = ballForward;						
							}
							else
							{
							if(theball!=null)
							{
							if(theball.rigidbody!=null)
								theball.rigidbody.useGravity = true;
							}
							}

         		}
         		else
         		if(touch.phase ==TouchPhase.Ended || touch.phase ==TouchPhase.Canceled)
         		{
							// On release the hand drops and the ball gets gravity and physics back
							// before the throw is applied.
							var handLowered = hands.transform.position;	handLowered.y = -0.2212386f; hands.transform.position = handLowered;
         		
					if(theball!=null)
					{
						if(theball.rigidbody!=null)
						{
						theball.rigidbody.useGravity = true;
						theball.rigidbody.isKinematic	=	false;
						}
					}
					fingerloc2 = touch.position;
					time2 = Time.time; 
					// Worked case, with modifierY 1: a swipe from (100,100) to (160,300) gives
					// (60,200). y becomes 200/400 = 0.5 and x 60/300 = 0.2, so the ball gets a
					// velocity change of 0.2 sideways and 7.5 both up and forward.
					throwforce = (fingerloc2-fingerloc1) / modifierY;
					throwforce.y = Mathf.Abs(throwforce.y);
					
					
					if(throwforce.y <= 400) {} else { throwforce.y = 400; }
					// x is capped only from above, so a leftward swipe keeps its full negative
					// size.
					if(throwforce.x <= 300) {} else { throwforce.x = 300; }
					throwforce.y = throwforce.y / 400;
					throwforce.x = throwforce.x / 300;
					
					speedtoapply.y = throwforce.y * 15;
					// The same 0-to-15 value from the vertical swipe is used for both upward and
					// forward speed.
					if(theball!=null && hasaball==true)
					{
					theball.AddForce(throwforce.x,speedtoapply.y, speedtoapply.y, ForceMode.VelocityChange);
					hasaball=false;
					}
					}

		}

	}

	// Touch phases and key presses last one frame, so they are read every frame, not per physics step.
	public virtual void  Update() 
	{
		processGameTouches();
	}

	public virtual void  FixedUpdate() 
	{
		 GameObject toSoundObject = null;
		 


		// Handles a made shot by clearing the flags and playing the success sound, destroyed after
		// three seconds.
		if (toProcessScore) 
		{
			shotBall = false;
			toProcessScore = false;
			if (sound_setting != 0) 
			{
				GameObject successObject = (GameObject)Instantiate (successSound, transform.position, Quaternion.identity);
			 	Destroy (successObject, 3);
			}
		}
		
		// Capped at 999 so three digit meshes can show it.
		if(consecutiveHits>999)
		consecutiveHits=999;
		
		if(!tu)
		{
			// t1 shows the ones digit, t2 the tens and t3 the hundreds: 347 gives 7, then
			// (int)34.7 % 10 = 4, then 347/100 = 3.
			t1.materials[0].mainTexture = zzzzzzzzzscore[consecutiveHits%10];
			t2.materials[0].mainTexture = zzzzzzzzzscore[(int)(consecutiveHits*0.1f)%10];
			t3.materials[0].mainTexture = zzzzzzzzzscore[Mathf.FloorToInt (consecutiveHits/100)];
 			// d2 is whole minutes and d3 the tens of seconds: 75 seconds gives 1, then (75-60)/10
 			// = 1 and 75%10 = 5, shown as 1:15.
 			d2 = Mathf.FloorToInt (timeleft/60);
 			d3 = Mathf.FloorToInt ((timeleft-(d2*60))/10);
 			s3.materials[0].mainTexture = zzzzzzzzzclock[d2];
			s2.materials[0].mainTexture = zzzzzzzzzclock[d3];
			s1.materials[0].mainTexture = zzzzzzzzzclock[timeleft%10];
			// Once zero has been drawn, the display is frozen.
			if(timeleft==0) tu=true;
		
		}
		
		if (makeWhistle && sound_setting != 0 && gameMode == practiceMode) 
		{
			toSoundObject = (GameObject)Instantiate (whistleSound, transform.position, Quaternion.identity);
			makeWhistle = false;
		 	Destroy (toSoundObject, 3);
		}
		
		
		
		// In practice mode the start delay is forced past 1, so the game switches on at the next
		// check.
		if (gameMode == practiceMode) 
		{
			delayGameStart = 2;
		}
		
		if (delayGameStart > 1 && !gameOn)
		{
			gameOn = true;
			delayGameStart = 0;
			makeWhistle = true;
		} 
		else if (! gameOver && gameOn || quitGame)
		{	
   	  		if (gameMode != practiceMode) 
   	  		{
			gameOver = true;
			gameOn = false;
			makeWhistle = true;
			}
		}
		
		// Same precedence as above. The delay adds up frame time until it reaches two seconds;
		// practice mode, quitting or a zero gameScore go to the main menu, and otherwise gameScore
		// is recorded once before the high score scene.
		if (gameOver && !gameOn || quitGame) {
			delayGameEnd += Time.deltaTime;
			if (delayGameEnd >= 2) {
 		 		if (gameMode == practiceMode || quitGame || gameScore == 0) {
					Application.LoadLevel ("MainMenu_Scene");
				} 
 		 		else if (delayGameEnd >= 2) {
					if (!insertedScore) {
						insertScore (gameScore);
						insertedScore = true;
					}
					Application.LoadLevel ("HiScore_Scene");
			  	}
			}
		}
	}
}
