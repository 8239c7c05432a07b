/*
 * Runs a credits scene in which text-mesh lines spaced along z scroll toward smaller z on each
 * physics step while the music fades in. After 65 seconds of accumulated time, or when GO BACK is
 * pressed, the music fades out before the main menu loads. The sound and music settings are read
 * from PlayerPrefs into static fields.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditsScript : MonoBehaviour
{
	public GameObject ball;
	
	public GameObject playerCube;
	
	public static int sound_setting;
	
	public static int music_setting;
	
	public static UnityScript.Lang.Array creditText;
	
	public static UnityScript.Lang.Array creditArray;
	
	public GameObject textMeshPrefab;
	
	public float newBallDelay;
	
	public float exitDelay;
	
	public int fadeIn;
	
	public int fadeOut;
	
	public string nextScene;
	
	public bool horizontalOrientation;
	
	public CreditsScript()
	{
		horizontalOrientation = true;
	}
	
	/// <summary>
	/// Builds a rect of size x2 by y2 centred on (x1, y1) using integer halves, e.g. (240, 48, 128,
	/// 48) gives a rect at 176, 24.
	/// </summary>
	public virtual Rect RectAtCenter(int x1, int y1, int x2, int y2)
	{
		return new Rect(x1 - x2 / 2, y1 - y2 / 2, x2, y2);
	}
	
	public virtual void Start()
	{
		audio.volume = 0f;
		exitDelay = 0;
		// fadeIn doubles as the music on/off flag; with music off the audio never plays and its
		// volume stays at zero.
		fadeIn = PlayerPrefs.GetInt("music_setting");
		if (fadeIn != 0) {
			audio.Play();
		}
		
		newBallDelay = 0;
		GameObject creditObject = null;
		TextMesh mesh = null;
		int i;
		var position = playerCube.transform.position;
		position.y = 6.75f;
		playerCube.transform.position = position;
		
		sound_setting = PlayerPrefs.GetInt("sound_setting");
		music_setting = PlayerPrefs.GetInt("music_setting");
		creditText = new UnityScript.Lang.Array();
		creditArray = new UnityScript.Lang.Array();
		creditText.push("Downtown Basketball 3D");
		creditText.push("Copyright 2009 Brightfield Studios, Inc. and its licensors");
		creditText.push("Visit us at:");
		creditText.push("http://www.studio.example/iphone");
		creditText.push("Music for 1st Credits Song By: ");
		creditText.push("SAMPLE ARTIST");
		creditText.push("http://www.myspace.com/examplemusician");
		creditText.push("Thank you for playing Downtown Basketball 3D!");
		creditText.push("http://www.studio.example/iphone");
		for (i = 0; i < creditText.length; ++i) {
			creditObject = (GameObject)Instantiate(textMeshPrefab, new Vector3(0f, 10f, 20 + 15 * i), Quaternion.identity);
			creditArray.push(creditObject);
			mesh = ((TextMesh)creditObject.GetComponent(typeof(TextMesh)));
			mesh.text = (string)creditText[i];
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
	
	public virtual void FixedUpdate()
	{
		int i;
		GameObject creditObject = null;
		for (i = 0; i < creditArray.length; ++i) {
			creditObject = (GameObject)creditArray[i];
			var position = creditObject.transform.position;
			position.z = creditObject.transform.position.z - 0.055f;
			creditObject.transform.position = position;
			
		}
		
		if ((0 != fadeIn && 0 == fadeOut)) {
			if (!(audio.volume > 1)) {
				audio.volume = audio.volume + 0.01f;
			} else {
				fadeIn = 0;
			}
			
		}
		
		if (0 != fadeOut) {
			if (!(audio.volume <= 0)) {
				audio.volume = audio.volume - 0.01f;
			} else {
				audio.Stop();
				// The scene changes only once the volume reaches zero, so with music off a
				// fade-out loads nextScene on the next step.
				Application.LoadLevel(nextScene);
			}
			
		}
		
		// exitDelay accumulates fixed-step time; once it reaches 65 the automatic exit starts, and
		// the fadeOut check stops it from starting again.
		if (!(exitDelay < 65) && 0 == fadeOut) {
			nextScene = "MainMenu_Scene";
			fadeOut = 1;
		} else {
			exitDelay += Time.deltaTime;
		}
		
	}
	
	public virtual void OnGUI()
	{
		if (GUI.Button(RectAtCenter(240, 48, 128, 48), "GO BACK")) {
			fadeOut = 1;
			nextScene = "MainMenu_Scene";
		}
		
	}
}
