/*
 * Keeps this object alive across scene loads and polls the device orientation every frame. When
 * the device reports portrait or upside-down portrait, it sets the matching iPhone screen
 * orientation.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class ScreenRotation : MonoBehaviour
{
	public virtual void  Start()
{
	UnityEngine.Object.DontDestroyOnLoad(gameObject);
	StartCoroutine_Auto(CheckScreen());
}

	public virtual IEnumerator CheckScreen()
{
	// Any other device orientation leaves the last screen orientation in place.
	while (true)
	{
		if ((Input.deviceOrientation == DeviceOrientation.Portrait))
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Portrait;
			
		}
		if ((Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown))
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.PortraitUpsideDown;
			
		}
		yield return null;
	}
}

}
