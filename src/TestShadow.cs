/*
 * Makes this object follow the target's position every frame through a coroutine started in Start,
 * and it caches its own transform.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class TestShadow : MonoBehaviour
{
	public Transform target;
	
	Transform myTransform;
	
	
	public virtual void  Start()
{
	
	myTransform = transform;
	
	
	
	StartCoroutine_Auto(CustomUpdate());
}

	public virtual IEnumerator CustomUpdate()
{
	while (true)
	{
		
		myTransform.position = target.position;
		
		yield return null;
		
		
	}
	
}

}
