/*
 * Drives the main menu: button handlers switch panels, play a click sound and trigger ads through
 * Chartboost or the AdManager found in Awake. Every frame, Update refreshes the coin count, opens
 * the quit dialog on Escape, slides the shop panel in and, once it has arrived, steps the gun
 * carousel. OnNextGun and OnBackGun only raise a move flag and hide the arrows. GunShopSystem then
 * animates the Guns strip over later frames and changes CurrentIndex when a slide ends, which
 * picks the shown gun details, lock state and Next button. NextButton saves the chosen gun and
 * loads a random mission scene.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ButtonControll_old : MonoBehaviour
{
    public AudioClip Button_Sound;

    public AudioSource My_Audio_Source;

    [HideInInspector] public GameObject ShopGate;
    [HideInInspector] public GameObject leftArrow;
    [HideInInspector] public GameObject rightArrow;

    [HideInInspector] public GameObject GameQuitScreen;
    [HideInInspector] public GameObject Next;

    [HideInInspector] public GameObject ShopMenu;

    [HideInInspector] public GameObject MainMenu;
    [HideInInspector] public GameObject LevelScreen;

    [HideInInspector] public GameObject LevelBackground;

    [HideInInspector] public GameObject LoadingScene;

    [HideInInspector] public GameObject shop_menu_bg;

    [HideInInspector] public GameObject ControlScreen;

    [HideInInspector] public GameObject Got_it;
    [HideInInspector] public GameObject Tutorial;
    [HideInInspector] public GameObject How_To_Play;

    [HideInInspector] public GameObject restorePopup;
    [HideInInspector] public GameObject removeAdsBtn;

    [HideInInspector] public GameObject SceneSelectionPanel;

    [HideInInspector] public GameObject Guns;

    [HideInInspector] public GameObject[] Buy;
    [HideInInspector] public GameObject[] GunLocked;

    [HideInInspector] public GameObject[] Guns_Details;
    [HideInInspector] public GameObject[] Music;

    /// <summary>
    /// Each move flag slides the carousel one slot left from the slot before its number, so
    /// gun_1_move leaves slot 0. Each back flag slides it one slot right from the slot matching its
    /// number, except that gun_1_back also re-snaps slot 0. Only GunShopSystem clears these flags.
    /// </summary>
    private bool gun_1_move, gun_2_move, gun_3_move, gun_4_move, gun_5_move, isLevelload;
    private bool gun_1_back, gun_2_back, gun_3_back, gun_4_back, gun_5_back;

    /// <summary>
    /// Mirrors the MusicOff preference: true while Music[0] is shown and false while Music[1] is
    /// shown. Start sets it from the preference, and OnMusic and OFFMusic flip it.
    /// </summary>
    private bool isMusic = true;
    /// <summary>
    /// Carousel slot from 0 to 5. Update passes it to Active_Gun_Details every frame, so it decides
    /// which Guns_Details entry is visible and, through NextButton, which gun is saved.
    /// </summary>
    int CurrentIndex;

    float Slider_pos_x, Slider_pos_Y, Slider_pos_z;
    private float restoreTxtTime;

    [HideInInspector] public Image RestorePopupImage;
    [HideInInspector] public Text RestorePopupText;

    public Text ControlerText;   
    public Text PurchasingText;    
    public Text CoinsText;

    public GameObject PurchaseWindow;    
    public AdManager Admanager;

    private void Awake()
    {
        Debug.Log(PlayerPrefs.GetInt("NextMissionNum"));
        // Overwrites My_Audio_Source with this object's AudioSource, so any source assigned in the
        // Inspector is replaced.
        My_Audio_Source = GetComponent<AudioSource>();

        // Caches Chartboost's more-apps page and an interstitial at startup; OnMoreGames checks
        // this cache and OnPlay refreshes the interstitial.
        Chartboost.cacheMoreApps(CBLocation.Default);
        Chartboost.cacheInterstitial(CBLocation.Default);

        // Needs a scene object named "AdManager" carrying an AdManager component; if none exists,
        // Find returns null and this line throws, leaving Admanager unset for every ad call below.
        Admanager = GameObject.Find("AdManager").GetComponent<AdManager>();
        
    }

    /// <summary>
    /// Shows Chartboost's more-apps page when an interstitial is cached. Otherwise it asks
    /// Chartboost to cache both again for a later press and opens the GameData MoreGames URL
    /// instead.
    /// </summary>
    public void OnMoreGames()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showMoreApps(CBLocation.Default);
        }
        else
        {
            Chartboost.cacheMoreApps(CBLocation.Default);
            Chartboost.cacheInterstitial(CBLocation.Default);
            Application.OpenURL(GameData.Instance.MoreGames);
        }
    }
    public void OnRateUs()
    {
        Application.OpenURL(GameData.Instance.packageURL);
    }

    // Use this for initialization
    private void Start()
    {
        // Resets the time scale so the Time.deltaTime-driven slides and punches in this menu move
        // even if an earlier scene left time stopped.
        Time.timeScale = 1;
        // "GameOver" in LoadedLevel means the player came back from a finished round, so the menu
        // skips straight to the level screen; OnPlay still reads the key, so it plays no button
        // sound, and the key is then overwritten so this happens once per return.
        if (PlayerPrefs.GetString("LoadedLevel") == "GameOver")
        {
            OnPlay();
            PlayerPrefs.SetString("LoadedLevel", Application.loadedLevelName);
        }

        // The shop starts as not in place, so its first opening slides it in.
        shop_Position = false;
        // Authentication is asynchronous. The callback only turns on Game Center's achievement
        // banner on success and logs otherwise; nothing else here waits for it.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
            }
            else
            {
                Debug.Log("Failed to authenticate");
            }
        });
        // MusicOff is stored as the string "true" or "false", and any other value, including an
        // unset key, counts as music on. Exactly one of Music[0] and Music[1] is left active.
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

        // Settings On First Execution of Game.   
        // Game has been installed

        if (PlayerPrefs.GetInt(SharedPreferences.InstalledFirstTime, 0) != 1)
        {
            PlayerPrefs.SetInt(SharedPreferences.InstalledFirstTime, 1);
            //#1.    Set To 1 That new Player Have Started Playing                
            PlayerPrefs.SetInt(SharedPreferences.SelectedControls, 3);
            //#2.   Set Default Controls
            PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, 1000);
            //#3.    Store His Amount And Set to Thousand 
        }
    }

    /// <summary>
    /// Returns from the tutorial panel to the main menu; it is the counterpart of On_How_to_play.
    /// </summary>
    public void got_it_tutorial()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        MainMenu.SetActive(true);
        Tutorial.SetActive(false);
    }

    /// <summary>
    /// Swaps the main menu for the tutorial and punches the Got_it button. The punch time is 20
    /// times the last frame time, so it scales with frame rate: about 0.33 s at 60 fps and about
    /// 0.67 s at 30 fps.
    /// </summary>
    public void On_How_to_play()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        MainMenu.SetActive(false);
        Tutorial.SetActive(true);
        iTween.PunchScale(Got_it, new Vector3(20f, 20f, 0), 20f * Time.deltaTime);
    }

    /// <summary>
    /// Closes the controls screen opened by ControlBtnClick, returns to the main menu, then asks
    /// the AdManager for a Chartboost ad.
    /// </summary>
    public void OnClick_Save()
    {
        iTween.PunchScale(ControlScreen, new Vector3(20f, 20f, 0), 20f * Time.deltaTime);
        My_Audio_Source.PlayOneShot(Button_Sound);
        ControlScreen.SetActive(false);
        MainMenu.SetActive(true);
        
        //Show Chartboost
        Admanager.showChartboostAds();
        Debug.LogError("Show ChartBoost");
    }

    /// <summary>
    /// Hides the quit dialog that Update opens on Escape, keeps the game running and requests a
    /// rewarded ad.
    /// </summary>
    public void Onclick_GameQuitNo()
    {
        iTween.PunchScale(GameQuitScreen, new Vector3(20f, 20f, 0), 20f * Time.deltaTime);
        Debug.LogError("Onclick_GameQuitNo");
        GameQuitScreen.SetActive(false);
        
        //Show RewardAd       
        Admanager.ShowRewardedAds();
    }

    /// <summary>
    /// Hides the dialog and calls Application.Quit, which closes the player in device builds and
    /// does nothing in the editor.
    /// </summary>
    public void Onclick_GameQuitYes()
    {
        iTween.PunchScale(GameQuitScreen, new Vector3(20f, 20f, 0), 20f * Time.deltaTime);
        GameQuitScreen.SetActive(false);
        Debug.LogError("Onclick_GameQuitYes");
        Application.Quit();
    }

    private void Update()
    {
        // Reads the saved coin balance every frame, so changes made elsewhere appear without an
        // explicit refresh; an unset key shows 0.
        CoinsText.text = PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency).ToString();

        if (Input.GetKeyDown(KeyCode.Escape))
        {           
            // The dialog opens only while hidden, so repeated Escape presses neither restart the
            // punch nor request another interstitial. Closing goes through the Yes or No handlers.
            if (GameQuitScreen.activeInHierarchy.Equals(false))
            {
                GameQuitScreen.SetActive(true);
                iTween.PunchScale(GameQuitScreen, new Vector3(20f, 20f, 0), 20f * Time.deltaTime);
                Admanager.ShowAdMobInterstitial();
            }
        }
        //Restore All PlayerPrefs On this case

        if (Input.GetKeyDown(KeyCode.X))
        { 
            // Pressing X wipes every PlayerPrefs key, including the install flag, coins and
            // purchase flags, so the next Start reapplies the first-run defaults.
            PlayerPrefs.DeleteAll();

            Debug.LogError("Restore All Player Prefabs");
        }
        // Runs every frame, so the visible gun details follow CurrentIndex as soon as
        // GunShopSystem changes it.
        Active_Gun_Details(CurrentIndex);

        // While the shop is open but not yet in place, it slides a step this frame. Showing the
        // main menu or scene selection instead puts it back at (1200, -237, 290), hides the gate
        // and clears shop_Position, so the next opening slides in again.
        if (ShopMenu.activeInHierarchy.Equals(true) && !shop_Position)
        {
            ShopGate.SetActive(true);
            slid_Shop_on_open_Shop();
            Debug.LogWarning("Shop Menu Ready To Slid");
        }
        else if (MainMenu.activeInHierarchy.Equals(true) || SceneSelectionPanel.activeInHierarchy.Equals(true))
        {
            shop_Position = false;
            ShopMenu.transform.localPosition = new Vector3(1200, -237, 290);
            ShopGate.SetActive(false);
        }
        // The carousel only animates after the shop has fully slid in.
        if (shop_Position)
        {
            GunShopSystem();
        }
    }

    /// <summary>
    /// Shows the Guns_Details entry at index and hides the other five, so Guns_Details must hold at
    /// least six entries. An index outside 0 to 5 matches no case and leaves visibility unchanged.
    /// </summary>
    public void Active_Gun_Details(int index)
    {
        switch (index)
        {
            case 0:

                Guns_Details[0].SetActive(true);
                Guns_Details[1].SetActive(false);
                Guns_Details[2].SetActive(false);
                Guns_Details[3].SetActive(false);
                Guns_Details[4].SetActive(false);
                Guns_Details[5].SetActive(false);
                break;
            case 1:
                Guns_Details[0].SetActive(false);
                Guns_Details[1].SetActive(true);
                Guns_Details[2].SetActive(false);
                Guns_Details[3].SetActive(false);
                Guns_Details[4].SetActive(false);
                Guns_Details[5].SetActive(false);
                break;
            case 2:
                Guns_Details[0].SetActive(false);
                Guns_Details[1].SetActive(false);
                Guns_Details[2].SetActive(true);
                Guns_Details[3].SetActive(false);
                Guns_Details[4].SetActive(false);
                Guns_Details[5].SetActive(false);
                break;
            case 3:
                Guns_Details[0].SetActive(false);
                Guns_Details[1].SetActive(false);
                Guns_Details[2].SetActive(false);
                Guns_Details[3].SetActive(true);
                Guns_Details[4].SetActive(false);
                Guns_Details[5].SetActive(false);
                break;
            case 4:
                Guns_Details[0].SetActive(false);
                Guns_Details[1].SetActive(false);
                Guns_Details[2].SetActive(false);
                Guns_Details[3].SetActive(false);
                Guns_Details[4].SetActive(true);
                Guns_Details[5].SetActive(false);
                break;
            case 5:
                Guns_Details[0].SetActive(false);
                Guns_Details[1].SetActive(false);
                Guns_Details[2].SetActive(false);
                Guns_Details[3].SetActive(false);
                Guns_Details[4].SetActive(false);
                Guns_Details[5].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Opens the level screen from the main menu. After a GameOver return it only overwrites that
    /// marker instead of playing the click. Every call, including the automatic one from Start,
    /// re-caches a Chartboost interstitial and shows an AdMob interstitial.
    /// </summary>
    public void OnPlay()
    {
        if (PlayerPrefs.GetString("LoadedLevel") == "GameOver")
        {
            PlayerPrefs.SetString("LoadedLevel", Application.loadedLevelName);
        }
        else
        {
            My_Audio_Source.PlayOneShot(Button_Sound);
        }
        
        Debug.LogWarning("OnPlay");
        LevelScreen.SetActive(true);
        MainMenu.SetActive(false);
        Chartboost.cacheInterstitial(CBLocation.Default);
        Admanager.ShowAdMobInterstitial();
    }

    /// <summary>
    /// Switches from the main menu to the shop without sliding it. Update sees ShopMenu active with
    /// shop_Position false and calls slid_Shop_on_open_Shop each frame until it arrives.
    /// </summary>
    public void OpenShop()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        ShopMenu.SetActive(true);
        ShopGate.SetActive(true);
        shop_menu_bg.SetActive(true);
        MainMenu.SetActive(false);
    }

    public void OnLeaderBoard()
    {
        Debug.Log("OnLeaderBoard");
    }

    /// <summary>
    /// The swap to Music[1] and the click happen only while isMusic is true, but MusicOff is
    /// written as "true" on every press, so repeated presses leave the same state.
    /// </summary>
    public void OnMusic()
    {
        Debug.Log("OnMusic");
        
        if (isMusic)
        {
            My_Audio_Source.PlayOneShot(Button_Sound);
            Music[1].SetActive(true);
            Music[0].SetActive(false);
            isMusic = false;
        }
        PlayerPrefs.SetString("MusicOff", "true");
    }

    /// <summary>
    /// Counterpart of OnMusic: it shows Music[0], sets isMusic and stores MusicOff as "false",
    /// again writing the preference even when the state is unchanged.
    /// </summary>
    public void OFFMusic()
    {
        Debug.Log("OFFMusic");
        if (!isMusic)
        {
            My_Audio_Source.PlayOneShot(Button_Sound);
            Music[1].SetActive(false);
            Music[0].SetActive(true);
            isMusic = true;
        }
        PlayerPrefs.SetString("MusicOff", "false");
    }

    /// <summary>
    /// Plays the click and opens Game Center's leaderboard for GameData's leaderboard ID over all
    /// time.
    /// </summary>
    public void OnLeaderBoardFun()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        GameCenterPlatform.ShowLeaderboardUI(GameData.Instance.leaderBoardID, TimeScope.AllTime);
    }

    public void OnInfo()
    {
        Debug.Log("OnInfo");
    }

    /// <summary>
    /// Becomes true once the shop panel has slid to the origin. It gates GunShopSystem, and Update
    /// clears it when the main menu or scene selection is shown.
    /// </summary>
    private bool shop_Position;

    /// <summary>
    /// Base slide speed in units per second: the carousel moves at 50, while the shop panel uses 50
    /// × 75 = 3750.
    /// </summary>
    private float Shop_in_speed = 50;

    /// <summary>
    /// Moves the shop left relative to the main camera each frame. Once its local x reaches 0 or
    /// less, it snaps to the origin so any overshoot is dropped, then marks the shop in place and
    /// shows the guns. From x = 1200 at 60 fps each step is 3750 / 60 ≈ 62.5 units, so it arrives
    /// in about 20 frames.
    /// </summary>
    public void slid_Shop_on_open_Shop()
    {
        if (!shop_Position)
        {
            ShopMenu.transform.Translate(Vector3.left * Time.deltaTime * Shop_in_speed * 75f, Camera.main.transform);

            Debug.LogWarning(" Gun Shop : Move Direction <--- Left ");

            if (ShopMenu.transform.localPosition.x <= 0)
            {
                ShopMenu.transform.localPosition = new Vector3(0, 0, 0);
                shop_Position = true;
                Guns.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Below slot 5 it raises the move flag for the current slot and hides both arrows, so they
    /// cannot start another slide while this one runs. At slot 5 only the click plays. CurrentIndex
    /// changes only when GunShopSystem finishes the slide.
    /// </summary>
    public void OnNextGun()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        if (CurrentIndex < 5)
        {
            leftArrow.SetActive(false);
            rightArrow.SetActive(false);

            if (CurrentIndex == 0)
            {
                gun_1_move = true;
            }
            if (CurrentIndex == 1)
            {
                gun_2_move = true;
            }
            if (CurrentIndex == 2)
            {
                gun_3_move = true;
            }
            if (CurrentIndex == 3)
            {
                gun_4_move = true;
            }
            // The last slide keeps the arrows hidden too; GunShopSystem shows them when it ends.
            if (CurrentIndex == 4)
            {
                gun_5_move = true;

                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Raises the back flag for the current slot and hides the arrows. Slot 0 shares gun_1_back
    /// with slot 1; at slot 0, GunShopSystem just re-snaps the strip to x = 0 and shows the arrows
    /// again without changing CurrentIndex.
    /// </summary>
    public void OnBackGun()
    {
        My_Audio_Source.PlayOneShot(Button_Sound);
        if (CurrentIndex == 1 || CurrentIndex == 0)
        {
            gun_1_back = true;
        }
        if (CurrentIndex == 2)
        {
            gun_2_back = true;
        }
        if (CurrentIndex == 3)
        {
            gun_3_back = true;
        }
        if (CurrentIndex == 4)
        {
            gun_4_back = true;
        }
        if (CurrentIndex == 5)
        {
            gun_5_back = true;
        }

        leftArrow.SetActive(false);
        rightArrow.SetActive(false);
    }

    /// <summary>
    /// Shows an AdMob interstitial on every press, then steps one panel back. The shop is checked
    /// first and returns to the level screen; otherwise the level screen returns to the main menu.
    /// With neither panel active, only the ad and the click happen.
    /// </summary>
    public void BackButton()
    {
        Admanager.ShowAdMobInterstitial();
        My_Audio_Source.PlayOneShot(Button_Sound);

        if (ShopMenu.activeInHierarchy.Equals(true))
        {
            LevelScreen.SetActive(true);
            ShopMenu.SetActive(false);
            ShopGate.SetActive(false);
            Guns.SetActive(false);
            Debug.LogWarning("Back from ShOp Menu");
        }
        else if (LevelScreen.activeInHierarchy.Equals(true))
        {
            LevelScreen.SetActive(false);
            MainMenu.SetActive(true);
            shop_menu_bg.SetActive(false);
            Debug.LogWarning("Back from LevelScreen");
        }
    }

    /// <summary>
    /// Opens the controls screen from the main menu and requests a Chartboost ad; OnClick_Save
    /// closes it again.
    /// </summary>
    public void ControlBtnClick()
    {
        iTween.PunchScale(ControlScreen, new Vector3(20f, 20f, 0), 20f * Time.deltaTime);
        My_Audio_Source.PlayOneShot(Button_Sound);
        MainMenu.SetActive(false);
        ControlScreen.SetActive(true);
        Admanager.showChartboostAds();       
    }

    /// <summary>
    /// Saves the gun whose details are shown as GunSelected. Update keeps only the Guns_Details
    /// entry for CurrentIndex active, so one test passes and the saved value equals CurrentIndex.
    /// If several entries were active, the highest index would win, because later writes overwrite
    /// earlier ones.
    /// </summary>
    public void NextButton()
    {
        isLevelload = true;
        if (Guns_Details[0].active)
        {
            PlayerPrefs.SetInt(SharedPreferences.GunSelected, 0);
        }
        if (Guns_Details[1].active)
        {
            PlayerPrefs.SetInt(SharedPreferences.GunSelected, 1);
        }
        if (Guns_Details[2].active)
        {
            PlayerPrefs.SetInt(SharedPreferences.GunSelected, 2);
        }
        if (Guns_Details[3].active)
        {
            PlayerPrefs.SetInt(SharedPreferences.GunSelected, 3);
        }
        if (Guns_Details[4].active)
        {
            PlayerPrefs.SetInt(SharedPreferences.GunSelected, 4);
        }
        if (Guns_Details[5].active)
        {
            PlayerPrefs.SetInt(SharedPreferences.GunSelected, 5);
        }
        // Shows the shop backdrop and the loading panel before the scene load starts.
        ShopMenu.SetActive(true);
        shop_menu_bg.SetActive(true);
        LoadingScene.SetActive(true);
        SelectRandomMissionForGamePlay();
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper bound, so this picks build index 2, 3,
    /// 4, 5 or 6 with equal chance and loads that scene.
    /// </summary>
    private void SelectRandomMissionForGamePlay()
    {
        var nextLevel = UnityEngine.Random.Range(2, 7);
        Application.LoadLevel(nextLevel);
    }

    /// <summary>
    /// Records the pressed level button as ButtonNumber and sets ButtonClicked to "true". It then
    /// moves from the level screen to the shop with the gun strip and gate already shown, so Update
    /// starts sliding the shop in.
    /// </summary>
    public void GoToLevel(int id)
    {
        PlayerPrefs.SetInt("ButtonNumber", id);
        PlayerPrefs.SetString("ButtonClicked", "true");
        isLevelload = true;
        LevelScreen.SetActive(false);
        ShopMenu.SetActive(true);
        Guns.SetActive(true);
        shop_menu_bg.SetActive(true);
        ShopGate.SetActive(true);
    }

    /// <summary>
    /// Runs every frame once the shop is in place. The strip's resting x for slots 0 to 5 is 0,
    /// -14, -28, -42, -56 and -70, one 14-unit step per gun. A forward block moves left at 50 units
    /// per second past the next resting point, snaps to it, shows the arrows and adds 1 to
    /// CurrentIndex; a back block does the same rightward and subtracts 1. Each block also tests
    /// CurrentIndex, so a flag raised for another slot does nothing.
    /// </summary>
    public void GunShopSystem()
    {
        // Slot 4 to 5: the strip moves while x is -56 or less and snaps to -52 - 18 = -70. Blocks
        // run from the highest slot down, so an index just raised by a finished slide is not
        // picked up by another forward block in the same call.
        if (gun_5_move && CurrentIndex == 4)
        {
            if (Guns.transform.localPosition.x <= -52 + (-4f))
            {
                Guns.transform.Translate(Vector3.left * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x <= -52 + (-18f))
                {
                    Guns.transform.localPosition = new Vector3(-52 - 18, Slider_pos_Y, 0);
                    gun_5_move = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex += 1;
                }
            }
        }

        if (gun_4_move && CurrentIndex == 3)
        {
            if (Guns.transform.localPosition.x <= -38 + (-4f))
            {
                Guns.transform.Translate(Vector3.left * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x <= -38 + (-18f))
                {
                    Guns.transform.localPosition = new Vector3(-38 - 18, Slider_pos_Y, 0);
                    gun_4_move = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex += 1;
                }
            }
        }

        if (gun_3_move && CurrentIndex == 2)
        {
            if (Guns.transform.localPosition.x <= -24 + (-4f))
            {
                Guns.transform.Translate(Vector3.left * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x <= -24 + (-18f))
                {
                    Guns.transform.localPosition = new Vector3(-24 - 18, Slider_pos_Y, 0);
                    gun_3_move = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex += 1;
                }
            }
        }

        if (gun_2_move && CurrentIndex == 1)
        {
            if (Guns.transform.localPosition.x <= -10 + (-4f))
            {
                Guns.transform.Translate(Vector3.left * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x <= -10 + (-18f))
                {
                    Guns.transform.localPosition = new Vector3(-10 - 18, Slider_pos_Y, 0);
                    gun_2_move = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);

                    CurrentIndex += 1;
                }
            }
        }

        // Slot 0 to 1: the strip moves while x is -14 or more, so from 0 it travels 14 units,
        // about 0.28 s at 50 units per second, and snaps to -14.
        if (gun_1_move && CurrentIndex == 0)
        {
            if (Guns.transform.localPosition.x >= -14f)
            {
                Guns.transform.Translate(Vector3.left * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x <= -14f)
                {
                    Guns.transform.localPosition = new Vector3(-14, Slider_pos_Y, 0);
                    gun_1_move = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex += 1;
                }
            }
        }

        // BACK TO LEFT
        if (gun_5_back && CurrentIndex == 5)
        {
            // Slot 5 to 4: the strip moves right while x is -70 or more and snaps to -56. The
            // other back blocks follow the same pattern, each ending 14 units right of where it
            // began.
            if (Guns.transform.localPosition.x >= -52 - 14 - 4f)
            {
                Guns.transform.Translate(Vector3.right * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x >= -52 - 4)
                {
                    Guns.transform.localPosition = new Vector3(-52 - 4, Slider_pos_Y, 0);
                    gun_5_back = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex -= 1;
                }
            }
        }

        if (gun_4_back && CurrentIndex == 4)
        {
            if (Guns.transform.localPosition.x >= -38 - 14 - 4f)
            {
                Guns.transform.Translate(Vector3.right * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x >= -38 - 4)
                {
                    Guns.transform.localPosition = new Vector3(-38 - 4, Slider_pos_Y, 0);
                    gun_4_back = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex -= 1;
                }
            }
        }

        if (gun_3_back && CurrentIndex == 3)
        {
            if (Guns.transform.localPosition.x >= -24 - 14 - 4f)
            {
                Guns.transform.Translate(Vector3.right * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x >= -24 - 4)
                {
                    Guns.transform.localPosition = new Vector3(-24 - 4, Slider_pos_Y, 0);
                    gun_3_back = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex -= 1;
                }
            }
        }

        if (gun_2_back && CurrentIndex == 2)
        {
            if (Guns.transform.localPosition.x >= -10 - 14 - 4f)
            {
                Guns.transform.Translate(Vector3.right * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x >= -10 - 4)
                {
                    Guns.transform.localPosition = new Vector3(-10 - 4, Slider_pos_Y, 0);
                    gun_2_back = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex -= 1;
                }
            }
        }

        // Slot 1 to 0: the strip moves right from -14 and snaps to 0. Because this clears
        // gun_1_back, the slot 0 block below does nothing in the same call.
        if (gun_1_back && CurrentIndex == 1)
        {
            if (Guns.transform.localPosition.x >= -14f)
            {
                Guns.transform.Translate(Vector3.right * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x >= 0)
                {
                    Guns.transform.localPosition = new Vector3(0, Slider_pos_Y, 0);
                    gun_1_back = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                    CurrentIndex -= 1;
                }
            }
        }

        // Back pressed at slot 0: the strip already sits at 0, so the first frame nudges it right,
        // snaps it to 0, clears the flag and shows the arrows, leaving CurrentIndex at 0.
        if (gun_1_back && CurrentIndex == 0)
        {
            if (Guns.transform.localPosition.x >= -14f)
            {
                Guns.transform.Translate(Vector3.right * Time.deltaTime * Shop_in_speed, Camera.main.transform);

                if (Guns.transform.localPosition.x >= 0)
                {
                    Guns.transform.localPosition = new Vector3(0, Slider_pos_Y, 0);
                    gun_1_back = false;

                    leftArrow.SetActive(true);
                    rightArrow.SetActive(true);
                }
            }
        }

        // The first gun has no purchase key, so Next is always shown for it.
        if (Guns_Details[0].activeInHierarchy.Equals(true))
        {
            Next.SetActive(true);
        }

        // lockes for 5 purchased guns

        if (Guns_Details[1].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunTwoPurchased) == "true")
        {
            // Purchase flags are the string "true". GunLocked is offset by one from Guns_Details,
            // so GunLocked[0] covers gun slot 1. A lock is only hidden here, never shown again,
            // and only while that gun is on screen.
            GunLocked[0].SetActive(false);
            Next.SetActive(true);
        }
        // Each gun has two opposite tests, so while its details are shown, Next ends up matching
        // its purchase state.
        if (Guns_Details[1].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunTwoPurchased) != "true")
        {
            // This Will Remove The <<Next>> Option From ShopMenu beacuse Gun is Not purchased.
            Next.SetActive(false);
        }


        if (Guns_Details[2].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunThreePurchased) == "true")
        {
            GunLocked[1].SetActive(false);
            Next.SetActive(true);
        }
        if (Guns_Details[2].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunThreePurchased) != "true")
        {
            // This Will Remove The <<Next>> Option From ShopMenu beacuse Gun is Not purchased.
            Next.SetActive(false);
        }


        if (Guns_Details[3].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunFourPurchased) == "true")
        {
            GunLocked[2].SetActive(false);
            Next.SetActive(true);
        }
        if (Guns_Details[3].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunFourPurchased) != "true")
        {
            // This Will Remove The <<Next>> Option From ShopMenu beacuse Gun is Not purchased.
            Next.SetActive(false);
        }

        if (Guns_Details[4].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunFivePurchased) == "true")
        {
            GunLocked[3].SetActive(false);
            Next.SetActive(true);
        }
        if (Guns_Details[4].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunFivePurchased) != "true")
        {
            // This Will Remove The <<Next>> Option From ShopMenu beacuse Gun is Not purchased.
            Next.SetActive(false);
        }

        if (Guns_Details[5].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunSixPurchased) == "true")
        {
            GunLocked[4].SetActive(false);
            Next.SetActive(true);
        }
        if (Guns_Details[5].activeInHierarchy.Equals(true) &&
            PlayerPrefs.GetString(SharedPreferences.GunSixPurchased) != "true")
        {
            // This Will Remove The <<Next>> Option From ShopMenu beacuse Gun is Not purchased.
            Next.SetActive(false);
        }
    }
}
