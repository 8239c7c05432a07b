/*
 * Moves the hoop in advanced games. Once playerisactive is called, timed Invokes switch on three
 * sine oscillations around the starting position. The z oscillation begins after 5 seconds, x
 * after 20 seconds and y after 40 seconds. Once a flag is on, it stays on.
 */
using System;
using UnityEngine;
[Serializable]
public class hoopmover : MonoBehaviour
{
	public Vector3 opos;

	public  bool hmove1;
	public  bool hmove2;
	public  bool hmove3;
	
	 Transform myTransform;
	 
	 /// <summary>
	 /// Stays true unless GameType is exactly 1. A missing key reads as 0, which means a normal
	 /// game.
	 /// </summary>
	 bool isNormalGame = true;
	 
	 float startXTime;
	 float startYTime;
	 float startZTime;
	
	public virtual void  Start()
{
	
	this.hmove1 = false;
	this.hmove2 = false;
	this.hmove3 = false;
	
	this.startZTime = 0;
	this.startXTime = 0;
	this.startYTime = 0;
	
	
		
	// All three oscillations are centred on this starting position.
	this.opos = transform.position;
	
	myTransform = transform;
	
	if ((PlayerPrefs.GetInt("GameType") == 0))
	{
		isNormalGame = true;
		
	}
	else
	{
		
		
		if ((PlayerPrefs.GetInt("GameType") == 1))
		{
			isNormalGame = false;
			
			
		}
		
		
		
	}
}

	public virtual void  playerisactive()
{
	if ((!isNormalGame))
	{
		
		
		// Each Invoke is scheduled again on every call, so the caller must call playerisactive
		// only once per game.
		Invoke("move1", 5);
		Invoke("move2", 20);
		Invoke("move3", 40);
		
	}
}

	public virtual void  FixedUpdate()
{

		
		if ((this.hmove1))
		{
			
			
			
			startZTime += Time.deltaTime;
			
			// Inside FixedUpdate, Time.deltaTime returns the fixed step. The z offset swings
			// within ±2 units, with a period of about 6.28 seconds.
			float _Z = opos.z + Mathf.Sin(startZTime) * 2;
			
			Vector3 pos = myTransform.position;
			pos.z = _Z;
			myTransform.position = pos;
			
		}
		
		if ((this.hmove2))
		{
			
			// The x and y clocks run backwards, so their sine starts by moving in the negative
			// direction. Their amplitude is 1 unit.
			startXTime -= Time.deltaTime;
			
			float _X = opos.x + Mathf.Sin(startXTime);
			
			Vector3 pos = myTransform.position;
			pos.x = _X;
			myTransform.position = pos;
			
			
			
		}
		
		if ((this.hmove3))
		{
			startYTime -= Time.deltaTime;
			float _Y = opos.y + Mathf.Sin(startYTime);
			
			Vector3 pos = myTransform.position;
			pos.y = _Y;
			myTransform.position = pos;			
		}
}

	public virtual void  move1()
{
	hmove1 = true;
}

	public virtual void  move2()
{
	hmove2 = true;
}

	public virtual void  move3()
{
	hmove3 = true;
}

}
