/*
 * When a collider tagged "ball" leaves this trigger, sets hitScore1 on its BasketballScript and
 * gives the ball a small downward push.
 */
using System;
using UnityEngine;
[Serializable]
public class Score1 : MonoBehaviour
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
BasketballScript basket = (BasketballScript)other.gameObject.GetComponent(typeof(BasketballScript));


basket.hitScore1= true;
// The force is applied only to a ball that has just exited upward or sideways through this
// trigger.
other.rigidbody.AddForce(0,-5,0);
	}
	
}

}
