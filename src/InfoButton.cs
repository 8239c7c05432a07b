using System;
using UnityEngine;

[System.Serializable]
public class InfoButton : MonoBehaviour
{
    public GUISkin guiFont;
    public bool display;
    private bool useLargeFont;

    public virtual void Start()
    {
        this.useLargeFont = Screen.height > 500;
    }

    public virtual void Update()
    {
        Touch touch;
        for (int i = 0; i < Input.touchCount; i++)
        {
            touch = Input.GetTouch(i);
            // Any touch phase counts here, so a held finger keeps setting display back to true.
            if (base.guiTexture.HitTest(touch.position))
            {
                this.display = true;
            }
        }
    }

    public virtual void OnGUI()
    {
        if (this.useLargeFont)
        {
            GUI.skin = this.guiFont;
        }
        if (this.display)
        {
            // The window is a square 0.7 of the screen width, and its vertical offset also uses
            // the width: on 320 by 480 it is 224 by 224 at (48, 128).
            GUI.Window(1, new Rect(((Screen.width / 2) - ((Screen.width * 0.7f) / 2f)), ((Screen.height / 2) - ((Screen.width * 0.7f) / 2f)), (Screen.width * 0.7f), (Screen.width * 0.7f)), new GUI.WindowFunction(this.infoWindow), "Info");
        }
    }

    public virtual void infoWindow(int id)
    {
        GUI.Box(new Rect(0, 0, (Screen.width * 0.7f), (Screen.width * 0.7f)), string.Empty);
        GUI.Box(new Rect(0, 0, (Screen.width * 0.7f), (Screen.width * 0.7f)), string.Empty);
        GUI.Label(new Rect(20f, 20f, (Screen.width * 0.6f), 200f), "Copyright Sample Games,Inc.  Vist us at www.samplegames.example");
        GUI.Label(new Rect(20f, 60f, (Screen.width * 0.6f), 200f), "How to play: -----------------------\n\nTouch a ball to pick it up.\nSwipe finger to throw the ball, the distance thrown depends on the distance of the swipe.");
        // The Ok button is centred and sits 0.1 screen widths above the window's bottom edge.
        if (GUI.Button(new Rect(((Screen.width * 0.7f) / 2f) - ((Screen.width * 0.3f) / 2f), (Screen.width * 0.7f) - (Screen.width * 0.1f), (Screen.width * 0.3f), (Screen.width * 0.1f)), "Ok"))
        {
            this.display = false;
        }
    }
}
