/*
 * When a collider tagged "ball" leaves this trigger, sets the aboveRim flag on that ball's
 * BasketballScript.
 */
using System;
using UnityEngine;
[Serializable]
public class aboveRim : MonoBehaviour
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

basket.aboveRim = true;
	}
	
}

}
