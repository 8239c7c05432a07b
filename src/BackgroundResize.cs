/*
 * Stretches this object's GUI texture to the full screen width and 90% of the screen height, e.g.
 * 480 by 288 on a 480 by 320 screen.
 */
using System;
using UnityEngine;

[Serializable]
public class BackgroundResize : MonoBehaviour
{
	public virtual void Start()
	{
		int wide = Screen.width;
		var inset = guiTexture.pixelInset;
		inset.width = wide;
		guiTexture.pixelInset = inset;
		
		float high = Screen.height - Screen.height * 0.1f;
		var heightInset = guiTexture.pixelInset;
		heightInset.height = high;
		guiTexture.pixelInset = heightInset;
		
	}
}
