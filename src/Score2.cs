/*
 * When a collider tagged "ball" leaves this trigger, sets hitScore2 on its BasketballScript and
 * gives the ball a small downward push.
 */
using System;
using UnityEngine;
[Serializable]
public class Score2 : MonoBehaviour
{
	public virtual void  Update()
{
}

	public virtual void  Start()
{
}

	public virtual void  OnDisable()
{
}

	public virtual void  OnTriggerExit( Collider other)
{
	if ((other.gameObject.tag == "ball"))
{
// The cast assumes every object tagged "ball" carries a BasketballScript.
BasketballScript basket = (BasketballScript)other.gameObject.GetComponent(typeof(BasketballScript));


basket.hitScore2= true;
other.rigidbody.AddForce(0,-5,0);
	}
	
}

}
