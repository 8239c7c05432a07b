/*
 * Shows the five saved high scores for either the normal or the advanced table, asks for a name
 * when the previous scene flagged a fresh high score, and slides in an achievement banner if that
 * score unlocked a hand. Start reads the mode, current score and the newScore flag from
 * PlayerPrefs, picks the table from "GameType" and calls SetUpScores. SetUpScores fills the
 * ScoreRow labels; for the row at "newScoreIndex" it runs CheckForUnlock and raises
 * keyboardWindow. OnGUI then shows a prompt whose Ok button starts the OpenKeyboard coroutine,
 * which saves the name and, if an unlock was flagged, starts ShowAchievment repeating. Update
 * swaps tables on touch and leaves on Escape or the back button.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HiScoreGUI : MonoBehaviour
{
    public GUISkin guiFont;
    public Texture[] backgroundImages;
    public GUITexture bgImage;
    public GUITexture backButton;
    public GUITexture normalScores;
    public GUITexture advancedScores;
    public GUITexture leaderBoards;
    public ScoreRow[] myScoreRows;
    public Transform achievmentBar;
    /// <summary>
    /// X coordinates of achievmentBar: it waits at the start value, slides to the middle value,
    /// pauses, then slides to the end value.
    /// </summary>
    public float achvStartPos = 1.5f;
    public float achvMiddlePos = 0.5f;
    public float achvEndPos = -0.5f;
    /// <summary>
    /// Seconds added up by ShowAchievment and used directly as the Lerp parameter; Lerp clamps it
    /// to 0..1, so each slide takes one second. It is reset to 0 at each phase change.
    /// </summary>
    private float lerpTime;
    private bool moveToMiddle = true;
    private bool moveToEnd;
    /// <summary>
    /// Set by CheckForUnlock and consumed by OpenKeyboard, which starts the banner once the name is
    /// saved.
    /// </summary>
    private bool showAchievment;
    public GUITexture handImage;
    public Texture[] achvHandImages;
    /// <summary>
    /// Makes sure at most one row per SetUpScores pass is treated as the new score.
    /// </summary>
    public bool foundcurrentscore;
    public int currentscore;
    /// <summary>
    /// 1 when the previous scene stored a new high score; SetUpScores highlights a row only while
    /// this is 1.
    /// </summary>
    private int newScore;
    private bool showNormalScores = true;
    private int normalImageIndex = 0;
    private int advImageIndex = 1;
    public static int threePointMode = 1;
    public static int horseMode = 2;
    public static int practiceMode = 3;
    public static int freeStyleMode = 4;
    public static UnityScript.Lang.Array freeStyle_HiScores;
    public static UnityScript.Lang.Array horseMode_HiScores;
    public static UnityScript.Lang.Array threePoint_HiScores;
    private bool finishedLoading = true;
    public bool keyboardWindow;
    private bool useLargeFont;
    private iPhoneKeyboard keyboard;
    /// <summary>
    /// These three are captured in SetUpScores so ShowHighScore can hand them to OpenKeyboard
    /// later.
    /// </summary>
    private string saveKey;
    private int nameIndex;
    private int saveScore;
    public object gameMode;
    public int fadeIn;
    public int fadeOut;
    public string nextScene;
    public GameObject blipSound;

    /// <summary>
    /// Replaces all three static tables with new empty arrays; being static, every HiScoreGUI
    /// instance sees the change.
    /// </summary>
    public static void initTables()
    {
        freeStyle_HiScores = new UnityScript.Lang.Array();
        horseMode_HiScores = new UnityScript.Lang.Array();
        threePoint_HiScores = new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Builds an x2 by y2 rect centred on (x1, y1) using integer halving, e.g. (100, 100, 31, 21)
    /// gives x 85, y 90.
    /// </summary>
    public virtual Rect RectAtCenter(int x1, int y1, int x2, int y2)
    {
        return new Rect(x1 - (x2 / 2), y1 - (y2 / 2), x2, y2);
    }

    public virtual void Update()
    {
        // Escape gives the back button its pressed alpha of 0.207 and loads the main menu.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Color color = this.backButton.color;
            color.a = 0.207f;
            this.backButton.color = color;
            Application.LoadLevel("MainMenu_Scene");
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            // Only touches in the Began phase count, so a finger held on a button acts once.
            if (touch.phase == TouchPhase.Began)
            {
                if (this.backButton.HitTest(touch.position))
                {
                    Color color3 = this.backButton.color;
                    color3.a = 0.207f;
                    this.backButton.color = color3;
                    Application.LoadLevel("MainMenu_Scene");
                }
                // Choosing normal hides the advanced highlight (alpha 0), highlights normal, swaps
                // the background and reloads the rows from the normal keys.
                if (this.normalScores.HitTest(touch.position))
                {
                    Color color4 = this.advancedScores.color;
                    color4.a = 0;
                    this.advancedScores.color = color4;
                    Color color5 = this.normalScores.color;
                    color5.a = 0.207f;
                    this.normalScores.color = color5;
                    this.showNormalScores = true;
                    this.bgImage.texture = this.backgroundImages[this.normalImageIndex];
                    this.SetUpScores();
                }
                // Mirror of the normal branch for the advanced table.
                if (this.advancedScores.HitTest(touch.position))
                {
                    Color color6 = this.normalScores.color;
                    color6.a = 0;
                    this.normalScores.color = color6;
                    Color color7 = this.advancedScores.color;
                    color7.a = 0.207f;
                    this.advancedScores.color = color7;
                    this.showNormalScores = false;
                    this.bgImage.texture = this.backgroundImages[this.advImageIndex];
                    this.SetUpScores();
                }
            }
        }
    }

    public virtual void Start()
    {
        // Autorotation is turned off for all four orientations, so the on-screen name keyboard
        // keeps the current orientation.
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        // All four buttons start invisible at alpha 0; only the active table button is raised to
        // 0.207 below.
        Color color = this.backButton.color;
        color.a = 0;
        this.backButton.color = color;
        Color color2 = this.normalScores.color;
        color2.a = 0;
        this.normalScores.color = color2;
        Color color3 = this.advancedScores.color;
        color3.a = 0;
        this.advancedScores.color = color3;
        Color color4 = this.leaderBoards.color;
        color4.a = 0;
        this.leaderBoards.color = color4;
        // Stops any ShowAchievment repeat still running and parks the bar at its start x.
        this.CancelInvoke("ShowAchievment");
        this.showAchievment = false;
        Vector3 position = this.achievmentBar.position;
        position.x = this.achvStartPos;
        this.achievmentBar.position = position;
        this.gameMode = PlayerPrefs.GetInt("gameMode");
        this.currentscore = PlayerPrefs.GetInt("currentscore");
        this.newScore = PlayerPrefs.GetInt("newScore");
        // The stored flag is cleared so a later visit does not prompt again, while the field keeps
        // the old value for the SetUpScores call below.
        PlayerPrefs.SetInt("newScore", 0);
        // "GameType" 1 selects the advanced table; any other value, including the -1 MainMenuGUI
        // stores, shows the normal one.
        if (PlayerPrefs.GetInt("GameType") == 1)
        {
            Color color6 = this.advancedScores.color;
            color6.a = 0.207f;
            this.advancedScores.color = color6;
            this.showNormalScores = false;
            this.bgImage.texture = this.backgroundImages[this.advImageIndex];
        }
        else
        {
            Color color7 = this.normalScores.color;
            color7.a = 0.207f;
            this.normalScores.color = color7;
            this.showNormalScores = true;
            this.bgImage.texture = this.backgroundImages[this.normalImageIndex];
        }
        this.keyboardWindow = false;
        // Screens taller than 500 pixels switch OnGUI to the guiFont skin.
        this.useLargeFont = Screen.height > 500;
        this.SetUpScores();
        // This reads the 0 stored above, so SetUpScores calls from Update later highlight no row.
        this.newScore = PlayerPrefs.GetInt("newScore");
    }

    public virtual void makeBlipSound()
    {
        // When sound is on, a copy of the blip prefab is spawned here and destroyed after one
        // second.
        if (PlayerPrefs.GetInt("sound_setting") != 0)
        {
            UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(this.blipSound, base.transform.position, Quaternion.identity), 1f);
        }
    }

    public virtual void SetUpScores()
    {
        int index;
        this.foundcurrentscore = false;
        this.gameMode = PlayerPrefs.GetInt("gameMode");
        int numberOfEntries = 5;
        // Keys are "Advanced score0" to "Advanced score4" for the advanced table, and " Your Best
        // Scores score0" and so on, leading space included, for the normal one.
        string scoreKey = (!this.showNormalScores ? "Advanced " : " Your Best Scores ") + "score";
        for (index = 0; index < numberOfEntries; index++)
        {
            if (!PlayerPrefs.HasKey(scoreKey + index))
            {
                // Missing entries are seeded with "0,No Score" so the Split below always yields
                // two parts.
                PlayerPrefs.SetString(scoreKey + index, "0,No Score");
            }
            // Entries are stored as "score,name": "95,ABC" gives score 95 and name "ABC".
            int score = UnityBuiltins.parseInt(PlayerPrefs.GetString(scoreKey + index).Split(',')[0]);
            string playerName = PlayerPrefs.GetString(scoreKey + index).Split(',')[1];
            // The highlighted row needs newScore at 1, its index equal to "newScoreIndex", and no
            // row already found in this pass.
            if ((((this.newScore == 1) && (index == PlayerPrefs.GetInt("newScoreIndex"))) && !this.foundcurrentscore))
            {
                this.CheckForUnlock(score);
                this.foundcurrentscore = true;
                this.saveKey = scoreKey;
                this.nameIndex = index;
                this.saveScore = score;
                this.keyboardWindow = true;
                this.myScoreRows[index].myName.material.color = Color.yellow;
                this.myScoreRows[index].myScore.material.color = Color.yellow;
                // The name label is left unchanged in this branch; OpenKeyboard fills it in once
                // the player types a name.
                this.myScoreRows[index].myScore.text = GameScript.padLargeNumber(score);
                // A score of numToUnlockAdvanced (80) or more in either table sets
                // "AdvancedLocked" to 1, which MainMenuGUI reads as advanced play being unlocked.
                if (score >= MainMenuGUI.numToUnlockAdvanced)
                {
                    PlayerPrefs.SetInt("AdvancedLocked", 1);
                }
            }
            else
            {
                this.myScoreRows[index].myName.material.color = Color.white;
                this.myScoreRows[index].myScore.material.color = Color.white;
                this.myScoreRows[index].myName.text = playerName;
                this.myScoreRows[index].myScore.text = GameScript.padLargeNumber(score);
                if (score >= MainMenuGUI.numToUnlockAdvanced)
                {
                    PlayerPrefs.SetInt("AdvancedLocked", 1);
                }
            }
        }
    }

    /// <summary>
    /// Awards each milestone once, guarded by its own PlayerPrefs flag: advanced score of 50 or
    /// more, normal score of 100 and of 120, and 1000 total points in either table. Each award
    /// increments "UnLockedHands" and shows achvHandImages[UnLockedHands - 2], so with the count
    /// starting at 1 the first award shows image 0. If several milestones are met in one call, the
    /// count rises by each of them and the last image shown wins.
    /// </summary>
    public virtual void CheckForUnlock(int score)
    {
        int unlockedHands = PlayerPrefs.GetInt("UnLockedHands");
        if ((!this.showNormalScores && (score >= 50)) && (PlayerPrefs.GetInt("Advanced50") == 0))
        {
            MonoBehaviour.print("unlock 50");
            unlockedHands++;
            PlayerPrefs.SetInt("UnLockedHands", unlockedHands);
            PlayerPrefs.SetInt("Advanced50", 1);
            this.handImage.texture = this.achvHandImages[unlockedHands - 2];
            this.showAchievment = true;
        }
        if (this.showNormalScores)
        {
            if ((score >= 100) && (PlayerPrefs.GetInt("Noraml100") == 0))
            {
                MonoBehaviour.print("unlock 100");
                unlockedHands++;
                PlayerPrefs.SetInt("UnLockedHands", unlockedHands);
                PlayerPrefs.SetInt("Noraml100", 1);
                this.handImage.texture = this.achvHandImages[unlockedHands - 2];
                this.showAchievment = true;
            }
            if ((score >= 120) && (PlayerPrefs.GetInt("Noraml120") == 0))
            {
                MonoBehaviour.print("unlock 120");
                unlockedHands++;
                PlayerPrefs.SetInt("UnLockedHands", unlockedHands);
                PlayerPrefs.SetInt("Noraml120", 1);
                this.handImage.texture = this.achvHandImages[unlockedHands - 2];
                this.showAchievment = true;
            }
        }
        // Read from PlayerPrefs and not changed here, so this check does not depend on the score
        // argument.
        int totalPoints = PlayerPrefs.GetInt("TotalPoints");
        // 1000 total points across games.
        if ((totalPoints >= 1000) && (PlayerPrefs.GetInt("Total1000") == 0))
        {
            MonoBehaviour.print("unlock 1000");
            unlockedHands++;
            PlayerPrefs.SetInt("UnLockedHands", unlockedHands);
            PlayerPrefs.SetInt("Total1000", 1);
            this.handImage.texture = this.achvHandImages[unlockedHands - 2];
            this.showAchievment = true;
        }
    }

    /// <summary>
    /// Runs repeatedly through InvokeRepeating. Phase one slides the bar from start to middle
    /// within the first second, then holds it until lerpTime passes 3 seconds; phase two slides it
    /// from middle to end within a second and stops after 2 seconds.
    /// </summary>
    public virtual void ShowAchievment()
    {
        this.lerpTime += Time.deltaTime;
        if (this.moveToMiddle)
        {
            float x = Mathf.Lerp(this.achvStartPos, this.achvMiddlePos, this.lerpTime);
            Vector3 position = this.achievmentBar.position;
            position.x = x;
            this.achievmentBar.position = position;
        }
        if (this.lerpTime > 3f)
        {
            this.moveToMiddle = false;
            this.moveToEnd = true;
            this.lerpTime = 0f;
        }
        if (this.moveToEnd)
        {
            float x = Mathf.Lerp(this.achvMiddlePos, this.achvEndPos, this.lerpTime);
            Vector3 position = this.achievmentBar.position;
            position.x = x;
            this.achievmentBar.position = position;
        }
        // Restores the flags and timer so the next run begins again with phase one, then stops the
        // repeat.
        if (((this.lerpTime > 2f) && !this.moveToMiddle) && this.moveToEnd)
        {
            this.moveToEnd = false;
            this.moveToMiddle = true;
            this.lerpTime = 0f;
            this.CancelInvoke("ShowAchievment");
        }
    }

    public virtual void OnGUI()
    {
        if (this.useLargeFont)
        {
            GUI.skin = this.guiFont;
        }
        if (this.keyboardWindow)
        {
            // A window half the screen wide and 0.4 of its height, centred: on 640 by 960 it is
            // 320 by 384 at (160, 288).
            GUI.Window(0, new Rect(((Screen.width / 2) - ((Screen.width * 0.5f) / 2f)), ((Screen.height / 2) - ((Screen.height * 0.4f) / 2f)), (Screen.width * 0.5f), (Screen.height * 0.4f)), new GUI.WindowFunction(this.ShowHighScore), string.Empty);
        }
    }

    public virtual void ShowHighScore(int id)
    {
        GUI.Box(new Rect(0, 0, (Screen.width * 0.5f), (Screen.height * 0.4f)), string.Empty);
        GUI.Box(new Rect(0, 0, (Screen.width * 0.5f), (Screen.height * 0.4f)), string.Empty);
        GUI.Box(new Rect(0, 0, (Screen.width * 0.5f), (Screen.height * 0.4f)), "NEW HIGHSCORE");
        GUI.Label(new Rect(20f, 40f, (Screen.width * 0.4f), (Screen.height * 0.3f)), "NEW HIGHSCORE! \n\nPlease press 'Ok' then enter your name");
        // The Ok button is centred horizontally and sits 0.15 screen heights above the window's
        // bottom edge.
        if (GUI.Button(new Rect(((Screen.width * 0.5f) / 2f) - ((Screen.width * 0.15f) / 2f), (Screen.height * 0.4f) - (Screen.height * 0.15f), (Screen.width * 0.15f), (Screen.height * 0.08f)), "Ok"))
        {
            // Hiding the window first stops it drawing over the keyboard and prevents a second
            // coroutine from starting on a later frame.
            this.keyboardWindow = false;
            this.StartCoroutine_Auto(this.OpenKeyboard(this.saveKey, this.nameIndex, this.saveScore));
        }
    }

    /// <summary>
    /// Opens the on-screen keyboard and polls it every 0.1 seconds, cutting the text back to its
    /// first 10 characters whenever it grows longer. When the keyboard reports done, the name goes
    /// to the row label and is saved as "score,name" under the table's key.
    /// </summary>
    public virtual IEnumerator OpenKeyboard(string key, int index, int theScore)
    {
        this.keyboard = iPhoneKeyboard.Open(string.Empty, iPhoneKeyboardType.Default, false, false, false, false, "Enter Name, up to 10 characters");
        while (!this.keyboard.done)
        {
            yield return new WaitForSeconds(0.1f);
            if (this.keyboard.text.Length > 10)
            {
                string shortened = this.keyboard.text.Substring(0, 10);
                this.keyboard.text = shortened;
            }
        }
        this.myScoreRows[index].myName.text = this.keyboard.text;
        PlayerPrefs.SetString(key + index, theScore + "," + this.keyboard.text);
        if (this.showAchievment)
        {
            this.showAchievment = false;
            // The banner starts half a second after the name is saved and repeats at the frame
            // time measured at this moment.
            this.InvokeRepeating("ShowAchievment", 0.5f, Time.deltaTime);
        }
    }
}
