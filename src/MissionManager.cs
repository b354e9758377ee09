/*
 * Runs one hunting mission scene from setup to result. Awake resets the per-mission PlayerPrefs
 * flags and switches off every EnemySpawner. Start then reads the mission settings from
 * MissionData, turns on a random few spawners, shows the objective UI and starts a coroutine that
 * keeps reshuffling the spawners and spawning enemies. Each frame, Update turns the ispause and
 * isresume flags into PauseGame and ResumeGame calls, runs the shield slow-motion and the
 * countdown, refills enemies, and checks loss signals set by other scripts. Kills and misses come
 * in through public methods, and every ending goes through Gameover, which picks win or loss,
 * stores the results and loads scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using ChartboostSDK;

/// <summary>
/// Other scripts and this class's own handlers reach the scene's single copy through the static
/// Instance property.
/// </summary>
public class MissionManager : MonoBehaviour {

    public AdManager Admanager;

    public AudioClip Button_Sound;
    public AudioClip Game_lose_sound;
    public AudioClip Boatcracking;

    /// <summary>
    /// Taken from this GameObject in Awake; every button handler plays its click sound through it,
    /// so those handlers depend on Awake having already run.
    /// </summary>
    AudioSource My_audiosource;

    /// <summary>
    /// Set once the lose object is active, so the lose and cracking sounds play a single time and
    /// not on every frame after that.
    /// </summary>
    public bool YOU_LOSE_SOUND = false;


    public GameObject YOULOSE_G_OBJ;
    public GameObject Blood_on_Screen;

    GameObject TutorialManager;

    /// <summary>
    /// Start clears this flag. Update then reloads missionTime and targetHunt from MissionData
    /// once, 2.2 seconds after Start, and sets it again. Any change to targetHunt made before that
    /// point is replaced by the MissionData value.
    /// </summary>
    bool dataDone = false;

    public GameObject MDEER;

    /// <summary>
    /// Other scripts set these three flags. Update checks each of them every frame and, if the game
    /// is not yet over, ends it as a loss with the matching reason: MDeer_Killed_by_you,
    /// DeerKilledByAnimnal or MDeerEscaped.
    /// </summary>
    public bool MDeer_DIE = false;

    public bool MDeer_KilledByEnemy = false;

    public bool MDeer_Escaped = false;

    /// <summary>
    /// None means no outcome has been chosen yet. Gameover works out an outcome from the mission
    /// condition only while the tag is None, so a path that sets YouLost first keeps its own lost
    /// reason.
    /// </summary>
    public enum GameoverTag
    {
        None = 0,
        YouWon = 1,
        YouLost = 2,
    }
    public GameoverTag gameoverTag = GameoverTag.None;

    /// <summary>
    /// On a loss this value is saved to PlayerPrefs as its member name through ToString, so
    /// renaming a member changes the stored text.
    /// </summary>
    public enum GameLostReason
    {
        DeerKilledByAnimnal = 0,
        MDeerEscaped = 1,
        Default = 2,
        YouKilled = 3,
        TargetsNotKilled = 4,
        TimeOver = 5,
        NotEnoughHeadShot = 6,
        NotEnoughHeartShot = 7,
        YouMissed_3_Shot = 8,
        YouMissed_3_C_Shot = 9,
        TargetsEscaped = 10,
        MDeer_Killed = 11,
        MDeer_Killed_by_you = 12
    }
    public GameLostReason gameLostReason = GameLostReason.Default;

    /// <summary>
    /// Awake fills this with every spawner while they are still active. UniqueRandom returns
    /// indexes into this array, so its order decides which spawner each random number picks.
    /// </summary>
    [HideInInspector]
    public EnemySpawner[] enemySpawners;

    /// <summary>
    /// SelectRandomSpawners rebuilds this with FindObjectsOfType, which only returns active
    /// objects, so it holds just the spawners that are switched on at that moment.
    /// </summary>
    [HideInInspector]
    public EnemySpawner[] activeSpawners;

    /// <summary>
    /// Nothing in this class adds to this list. EnemyGotShot removes the shot enemy, the spawn and
    /// refill checks compare its Count with targetHunt, and stopEnemies and ResumeEnemies expect
    /// every entry to have an Animation component.
    /// </summary>
    [HideInInspector] 
    public List<GameObject> enemies;

    /// <summary>
    /// Seconds left in the mission. Update only counts it down while the time scale is exactly 1
    /// and at least 4 seconds have passed since Start.
    /// </summary>
    public float missionTime;

    /// <summary>
    /// Kills still needed. It starts at MissionData's targetHunt and drops by one for each counted
    /// kill. Progress is shown as the absolute difference from the start value: with 5 needed and 2
    /// left, the text reads "3/5".
    /// </summary>
    public int targetHunt;

    public int headShotCount;
    public int heartShotCount;
    public int targerEscaped;
    public int shotMissed;
    public int C_shotMissed;

    /// <summary>
    /// Only the SetMax method that matches the active condition is called in Start; the other
    /// limits stay at 0.
    /// </summary>
    int maxHeadShot;
    int maxHeartShot;
    int maxTargetEscaped;
    int max_C_ShotMissed;
    int maxShotMissed;

    /// <summary>
    /// Time.time when Start ran. The 2.2-second data reload, the 4-second countdown start and the
    /// 5-second time-over check are all measured from this value.
    /// </summary>
    private float missionStartTime = 0f;
    private float tutTime = 0f;

    public Text MissionConditionText, SharkSpeedText, missionTimeText, missionTargetsText, missionNoText, popUpText, coinsCurrencyText;

    [HideInInspector]
    public Image missionObjectiveUIPanel, gameWonImage, gameLostImage, defaultObjective, headShot, HeartShot, DontMissTargets, Dont_Miss_3_Shot, Dont_Miss_3_C_Shot;

    public bool gameOver = false;

    [HideInInspector]
    public GameObject[] Music;

    [HideInInspector]
    public GameObject Settingpanel;
    [HideInInspector]
    public GameObject btn_pause;
    [HideInInspector]
    public GameObject pause_screen;
    [HideInInspector]
    public GameObject btn_resume;
    [HideInInspector]
    public GameObject btn_mainmenu;
    [HideInInspector]
    public GameObject player;

    [HideInInspector]
    public GameObject btn_shop;
    [HideInInspector]
    public GameObject shopWindow;

    [HideInInspector]
    public GameObject btn_Shield;
    [HideInInspector]
    public GameObject sheild;
    [HideInInspector]
    public GameObject Btn_Shieldrewarded;
    public GameObject LuckyPoints;

    /// <summary>
    /// True during the shield window. While it is set, Update forces the time scale to 0.25, and
    /// the shield coroutine sets it back to 1.
    /// </summary>
    private bool sheild_On = false;


    /// <summary>
    /// Each flag makes its timer colour apply only once. A 25-second timer turns green at once,
    /// yellow at 20 and red at 10. A 15-second timer applies yellow and then red in the same frame,
    /// so it shows red.
    /// </summary>
    private bool yellow, green, red;

    public GameObject WaterWall;

    public bool isMusic = true;

    static MissionManager instance;

    bool ispause = false;
    bool isresume = false;

    /// <summary>
    /// Starts at 1, which blocks a refill. Update clears it once more than one enemy exists, so
    /// each refill needs the enemy count to rise above one before another can happen.
    /// </summary>
    private int enemiesRefilled = 1;

    /// <summary>
    /// Finds the scene's MissionManager the first time it is asked for and keeps it in the static
    /// field. It gives null if no such component is in the scene.
    /// </summary>
    public static MissionManager Instance
    {
        get
        {
            if (instance == null)
            {

                instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;
            }
            return instance;
        }
    }



    /// <summary>
    /// Shows the shop and sets ispause, so the next Update calls PauseGame. OnShopBack hides the
    /// shop without changing ispause; only Onclick_resume clears it.
    /// </summary>
    public void ShopimGamePlay()
    {
        shopWindow.SetActive(true);
        ispause = true;

    }

    public void OnShopBack()
    {

        My_audiosource.PlayOneShot(Button_Sound);
        shopWindow.SetActive(false);
    }

    /// <summary>
    /// Shows the settings panel and asks the AdManager for an interstitial, without setting any
    /// pause flag.
    /// </summary>
    public void OnClickSetting()
    {
        My_audiosource.PlayOneShot(Button_Sound); 
        Settingpanel.SetActive(true);

        Admanager.ShowAdMobInterstitial();

    }

    public bool rewardedVedioCheck_on = false;

    /// <summary>
    /// Sets rewardedVedioCheck_on before calling Onclick_pause, so that pause shows a rewarded ad
    /// in place of the interstitial. It also writes the add-shield status to the RewaredStatus
    /// pref.
    /// </summary>
    public void SheildOnRewardedVedioAds()
    {

        Instance.rewardedVedioCheck_on = true;

        Instance.Onclick_pause();

        PlayerPrefs.SetString(SharedPreferences.RewaredStatus, SharedPreferences.AddRewardShield);

        Debug.LogError("Active Shield Button if Vedio Rewarded Vedio Played ");
    }

    /// <summary>
    /// Hides both shield buttons so the shield can't be started again while it runs. It then shows
    /// the shield with a 6-unit upward punch tween over 1 second and starts the shield timer.
    /// </summary>
    public void SheildOn()
    {

        btn_Shield.SetActive(false);
        Btn_Shieldrewarded.SetActive(false);

        sheild_On = true;


        sheild.SetActive(true);

        iTween.PunchPosition(sheild , new Vector3 (0f , 6f, 0f) , 1f);
        StartCoroutine(OnShiledTimerWaitForSeconds());

        Debug.Log("On Click Sheild SheildOn");
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so at the 0.25 time scale Update sets while the shield
    /// is on, these 4 seconds last about 16 real seconds.
    /// </summary>
    IEnumerator OnShiledTimerWaitForSeconds()
    {
        yield return new WaitForSeconds(4f);

        sheild_On = false;


        // Once sheild_On is false, Update stops forcing 0.25, so this speed holds.
        Time.timeScale = 1f;

        sheild.SetActive(false);
        // Setting the pref to "false" stops Update from showing the shield button again. Only the
        // rewarded shield button is shown after this.
        PlayerPrefs.SetString(SharedPreferences.Shieldenabled, "false");



        Btn_Shieldrewarded.SetActive(true);
       
    }

    public void PurchasingShield()
    {

                
    }

    /// <summary>
    /// Despite the name, this turns music off. It writes MusicOff "true" and shows Music[1] in
    /// place of Music[0]; the pref is written even when music was already off. Onclick_pause reads
    /// the same pref to set the icons. Music must have at least two entries.
    /// </summary>
    public void OnMusic(){
        Debug.Log("OnMusic");
        if(isMusic)
        {
            My_audiosource.PlayOneShot(Button_Sound);
            Music[1].SetActive(true);
            Music[0].SetActive(false);
            isMusic=false;
        }
        PlayerPrefs.SetString("MusicOff","true");
    }

    /// <summary>
    /// The reverse of OnMusic: it turns music on and writes MusicOff "false".
    /// </summary>
    public void OFFMusic()
    {
        Debug.Log("OFFMusic");
        if(!isMusic)
        {
            My_audiosource.PlayOneShot(Button_Sound);
            Music[1].SetActive(false);
            Music[0].SetActive(true);
            isMusic = true;
        }
        PlayerPrefs.SetString("MusicOff","false");
    }


	/// <summary>
	/// Resets the per-mission prefs so results left over from a previous mission can't trigger
	/// Update. That covers PLAYER_LOSE and the missionTimeOver guard.
	/// </summary>
	void Awake () {

        TutorialManager = GameObject.Find("TutorialManager");
        Admanager = GameObject.Find("AdManager").GetComponent<AdManager>();

        PlayerPrefs.SetInt("missionTimeOver", 0);
        PlayerPrefs.SetString("GameoverTag" , gameoverTag.ToString());

        PlayerPrefs.SetString("PLAYER_LOSE", "NO");
        PlayerPrefs.SetInt("LuckyPointCounter", 0);
        // The spawners must be collected before they are switched off, because FindObjectsOfType
        // skips inactive objects. Each one is set to spawn at most one enemy and starts switched
        // off.
        enemySpawners = FindObjectsOfType<EnemySpawner>();

        foreach (EnemySpawner spawner in enemySpawners)
        {
            spawner.doSpawning = false;
            spawner.MaxObject = 1;
            spawner.gameObject.SetActive(false);
        }

        defaultObjective.gameObject.SetActive(false);
        headShot.gameObject.SetActive(false);
        DontMissTargets.gameObject.SetActive(false);
        Dont_Miss_3_Shot.gameObject.SetActive(false);
        Dont_Miss_3_C_Shot.gameObject.SetActive(false);

        missionObjectiveUIPanel.gameObject.SetActive(false);

        gameWonImage.gameObject.SetActive(false);

        gameLostImage.gameObject.SetActive(false);

        popUpText.text = string.Empty;

        My_audiosource = GetComponent<AudioSource>();
        // Asks the SDK to load an interstitial ahead of time.
        Chartboost.cacheInterstitial(CBLocation.Default);

	}

    void Start()
    {
        // Missions 0 and 1, or thisLevel 1, are tutorial runs: the tutorial starts and the
        // objective panel stays hidden. Otherwise mobile input is turned on directly.
        // Onclick_pause and Update use the same test.
        if (PlayerPrefs.GetInt("NextMissionNum") == 0 || PlayerPrefs.GetInt("NextMissionNum") == 1 || PlayerPrefs.GetInt("thisLevel") == 1)
        {
            TutorialManager.GetComponent<TutorialController>().StartTutorial();
            missionObjectiveUIPanel.gameObject.SetActive(false);
            tutTime = Time.time;
        }
        else
        {
            player.GetComponent<FPSInputControllerMobile>().enabled = true;
            missionObjectiveUIPanel.gameObject.SetActive(true);

        }

        // Saves the coin balance at mission start under PlayerScore.
        PlayerPrefs.SetInt(SharedPreferences.PlayerScore , PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));

        dataDone = false;
        missionStartTime = Time.time;

        missionTime = MissionData.Instance.missionTime;
        Debug.Log("*****!!!\tMission Time:\t" + missionTime);
        targetHunt = MissionData.Instance.targetHunt;

        SharkSpeedText.text = "Shark Attack Speed : " + MissionData.Instance.EnemySharkSpeed;

       // Seconds are padded with a zero only when they are 9 or less. 95 seconds gives "01:35" and
       // 65 gives "01:05". The single leading "0" only fits limits under 10 minutes; 600 seconds
       // shows "010:00".
       if ((int)(missionTime) % 60 > 9)
            popUpText.text = "Taeget of Wild Animals : " + targetHunt + "\nTime Limit: 0" + (int)(missionTime / 60f) + ":" + (int)(missionTime) % 60;
        else
            popUpText.text = "Taeget of Wild Animals : " + targetHunt + "\nTime Limit : 0" + (int)(missionTime / 60f) + ":0" + (int)(missionTime) % 60;

        // HeadShot and DontLettargetToPass missions use three spawners at a time, and every other
        // condition uses two. The spawn coroutine uses the same rule.
        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.HeadShot || 
            MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.DontLettargetToPass)
        {
            SelectRandomSpawners(3);
        }
        else
        {
            SelectRandomSpawners(2);
        }

        SpawnEnemy();


        // The range, in seconds, of the random wait between spawn rounds. Every branch below sets
        // it to 10–15.
        Vector2 interval = new Vector2(10f, 15f);

        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.DefendYourMDeer)
        {
            MissionConditionText.text = "You must survive in this";
            defaultObjective.gameObject.SetActive(true);
            
            Debug.Log("@--> GameOverCondition = " + MissionData.GameOverCondition.DefendYourMDeer);
        }

        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.HeadShot)
        {
            MissionConditionText.text = "Only shark's Head shot count ";
            headShot.gameObject.SetActive(true);
            interval = new Vector2(10f, 15f);
            SetMaxHeadShot();
        }

        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.HeartShot)
        {
            HeartShot.gameObject.SetActive(true);
            MissionConditionText.text = "Only shark's Head shot count ";
            interval = new Vector2(10f, 15f);
            SetMaxHeartShot();
        }

        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.DontLettargetToPass)
        {
            DontMissTargets.gameObject.SetActive(true);
            MissionConditionText.text = "Dont miss any shark";
            interval = new Vector2(10f, 15f);
            SetMaxTargetPassed();
        }

        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.Dont_Miss_3_Shot)
        {
            Dont_Miss_3_Shot.gameObject.SetActive(true);
            MissionConditionText.text = "Dont Miss 3 Shot in mission ";
            SetMaxShotMissed();
        }

        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.Dont_Miss_3_C_Shot)
        {
            Dont_Miss_3_C_Shot.gameObject.SetActive(true);
            MissionConditionText.text = "Dont Miss 3 Consective Shot in mission ";
            SetMax_C_ShotMissed();
        }

        // Unlike the popup, this text doesn't pad the seconds, so 65 seconds shows "01:5". Update
        // rewrites it with padding once the countdown begins.
        missionTimeText.text = "0" + (int)(missionTime / 60f) + ":" + (int)(missionTime) % 60;
        // targetHunt still equals MissionData's value here, so this always shows "0/N".
        missionTargetsText.text = Mathf.Abs((targetHunt - MissionData.Instance.targetHunt)) + "/" + MissionData.Instance.targetHunt;
        missionNoText.text = MissionData.Instance.missionNum.ToString();


        gameOver = false; 

        UpdateCoinsCurrencyUI();

        // Starts the spawn loop, which keeps restarting itself.
        StartCoroutine(SpawnEnemyAfterInterval(interval));
    }

    /// <summary>
    /// Update calls this every frame while ispause is set, so the game stays frozen until
    /// Onclick_resume clears the flag.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0f;

        btn_pause.SetActive(false);
        pause_screen.SetActive(true);

        player.GetComponent<FPSInputControllerMobile>().enabled = false;
        player.GetComponent<FPSController>().enabled = false;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;

        btn_pause.SetActive(true);
        pause_screen.SetActive(false);

        player.GetComponent<FPSController>().enabled = true;
        player.GetComponent<FPSInputControllerMobile>().enabled = true;

    }

    /// <summary>
    /// During a tutorial run this does nothing until the tutorial reports gameStart. Otherwise it
    /// sets ispause, freezes enemy animations and shows an ad. The rewarded-ad flag is used once
    /// and then reset, so the next pause shows an interstitial again.
    /// </summary>
    public void Onclick_pause () {


        if ((PlayerPrefs.GetInt("NextMissionNum") == 0 || PlayerPrefs.GetInt("NextMissionNum") == 1 || PlayerPrefs.GetInt("thisLevel") == 1) &&
            !GameObject.Find("TutorialManager").GetComponent<TutorialController>().gameStart)
        {
            return;
        }

        ispause = true;
        My_audiosource.PlayOneShot(Button_Sound);

        stopEnemies();

        if (!rewardedVedioCheck_on)
        {
            Admanager.ShowAdMobInterstitial();
        }
        else
        {
            rewardedVedioCheck_on = false;
            Admanager.ShowRewardedAds();
        }

            // Sets the music icons to match the stored MusicOff pref each time the game is paused.
            if (PlayerPrefs.GetString("MusicOff") == "true")
            {
                Music[0].SetActive(false);
                Music[1].SetActive(true);
                isMusic = false;
            }
            else if (PlayerPrefs.GetString("MusicOff") != "true")
            {
                Music[0].SetActive(true);
                Music[1].SetActive(false);
                isMusic = true;
            }

           


	}

    /// <summary>
    /// Turns off each enemy's Animation component; ResumeEnemies turns them back on.
    /// </summary>
    void stopEnemies()
    {
        foreach (GameObject enemy in enemies)
        {
            enemy.transform.GetComponent<Animation>().enabled = false;
        }
    }

    void ResumeEnemies()
    {
        foreach (GameObject enemy in enemies)
        {
            enemy.transform.GetComponent<Animation>().enabled = true;
        }
    }

    /// <summary>
    /// Clears ispause and sets isresume. The next Update calls ResumeGame once and clears isresume
    /// again.
    /// </summary>
    public void Onclick_resume () {

        My_audiosource.PlayOneShot(Button_Sound);
        ispause = false;
        isresume = true;
        ResumeEnemies();
    }

    /// <summary>
    /// Reloads the current scene by index. The ad request and flag changes are made before the
    /// reload.
    /// </summary>
    public void Onclick_Restart () {

        My_audiosource.PlayOneShot(Button_Sound);
        Admanager.ShowAdMobInterstitial();
        isresume = true;
        ResumeEnemies();
        ispause = false;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Loads scene index 0.
    /// </summary>
    public void Onclick_Mainmenu () {

        My_audiosource.PlayOneShot(Button_Sound);
        Admanager.showChartboostAds();
        Application.LoadLevel(0);
    }
    /// <summary>
    /// The head-shot and heart-shot limits equal the target count. Missions allow fewer than 2
    /// escapes and fewer than 3 misses, consecutive or in total.
    /// </summary>
    void SetMaxHeadShot()
    {
        maxHeadShot = targetHunt;
    }
    void SetMaxHeartShot()
    {
        maxHeartShot = targetHunt;
    }
    void SetMaxTargetPassed()
    {
        maxTargetEscaped = 2;
    }

    void SetMaxShotMissed()
    {
        maxShotMissed = 3;
    }

    void SetMax_C_ShotMissed()
    {
        max_C_ShotMissed = 3;
    }
    /// <summary>
    /// Counts misses only under Dont_Miss_3_Shot. The third miss (3 &gt;= 3) ends the game.
    /// Gameover then finds shotMissed &lt; maxShotMissed false and records YouMissed_3_Shot.
    /// </summary>
    public void ShotMissed()
    {
        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.Dont_Miss_3_Shot)
        {
            shotMissed += 1;
            if (shotMissed >= maxShotMissed && !gameOver)
            {
                Gameover();
            }
        }
    }

    /// <summary>
    /// Counts misses only under Dont_Miss_3_C_Shot. EnemyGotShot resets the counter, so miss, miss,
    /// hit, miss leaves it at 1, and only three misses in a row end the game.
    /// </summary>
    public void Consective_ShotMissed()
    {
        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.Dont_Miss_3_C_Shot)
        {
            C_shotMissed += 1;
            if (C_shotMissed >= max_C_ShotMissed && !gameOver)
            {
                Gameover();
            }
        }
    }

    /// <summary>
    /// The wait runs on scaled time, so it doesn't pass while the time scale is 0. After it, build
    /// index 1 is loaded.
    /// </summary>
    IEnumerator  WaitToLoadLevel ()
    {
        yield return new WaitForSeconds(3.8f);
        Application.LoadLevel(1);
    }

    /// <summary>
    /// The order of these steps matters. Shield and pause run first, then the tutorial early
    /// return, then the loss checks, then the countdown and refills.
    /// </summary>
    void Update()
    {

        // Shows the shield button when the pref is "true", no shield is running and the game is
        // paused. It also resets RewaredStatus and sets isresume, so ResumeGame runs later in this
        // same frame, after the pause block.
        if(PlayerPrefs.GetString(SharedPreferences.Shieldenabled) == "true" && !sheild_On && ispause)
        {
            PlayerPrefs.SetString(SharedPreferences.RewaredStatus, SharedPreferences.Reset_RewaredStatus);
            btn_Shield.SetActive(true);
            Btn_Shieldrewarded.SetActive(false);


            isresume = true;
            Debug.Log("Printing");
        }

        if (sheild_On)
        {
            Time.timeScale = 0.25f;
        }

        // This comes after the shield check, so a pause overrides the 0.25 shield speed. Resume
        // comes after it, so when both flags are set in one frame, resume runs last.
        if(ispause)
        {
            Time.timeScale = 0f;
            PauseGame();
        }

        if(isresume)
        {
            isresume = !isresume;
           ResumeGame();
        }


        // The Escape key (also the Android back button in Unity) acts like the pause button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Onclick_pause();
        }

        // Until the tutorial reports gameStart, only the player-death signal is handled here. The
        // method then returns, skipping the countdown, refills and other loss checks.
        if (PlayerPrefs.GetInt("NextMissionNum") == 0 || PlayerPrefs.GetInt("NextMissionNum") == 1 || PlayerPrefs.GetInt("thisLevel") == 1 )
        {
           

            if (GameObject.Find("TutorialManager").GetComponent<TutorialController>().gameStart == false)
            {
                if (PlayerPrefs.GetString("PLAYER_LOSE") == "YES")
                {
                    PlayerPrefs.SetString("PLAYER_LOSE", "NO");
                    player.GetComponent<FPSController>().enabled = false;
                    Blood_on_Screen.SetActive(true);
                    gameOver = true;
                    gameoverTag = GameoverTag.YouLost;
                    gameLostReason = GameLostReason.YouKilled;
                    Debug.LogError("--> GAMEOVER , Reason is : " + gameLostReason.ToString());
                    Gameover();
                }
                return;
            }
        }


		// Plays the lose and cracking sounds only once after the lose object appears.
		if (YOULOSE_G_OBJ.activeInHierarchy.Equals (true) && !YOU_LOSE_SOUND) 
		{
			YOU_LOSE_SOUND = true;
			My_audiosource.PlayOneShot(Game_lose_sound);
			My_audiosource.PlayOneShot(Boatcracking);
		}

        // Other scripts report player death through the PLAYER_LOSE pref. It is cleared right away
        // so the loss is handled only once.
        if (!gameOver && PlayerPrefs.GetString("PLAYER_LOSE") == "YES")
        {
            Blood_on_Screen.SetActive(true);
            PlayerPrefs.SetString("PLAYER_LOSE", "NO");
            player.GetComponent<FPSController>().enabled = false;
            gameOver = true;
            gameoverTag = GameoverTag.YouLost;
            gameLostReason = GameLostReason.YouKilled;
            Debug.LogError("--> GAMEOVER , Reason is : " + gameLostReason.ToString());
            Gameover();
        }
        if (!dataDone)
        {
            if (Time.time >= missionStartTime + 2.2f)
            {
                missionTime = MissionData.Instance.missionTime;
                targetHunt = MissionData.Instance.targetHunt;
                dataDone = true;
            }
        }


        if (MDeer_DIE && !gameOver)
        {
            gameOver = true;
            gameoverTag = GameoverTag.YouLost;
            gameLostReason = GameLostReason.MDeer_Killed_by_you;
            Debug.Log("\n **************** --> GAMEOVER , Reason is : " + gameLostReason.ToString());
            Gameover();
        }

        if (!gameOver && MDeer_KilledByEnemy)
        {
            gameOver = true;
            gameoverTag = GameoverTag.YouLost;
            gameLostReason = GameLostReason.DeerKilledByAnimnal;
            Debug.Log("\n **************** --> GAMEOVER , Reason is : " + gameLostReason.ToString());
            Gameover();

        }

        if (!gameOver && MDeer_Escaped)
        {
            gameOver = true;
            gameoverTag = GameoverTag.YouLost;
            gameLostReason = GameLostReason.MDeerEscaped;
            Debug.LogError("--> GAMEOVER , Reason is : " + gameLostReason.ToString());
            Gameover();
        }

        // Ends the game with TimeOver once the countdown has reached zero. Because this sets
        // gameOver, the countdown block below doesn't run again afterwards.
        if (!gameOver && targetHunt >= 0 && missionTime <= 0f)
        {
            gameOver = true;
            gameoverTag = GameoverTag.YouLost;
            gameLostReason = GameLostReason.TimeOver;
            Debug.Log("\n **************** --> GAMEOVER , Reason is : " + gameLostReason.ToString());
            Gameover();
        }


        // These thresholds overlap at exactly 20 seconds. The flags make sure each colour is
        // applied only once, even if the value stays there.
        if (missionTime >= 20f && !green)
        {
            green = !green;
            missionTimeText.color = Color.green;
        }
        if (missionTime <= 20f && !yellow)
        {
            yellow = !yellow;
            missionTimeText.color = Color.yellow;
        }
        if (missionTime <= 10f && !red)
        {
            red = !red;
            missionTimeText.color = Color.red;
        }

        // The countdown runs only while the game is not over, the time scale is exactly 1 (so not
        // while paused or during shield slow-motion), and 4 seconds have passed since Start.
        if (!gameOver && Time.timeScale == 1f && Time.time >= missionStartTime + 4f)
        {
            missionTime -= Time.deltaTime;
            // 125.7 seconds becomes (int)125, which gives " 02:05"; 59.9 gives " 00:59".
            if ((int)(missionTime) % 60 > 9)
            {
                missionTimeText.text = " 0" + (int)(missionTime / 60f) + ":" + (int)(missionTime) % 60;
            }
            else
            {
                missionTimeText.text = " 0" + (int)(missionTime / 60f) + ":0" + (int)(missionTime) % 60;
            }

            // Catches the frame in which the countdown crosses zero. The missionTimeOver pref,
            // reset in Awake, makes sure this runs only once per mission.
            if (missionTime <= 0f && Time.time >= missionStartTime + 5f)
            {

                if (PlayerPrefs.GetInt("missionTimeOver", 0) == 0)
                {
                    PlayerPrefs.SetInt("missionTimeOver", 1);
                    gameoverTag = GameoverTag.YouLost;
                    gameLostReason = GameLostReason.TimeOver;
                    Gameover();
                }

            }

            // replace all enemies                  
            if (enemies.Count <= 1 && enemiesRefilled == 0)
            {
                // Every active spawner spawns once when at most one enemy is left, fewer enemies
                // exist than kills needed, and the flag is clear. With targetHunt 3 and one enemy,
                // a refill happens. With targetHunt 1 and one enemy, it doesn't (1 < 1 is false).
                if (((enemies.Count <= 1 && enemiesRefilled == 0) && enemies.Count < targetHunt && enemiesRefilled == 0) )
                {
                    enemiesRefilled = 1;

                    foreach (EnemySpawner spawner in activeSpawners)
                    {
                        spawner.doSpawning = true;
                        spawner.SpawnEnemy();
                    }
                }

            }
            // Allows the next refill once the enemy count has gone above one again.
            if (enemies.Count > 1 && enemiesRefilled == 1)
            {
                enemiesRefilled = 0;
            }

        }
    }

    /// <summary>
    /// Skipped once the game is over. The check allows up to targetHunt enemies before spawning:
    /// with targetHunt 3 and 3 enemies, 3 &lt; 4 still passes. Each active spawner then spawns, so
    /// the count can go above targetHunt.
    /// </summary>
    void SpawnEnemy()
    {
        if (gameOver)
            return;

        if (enemies.Count < targetHunt + 1)
        {
            foreach (EnemySpawner spawner in activeSpawners)
            {
                spawner.doSpawning = true;

                spawner.SpawnEnemy();
            }
        }
    }

    /// <summary>
    /// Waits a random float time between the interval's x and y. It then switches off the current
    /// spawners, picks a new random set, spawns, and starts itself again, so the loop keeps going.
    /// It has no game-over check of its own; SpawnEnemy does that check.
    /// </summary>
    IEnumerator  SpawnEnemyAfterInterval(Vector2 interval)
    {
        yield return new WaitForSeconds(Random.Range(interval.x, interval.y));

        FlushSpawnersBeforeActive();
        if (MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.HeadShot ||
            MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.DontLettargetToPass)
        {
            SelectRandomSpawners(3);
        }
        else
        {
            SelectRandomSpawners(2);
        }
        SpawnEnemy();
        StopCoroutine(SpawnEnemyAfterInterval(interval));
        StartCoroutine(SpawnEnemyAfterInterval(interval));
    }
    /// <summary>
    /// Switches off the current set so that the FindObjectsOfType call in SelectRandomSpawners only
    /// sees the newly chosen spawners.
    /// </summary>
    void FlushSpawnersBeforeActive()
    {
        for (int i = 0; i < activeSpawners.Length; i++)
        {
            activeSpawners[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds a random ordering of all spawner indexes and switches on the first num of them. num
    /// must not be larger than enemySpawners.Length. activeSpawners is then rebuilt from whatever
    /// spawners are active.
    /// </summary>
    void SelectRandomSpawners(int num)
    {
        List<int> list = new List<int>();

        foreach (int r in UniqueRandom())
        {
            list.Add(r);
        }

        for (int i = 0; i < num; i++)
        {

            enemySpawners[list[i]].gameObject.SetActive(true);

        }

        activeSpawners = FindObjectsOfType<EnemySpawner>();
    }

    /// <summary>
    /// Under HeadShot, only head shots count and give CoinsOnEnemeyCount coins. Under HeartShot,
    /// only heart shots count and no coins are given here. Under every other condition, each kill
    /// counts and gives coins. In all cases the enemy is removed from the list and the
    /// consecutive-miss count is reset.
    /// </summary>
    public void EnemyGotShot(GameObject enemy, bool headShot, bool heartShot)
    {
         if (MissionData.Instance.gameOverCondition != MissionData.GameOverCondition.HeadShot && MissionData.Instance.gameOverCondition != MissionData.GameOverCondition.HeartShot)
         {this.targetHunt -= 1;
             PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency) + SharedPreferences.CoinsOnEnemeyCount);
         }

         if (headShot && MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.HeadShot)
         {targetHunt -= 1;
             this.headShotCount += 1;
             PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency) + SharedPreferences.CoinsOnEnemeyCount);
         }

         if (heartShot && MissionData.Instance.gameOverCondition == MissionData.GameOverCondition.HeartShot)
         {targetHunt -= 1;
             this.heartShotCount += 1;
         }

        UpdateCoinsCurrencyUI();
        enemies.Remove(enemy);

        C_shotMissed = 0;

        missionTargetsText.text = Mathf.Abs((targetHunt - MissionData.Instance.targetHunt)) + "/" + MissionData.Instance.targetHunt;

        // Reaching zero ends the mission. With no tag set, Gameover then decides a win from
        // targetHunt <= 0.
        if (targetHunt <= 0 && !gameOver)
        {
            Gameover();
        }
        
    }

    /// <summary>
    /// Sets gameOver and turns off FPSController. If no tag is set yet, every condition needs
    /// targetHunt &lt;= 0 to win, and some need more. DontLettargetToPass needs fewer than 2
    /// escapes; the miss conditions need fewer than 3 misses. Under Dont_Miss_3_C_Shot the last
    /// kill resets the count to 0, so clearing the targets wins.
    /// </summary>
    public void Gameover()
    {
        gameOver = true;
        player.GetComponent<FPSController>().enabled = false;

        if (gameoverTag == GameoverTag.None)
        {

            switch (MissionData.Instance.gameOverCondition)
            {
                case MissionData.GameOverCondition.DefendYourMDeer:
                    if (targetHunt <= 0)
                    {
                        gameoverTag = GameoverTag.YouWon;
                    }
                    else
                    {
                        gameoverTag = GameoverTag.YouLost;
                        gameLostReason = GameLostReason.TargetsNotKilled;
                    }
                    break;
                case MissionData.GameOverCondition.HeadShot:
                    if (targetHunt <= 0)
                    {
                        gameoverTag = GameoverTag.YouWon;
                    }
                    else
                    {
                        gameoverTag = GameoverTag.YouLost;
                        gameLostReason = GameLostReason.NotEnoughHeadShot;
                    }
                    break;
                case MissionData.GameOverCondition.HeartShot:
                    if (targetHunt <= 0)
                    {
                        gameoverTag = GameoverTag.YouWon;
                    }
                    else
                    {
                        gameoverTag = GameoverTag.YouLost;
                        gameLostReason = GameLostReason.NotEnoughHeartShot;
                    }
                    break;
                case MissionData.GameOverCondition.DontLettargetToPass:
                    if (targerEscaped < maxTargetEscaped && targetHunt <= 0)
                    {
                        gameoverTag = GameoverTag.YouWon;
                    }
                    else
                    {
                        gameoverTag = GameoverTag.YouLost;
                        gameLostReason = GameLostReason.TargetsEscaped;
                    }
                    break;
                case MissionData.GameOverCondition.Dont_Miss_3_Shot:
                    if (shotMissed < maxShotMissed && targetHunt <= 0)
                    {
                        gameoverTag = GameoverTag.YouWon;
                    }
                    else
                    {
                        gameoverTag = GameoverTag.YouLost;
                        gameLostReason = GameLostReason.YouMissed_3_Shot;
                    }
                    break;

                case MissionData.GameOverCondition.Dont_Miss_3_C_Shot:
                    if (C_shotMissed < max_C_ShotMissed && targetHunt <= 0)
                    {
                        gameoverTag = GameoverTag.YouWon;
                    }
                    else
                    {
                        gameoverTag = GameoverTag.YouLost;
                        gameLostReason = GameLostReason.YouMissed_3_C_Shot;
                    }
                    break;
                // An unknown condition leaves the tag at None, so the branch below saves it as a
                // loss with the current reason, by default Default.
                default:
                    Debug.LogError("What is this " + MissionData.Instance.gameOverCondition.ToString());
                    break;
            }
        }

        

        if (gameoverTag == GameoverTag.YouWon)
        {
            // A repeat win of a completed mission sets didUserAgainWin and
            // NextMissionFromCompleted, and records 500 as this mission's earnings. The balance
            // still grows by ThisMissionWinsCoins. A first win marks the mission completed in
            // MissionData.
            if (MissionData.Instance.isMissionCompleted)
            {
                PlayerPrefs.SetString("didUserAgainWin", "true");
                PlayerPrefs.SetInt("NextMissionFromCompleted", MissionData.Instance.missionNum + 1);
                PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency) + SharedPreferences.ThisMissionWinsCoins);
                PlayerPrefs.SetInt(SharedPreferences.EarnedCoinsInThisMission, 500);
                UpdateCoinsCurrencyUI();


            }
            else
            {
                PlayerPrefs.SetString("didUserAgainWin", "false");
                MissionData.Instance.isMissionCompleted = true;
                PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency) + SharedPreferences.ThisMissionWinsCoins);
                PlayerPrefs.SetInt(SharedPreferences.EarnedCoinsInThisMission, SharedPreferences.ThisMissionWinsCoins);
                UpdateCoinsCurrencyUI();
            }

            PlayerPrefs.SetInt("didUserWin", 1);
            UpdateCoinsCurrencyUI();
            // The won image is not shown in mission 1 or when thisLevel is 1.
            if (PlayerPrefs.GetInt("NextMissionNum") != 1 && PlayerPrefs.GetInt("thisLevel") != 1)
            {
                gameWonImage.gameObject.SetActive(true);
            }

        }
        else
        {
            // Any tag other than YouWon is saved as a loss, including None. The mission number is
            // stored for a restart.
            PlayerPrefs.SetInt("didUserWin", 0);
            PlayerPrefs.SetString("GameoverTag", gameoverTag.ToString());
            PlayerPrefs.SetString("GameLostReason", gameLostReason.ToString());
            PlayerPrefs.SetInt("RestartMissionNum", MissionData.Instance.missionNum);
             PlayerPrefs.SetInt(SharedPreferences.EarnedCoinsInThisMission, 0);
            gameLostImage.gameObject.SetActive(true);
        }

        // Taking the absolute difference counts overkill too: a start of 5 with targetHunt at -1
        // gives 6.
        int targetsKilled = Mathf.Abs(targetHunt - MissionData.Instance.targetHunt);

        PlayerPrefs.SetInt("TargetsKilled", targetsKilled);

        // Counts every game over, then loads scene 1 after the 3.8-second wait.
        PlayerPrefs.SetInt(SharedPreferences.GameOverCounter, PlayerPrefs.GetInt(SharedPreferences.GameOverCounter) + 1);
        StartCoroutine(WaitToLoadLevel());

        Debug.Log(SharedPreferences.GameOverCounter + " " + PlayerPrefs.GetInt(SharedPreferences.GameOverCounter) + "   GameoverTag : " + gameoverTag.ToString() +
            ", GameLostReason : " + gameLostReason.ToString() + " \n PlayerPrefs.GetString(GameLostReason) " + PlayerPrefs.GetString("GameLostReason"));

    }

    /// <summary>
    /// Shows the coin balance stored in PlayerPrefs.
    /// </summary>
    public void UpdateCoinsCurrencyUI()
    {
        coinsCurrencyText.text = PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency).ToString();
    }

    // =======================================
    // http://answers.unity3d.com/questions/163267/generate-unique-random-numbers-fast.html
    // =======================================
    IEnumerable<int> UniqueRandom()
		{
	#region var
	    // Store the yields in a list of candidates
		    List<int> candidates = new List<int>();
		    // Adds every spawner index as a candidate, from 0 to Length − 1.
		    for (int i = 0; i < enemySpawners.Length; i++)
		    {
		        candidates.Add(i);
		    }
		
		    int rnd = Random.Range(0, enemySpawners.Length);
	#endregion
	
		    // Each step picks a random remaining candidate, yields it and removes it, so every
		    // index comes out exactly once in random order. With 4 spawners, one possible order is
		    // 2, 0, 3, 1. The sequence is produced lazily, one index per request.
		    while (candidates.Count > 0)
		    {
		        int index = Random.Range(0, candidates.Count);
		        yield return candidates[index];
		        candidates.RemoveAt(index);
		    }
		}
}
