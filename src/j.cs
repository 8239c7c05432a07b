/*
 * Plays an intro sequence. Over the first 3 seconds of the level, it turns this object's y angle
 * from minimum to maximum. At 3 seconds, movein captures both camera positions, and over the next
 * 3 seconds scamera glides to firstcamera's position. After 6 seconds, the object destroys itself.
 */
using System;
using UnityEngine;
[Serializable]
public class j : MonoBehaviour
{
	public Vector3 startposition;
	public Vector3 targetposition;

	public GameObject scamera = null;
	public GameObject firstcamera = null;
	public float minimum;
	public float maximum = 180.0f;
	public bool move = false;
	public float starttime;
	
	public virtual void  Start()
{
	Invoke("movein", 3);	
}

	public virtual void  Update()
{
	// Lerp clamps its parameter to the range 0 to 1, so the angle holds at maximum after 3
	// seconds. At 1.5 seconds it reads 90 when minimum is 0.
	float angle = Mathf.Lerp(minimum, maximum, Time.timeSinceLevelLoad/3);
	Vector3 vector = this.transform.eulerAngles;
	vector.y=angle;
	this.transform.eulerAngles = vector;
	
	if ( move )
		{
			// The parameter counts from the 3-second mark, so at 4.5 seconds the camera is halfway
			// there.
			scamera.transform.position = Vector3.Lerp(startposition, targetposition, (Time.timeSinceLevelLoad - 3) /3 );
			if ( (Time.timeSinceLevelLoad - 3) / 3 > 1 )
				{
					move = false;
					Destroy(this.gameObject);
				}
		}
}

	public virtual void  movein()
{
	move = true;
	startposition = scamera.transform.position;
	targetposition = firstcamera.transform.position;
	starttime = Time.time;
}

}
