/*
 * Scales this GUITexture's pixel inset from a 320x480 reference layout to the current screen, then
 * centres it on its anchor and shifts it 3 pixels down. On a 640x960 screen, a 100x50 inset
 * becomes 200x100 with x -100 and y -53.
 */
using System;
using UnityEngine;
[Serializable]
public class ResizeButtons : MonoBehaviour
{
	public virtual void  Start()
{
	float width_ratio = (float)Screen.width / 320;
	float height_ratio = (float)Screen.height / 480;
	
	float X = guiTexture.pixelInset.width * width_ratio;
	Rect inset = guiTexture.pixelInset;
	inset.width=X;
	guiTexture.pixelInset = inset;
	float Y = guiTexture.pixelInset.height * height_ratio;
	inset = guiTexture.pixelInset;
	inset.height=Y;
	guiTexture.pixelInset = inset;
	
	// The centring offsets are taken after both sizes are written back, so they use the scaled
	// width and height.
	float X2 = -(guiTexture.pixelInset.width/2);
	inset = guiTexture.pixelInset;
	inset.x=X2;
	guiTexture.pixelInset = inset;
	float Y2 = -(guiTexture.pixelInset.height/2)-3;
	inset = guiTexture.pixelInset;
	inset.y=Y2;
	guiTexture.pixelInset = inset;
	
	
}

}
