/*
 * When a collider tagged "ball" leaves this trigger, sets hitScore3 on its BasketballScript,
 * without pushing the ball.
 */
using System;
using UnityEngine;
[Serializable]
public class Score3 : MonoBehaviour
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

basket.hitScore3= true;
	}
	
}

}
