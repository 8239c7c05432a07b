/*
 * Puts the player's chosen hand texture on this GUITexture, then scales its pixel inset from a 320
 * by 480 layout to the current screen.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InGameHands : MonoBehaviour
{
    public Texture[] handTextures;

    public virtual void Start()
    {
        int index = PlayerPrefs.GetInt("Hands");
        // A stored index beyond the array falls back to the first texture.
        if (index < this.handTextures.Length)
        {
            base.guiTexture.texture = this.handTextures[index];
        }
        else
        {
            base.guiTexture.texture = this.handTextures[0];
        }
        // On 640 by 960 both ratios are 2, so a 100 by 150 inset becomes 200 by 300. X is then set
        // to -100, centring the image on its position.
        float widthRatio = Screen.width / 320f;
        float heightRatio = Screen.height / 480f;
        float width = base.guiTexture.pixelInset.width * widthRatio;
        Rect pixelInset = base.guiTexture.pixelInset;
        pixelInset.width = width;
        base.guiTexture.pixelInset = pixelInset;
        float height = base.guiTexture.pixelInset.height * heightRatio;
        Rect rect2 = base.guiTexture.pixelInset;
        rect2.height = height;
        base.guiTexture.pixelInset = rect2;
        float x = -(base.guiTexture.pixelInset.width / 2f);
        Rect rect3 = base.guiTexture.pixelInset;
        rect3.x = x;
        base.guiTexture.pixelInset = rect3;
    }
}
