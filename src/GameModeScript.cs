/*
 * Shows a landscape game-mode menu whose buttons store the chosen mode in PlayerPrefs under
 * gameMode, play a blip and fade the menu music out before loading the chosen scene. With
 * ExecuteInEditMode, Update and OnGUI also run in the editor.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class GameModeScript : MonoBehaviour
{
	public bool horizontalOrientation;
	
	public GameObject blipSound;
	
	public int fadeIn;
	
	public int fadeOut;
	
	public string nextScene;
	
	public GameModeScript()
	{
		horizontalOrientation = true;
	}
	
	/// <summary>
	/// These are the values the menu buttons write to PlayerPrefs; only threePointMode and
	/// freeStyleMode have buttons here.
	/// </summary>
	public static int threePointMode = 1;
	
	public static int horseMode = 2;
	
	public static int practiceMode = 3;
	
	public static int freeStyleMode = 4;
	
	public static int debugMode = 5;
	
	public virtual void Update()
	{
		if (0 != fadeIn && 0 == fadeOut) {
			if (!(audio.volume > 1)) {
				audio.volume = audio.volume + 0.01f;
			} else {
				fadeIn = 0;
			}
			
		}
		
		// The scene loads only when the volume reaches zero; each Update lowers it by 0.01, so a
		// fade from full volume takes about 100 frames.
		if (0 != fadeOut) {
			if (!(audio.volume <= 0)) {
				audio.volume = audio.volume - 0.01f;
			} else {
				audio.Stop();
				Application.LoadLevel(nextScene);
			}
			
		}
		
	}
	
	public virtual Rect RectAtCenter(int x1, int y1, int x2, int y2)
	{
		return new Rect(x1 - x2 / 2, y1 - y2 / 2, x2, y2);
	}
	
	public virtual void Start()
	{
		audio.volume = 0f;
		fadeIn = PlayerPrefs.GetInt("music_setting");
		if (fadeIn != 0) {
			audio.Play();
		}
		
	}
	
	public virtual void Awake()
	{
		if (horizontalOrientation) {
			Screen.SetResolution(480, 320, true);
		} else {
			Screen.SetResolution(320, 480, true);
		}
		
	}
	
	public virtual void makeBlipSound()
	{
		if (0 != PlayerPrefs.GetInt("sound_setting")) {
			UnityEngine.Object blip = UnityEngine.Object.Instantiate(blipSound, transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy(blip, 1);
		}
		
	}
	
	public virtual void OnGUI()
	{
		Vector2 center = new Vector2(240f, 160f);
		// Buttons are placed relative to the 240, 160 centre of a 480 by 320 screen; this one is
		// centred at 144, 144, which gives a 132 by 48 rect starting at 78, 120.
		if (GUI.Button(RectAtCenter(((int)(center.x - 96)), ((int)(center.y - 16)), 132, 48), "3 POINT CHALLENGE")) {
			makeBlipSound();
			PlayerPrefs.SetInt("gameMode", threePointMode);
			nextScene = "Game_Scene1";
			fadeOut = 1;
		}
		
		if (GUI.Button(RectAtCenter(((int)(center.x + 96)), ((int)(center.y - 16)), 132, 48), "FREESTYLE")) {
			makeBlipSound();
			PlayerPrefs.SetInt("gameMode", freeStyleMode);
			nextScene = "Game_Scene1";
			fadeOut = 1;
		}
		
		if (GUI.Button(RectAtCenter(((int)center.x), ((int)(center.y + 44)), 100, 48), "GO BACK")) {
			makeBlipSound();
			nextScene = "MainMenu_Scene";
			fadeOut = 1;
		}
		
	}
}
