/*
 * Drives the game-over scene through stored preferences. ShowResult writes the keys a finished
 * round leaves and loads the scene. Each test then reads the stats text, buttons, coin labels and
 * rate-us panel that GameOverManager built from those keys. LoseAMission instead plays a real
 * mission down to its timeout, so GameOverCounter rises the way play raises it. Button handlers
 * are then called directly, and the host's frames are stepped to follow the scene change back to
 * the menu, whose opening screen depends on how the game-over screen was left.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Scene 1: the game-over screen, its rate-us panel and the way back to the menu.</summary>
    public class GameOverTests : HostTest
    {
        /// <summary>
        /// Looked up again after every load, because a scene load replaces the manager instance.
        /// </summary>
        static GameOverManager Over() { return Find<GameOverManager>(); }

#pragma warning disable CS0618
        static int Scene() { return Application.loadedLevel; }
#pragma warning restore CS0618

        /// <summary>Stores a finished round as MissionManager.Gameover does and opens the game-over screen.</summary>
        static GameOverManager ShowResult(bool won, string reason, int killed = 2)
        {
            // The keys are written before Load because the screen is expected to be filled in as
            // soon as the scene loads. GameLostReason is written only on a loss, so a win leaves
            // any earlier reason in place. LuckyPointCounter is fixed at 2, which gives the won
            // header '2 Time Lucky in mission '.
            PlayerPrefs.SetInt("didUserWin", won ? 1 : 0);
            PlayerPrefs.SetString("GameoverTag", won ? "None" : "YouLost");
            if (!won) PlayerPrefs.SetString("GameLostReason", reason);
            PlayerPrefs.SetInt("TargetsKilled", killed);
            PlayerPrefs.SetInt("LuckyPointCounter", 2);
            Load(Scenes.GameOver);
            return Over();
        }

        /// <summary>Plays a mission (not a tutorial one) until its time runs out and the game-over screen opens.</summary>
        static void LoseAMission()
        {
            // Scene 3 is a mission, and because the one caller sets ButtonNumber to 2 it runs
            // without the tutorial. Zeroing missionTime after three seconds forces a TimeOver
            // loss. The five further seconds cover the result image and the delayed load of the
            // game-over scene.
            EngineHost.LoadScene(3);
            EngineHost.Run(3f);
            MissionManager.Instance.missionTime = 0f;
            EngineHost.Run(5f);
            Assert.Equal(Scenes.GameOver, Scene());
        }

        [Fact]
        public void LossToAPredatorNamesTheKillerWithTheCoins()
        {
            PlayerPrefs.SetString("KillerName", "Wolf");
            PlayerPrefs.SetInt(SharedPreferences.PlayerScore, 300);
            PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, 1050);
            // KillerName supplies the 'Wolf' in the reason line. Four kills at 25 coins each give
            // the 100 in NewEarnedCoins and the '4\t*\t25' line. PreviousCoins echoes the stored
            // score of 300, MissionCoins is 0 for a lost round, and NewTotalCoins shows the stored
            // 1050.
            var over = ShowResult(false, "DeerKilledByAnimnal", 4);

            Assert.True(over.missionStatsUIPanel.activeSelf);
            Assert.StartsWith("You Lose\n\nReason is : \nWolf kills your Deer ", over.missionStatsText.text);
            Assert.Contains("4 times you kill Shark : \n4\t*\t25", over.missionStatsText.text);
            Assert.True(over.PlayAgain.activeSelf);
            Assert.False(over.NextLevel.activeSelf);
            Assert.True(over.Main_menu.activeSelf);
            Assert.Equal("100", over.NewEarnedCoins.text);
            Assert.Equal("300", over.PreviousCoins.text);
            Assert.Equal("0", over.MissionCoins.text);
            Assert.Equal("1050", over.NewTotalCoins.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Theory]
        [InlineData(false, "YouKilled", "You Lose\n\nReason is : You killed by Enemy\n\nUnlock")]
        [InlineData(false, "TargetsNotKilled", "You Lose\n\nReason is : You didn't kill all targets\n\nUnlock")]
        [InlineData(false, "TimeOver", "You Lose\n\nReason is : \nMission time is over\n\nUnlock")]
        [InlineData(false, "NotEnoughHeadShot", "You Lose\n\nReason is : \nOnly Head shots was not enough\n\nUnlock")]
        [InlineData(false, "NotEnoughHeartShot", "You Lose\n\nReason is : \nHeart shots was not enough\n\nUnlock")]
        [InlineData(false, "YouMissed_3_Shot", "You Lose\n\nReason is : \nYou missed too much shots\n\nUnlock")]
        [InlineData(false, "YouMissed_3_C_Shot", "You Lose\n\nReason is : \nYou missed 3 Consective shots\n\nUnlock")]
        [InlineData(false, "MDeer_Killed_by_you", "You Lose\n\nReason is : \n You killed your Deer \n\nUnlock")]
        [InlineData(false, "MDeerEscaped", "You Lose\n\nReason is : \n Deer run away in jungle \n\nUnlock")]
        [InlineData(false, "TargetsEscaped", "\n\nUnlock")]
        [InlineData(true, null, "2 Time Lucky in mission ")]
        public void StatsTextTellsTheResult(bool won, string reason, string start)
        {
            // Every row uses the default two kills, so the text ends with the '2\t*\t25' line. A
            // lost round shows white text and PlayAgain. A won one shows green text and NextLevel,
            // and sets levelnexttrue to 1. The TargetsEscaped row expects the text to begin
            // straight with '\n\nUnlock', with no 'You Lose' header.
            var over = ShowResult(won, reason);
            string text = over.missionStatsText.text;
            Assert.StartsWith(start, text);
            Assert.EndsWith("\n\n2 times you kill Shark : \n2\t*\t25", text);
            Assert.Equal(won ? Color.green : Color.white, over.missionStatsText.color);
            Assert.Equal(won, over.NextLevel.activeSelf);
            Assert.Equal(!won, over.PlayAgain.activeSelf);
            Assert.Equal(won ? 1 : 0, PlayerPrefs.GetInt("levelnexttrue"));
            if (won)
                Assert.Contains(new[] { "Good", "Excellent", "Nice", "Superb" }, h => text.StartsWith(start + h + "\n\nUnlock"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThreeGameOversAskForARatingThatGrantsTheSecondGun()
        {
            // With ButtonNumber 2, each LoseAMission is a plain mission rather than the tutorial.
            // No canUseGun2 is stored, so the second gun starts locked.
            PlayerPrefs.SetInt("NextMissionNum", 4);
            PlayerPrefs.SetInt("ButtonNumber", 2);
            Load(Scenes.MainMenu);
            LoseAMission();
            Assert.False(Over().RateUS.activeSelf);
            LoseAMission();
            Assert.False(Over().RateUS.activeSelf);
            // The third game over shows the panel and resets GameOverCounter to 0, so the count
            // toward the next prompt starts over.
            LoseAMission();
            var over = Over();
            Assert.True(over.RateUS.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("GameOverCounter"));

            // Rating hides the panel, stores canUseGun2 as 'true' and opens the store page.
            over.RateUs_ON_SBR();
            Assert.False(over.RateUS.activeSelf);
            Assert.Equal("true", PlayerPrefs.GetString("canUseGun2"));
            Assert.Contains("OpenURL: https://example.com/store", EngineHost.Logs);

            // StartGame leaves for the menu. One frame loads the menu and a second lets it open
            // its level screen. Then GoToLevel and one slide reach gun index 1, whose Next button
            // now shows because the rating granted the gun.
            over.StartGame();
            EngineHost.Frame();
            EngineHost.Frame();
            var menu = Find<ButtonControll_old>();
            menu.GoToLevel(2);
            EngineHost.Run(0.5f);
            menu.OnNextGun();
            EngineHost.Run(1f);
            Assert.True(menu.Guns_Details[1].activeSelf);
            Assert.True(menu.Next.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Theory]
        [InlineData(2, "", false)]
        [InlineData(5, "false", true)]
        [InlineData(3, "true", false)]
        public void RateUsPanelComesAtThreeGameOversUntilRated(int counter, string rated, bool shown)
        {
            // In the rows, counter 2 is below the threshold, counter 5 with RateUs 'false' is past
            // it and not yet rated, and counter 3 with RateUs 'true' is already rated. Only a
            // shown panel resets the counter and sets isRateUsShowing to 'true'. ShowResult alone
            // does not raise the counter.
            PlayerPrefs.SetInt("GameOverCounter", counter);
            PlayerPrefs.SetString("RateUs", rated);
            var over = ShowResult(false, "TimeOver");
            Assert.Equal(shown, over.RateUS.activeSelf);
            Assert.Equal(shown ? 0 : counter, PlayerPrefs.GetInt("GameOverCounter"));
            Assert.Equal(shown ? "true" : "", PlayerPrefs.GetString("isRateUsShowing"));
        }

        [Fact]
        public void CancelClosesTheRateUsPanelUntilThreeMoreGameOvers()
        {
            PlayerPrefs.SetInt("GameOverCounter", 3);
            var over = ShowResult(false, "TimeOver");
            // Cancel records the refusal in OnClickNo but grants no gun.
            over.Cancel();
            Assert.False(over.RateUS.activeSelf);
            Assert.Equal("true", PlayerPrefs.GetString("OnClickNo"));
            Assert.Equal("false", PlayerPrefs.GetString("isRateUsShowing"));
            Assert.Equal("", PlayerPrefs.GetString("canUseGun2"));

            // Setting the counter back to 3 brings the panel back, so refusing does not stop later
            // prompts.
            PlayerPrefs.SetInt("GameOverCounter", 3);
            Assert.True(ShowResult(false, "TimeOver").RateUS.activeSelf);
        }

        [Fact]
        public void StartGameGoesBackToTheLevelScreenAtOnce()
        {
            PlayerPrefs.SetInt("thisLevel", 2);
            PlayerPrefs.SetInt("NextMissionNum", 3);
            var over = ShowResult(true, null);
            // The two link handlers only log. GotIt then closes the stats panel.
            over.OnMoreGames();
            Assert.Contains(EngineHost.Logs, l => l.Contains("Chartboost: more apps"));
            over.Face_Book_Page_Link();
            Assert.Contains("OpenURL: https://example.com/page", EngineHost.Logs);
            over.GotIt();
            Assert.False(over.missionStatsUIPanel.activeSelf);

            // With thisLevel 2, NextMissionNum 3 and a win, StartGame shows Loading and stores
            // newLevel 1 at once. The scene switch waits for the next frame, and the level screen
            // opens on the frame after that.
            over.StartGame();
            Assert.True(over.Loading.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("newLevel"));
            EngineHost.Frame();
            Assert.Equal(Scenes.MainMenu, Scene());
            EngineHost.Frame();
            var menu = Find<ButtonControll_old>();
            Assert.True(menu.LevelScreen.activeSelf);
            Assert.False(menu.MainMenu.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Theory]
        [InlineData(3, 3, 0, 2)]
        [InlineData(1, 4, 1, 3)]
        [InlineData(1, 4, 0, 4)]
        [InlineData(1, 3, 0, 7)]
        public void StartGameCodesHowTheNextMissionStarts(int thisLevel, int next, int won, int newLevel)
        {
            // newLevel starts at 7 so that a row can show StartGame leaving it untouched:
            // thisLevel 1, NextMissionNum 3 and a loss keep 7. The other rows give 2 for 3/3 lost,
            // 3 for 1/4 won and 4 for 1/4 lost.
            PlayerPrefs.SetInt("newLevel", 7);
            PlayerPrefs.SetInt("thisLevel", thisLevel);
            PlayerPrefs.SetInt("NextMissionNum", next);
            ShowResult(won == 1, "TimeOver").StartGame();
            Assert.Equal(newLevel, PlayerPrefs.GetInt("newLevel"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EscapeReturnsToTheLevelScreenTheMenuButtonToTheMainMenu(bool escape)
        {
            var over = ShowResult(false, "TimeOver");
            // The scene reads Escape on the next frame. Both routes load the main menu on that
            // frame, and the second frame shows which menu screen opened: the level screen after
            // Escape, the main menu after BackToMainMenu.
            if (escape) Input.Press(KeyCode.Escape);
            else over.BackToMainMenu();
            EngineHost.Frame();
            Assert.Equal(Scenes.MainMenu, Scene());
            EngineHost.Frame();
            var menu = Find<ButtonControll_old>();
            Assert.Equal(escape, menu.LevelScreen.activeSelf);
            Assert.Equal(!escape, menu.MainMenu.activeSelf);
        }
    }
}
