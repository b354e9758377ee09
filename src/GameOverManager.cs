/*
 * Drives the end-of-mission screen from values that gameplay leaves in PlayerPrefs. Awake caches a
 * Chartboost interstitial and picks the buttons from the stored win flag. Start may then raise the
 * rate-us panel, and it calls ShowGameStats to fill in the result text and coin fields. The button
 * handlers play a click sound and may show an AdMob interstitial through the scene's AdManager.
 * They then open store or social links, or load build index 0; StartGame first writes a newLevel
 * code for that load.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Controls the game over screen user interface and its menu buttons.
/// </summary>
public class GameOverManager : MonoBehaviour
{
    /// <summary>
    /// Pool of single words; ShowGameStats picks one at random as the result line after a win.
    /// </summary>
    string[] gameWonReason = { "Good", "Excellent", "Nice", "Superb" };

    public GameObject PlayAgain, NextLevel, Loading, RateUS, Main_menu;
    public GameObject missionStatsUIPanel;

    public AudioClip Button_Sound;
    public AudioSource My_Audio_Source;
    public Text missionStatsText;
    public Text NewEarnedCoins, PreviousCoins, MissionCoins, NewTotalCoins;
    public Text missionStatsText2;
    /// <summary>
    /// Awake replaces this with the component on the scene object named AdManager, so a value set
    /// in the Inspector is overwritten.
    /// </summary>
    public AdManager Admanager;


    private void Awake()
    {

        Admanager = GameObject.Find("AdManager").GetComponent<AdManager>();
        My_Audio_Source = GetComponent<AudioSource>();
        Chartboost.cacheInterstitial(CBLocation.Default);

        // A missing key reads as 0, so with no stored result the lost layout is shown. Values
        // other than 0 and 1 leave every button as the scene set it.
        var didUserWin = PlayerPrefs.GetInt("didUserWin");
        switch (didUserWin)
        {
            case 0:
                PlayAgain.SetActive(true);
                NextLevel.SetActive(false);
                Main_menu.SetActive(true);
                break;
            case 1:
                NextLevel.SetActive(true);
                PlayAgain.SetActive(false);
                break;
            default:
                break;
        }
    }

    private void Update()
    {
         // Escape, which is also the Android back button, shows an interstitial, takes the same
         // path as the main menu button and records the scene name under LoadedLevel.
         if (Input.GetKeyDown(KeyCode.Escape))
        {
            Admanager.ShowAdMobInterstitial();
            BackToMainMenu();
            PlayerPrefs.SetString("LoadedLevel", Application.loadedLevelName);
            Debug.LogError("BackToMainMenu");
        }

    }

    private void Start()
    {
        #region RateUs

        // The panel appears only while RateUs is not "true" and at least three game overs have
        // been counted. Showing it resets the counter to 0.
        if (PlayerPrefs.GetString("RateUs") != "true")
        {
            Debug.LogError("GameOverCounter: " + PlayerPrefs.GetInt(SharedPreferences.GameOverCounter, 0));
            if (PlayerPrefs.GetInt(SharedPreferences.GameOverCounter) >= 3)
            {
                RateUS.SetActive(true);
                PlayerPrefs.SetString("RateUs", "false");
                PlayerPrefs.SetString("isRateUsShowing", "true");
                PlayerPrefs.SetInt(SharedPreferences.GameOverCounter, 0);
            }
        }
        #endregion
        ShowGameStats();
    }

    // Shows a particular page on FB.
    public void Face_Book_Page_Link()
    {
        Application.OpenURL(GameData.Instance.FBPageLink);
    }

    #region GameplayT

    // Records how the next mission should start and loads the first scene.
    public void StartGame()
    {
        Admanager.ShowAdMobInterstitial();
        My_Audio_Source.PlayOneShot(Button_Sound);
        Debug.Log("Next Level");
        Loading.SetActive(true);

        Debug.LogError("-> Next:\t" + PlayerPrefs.GetInt("NextMissionNum"));
        Debug.LogError("-> This:\t" + PlayerPrefs.GetInt("thisLevel"));

        #region LevelReset
        // Derives a start code from the gap between NextMissionNum and thisLevel. One ahead gives
        // 1 (this 4, next 5), equal gives 2, and more than two ahead gives 3 after a win or 4
        // otherwise. A gap of exactly two, or next below this, leaves newLevel as stored.
        if (PlayerPrefs.GetInt("NextMissionNum") == PlayerPrefs.GetInt("thisLevel") + 1)
        {
            PlayerPrefs.SetInt("newLevel", 1);
        }

        if (PlayerPrefs.GetInt("NextMissionNum") == PlayerPrefs.GetInt("thisLevel"))
        {
            PlayerPrefs.SetInt("newLevel", 2);
        }

        if (PlayerPrefs.GetInt("thisLevel") < PlayerPrefs.GetInt("NextMissionNum") - 2)
        {
            if (PlayerPrefs.GetInt("didUserWin") == 1)
            {
                PlayerPrefs.SetInt("newLevel", 3);
            }
            else
            {
                PlayerPrefs.SetInt("newLevel", 4);
            }
        }

        #endregion
        PlayerPrefs.SetString("LoadedLevel", Application.loadedLevelName);
        // StartGame and BackToMainMenu both load build index 0; only this path writes newLevel
        // before the load.
        Application.LoadLevel(0);

    }

    #endregion
    public void BackToMainMenu()
    {

        My_Audio_Source.PlayOneShot(Button_Sound);
        Debug.Log("Go To MainMenu");
        
        Loading.SetActive(true);
        Admanager.ShowAdMobInterstitial();
        Application.LoadLevel(0);
    }

    #region RateUs

    // Goes to the rate us page on the android store.
    public void RateUs()
    {
        Application.OpenURL(GameData.Instance.packageURL);
    }

    public void RateUs_ON_SBR()
    {
        // Setting RateUs to "true" stops Start from showing the panel again. The GunTwoPurchased
        // key is also set to "true" here.
        PlayerPrefs.SetString("RateUs", "true");
        PlayerPrefs.SetString("isRateUsShowing", "false");

        Application.OpenURL(GameData.Instance.packageURL);
        RateUS.SetActive(false);
        PlayerPrefs.SetString(SharedPreferences.GunTwoPurchased, "true");

    }

    // Cancels the rateus panel.
    public void Cancel()
    {
        Admanager.ShowAdMobInterstitial();
        My_Audio_Source.PlayOneShot(Button_Sound);
        RateUS.SetActive(false);
        // Unlike RateUs_ON_SBR, this leaves RateUs unchanged, so the panel can return once the
        // counter reaches three again.
        PlayerPrefs.SetString("OnClickNo", "true");
        PlayerPrefs.SetString("isRateUsShowing", "false");
    }
    #endregion

    public void GotIt()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        // Hides the stats panel that ShowGameStats opened; the buttons beneath keep the state
        // Awake gave them.
        missionStatsUIPanel.SetActive(false);
    }

    public void OnMoreGames()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        Debug.Log("OnMoreGames");
        Chartboost.showMoreApps(CBLocation.Default);
    }

    void ShowGameStats()
    {
        int coins = PlayerPrefs.GetInt(SharedPreferences.EarnedCoinsInThisMission);
        int targetsKilled = PlayerPrefs.GetInt("TargetsKilled");
        string resultText = string.Empty;

        // Any GameoverTag other than "YouLost", including a missing one, takes the win branch. In
        // the lost branch, a reason matching none of the checks leaves resultText empty, so only
        // the appended gun and kill lines appear.
        if (PlayerPrefs.GetString("GameoverTag") == "YouLost")
        {
            if (PlayerPrefs.GetString("GameLostReason") == "YouKilled")
            {
                resultText = "You Lose\n\nReason is : You killed by Enemy";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "TargetsNotKilled")
            {
                resultText = "You Lose\n\nReason is : You didn't kill all targets";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "TimeOver")
            {
                resultText = "You Lose\n\nReason is : \nMission time is over";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "NotEnoughHeadShot")
            {
                resultText = "You Lose\n\nReason is : \nOnly Head shots was not enough";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "NotEnoughHeartShot")
            {
                resultText = "You Lose\n\nReason is : \nHeart shots was not enough";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "YouMissed_3_Shot")
            {
                resultText = "You Lose\n\nReason is : \nYou missed too much shots";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "YouMissed_3_C_Shot")
            {
                resultText = "You Lose\n\nReason is : \nYou missed 3 Consective shots";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "DeerKilledByAnimnal")
            {
                resultText = "You Lose\n\nReason is : \n" + PlayerPrefs.GetString("KillerName") + " kills your Deer ";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "MDeer_Killed_by_you")
            {
                resultText = "You Lose\n\nReason is : \n You killed your Deer ";
            }
            if (PlayerPrefs.GetString("GameLostReason") == "MDeerEscaped")
            {
                resultText = "You Lose\n\nReason is : \n Deer run away in jungle ";
            }


            missionStatsText.color = Color.white;
            missionStatsText.text = string.Empty;

        }
        else
        {
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to 3. The levelnexttrue value of 1 is the flag LevelScreenShipMovement waits for
            // before moving its ship on.
            resultText = gameWonReason[Random.Range(0, gameWonReason.Length)];
            missionStatsText.color = Color.green;
            PlayerPrefs.SetInt("levelnexttrue", 1);
            missionStatsText.text = string.Empty + PlayerPrefs.GetInt("LuckyPointCounter") + " Time Lucky in mission ";
        }

        print("Coins : " + coins + " Targets Killed : " + targetsKilled + "GameLostReason : " + resultText );

        missionStatsText.text += resultText;
        missionStatsText.text += "\n\nUnlock The Gun To Achieve the Level Difficulty";

        missionStatsText.text += "\n\n" + targetsKilled + " times you kill Shark : \n" +targetsKilled+"\t*\t" + SharedPreferences.CoinsOnEnemeyCount;

        // Earned coins are recomputed from kills rather than read from storage; 3 kills at a rate
        // of 50 would show 150. MissionCoins shows the stored EarnedCoinsInThisMission, so the two
        // fields can differ.
        NewEarnedCoins.text = string.Empty + (targetsKilled * SharedPreferences.CoinsOnEnemeyCount);

        PreviousCoins.text = string.Empty + PlayerPrefs.GetInt(SharedPreferences.PlayerScore);

        MissionCoins.text = string.Empty + PlayerPrefs.GetInt(SharedPreferences.EarnedCoinsInThisMission);

        NewTotalCoins.text = string.Empty + PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency);

        missionStatsUIPanel.SetActive(true);

    }

    public void CancelSpecialOffer()
    {

    }
}
