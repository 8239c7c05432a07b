/*
 * Drives the settings screen. Start hides the back and clear-scores textures and loads the
 * unlocked-hand count and the selected hand from PlayerPrefs. Update handles Escape and touches on
 * those textures. OnGUI draws the sound toggle and the hand grid, and it opens one of two modal
 * windows. showRequirements and showClearWindow are shared flags: the hand grid and the touch loop
 * set them, and each window clears its own.
 */
using System;
using UnityEngine;
[Serializable]
public class SettingsGUI : MonoBehaviour
{
	public GUISkin guiFont;
	public GUITexture backButton;
	
	public Texture[] handTextures;
	public Texture lockImage;
	
	public GUITexture clearScores;
	
	/// <summary>
	/// This is an index into handTextures, and it is saved under "Hands".
	/// </summary>
	public int curSelectedHand;
	public bool showRequirements;
	public bool showClearWindow;
	/// <summary>
	/// Hands with an index up to and including this value count as unlocked, so the default of 1
	/// unlocks indices 0 and 1.
	/// </summary>
	int unlockedHands = 1;
	
	/// <summary>
	/// Holds the screen size divided by the 320x480 reference, for example (2, 2) on 640x960.
	/// OldPhoneGUI uses it to scale grid cells.
	/// </summary>
	Vector2 mod;
	
	bool useLargeFont;
	
	public virtual void  Start()
{
iPhoneKeyboard.autorotateToPortrait = false;
	iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
	iPhoneKeyboard.autorotateToLandscapeRight = false;
	iPhoneKeyboard.autorotateToLandscapeLeft = false;
	
	// Both textures start fully transparent. The back button becomes partly visible only when it
	// is pressed.
	Color backColor = backButton.color;
	backColor.a = 0;
	backButton.color = backColor;
	Color clearColor = clearScores.color;
	clearColor.a = 0;
	clearScores.color = clearColor;
	
	if (PlayerPrefs.HasKey("UnLockedHands"))
	{
		unlockedHands = PlayerPrefs.GetInt("UnLockedHands");
		
	}
	
	// A missing key returns 0, so the first hand is selected by default.
	curSelectedHand = PlayerPrefs.GetInt("Hands");
	
	mod.x = ((float)Screen.width) / 320;
	mod.y = ((float)Screen.height) / 480;
	
	// Screens taller than 500 pixels switch to the guiFont skin in OnGUI; smaller ones keep the
	// default skin.
	if ((Screen.height > 500))
	{
		useLargeFont = true;
		
	}
	else
	{
		useLargeFont = false;
		
	}
}

	/// <summary>
	/// Returns a rectangle of size x2 by y2 centred on (x1, y1). The halving uses integer division,
	/// so (100, 50, 31, 20) gives a left edge of 85.
	/// </summary>
	public virtual Rect RectAtCenter( int x1,  int y1,  int x2,  int y2)
{
	return new Rect((x1 - (x2 / 2)), (y1 - (y2 / 2)), x2, y2);
}

	public virtual void  Update()
{
	if ((Input.GetKeyUp(KeyCode.Escape)))
{
Color escapeColor = backButton.color;
// Sets the same pressed alpha as a touch on the back button before the main menu loads.
escapeColor.a = 0.207f;
backButton.color = escapeColor;
Application.LoadLevel("MainMenu_Scene");
	}
	
	{int i = 0;
while (i < Input.touchCount)
	{
		
		Touch touch = Input.GetTouch(i);
		
		
		// While the requirements window is open, every touch is skipped.
		if ((showRequirements))
		{
			i+= 1;continue;
		}
		
		// Only new touches count, and none count while the clear-scores confirmation is open.
		if (((touch.phase == TouchPhase.Began) && (!showClearWindow)))
		{
			
			if ((backButton.HitTest(touch.position)))
			{
				Color pressedColor = backButton.color;
				pressedColor.a = 0.207f;
				backButton.color = pressedColor;
				Application.LoadLevel("MainMenu_Scene");
			}
			
			if ((clearScores.HitTest(touch.position)))
			{
				showClearWindow = true;
				
			}
		}
		
		i++;}}
}

	public virtual void  OnGUI()
{
	if (useLargeFont)
	{
		GUI.skin = guiFont;
		
	}
	
	// A missing sound_setting is treated as on. Pressing "On" stores 0, and the "Off" button shown
	// afterwards stores 1.
	if (((PlayerPrefs.GetInt("sound_setting") == 1) || (!PlayerPrefs.HasKey("sound_setting"))))
	{
		if ((GUI.Button(new Rect((Screen.width * 0.46f), (Screen.height * 0.29f), (Screen.width * 0.125f), (Screen.width * 0.125f)), "On")))
		{
			if ((!showRequirements))
			{
				PlayerPrefs.SetInt("sound_setting", 0);
				
			}
			
		}
		
	}
	else
	{
		
		if (((PlayerPrefs.GetInt("sound_setting") == 0) && GUI.Button(new Rect((Screen.width * 0.65f), (Screen.height * 0.29f), (Screen.width * 0.125f), (Screen.width * 0.125f)), "Off")))
		{
			if ((!showRequirements))
			{
				PlayerPrefs.SetInt("sound_setting", 1);
				
			}
			
		}
		
	}
	
	// The hand grid is drawn before the windows, so the windows appear above it.
	OldPhoneGUI();

	if ((showRequirements))
	{
		GUI.Window(1, new Rect(((Screen.width * 0.5f) - ((Screen.width * 0.75f) / 2)), (Screen.height * 0.31f), (Screen.width * 0.75f), (Screen.height * 0.41f)), AchvRequirementsWindow, string.Empty);
	}

	if ((showClearWindow))
	{
		GUI.Window(0, new Rect(((Screen.width * 0.5f) - ((Screen.width * 0.625f) / 2)), (Screen.height * 0.208f), (Screen.width * 0.625f), (Screen.height * 0.625f)), ClearScoresWindow, "Clear Scores");
	}
}

	/// <summary>
	/// Lays the hand textures out in rows of three, scaled by mod. For index 4, pos becomes (1, 1):
	/// the second column of the second row. Pressing an unlocked hand selects and saves it.
	/// Pressing a locked hand opens the requirements window.
	/// </summary>
	public virtual void  OldPhoneGUI()
{
	
	Vector2 pos = Vector2.zero;
	
	for (int i = 0; i < handTextures.Length; )
{
	
	if ((i == curSelectedHand))
	{
		
		GUI.color = Color.blue;
		
		// This blue, empty button is drawn slightly larger and further up and left than the hand
		// button, so it shows as a highlight frame behind the selected hand.
		GUI.Button(new Rect((Screen.width * 0.11f) + ((85 * mod.x) * pos.x), (Screen.height * 0.468f) + ((55 * mod.y) * pos.y), (90 * mod.x), (60 * mod.y)), string.Empty);

		GUI.color = Color.white;
		
	}
	
	bool isUnlocked = false;
	
	if ((i <= unlockedHands))
	{
		isUnlocked = true;
		
	}
	
	if ((GUI.Button(new Rect((Screen.width * 0.12f) + ((85 * mod.x) * pos.x), (Screen.height * 0.473f) + ((55 * mod.y) * pos.y), (80 * mod.x), (50 * mod.y)), handTextures[i])))
	{
		if (isUnlocked)
		{
			if ((!showRequirements))
			{
				curSelectedHand = i;
				PlayerPrefs.SetInt("Hands", curSelectedHand);
				
			}

		}
		else
		{
			// A locked hand opens the requirements window even when that window is already
			// showing.
			showRequirements = true;
			
		}
		
	}
	
	
	if ((!isUnlocked))
	{
		// The lock image sits inside the hand button, on top of its texture.
		GUI.DrawTexture(new Rect((Screen.width * 0.13f) + ((85 * mod.x) * pos.x), (Screen.height * 0.48f) + ((55 * mod.y) * pos.y), (60 * mod.x), (40 * mod.y)), lockImage);
		
	}
	
	pos.x++;
	
	if ((pos.x > 2))
	{
		pos.x = 0;
		
		pos.y++;
		
	}

	i++;}
}

	/// <summary>
	/// This is the same grid logic as OldPhoneGUI, but it uses fixed pixel sizes and spacing
	/// instead of scaling by mod.
	/// </summary>
	public virtual void  NewPhoneGUI()
{
	
	Vector2 pos = Vector2.zero;
	
	for (int i = 0; i < handTextures.Length; )
{
	
	if ((i == curSelectedHand))
	{
		
		GUI.color = Color.blue;
		
		GUI.Button(new Rect((Screen.width * 0.11f) + (170 * pos.x), (Screen.height * 0.468f) + (110 * pos.y), 175, 110), string.Empty);

		GUI.color = Color.white;
		
	}
	
	bool isUnlocked = false;
	
	if ((i <= unlockedHands))
	{
		isUnlocked = true;
		
	}
	
	if ((GUI.Button(new Rect((Screen.width * 0.12f) + (170 * pos.x), (Screen.height * 0.473f) + (110 * pos.y), 160, 100), handTextures[i])))
	{
		if (isUnlocked)
		{
			if ((!showRequirements))
			{
				curSelectedHand = i;
				PlayerPrefs.SetInt("Hands", curSelectedHand);
				
			}

		}
		else
		{
			showRequirements = true;
			
		}
		
	}
	
	
	if ((!isUnlocked))
	{
		GUI.DrawTexture(new Rect((Screen.width * 0.13f) + (170 * pos.x), (Screen.height * 0.48f) + (110 * pos.y), 120, 80), lockImage);
		
	}
	
	pos.x++;
	
	if ((pos.x > 2))
	{
		pos.x = 0;
		
		pos.y++;
		
	}

	i++;}
}

	public virtual void  ClearScoresWindow( int id)
{
    // The same box is drawn three times. Only the last one carries the title.
    GUI.Box(new Rect(0, 0, Screen.width  * 0.625f, Screen.height  * 0.625f ), string.Empty);
	GUI.Box(new Rect(0, 0, Screen.width  * 0.625f, Screen.height  * 0.625f ),string.Empty);
	GUI.Box(new Rect(0, 0, Screen.width  * 0.625f, Screen.height  * 0.625f ),"Clear Scores");
	GUI.Label(new Rect(15, 20, Screen.width  * 0.625f - 30, 80), "This will delete the scores, are you sure?");
	
	Vector2 dir = new Vector2();
	 
	
	// This centres a button of width 0.343 of the screen inside a window of width 0.625 of the
	// screen.
	dir.x = Screen.width  * 0.625f / 2 - ((Screen.width  * 0.343f) / 2);
	dir.y = Screen.height  * 0.0625f / 2;
	
	
	
	if ((GUI.Button(new Rect(dir.x, ((Screen.height  * 0.145f) + dir.y), (Screen.width  * 0.343f), (Screen.height  * 0.0625f) ), "Clear Normal")))
	{
		// Each mode keeps five score keys, with suffixes 0 through 4. Every clear button deletes
		// all five keys and closes the window.
		for (int m = 0; m < 5; m++)
		{
			PlayerPrefs.DeleteKey(" Your Best Scores score" + m);
		}
		showClearWindow = false;

	}
	if ((GUI.Button(new Rect(dir.x,((Screen.height  * 0.229f) + dir.y), (Screen.width  * 0.343f), Screen.height  * 0.0625f ), "Clear Advanced")))
	{
		for (int m = 0; m < 5; m++)
		{
			PlayerPrefs.DeleteKey("Advanced score" + m);
		}
		showClearWindow = false;

	}
	if ((GUI.Button(new Rect(dir.x,((Screen.height  * 0.3125f) + dir.y), (Screen.width  * 0.343f), Screen.height  * 0.0625f ), "Clear Both")))
	{
		for (int m = 0; m < 5; m++)
		{
			PlayerPrefs.DeleteKey(" Your Best Scores score" + m);
		}
        for (int m = 0; m < 5; m++)
		{
			PlayerPrefs.DeleteKey("Advanced score" + m);
		}
		showClearWindow = false;

	}
	if ((GUI.Button(new Rect(dir.x, ((Screen.height  * 0.479f) + dir.y), (Screen.width  * 0.343f), Screen.height  * 0.0625f ), "CANCEL"))) 
	{
		showClearWindow = false;
	}
}

	/// <summary>
	/// Lists the unlock conditions as plain text. Pressing "Ok" clears showRequirements, which lets
	/// touches and hand selection work again.
	/// </summary>
	public virtual void  AchvRequirementsWindow( int id)
{
	
	GUI.Box(new Rect(0, 0, Screen.width * 0.75f, Screen.height * 0.41f), string.Empty);

	GUI.Box(new Rect(0, 0, Screen.width * 0.75f, Screen.height * 0.41f), string.Empty);

	GUI.Box(new Rect(0, 0, Screen.width * 0.75f, Screen.height * 0.41f), "How To Unlock");

	GUI.Label(new Rect(15, 30, Screen.width * 0.75f - 30, Screen.height * 0.41f), "1: Score 100+ points on normal in 1 game. \n2: Score 120+ points on normal in 1 game.\n3: Score 50+ points on Advanced in 1 game.\n4: Score 1000+ points total.");
	
	if ((GUI.Button(new Rect((Screen.width * 0.75f) / 2 - ((Screen.width * 0.25f) / 2), (Screen.height * 0.41f) - (Screen.width * 0.15f), (Screen.width * 0.25f), 50), "Ok")))
	{
		showRequirements = false;
		
	}
}

}
