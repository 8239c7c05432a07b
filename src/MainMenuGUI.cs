/*
 * Main menu that sends touches to the normal game, the advanced game, settings or high scores, and
 * records the chosen mode in "GameType". Advanced play stays locked, and the requirements window
 * is shown instead, until the "AdvancedLocked" pref is 1. Start seeds default prefs and creates
 * the ad object once per run of the app.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MainMenuGUI : MonoBehaviour
{
    public GUISkin guiFont;
    public GUITexture playNormalButton;
    public GUITexture playAdvancedButton;
    public GUITexture settingsButton;
    public GUITexture hiScoresButton;
    public GUITexture lockImage;
    public GameObject blipSound;
    public int fadeIn;
    public int fadeOut;
    public string nextScene;
    public float exitDelay;
    /// <summary>
    /// Static so HiScoreGUI reads the same threshold when deciding to unlock advanced play.
    /// </summary>
    public static int numToUnlockAdvanced = 80;
    public int threePointMode = 1;
    public int horseMode = 2;
    public int practiceMode = 3;
    public int freeStyleMode = 4;
    private bool advancedLocked = true;
    private bool showAdvancedRequirements;
    /// <summary>
    /// Size of the requirements window, computed from the screen in Start.
    /// </summary>
    private Vector2 windowWH;
    private bool triedToAuthenticate;
    public GameObject adSpace;
    /// <summary>
    /// Static, so it keeps its value when this scene reloads and the ad object is created only the
    /// first time.
    /// </summary>
    private static bool createAds = true;
    private bool useLargeFont;

    public virtual Rect RectAtCenter(int x1, int y1, int x2, int y2)
    {
        return new Rect(x1 - (x2 / 2), y1 - (y2 / 2), x2, y2);
    }

    public virtual void Update()
    {
        // While time is paused, all input here is ignored.
        if (Time.timeScale != 0)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.Quit();
            }
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    // While the requirements window is open, touches are skipped so buttons behind
                    // it do not fire.
                    if (this.showAdvancedRequirements)
                    {
                        continue;
                    }
                    if (this.playNormalButton.HitTest(touch.position))
                    {
                        Color color = this.playNormalButton.color;
                        color.a = 0.207f;
                        this.playNormalButton.color = color;
                        // 0 marks normal play; HiScoreGUI later shows the advanced table only when
                        // this is 1.
                        PlayerPrefs.SetInt("GameType", 0);
                        Application.LoadLevel("Game_Scene1");
                    }
                    if (this.playAdvancedButton.HitTest(touch.position))
                    {
                        if (!this.advancedLocked)
                        {
                            PlayerPrefs.SetInt("GameType", 1);
                            Color color2 = this.playAdvancedButton.color;
                            color2.a = 0.207f;
                            this.playAdvancedButton.color = color2;
                            Application.LoadLevel("Game_Scene1");
                        }
                        else
                        {
                            // A locked advanced button only opens the requirements window; it
                            // loads no scene.
                            this.showAdvancedRequirements = true;
                        }
                    }
                    if (this.settingsButton.HitTest(touch.position))
                    {
                        Color color3 = this.settingsButton.color;
                        color3.a = 0.207f;
                        this.settingsButton.color = color3;
                        Application.LoadLevel("Settings_Scene");
                    }
                    if (this.hiScoresButton.HitTest(touch.position))
                    {
                        Color color4 = this.hiScoresButton.color;
                        color4.a = 0.207f;
                        this.hiScoresButton.color = color4;
                        Application.LoadLevel("HiScore_Scene");
                    }
                }
            }
        }
    }

    public virtual void Start()
    {
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        if (createAds)
        {
            createAds = false;
            // Creates one copy of the ad prefab the first time any MainMenuGUI starts.
            UnityEngine.Object.Instantiate(this.adSpace);
        }
        // All four buttons start invisible at alpha 0; a touch raises one to 0.207 just before its
        // scene loads.
        Color color = this.playNormalButton.color;
        color.a = 0;
        this.playNormalButton.color = color;
        Color color2 = this.playAdvancedButton.color;
        color2.a = 0;
        this.playAdvancedButton.color = color2;
        Color color3 = this.settingsButton.color;
        color3.a = 0;
        this.settingsButton.color = color3;
        Color color4 = this.hiScoresButton.color;
        color4.a = 0;
        this.hiScoresButton.color = color4;
        // On 320 by 480 this gives a window of 200 by about 199.7 pixels.
        this.windowWH.x = Screen.width * 0.625f;
        this.windowWH.y = Screen.height * 0.416f;
        if (!PlayerPrefs.HasKey("UnLockedHands"))
        {
            // Starting the count at 1 makes the first hand unlocked in HiScoreGUI show
            // achvHandImages[0].
            PlayerPrefs.SetInt("UnLockedHands", 1);
        }
        // -1 means no game type has been chosen yet.
        PlayerPrefs.SetInt("GameType", -1);
        // A value of 1 means a score of at least numToUnlockAdvanced was recorded, so the lock
        // image is hidden and the advanced button works.
        if (PlayerPrefs.GetInt("AdvancedLocked") == 1)
        {
            this.advancedLocked = false;
            this.lockImage.enabled = false;
        }
        this.fadeOut = 0;
        this.exitDelay = 0f;
        // Sound and music default to on the first time the menu runs.
        if (!PlayerPrefs.HasKey("sound_setting"))
        {
            PlayerPrefs.SetInt("sound_setting", 1);
        }
        if (!PlayerPrefs.HasKey("music_setting"))
        {
            PlayerPrefs.SetInt("music_setting", 1);
        }
        this.useLargeFont = Screen.height > 500;
    }

    public virtual void makeBlipSound()
    {
        if (PlayerPrefs.GetInt("sound_setting") != 0)
        {
            UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(this.blipSound, base.transform.position, Quaternion.identity), 1f);
        }
    }

    public virtual void OnGUI()
    {
        if (this.useLargeFont)
        {
            GUI.skin = this.guiFont;
        }
        if (this.showAdvancedRequirements)
        {
            GUI.Window(1, new Rect((Screen.width * 0.5f) - (this.windowWH.x / 2f), (Screen.height * 0.5f) - (this.windowWH.y / 2f), this.windowWH.x, this.windowWH.y), new GUI.WindowFunction(this.RequirementsWindow), string.Empty);
        }
    }

    public virtual void RequirementsWindow(int id)
    {
        GUI.Box(new Rect(0, 0, this.windowWH.x, this.windowWH.y), string.Empty);
        GUI.Box(new Rect(0, 0, this.windowWH.x, this.windowWH.y), string.Empty);
        GUI.Box(new Rect(0, 0, this.windowWH.x, this.windowWH.y), "How To Unlock");
        // The message is built from numToUnlockAdvanced, so it follows any change to the
        // threshold.
        GUI.Label(new Rect(15f, 30f, this.windowWH.x - 30f, 150f), "To unlock advanced play you must score a " + numToUnlockAdvanced + " or better on normal play.");
        // The Ok button is a quarter of the window wide, centred, and placed 50 pixels above its
        // bottom edge.
        if (GUI.Button(new Rect(this.windowWH.x * 0.375f, (this.windowWH.y - 50f), this.windowWH.x * 0.25f, 30f), "Ok"))
        {
            this.showAdvancedRequirements = false;
        }
    }
}
