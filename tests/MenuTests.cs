/*
 * Exercises the main menu scene through ButtonControll_old's handlers and the host's simulated
 * frames, keys and clock. Most tests load scene 0 from fresh preferences and call a handler. They
 * then step a frame or a timed run so animations and Update checks take effect, and read panel
 * visibility, stored PlayerPrefs and host logs. Gun-shop tests reach a gun through OpenShopAtGun,
 * which slides one step per gun, so positions are multiples of -14 on x. Level-screen tests set
 * NextMissionNum before loading, because the markers, ship and level icons are placed from it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Scene 0: the main menu, its level screen, gun shop and quit prompt.</summary>
    public class MenuTests : HostTest
    {
        static ButtonControll_old Menu() { return Find<ButtonControll_old>(); }

        /// <summary>
        /// Matches any log line that contains the text, for lines whose tail varies. Exact lines
        /// are checked with Assert.Contains instead.
        /// </summary>
        static bool Logged(string text) { return EngineHost.Logs.Any(l => l.Contains(text)); }

#pragma warning disable CS0618
        static int Scene() { return Application.loadedLevel; }
#pragma warning restore CS0618

        /// <summary>Opens the shop for level 1, lets it slide in and slides on to gun number `gun` (0-5).</summary>
        static ButtonControll_old OpenShopAtGun(int gun)
        {
            // OnPlay opens the level screen on the next frame. GoToLevel(1) starts the shop slide,
            // which half a second completes. Each OnNextGun needs a full second to move Guns one
            // step of -14 on x, so gun 3 ends at x -42.
            Load(Scenes.MainMenu);
            var menu = Menu();
            menu.OnPlay();
            EngineHost.Frame();
            menu.GoToLevel(1);
            EngineHost.Run(0.5f);
            for (int i = 0; i < gun; i++)
            {
                menu.OnNextGun();
                EngineHost.Run(1f);
            }
            return menu;
        }

        [Fact]
        public void FirstLaunchSavesTheDefaultsOnce()
        {
            // From empty preferences, the first load stores 1000 coins and control scheme 3, and
            // the label shows the coins. The second load keeps the changed 40 and 1, so the
            // defaults are not written again over saved values.
            Load(Scenes.MainMenu);
            Assert.Equal(1000, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));
            Assert.Equal(3, PlayerPrefs.GetInt(SharedPreferences.SelectedControls));
            Assert.Equal("1000", Menu().CoinsText.text);

            PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, 40);
            PlayerPrefs.SetInt(SharedPreferences.SelectedControls, 1);
            Load(Scenes.MainMenu);
            Assert.Equal(40, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));
            Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.SelectedControls));
            Assert.Equal("40", Menu().CoinsText.text);
        }

        [Fact]
        public void MusicButtonsSwapTheIconsAndMuteTheMusic()
        {
            Load(Scenes.MainMenu);
            var menu = Menu();
            var music = Find<SoundOFf>().Clip;
            // OnMusic stores MusicOff 'true', switches to the off icon at Music[1] and mutes
            // SoundOFf's clip after a frame. Reloading the scene shows that the stored state is
            // read back, and OFFMusic reverses all three.
            menu.OnMusic();
            EngineHost.Frame();
            Assert.Equal("true", PlayerPrefs.GetString("MusicOff"));
            Assert.True(menu.Music[1].activeSelf);
            Assert.False(menu.Music[0].activeSelf);
            Assert.True(music.mute);

            Load(Scenes.MainMenu);
            menu = Menu();
            Assert.True(menu.Music[1].activeSelf);
            Assert.True(Find<SoundOFf>().Clip.mute);
            menu.OFFMusic();
            EngineHost.Frame();
            Assert.Equal("false", PlayerPrefs.GetString("MusicOff"));
            Assert.True(menu.Music[0].activeSelf);
            Assert.False(menu.Music[1].activeSelf);
            Assert.False(Find<SoundOFf>().Clip.mute);
        }

        [Fact]
        public void PlayThenBackLeavesOneScreenAtATime()
        {
            Load(Scenes.MainMenu);
            var menu = Menu();
            // Each screen change is checked after a frame. GoToLevel(2) hides the level screen and
            // stores ButtonNumber 2. The first BackButton returns from the shop to the level
            // screen, and the second returns from there to the main menu.
            menu.OnPlay();
            EngineHost.Frame();
            Assert.True(menu.LevelScreen.activeSelf);
            Assert.False(menu.MainMenu.activeSelf);

            menu.GoToLevel(2);
            EngineHost.Frame();
            Assert.False(menu.LevelScreen.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("ButtonNumber"));

            menu.BackButton();
            EngineHost.Frame();
            Assert.True(menu.LevelScreen.activeSelf);
            Assert.False(menu.ShopMenu.activeSelf);

            menu.BackButton();
            EngineHost.Frame();
            Assert.False(menu.LevelScreen.activeSelf);
            Assert.True(menu.MainMenu.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void GunShopSlidesInAndNextLoadsAMissionWithTheGun()
        {
            // After the slide the shop sits at local zero, and Next shows for the first gun, which
            // needs no purchase.
            var menu = OpenShopAtGun(0);
            Assert.Equal(Vector3.zero, menu.ShopMenu.transform.localPosition);
            Assert.True(menu.Next.activeSelf);

            // Gun index 1 needs canUseGun2, which is not stored yet, so Next hides.
            menu.OnNextGun();
            EngineHost.Run(1f);
            Assert.Equal(-14f, menu.Guns.transform.localPosition.x);
            Assert.True(menu.Guns_Details[1].activeSelf);
            Assert.False(menu.Next.activeSelf);

            // The shop re-checks the key each frame. One frame after the key is stored, Next shows
            // and GunLocked[0], the lock of gun index 1, hides.
            PlayerPrefs.SetString("canUseGun2", "true");
            EngineHost.Frame();
            Assert.True(menu.Next.activeSelf);
            Assert.False(menu.GunLocked[0].activeSelf);

            // NextButton shows the loading screen at once. A frame later, gun index 1 is stored as
            // selected and one of the mission scenes 2 to 6 is loaded.
            menu.NextButton();
            Assert.True(menu.LoadingScene.activeSelf);
            EngineHost.Frame();
            Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.GunSelected));
            Assert.InRange(Scene(), 2, 6);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Theory]
        [InlineData(2, false)]
        [InlineData(2, true)]
        [InlineData(3, false)]
        [InlineData(3, true)]
        [InlineData(4, false)]
        [InlineData(4, true)]
        [InlineData(5, false)]
        [InlineData(5, true)]
        public void ShopShowsNextOnlyForABoughtGunAndSlidesBack(int gun, bool bought)
        {
            // Gun index n is unlocked by canUseGun(n+1), and its lock is GunLocked[n-1]. For gun 3
            // the key is canUseGun4 and the lock is GunLocked[2]. OnBackGun slides one step back,
            // to x = -14 times (n-1).
            if (bought) PlayerPrefs.SetString("canUseGun" + (gun + 1), "true");
            var menu = OpenShopAtGun(gun);
            Assert.True(menu.Guns_Details[gun].activeSelf);
            Assert.Equal(bought, menu.Next.activeSelf);
            Assert.Equal(!bought, menu.GunLocked[gun - 1].activeSelf);
            Assert.Equal(-14f * gun, menu.Guns.transform.localPosition.x);

            menu.OnBackGun();
            EngineHost.Run(1f);
            Assert.True(menu.Guns_Details[gun - 1].activeSelf);
            Assert.Equal(-14f * (gun - 1), menu.Guns.transform.localPosition.x);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EscapeOpensTheQuitPromptNoClosesItYesQuits()
        {
            Load(Scenes.MainMenu);
            var menu = Menu();
            // Escape opens the quit prompt and logs an interstitial ad. No closes the prompt and
            // plays a rewarded video without quitting. A second Escape followed by Yes closes it
            // and asks the host to quit.
            Input.Press(KeyCode.Escape);
            EngineHost.Frame();
            Assert.True(menu.GameQuitScreen.activeSelf);
            Assert.True(Logged("AdMob: interstitial"));

            menu.Onclick_GameQuitNo();
            EngineHost.Frame();
            Assert.False(menu.GameQuitScreen.activeSelf);
            Assert.True(Logged("Advertisement: playing rewardedVideo"));
            Assert.False(EngineHost.QuitRequested);

            Input.Press(KeyCode.Escape);
            EngineHost.Frame();
            Assert.True(menu.GameQuitScreen.activeSelf);
            menu.Onclick_GameQuitYes();
            Assert.False(menu.GameQuitScreen.activeSelf);
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void XWipesTheSavedPreferences()
        {
            PlayerPrefs.SetInt("NextMissionNum", 4);
            Load(Scenes.MainMenu);
            // X deletes the saved preferences during that frame, InstalledFirstTime included. On
            // the following frame the coin label reads 0, so the 1000 default is not restored
            // without reloading the scene.
            Input.Press(KeyCode.X);
            EngineHost.Frame();
            Assert.Equal(0, PlayerPrefs.GetInt("NextMissionNum"));
            Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.InstalledFirstTime));
            EngineHost.Frame();
            Assert.Equal("0", Menu().CoinsText.text);
        }

        [Fact]
        public void MenuLinksPanelsAndControlScreen()
        {
            Load(Scenes.MainMenu);
            var menu = Menu();
            // The link buttons are checked through the lines they log: more games, the store page
            // for rating, and the leaderboard.
            menu.OnMoreGames();
            Assert.True(Logged("Chartboost: more apps"));
            menu.OnRateUs();
            Assert.Contains("OpenURL: https://example.com/store", EngineHost.Logs);
            menu.OnLeaderBoardFun();
            Assert.True(Logged("GameCenter: leaderboard example_leaderboard"));

            // How-to-play swaps the main menu for the tutorial panel, and got_it_tutorial swaps
            // them back.
            menu.On_How_to_play();
            Assert.True(menu.Tutorial.activeSelf);
            Assert.False(menu.MainMenu.activeSelf);
            menu.got_it_tutorial();
            Assert.False(menu.Tutorial.activeSelf);
            Assert.True(menu.MainMenu.activeSelf);

            menu.ControlBtnClick();
            Assert.True(menu.ControlScreen.activeSelf);
            Assert.True(Logged("Chartboost: interstitial"));
            // No interstitial is cached now (the control screen showed it): the link opens instead.
            menu.OnMoreGames();
            Assert.Contains("OpenURL: https://example.com/more", EngineHost.Logs);
            // Saving closes the control screen and brings the main menu back a frame later.
            menu.OnClick_Save();
            EngineHost.Frame();
            Assert.False(menu.ControlScreen.activeSelf);
            Assert.True(menu.MainMenu.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void LevelButtonsLockAndOpenTheirScene()
        {
            // With fresh preferences only the first level is open. Its button shows the 'unlock'
            // sprite and is enabled, while Level2 shows 'lock' and its button is disabled.
            // LoadLevel on the locked level leaves the menu loaded. Level 1 shows its loading
            // screen and opens scene 2 on the next frame.
            Load(Scenes.MainMenu);
            Menu().OnPlay();
            EngineHost.Frame();
            var first = GameObject.Find("Level1");
            var second = GameObject.Find("Level2");
            Assert.Equal("unlock", first.GetComponent<Image>().sprite.name);
            Assert.True(first.GetComponent<Button>().enabled);
            Assert.Equal("lock", second.GetComponent<Image>().sprite.name);
            Assert.False(second.GetComponent<Button>().enabled);

            second.GetComponent<LevelScreenManager>().LoadLevel(2);
            EngineHost.Frame();
            Assert.Equal(Scenes.MainMenu, Scene());

            first.GetComponent<LevelScreenManager>().LoadLevel(1);
            Assert.True(first.GetComponent<LevelScreenManager>().loadingScreen.activeSelf);
            EngineHost.Frame();
            Assert.Equal(2, Scene());
        }

        [Fact]
        public void ShipStartsAtTheLastClearedMarkerAndSailsToTheNext()
        {
            // NextMissionNum 3 makes Destination3 both the ship's target and its parent. The ship
            // starts within one unit of Destination2, and three seconds later it rests 75 units to
            // the marker's left on x.
            PlayerPrefs.SetInt("NextMissionNum", 3);
            Load(Scenes.MainMenu);
            Menu().OnPlay();
            EngineHost.Frame();
            var ship = Find<LevelScreenShipMovement>();
            var marker = GameObject.Find("Destination3").transform;
            Assert.Same(marker, ship.target);
            Assert.Same(marker, ship.transform.parent);
            Assert.InRange(Vector3.Distance(ship.transform.position, GameObject.Find("Destination2").transform.position), 0f, 1f);

            EngineHost.Run(3f);
            Assert.Equal(marker.position + new Vector3(-75f, 0f, 0f), ship.transform.position);
        }

        [Fact]
        public void BoughtGunsLockTurnsIntoOwned()
        {
            // Only canUseGun3 is stored, so the gun-3 badge shows as owned with its lock and
            // recommendation hidden, while gun 2 keeps its lock.
            PlayerPrefs.SetString("canUseGun3", "true");
            var menu = OpenShopAtGun(0);
            var locks = Find<GunLockUnLockDisplay>();
            Assert.False(locks.Gun3Lock.activeSelf);
            Assert.False(locks.Gun3Recom.activeSelf);
            Assert.True(locks.Gun3Owned.activeSelf);
            Assert.True(locks.Gun2Lock.activeSelf);
            Assert.False(locks.Gun2Owned.activeSelf);
        }

        [Fact]
        public void LevelsManagerShowsDoneCurrentAndLockedLevels()
        {
            // GameObject.Find returns only active objects, so Null here means an object that is
            // hidden or absent. At NextMissionNum 3, levels 1 and 2 show as done, level 3 shows as
            // current without its locked icon, and level 4 shows as locked.
            PlayerPrefs.SetInt("NextMissionNum", 3);
            Load(Scenes.MainMenu);
            Find<ButtonControll_old>().OnPlay();
            EngineHost.Frame();

            Assert.True(GameObject.Find("L1").activeSelf);
            Assert.True(GameObject.Find("L2").activeSelf);
            Assert.True(GameObject.Find("L3Active").activeSelf);
            Assert.Null(GameObject.Find("L3Locked"));
            Assert.NotNull(GameObject.Find("L4Locked"));
            Assert.Null(GameObject.Find("L4"));

            // Past level 20 the same holds, and the marker moves on with the progress.
            PlayerPrefs.SetInt("NextMissionNum", 21);
            // The icons follow the stored progress on the next frame without a reload. At 22, L21
            // becomes done and L22 becomes current.
            EngineHost.Frame();
            Assert.NotNull(GameObject.Find("L21Active"));
            PlayerPrefs.SetInt("NextMissionNum", 22);
            EngineHost.Frame();
            Assert.NotNull(GameObject.Find("L21"));
            Assert.Null(GameObject.Find("L21Active"));
            Assert.NotNull(GameObject.Find("L22Active"));
            Assert.Null(GameObject.Find("L22"));
        }

        [Fact]
        public void SettingPanelChoosesControlsAndQuality()
        {
            Load(Scenes.MainMenu);
            var menu = Find<ButtonControll_old>();
            // The control screen opens the setting panel with quality 'Fastest' and the joystick
            // selected.
            menu.ControlBtnClick();
            EngineHost.Frame();
            var settings = Find<SettingPanel>();
            Assert.Equal("Fastest", settings.QualityText.text);
            Assert.Equal("Active_JoyStick", settings.Img_JoyStick.sprite.name);

            // Choice 2 is tilt. It enables the accelerometer, disables the joystick, swaps both
            // sprites and stores 2 as the selected controls.
            settings.ControlSelection(2);
            Assert.Equal(1, PlayerPrefs.GetInt("IsAccelerometerEnabled"));
            Assert.Equal(0, PlayerPrefs.GetInt("IsJStickEnabled"));
            Assert.Equal("Active_Tilt", settings.Img_Tilt.sprite.name);
            Assert.Equal("Disable_JoyStick", settings.Img_JoyStick.sprite.name);
            Assert.Equal(2, PlayerPrefs.GetInt(SharedPreferences.SelectedControls));

            // Two steps up from Fastest read 'Simple'. Five steps down end at 'Fastest' with
            // QualitySetingNo 0, so decreasing stops at the lowest level instead of going below 0.
            settings.QuaityIncrease();
            settings.QuaityIncrease();
            Assert.Equal("Simple", settings.QualityText.text);
            for (int i = 0; i < 5; i++) settings.QuaityDecrease();
            Assert.Equal("Fastest", settings.QualityText.text);
            Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.QualitySetingNo));

            // The panel's back button closes the menu's control screen.
            settings.OnclickBackButton();
            Assert.False(menu.ControlScreen.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
