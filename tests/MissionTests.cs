/*
 * Plays mission scenes 2 to 6 through the host. MissionTest opens a scene with fixed randomness
 * and stored level numbers, then aims and fires the GunHanddle one frame per shot. Tests either
 * play the round out, letting simulated seconds drive the countdown, tutorial and shield, or write
 * MissionManager's counters and flags directly and call Gameover or EnemyGotShot to reach one
 * branch. Results are read from the manager's tags and panels, the PlayerPrefs keys the game-over
 * scene reads, Time.timeScale and the camera's field of view. WindManager.distanceScaleFactor, a
 * static, is put back in a finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Opens mission scenes and plays them as the player does.</summary>
    public abstract class MissionTest : HostTest
    {
        /// <summary>
        /// Set by StartMission and StartCondition from the loaded scene. After a reload the field
        /// still refers to the old manager until it is set again.
        /// </summary>
        protected MissionManager manager;
        protected GunHanddle gun;

        /// <summary>Opens a mission scene as the level screen does: level 2 and on skip the tutorial.</summary>
        protected void StartMission(int scene, int level = 2, int nextMission = 2)
        {
            // Seeding UnityEngine.Random with 7 makes any use of it in the scene repeat from run
            // to run, which keeps counts and indices such as enemies[0] stable. ButtonNumber is
            // the chosen level: level 1 runs the tutorial and the later levels used here skip it.
            Random.InitState(7);
            PlayerPrefs.SetInt("ButtonNumber", level);
            PlayerPrefs.SetInt("NextMissionNum", nextMission);
            Load(scene);
            manager = MissionManager.Instance;
            gun = Find<GunHanddle>();
        }

        /// <summary>Aims the gun at the shark's body centre (its head is in front) and fires until it dies.</summary>
        protected void ShootDown(GameObject shark)
        {
            // Fires at most ten shots and re-aims each time because the shark moves. The loop ends
            // early once the shark is destroyed, since Unity's == reports a destroyed object as
            // null. The frame after each shot lets the hit be processed.
            for (int i = 0; i < 10 && shark != null; i++)
            {
                gun.transform.LookAt(shark.transform.position);
                gun.Shoot();
                EngineHost.Frame();
            }
        }

        protected void ShootSky()
        {
            // Aiming straight up hits nothing, so the shot counts as a miss.
            gun.transform.LookAt(gun.transform.position + Vector3.up);
            gun.Shoot();
            EngineHost.Frame();
        }

#pragma warning disable CS0618
        protected static int Scene() { return Application.loadedLevel; }
#pragma warning restore CS0618
    }

    /// <summary>The mission round (scenes 2-6): MissionManager and what it rests on.</summary>
    public class MissionTests : MissionTest
    {
        [Fact]
        public void MissionStartsFromMissionData()
        {
            // Scene 2 at level 2: the popup and condition text come from MissionData, the counter
            // shows 0 of 3 targets, and two spawners have produced two sharks tagged Enemy.
            StartMission(2);
            EngineHost.Frame();

            Assert.Equal("Taeget of Wild Animals : 3\nTime Limit : 02:00", manager.popUpText.text);
            Assert.Equal("You must survive in this", manager.MissionConditionText.text);
            Assert.Equal("0/3", manager.missionTargetsText.text);
            Assert.Equal("2", manager.missionNoText.text);
            Assert.True(manager.defaultObjective.gameObject.activeSelf);
            Assert.Equal(2, manager.activeSpawners.Length);
            Assert.Equal(2, manager.enemies.Count);
            Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
            Assert.False(Find<TutorialController>().isTutorialActive);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ShootingSharksCountsTargetsAndTheLastWins()
        {
            StartMission(2);
            // Lowering targetHunt to 2 right after loading makes the second shark the last target.
            // Coins start from 0 in fresh preferences, so after one kill they equal
            // CoinsOnEnemeyCount. After the win they equal twice that plus ThisMissionWinsCoins.
            MissionData.Instance.targetHunt = 2;
            EngineHost.Run(2.5f);

            ShootDown(manager.enemies[0]);
            Assert.Equal(1, manager.targetHunt);
            Assert.Equal("1/2", manager.missionTargetsText.text);
            Assert.Equal(SharedPreferences.CoinsOnEnemeyCount, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));
            Assert.Single(manager.enemies);

            ShootDown(manager.enemies[0]);
            Assert.Equal(MissionManager.GameoverTag.YouWon, manager.gameoverTag);
            Assert.Equal(2 * SharedPreferences.CoinsOnEnemeyCount + SharedPreferences.ThisMissionWinsCoins, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));
            // The win raises NextMissionNum from 2 to 3. The win image shows, and the game-over
            // scene opens between 3.6 and 3.9 seconds after the win.
            Assert.Equal(3, PlayerPrefs.GetInt("NextMissionNum"));
            Assert.True(manager.gameWonImage.gameObject.activeSelf);
            EngineHost.Run(3.6f);
            Assert.Equal(2, Scene());
            EngineHost.Run(0.3f);
            Assert.Equal(Scenes.GameOver, Scene());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ThreeMissedShotsLoseADontMiss3ShotMission()
        {
            // Scene 5 holds the Dont_Miss_3_Shot condition. Two misses leave the round open, and
            // the third loses it with YouMissed_3_Shot.
            StartMission(5);
            EngineHost.Run(2.5f);
            ShootSky();
            ShootSky();
            Assert.Equal(MissionManager.GameoverTag.None, manager.gameoverTag);
            ShootSky();

            Assert.Equal(MissionManager.GameoverTag.YouLost, manager.gameoverTag);
            Assert.Equal("YouMissed_3_Shot", PlayerPrefs.GetString("GameLostReason"));
            Assert.True(manager.gameLostImage.gameObject.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("didUserWin"));
        }

        [Fact]
        public void RunningOutOfTimeLosesWithTimeOverAndTheTimerChangesColour()
        {
            StartMission(2);
            // A 12-second limit and motionless sharks keep the round alive until time runs out.
            // The timer turns from green to yellow to red as time drains, and it reads 9 seconds
            // left after 6.5 seconds of play. Another 10 seconds end the round.
            MissionData.Instance.missionTime = 12f;
            MissionData.Instance.EnemySharkSpeed = 0f;
            EngineHost.Frame();
            Assert.Equal(Color.green, manager.missionTimeText.color);
            EngineHost.Run(2.5f);
            Assert.Equal(Color.yellow, manager.missionTimeText.color);
            EngineHost.Run(4f);
            Assert.Equal(Color.red, manager.missionTimeText.color);
            Assert.Equal(" 00:09", manager.missionTimeText.text);
            EngineHost.Run(10f);

            Assert.Equal(MissionManager.GameoverTag.YouLost, manager.gameoverTag);
            Assert.Equal(MissionManager.GameLostReason.TimeOver, manager.gameLostReason);
            Assert.Equal("TimeOver", PlayerPrefs.GetString("GameLostReason"));
            // GameOverCounter is 1, so the loss is counted once. The game-over scene follows
            // within 4 more seconds.
            Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.GameOverCounter));
            EngineHost.Run(4f);
            Assert.Equal(Scenes.GameOver, Scene());
        }

        [Fact]
        public void AWonMissionStaysWonUntilTheGameOverSceneLoads()
        {
            StartMission(2);
            EngineHost.Run(2.5f);
            // With one target left and one second on the clock, the first EnemyGotShot wins. The
            // second call gets a different shark, because a shot shark leaves the list, so both
            // kills pay coins. The later PLAYER_LOSE flag and the timeout do not turn the win into
            // a loss, and the round is counted once.
            manager.targetHunt = 1;
            manager.missionTime = 1f;
            manager.EnemyGotShot(manager.enemies[0], false, false);
            manager.EnemyGotShot(manager.enemies[0], false, false);
            PlayerPrefs.SetString("PLAYER_LOSE", "YES");
            EngineHost.Run(3f);

            Assert.Equal(MissionManager.GameoverTag.YouWon, manager.gameoverTag);
            Assert.Equal(1, PlayerPrefs.GetInt("didUserWin"));
            Assert.Equal(2 * SharedPreferences.CoinsOnEnemeyCount + SharedPreferences.ThisMissionWinsCoins, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));
            Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.GameOverCounter));
        }

        [Fact]
        public void ThePlayerKilledLosesWithTheBloodScreen()
        {
            StartMission(2);
            // A PlayerHealthManager is added with 100 maximum health and an Image as its bar. 40
            // damage leaves fill 0.6 and no game over. 60 more drain the bar to 0 and set the
            // YouKilled reason.
            var health = Scenes.Add<PlayerHealthManager>("Health");
            health.playerMaxHealth = 100f;
            health.healthBar = health.gameObject.AddComponent<UnityEngine.UI.Image>();
            EngineHost.Run(2.5f);
            health.DecreaseHealth(40f);
            Assert.Equal(0.6f, health.healthBar.fillAmount, 3);
            Assert.Equal(MissionManager.GameoverTag.None, manager.gameoverTag);
            health.DecreaseHealth(60f);
            Assert.Equal(0f, health.healthBar.fillAmount, 3);
            Assert.Equal(MissionManager.GameLostReason.YouKilled, manager.gameLostReason);

            // The loss itself follows the PLAYER_LOSE flag on the next frame. The blood screen
            // shows, the controller is disabled, the reason is stored, and the flag is reset to
            // NO.
            PlayerPrefs.SetString("PLAYER_LOSE", "YES");
            EngineHost.Frame();
            Assert.True(manager.Blood_on_Screen.activeSelf);
            Assert.True(manager.gameOver);
            Assert.False(manager.player.GetComponent<FPSController>().enabled);
            Assert.Equal("YouKilled", PlayerPrefs.GetString("GameLostReason"));
            Assert.Equal("NO", PlayerPrefs.GetString("PLAYER_LOSE"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Theory]
        [InlineData("shot", MissionManager.GameLostReason.MDeer_Killed_by_you)]
        [InlineData("predator", MissionManager.GameLostReason.DeerKilledByAnimnal)]
        [InlineData("escaped", MissionManager.GameLostReason.MDeerEscaped)]
        public void TheDeerLostLosesWithItsReason(string how, MissionManager.GameLostReason reason)
        {
            StartMission(2);
            EngineHost.Run(2.5f);
            GameObject deer = null;
            // In the 'predator' case the deer is placed on the first shark so the shark reaches
            // it. In the 'escaped' case Deer_AI is enabled and runs toward the forest marker at z
            // 20. In the 'shot' case the deer stays still at z 10 for the gun. The DeerBody child
            // carries the hit and killed-by-animal handlers on a trigger collider.
            EngineHost.BuildScene(() =>
            {
                deer = Scenes.Make("MDeer");
                deer.transform.position = how == "predator" ? manager.enemies[0].transform.position : new Vector3(0f, 1f, 10f);
                deer.AddComponent<Animation>();
                deer.AddComponent<NavMeshAgent>();
                var flight = deer.AddComponent<Deer_AI>();
                flight.Run_anim = new[] { "run" };
                flight.enabled = how == "escaped";
                var hit = Scenes.Make("DeerBody", deer.transform, true, "MDeer").AddComponent<MDEER_HIT>();
                hit.gameObject.AddComponent<MDEERKilledByAnimal>();
                hit.GetComponent<CapsuleCollider>().isTrigger = true;
                var run = Scenes.Make("RunAwayDestination").transform;
                Scenes.Make("Forest", run, true, "Forest_Desination").transform.position = new Vector3(0f, 1f, 20f);
            });
            EngineHost.Frame();
            // Only the shot case fires. The other two cases rely on the 1.5 seconds of running or
            // contact.
            if (how == "shot")
            {
                gun.transform.LookAt(deer.transform.position);
                gun.Shoot();
            }
            EngineHost.Run(1.5f);

            Assert.Equal(reason, manager.gameLostReason);
            Assert.Equal(reason.ToString(), PlayerPrefs.GetString("GameLostReason"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void PauseResumeMusicSettingsShopRestartAndMainMenu()
        {
            StartMission(2);
            // MusicOff is stored before pausing, so the pause screen shows the off icon. Escape
            // pauses: timescale 0, pause screen up, pause button hidden and shark animations
            // stopped. OFFMusic and resume undo each of these.
            PlayerPrefs.SetString("MusicOff", "true");
            Input.Press(KeyCode.Escape);
            EngineHost.Run(0.1f);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(manager.pause_screen.activeSelf);
            Assert.False(manager.btn_pause.activeSelf);
            Assert.True(manager.Music[1].activeSelf);
            Assert.False(manager.enemies[0].GetComponent<Animation>().enabled);

            manager.OFFMusic();
            Assert.Equal("false", PlayerPrefs.GetString("MusicOff"));
            Assert.True(manager.Music[0].activeSelf);
            manager.Onclick_resume();
            EngineHost.Frame();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(manager.pause_screen.activeSelf);
            Assert.True(manager.enemies[0].GetComponent<Animation>().enabled);

            // Opening the shop from the settings panel stops time again, and OnShopBack hides the
            // window.
            manager.OnClickSetting();
            Assert.True(manager.Settingpanel.activeSelf);
            manager.ShopimGamePlay();
            EngineHost.Frame();
            Assert.True(manager.shopWindow.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            manager.OnShopBack();
            Assert.False(manager.shopWindow.activeSelf);

            // Restart reloads scene 2 with a new MissionManager and normal time. The rest of the
            // test therefore goes through MissionManager.Instance rather than the cached field.
            manager.Onclick_Restart();
            EngineHost.Frame();
            Assert.Equal(2, Scene());
            Assert.NotSame(manager, MissionManager.Instance);
            Assert.Equal(1f, Time.timeScale);
            MissionManager.Instance.Onclick_Mainmenu();
            EngineHost.Frame();
            Assert.Equal(Scenes.MainMenu, Scene());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheShieldFollowsTheRewardedAdWithFourSecondsOfSlowMotion()
        {
            StartMission(2);
            EngineHost.Run(1f);
            // The rewarded-ad handler brings the shield button back after 0.1 seconds, hides the
            // rewarded button and resets the reward status key.
            manager.SheildOnRewardedVedioAds();
            Assert.False(manager.btn_Shield.activeSelf);
            EngineHost.Run(0.1f);
            Assert.True(manager.btn_Shield.activeSelf);
            Assert.False(manager.Btn_Shieldrewarded.activeSelf);
            Assert.Equal(SharedPreferences.Reset_RewaredStatus, PlayerPrefs.GetString(SharedPreferences.RewaredStatus));

            // SheildOn slows time to 0.25 for four seconds of scaled time, about 16 seconds of
            // host time. Time is still slowed after 15.8 seconds and back to 1 after 16.2, when
            // the rewarded button returns and Shieldenabled reads 'false'.
            manager.Onclick_resume();
            manager.SheildOn();
            EngineHost.Run(0.1f);
            Assert.True(manager.sheild.activeSelf);
            Assert.False(manager.btn_Shield.activeSelf);
            Assert.Equal(0.25f, Time.timeScale);
            EngineHost.Run(15.7f);
            Assert.Equal(0.25f, Time.timeScale);
            EngineHost.Run(0.4f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(manager.sheild.activeSelf);
            Assert.True(manager.Btn_Shieldrewarded.activeSelf);
            Assert.Equal("false", PlayerPrefs.GetString(SharedPreferences.Shieldenabled));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheTutorialShowsItsStepsAndTheHitAndMissMessages()
        {
            // Level 1 with NextMissionNum 1 runs the tutorial. Its hints appear by 2, 6, 9, 12, 15
            // and 21 seconds, and the sharks' agents stay stopped meanwhile. By 21 seconds the
            // 'ready' hint is up and gameStart is set.
            StartMission(2, level: 1, nextMission: 1);
            var tutorial = Find<TutorialController>();
            Assert.True(tutorial.btnSkip.activeSelf);
            EngineHost.Run(2f);
            Assert.True(tutorial.JStickBtn.activeSelf);
            Assert.True(manager.enemies.All(e => e.GetComponent<NavMeshAgent>().isStopped));
            EngineHost.Run(4f);
            Assert.True(tutorial.AimBtn.activeSelf);
            EngineHost.Run(3f);
            Assert.True(tutorial.FireBtn.activeSelf);
            EngineHost.Run(3f);
            Assert.True(tutorial.Sheild.activeSelf);
            EngineHost.Run(3f);
            Assert.True(tutorial.enemy.activeSelf);
            EngineHost.Run(6f);
            Assert.True(tutorial.ready.activeSelf);
            Assert.True(tutorial.gameStart);
            // A miss and then a kill show their two messages. Five seconds later both hints are
            // gone and mobile input is enabled.
            ShootSky();
            Assert.True(tutorial.shotMissed.activeSelf);
            ShootDown(manager.enemies[0]);
            Assert.True(tutorial.enemyHit.activeSelf);
            EngineHost.Run(5f);
            Assert.False(tutorial.ready.activeSelf);
            Assert.False(tutorial.enemyHit.activeSelf);
            Assert.True(manager.player.GetComponent<FPSInputControllerMobile>().enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void SkippingTheTutorialHidesTheShownHint()
        {
            StartMission(2, level: 1, nextMission: 1);
            var tutorial = Find<TutorialController>();
            // At 12 seconds the shield hint is up. Skipping hides it and the skip button on the
            // next frame, and starts the game.
            EngineHost.Run(12f);
            Assert.True(tutorial.Sheild.activeSelf);
            tutorial.SkipTutorial();
            EngineHost.Frame();

            Assert.False(tutorial.Sheild.activeSelf);
            Assert.False(tutorial.btnSkip.activeSelf);
            Assert.True(tutorial.gameStart);
        }

        [Fact]
        public void TheTutorialsLookAtStepNarrowsTheView()
        {
            StartMission(2, level: 1, nextMission: 1);
            var tutorial = Find<TutorialController>();
            // Between 14 and 19 seconds the enemy hint closes and the camera's field of view drops
            // by 5.
            EngineHost.Run(14f);
            float before = Camera.main.fieldOfView;
            EngineHost.Run(5f);
            Assert.False(tutorial.enemy.activeSelf);
            Assert.Equal(before - 5f, Camera.main.fieldOfView);
        }

        [Fact]
        public void ScrollbarZoomingShowsItsSliderWhileZoomingAndDoZoomSetsTheView()
        {
            StartMission(2);
            var zooming = Find<ScrollbarZooming>();
            var camera = Camera.main;
            // Before zooming the slider is hidden and the view is 60 degrees. The first Zoom shows
            // the slider and crosshair and sets the view to 40.
            Assert.False(zooming.slider.activeSelf);
            Assert.Equal(60f, camera.fieldOfView);

            gun.Zoom();
            EngineHost.Frame();
            Assert.True(zooming.slider.activeSelf);
            Assert.True(zooming.zoomingCrosshair.activeSelf);
            Assert.Equal(40f, camera.fieldOfView);
            // A slider value of 2.9 gives zoom index 2, so the fraction is dropped, and index 2
            // sets the view to 20. A second Zoom resets the view to 60 and hides both.
            zooming.slider.GetComponent<UnityEngine.UI.Slider>().value = 2.9f;
            zooming.DoZoom();
            EngineHost.Frame();
            Assert.Equal(2, gun.CurrentGun.IndexZoom);
            Assert.Equal(20f, camera.fieldOfView);

            gun.Zoom();
            EngineHost.Frame();
            Assert.False(zooming.slider.activeSelf);
            Assert.False(zooming.zoomingCrosshair.activeSelf);
            Assert.Equal(60f, camera.fieldOfView);
        }

        [Fact]
        public void WindManagerHandsTheGunAnOffsetThatMovesTheShot()
        {
            // distanceScaleFactor is static and outlives the test, so finally sets it back to 0
            // even when an assertion fails. Both targets are 20 units ahead, one straight and one
            // 1.54 units to the left. With the scale at 50 and a 1 MPH wind whose needle reads 270
            // degrees, the shot leaves the first target's 100 HP intact and takes 50 from the
            // second.
            WindManager.distanceScaleFactor = 50;
            try
            {
                StartMission(2);
                DamageManager straight = null, drifted = null;
                EngineHost.BuildScene(() =>
                {
                    straight = Target(new Vector3(0f, 1f, 20f));
                    drifted = Target(new Vector3(-1.54f, 1f, 20f));
                });
                EngineHost.Frame();
                var wind = Find<WindManager>();
                Assert.Equal("Wind Speed : 1 MPH", wind.WindSpeedText.text);
                Assert.Equal(270f, wind.compassNeedle.GetComponent<RectTransform>().localEulerAngles.z, 1);

                gun.Shoot();
                Assert.Equal(100, straight.HP);
                Assert.Equal(50, drifted.HP);
            }
            finally { WindManager.distanceScaleFactor = 0; }
        }

        static DamageManager Target(Vector3 position)
        {
            // The Hit child gets a 0.25 radius, which keeps each target's hit area narrow next to
            // the 1.54-unit gap between them.
            var target = Scenes.Make("Target");
            target.transform.position = position;
            Scenes.Make("Hit", target.transform).AddComponent<MDEER_HIT>().GetComponent<CapsuleCollider>().radius = 0.25f;
            return target.AddComponent<DamageManager>();
        }

        /// <summary>Opens the scene that holds the condition; HeartShot is set on scene 2's MissionData before Start.</summary>
        void StartCondition(MissionData.GameOverCondition condition)
        {
            // Scenes.Missions lists the condition of each mission scene in order from scene 2, so
            // index i opens scene i+2. A condition that is not listed, such as HeartShot, opens
            // scene 2. The condition is written after loading but before the first frame, and the
            // 2.5 seconds of play run before the test changes any counters.
            int index = System.Array.IndexOf(Scenes.Missions, condition);
            Random.InitState(7);
            PlayerPrefs.SetInt("ButtonNumber", 2);
            PlayerPrefs.SetInt("NextMissionNum", 2);
            EngineHost.LoadScene(index < 0 ? 2 : index + 2);
            MissionData.Instance.gameOverCondition = condition;
            EngineHost.Frame();
            manager = MissionManager.Instance;
            EngineHost.Run(2.5f);
        }

        [Theory]
        [InlineData(MissionData.GameOverCondition.DefendYourMDeer, 1, 0, false, "TargetsNotKilled")]
        [InlineData(MissionData.GameOverCondition.HeadShot, 0, 0, true, null)]
        [InlineData(MissionData.GameOverCondition.HeadShot, 1, 0, false, "NotEnoughHeadShot")]
        [InlineData(MissionData.GameOverCondition.HeartShot, 0, 0, true, null)]
        [InlineData(MissionData.GameOverCondition.HeartShot, 1, 0, false, "NotEnoughHeartShot")]
        [InlineData(MissionData.GameOverCondition.DontLettargetToPass, 0, 1, true, null)]
        [InlineData(MissionData.GameOverCondition.DontLettargetToPass, 0, 2, false, "TargetsEscaped")]
        [InlineData(MissionData.GameOverCondition.DontLettargetToPass, 1, 0, false, "TargetsEscaped")]
        [InlineData(MissionData.GameOverCondition.Dont_Miss_3_Shot, 0, 2, true, null)]
        [InlineData(MissionData.GameOverCondition.Dont_Miss_3_C_Shot, 0, 2, true, null)]
        [InlineData(MissionData.GameOverCondition.Dont_Miss_3_C_Shot, 0, 3, false, "YouMissed_3_C_Shot")]
        public void GameOverDecidesByTheCondition(MissionData.GameOverCondition condition, int targetsLeft, int faults, bool won, string reason)
        {
            // The same fault count is written to escaped targets, misses and consecutive misses,
            // so each condition reads the one it uses. DontLettargetToPass wins with one escape
            // and loses with two. Dont_Miss_3_Shot wins with two misses, and Dont_Miss_3_C_Shot
            // loses at three. Three targets start, so TargetsKilled is 3 minus those left.
            StartCondition(condition);
            manager.targetHunt = targetsLeft;
            manager.targerEscaped = manager.shotMissed = manager.C_shotMissed = faults;
            manager.Gameover();

            Assert.Equal(won ? MissionManager.GameoverTag.YouWon : MissionManager.GameoverTag.YouLost, manager.gameoverTag);
            Assert.Equal(won ? 1 : 0, PlayerPrefs.GetInt("didUserWin"));
            Assert.Equal(won ? "" : reason, PlayerPrefs.GetString("GameLostReason"));
            Assert.Equal(won, manager.gameWonImage.gameObject.activeSelf);
            Assert.Equal(!won, manager.gameLostImage.gameObject.activeSelf);
            Assert.Equal(3 - targetsLeft, PlayerPrefs.GetInt("TargetsKilled"));
            Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.GameOverCounter));
        }

        [Theory]
        [InlineData(MissionData.GameOverCondition.DefendYourMDeer, false, false, 1, 25)]
        [InlineData(MissionData.GameOverCondition.HeadShot, false, false, 0, 0)]
        [InlineData(MissionData.GameOverCondition.HeadShot, true, false, 1, 25)]
        [InlineData(MissionData.GameOverCondition.HeartShot, true, false, 0, 0)]
        [InlineData(MissionData.GameOverCondition.HeartShot, false, true, 1, 0)]
        public void OnlyTheHitsTheConditionAsksForCount(MissionData.GameOverCondition condition, bool head, bool heart, int counted, int coins)
        {
            StartCondition(condition);
            // C_shotMissed starts at 2 to show that any hit, counted or not, resets the
            // consecutive misses to 0 and removes the shark from the list. HeadShot counts only a
            // head hit and HeartShot only a heart hit. A counted DefendYourMDeer or HeadShot kill
            // pays 25 coins, while the counted heart hit pays none.
            manager.C_shotMissed = 2;
            var shark = manager.enemies[0];
            manager.EnemyGotShot(shark, head, heart);

            Assert.Equal(3 - counted, manager.targetHunt);
            Assert.Equal(counted + "/3", manager.missionTargetsText.text);
            Assert.Equal(coins, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));
            Assert.Equal(coins.ToString(), manager.coinsCurrencyText.text);
            Assert.DoesNotContain(shark, manager.enemies);
            Assert.Equal(0, manager.C_shotMissed);
        }

        [Theory]
        [InlineData(2, 4, 4, 500, "true", true)]
        [InlineData(1, 1, 2, 1000, "false", false)]
        public void AFirstWinMovesTheLevelMapOnAndAReplayDoesNot(int level, int nextMission, int nextAfter, int earned, string againWin, bool wonImage)
        {
            // Coins start at 200 and the last target falls at once, so the win adds
            // CoinsOnEnemeyCount plus ThisMissionWinsCoins. Replaying level 2 with NextMissionNum
            // already at 4 keeps it at 4, stores 500 earned, sets didUserAgainWin and
            // NextMissionFromCompleted 3, and hides the won image. A first win at level 1 raises
            // NextMissionNum to 2, stores 1000 and shows the image.
            StartMission(2, level, nextMission);
            PlayerPrefs.SetInt(SharedPreferences.CoinsCurrency, 200);
            manager.targetHunt = 1;
            manager.EnemyGotShot(manager.enemies[0], false, false);

            Assert.Equal(MissionManager.GameoverTag.YouWon, manager.gameoverTag);
            Assert.Equal(200 + SharedPreferences.CoinsOnEnemeyCount + SharedPreferences.ThisMissionWinsCoins, PlayerPrefs.GetInt(SharedPreferences.CoinsCurrency));
            Assert.Equal(nextAfter, PlayerPrefs.GetInt("NextMissionNum"));
            Assert.Equal(earned, PlayerPrefs.GetInt(SharedPreferences.EarnedCoinsInThisMission));
            Assert.Equal(againWin, PlayerPrefs.GetString("didUserAgainWin"));
            Assert.Equal(againWin == "true" ? level + 1 : 0, PlayerPrefs.GetInt("NextMissionFromCompleted"));
            Assert.Equal(wonImage, manager.gameWonImage.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(true, true, true, true, true, MissionManager.GameLostReason.YouKilled)]
        [InlineData(false, true, true, true, true, MissionManager.GameLostReason.MDeer_Killed_by_you)]
        [InlineData(false, false, true, true, true, MissionManager.GameLostReason.DeerKilledByAnimnal)]
        [InlineData(false, false, false, true, true, MissionManager.GameLostReason.MDeerEscaped)]
        public void TheFirstLostReasonThatUpdateChecksDecides(bool playerLose, bool deerShot, bool deerKilled, bool deerEscaped, bool timeOver, MissionManager.GameLostReason reason)
        {
            // Several loss flags are raised in the same half second, and the stored reason shows
            // the order in which Update checks them: player killed, deer shot, deer killed by a
            // predator, deer escaped, then time over. Whichever reason wins, the loss is counted
            // once.
            StartMission(2);
            EngineHost.Run(2.5f);
            if (playerLose) PlayerPrefs.SetString("PLAYER_LOSE", "YES");
            manager.MDeer_DIE = deerShot;
            manager.MDeer_KilledByEnemy = deerKilled;
            manager.MDeer_Escaped = deerEscaped;
            if (timeOver) manager.missionTime = 0f;
            EngineHost.Run(0.5f);

            Assert.Equal(reason, manager.gameLostReason);
            Assert.Equal(reason.ToString(), PlayerPrefs.GetString("GameLostReason"));
            Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.GameOverCounter));
        }

        [Theory]
        [InlineData(5, "MMHM", MissionManager.GameLostReason.YouMissed_3_Shot)]
        [InlineData(6, "MMHM", null)]
        [InlineData(6, "MMM", MissionManager.GameLostReason.YouMissed_3_C_Shot)]
        [InlineData(2, "MMMM", null)]
        public void MissesCountByTheCondition(int scene, string shots, MissionManager.GameLostReason? reason)
        {
            // Each 'M' fires at the sky and each 'H' shoots the first shark down. Scene 5 loses on
            // the third miss even with a hit between. Scene 6 counts only consecutive misses, so a
            // hit resets the count and three in a row lose. Scene 2 has no miss condition, and
            // four misses leave the round open.
            StartMission(scene);
            EngineHost.Run(2.5f);
            foreach (char shot in shots)
                if (shot == 'M') ShootSky(); else ShootDown(manager.enemies[0]);

            Assert.Equal(reason.HasValue ? MissionManager.GameoverTag.YouLost : MissionManager.GameoverTag.None, manager.gameoverTag);
            if (reason.HasValue) Assert.Equal(reason.Value, manager.gameLostReason);
        }

        [Fact]
        public void PauseOverridesTheShieldSlowMotionAndTheCountdownHoldsMeanwhile()
        {
            StartMission(2);
            // While the shield slows time the countdown holds, so two seconds of slow motion leave
            // missionTime unchanged. Pausing overrides the slowdown with 0, and 20 paused seconds
            // use up neither the shield nor the clock. Resume returns to 0.25 rather than 1. The
            // shield ends within 14 more seconds, about 16 seconds of slowed host time in all.
            EngineHost.Run(4.5f);
            manager.SheildOn();
            EngineHost.Run(0.1f);
            float left = manager.missionTime;
            EngineHost.Run(2f);
            Assert.Equal(0.25f, Time.timeScale);
            Assert.Equal(left, manager.missionTime);

            manager.Onclick_pause();
            EngineHost.Frame();
            Assert.Equal(0f, Time.timeScale);
            Assert.True(manager.pause_screen.activeSelf);
            EngineHost.Run(20f);
            Assert.True(manager.sheild.activeSelf);
            Assert.Equal(left, manager.missionTime);

            manager.Onclick_resume();
            EngineHost.Run(0.1f);
            Assert.Equal(0.25f, Time.timeScale);
            EngineHost.Run(14f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(manager.sheild.activeSelf);
        }
    }
}
