/*
 * Exercises small behaviours one at a time in scenes built on the engine host. Each test feeds
 * simulated tilt, keys, GUI clicks and frames, then reads component state, PlayerPrefs, logs or
 * files. Build<T> gives a scene holding one component, Bulls sets up the bull showcase, and Click
 * presses a GUI button and then advances a frame.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SmallBehaviourTests : HostTest
    {
        /// <summary>
        /// Builds a scene with one object named name, or named after T when name is null, and
        /// returns its T component, which the callback passed to BuildScene fills in.
        /// </summary>
        static T Build<T>(string name = null) where T : Component
        {
            T made = null;
            EngineHost.BuildScene(() => made = Scenes.Add<T>(name ?? typeof(T).Name));
            return made;
        }

        [Fact]
        public void TiltFromTheStartPoseGivesTheAxis()
        {
            var tilt = Build<AccelerometerControllCS>();
            // The first reading, (0.1, 0.05), is taken as the start pose. The second differs from
            // it by (0.2, -0.2), and both axes come out as 1.5, so a tilt of 0.2 maps to 1.5 with
            // y reported with its sign flipped.
            Input.SetAcceleration(new Vector3(0.1f, 0.05f, 0f));
            EngineHost.Frame();
            Input.SetAcceleration(new Vector3(0.3f, -0.15f, 0f));
            EngineHost.Frame();

            Assert.True(tilt.isCalling);
            Assert.Equal(1.5f, tilt.Accelro_meter().x, 3);
            Assert.Equal(1.5f, tilt.Accelro_meter().y, 3);
        }

        // Raw readings within 0.03 of level leave their axis at zero.
        [Theory]
        [InlineData(0.02f, -0.02f, 0f, 0f)]
        [InlineData(0.2f, 0.02f, 1.5f, 0f)]
        [InlineData(-0.02f, 0.2f, 0f, -1.5f)]
        public void TiltBelowTheThresholdIsIgnored(float x, float y, float axisX, float axisY)
        {
            var tilt = Build<AccelerometerControllCS>();
            // The first frame runs before any acceleration is set. By the cases, 0.2 on x gives
            // 1.5 and 0.2 on y gives -1.5.
            EngineHost.Frame();
            Input.SetAcceleration(new Vector3(x, y, 0f));
            EngineHost.Frame();

            Assert.Equal(axisX, tilt.Accelro_meter().x, 3);
            Assert.Equal(axisY, tilt.Accelro_meter().y, 3);
        }

        [Fact]
        public void ArrowKeysMoveAlongTheWorldAxes()
        {
            var walker = Build<SimpleController>();
            // Holding Up and Left for one second moves the walker 3 units toward +z and 3 toward
            // -x, which is 3 units per second along each world axis.
            Input.Hold(KeyCode.UpArrow);
            Input.Hold(KeyCode.LeftArrow);
            EngineHost.Run(1f);

            Assert.Equal(-3f, walker.transform.position.x, 3);
            Assert.Equal(3f, walker.transform.position.z, 3);
        }

        [Fact]
        public void FollowerTakesTheTargetsPlaceWithScaledHeight()
        {
            SmoothFollowTarget follower = null;
            EngineHost.BuildScene(() =>
            {
                follower = Scenes.Add<SmoothFollowTarget>("Follower");
                follower.target = Scenes.Make("Man").transform;
                follower.height = 0.5f;
            });
            // With height 0.5, a target at (4, 6, 2) puts the follower at (4, 3, 2): x and z are
            // copied and y is multiplied by height.
            follower.target.position = new Vector3(4f, 6f, 2f);
            EngineHost.Frame();

            Assert.Equal(new Vector3(4f, 3f, 2f), follower.transform.position);
        }

        // The menu (scene 0) turns the gun slower than the other scenes.
        [Theory]
        [InlineData(0, 2.22f)]
        [InlineData(3, 5f)]
        public void GunTurnsByDegreesPerFrame(int scene, float speed)
        {
            // AddScene puts the same turntable under either index. After ten frames the angle is
            // ten times the per-frame speed: 22.2 degrees in the menu, 50 in scene 3.
            EngineHost.AddScene(scene, "Turntable", () => Scenes.Add<Gun_Rotation>("Gun"));
            EngineHost.LoadScene(scene);
            for (int i = 0; i < 10; i++) EngineHost.Frame();

            Assert.Equal(10f * speed, Find<Gun_Rotation>().transform.localEulerAngles.y, 2);
        }

        [Fact]
        public void LuckyPointHidesAfterFourSecondsAndAdds222()
        {
            // The score starts at 100. LUCKYPOINT is still visible at 3.9 seconds and hidden by
            // 4.1, which adds 222 for 322 and sets the lucky counter to 1.
            PlayerPrefs.SetInt(SharedPreferences.PlayerScore, 100);
            var lucky = Build<ObjectHider>("LUCKYPOINT");
            EngineHost.Run(3.9f);
            Assert.True(lucky.gameObject.activeSelf);

            EngineHost.Run(0.2f);
            Assert.False(lucky.gameObject.activeSelf);
            Assert.Equal(322, PlayerPrefs.GetInt(SharedPreferences.PlayerScore));
            Assert.Equal(1, PlayerPrefs.GetInt("LuckyPointCounter"));
        }

        // Other names hide without points; without autoHide nothing hides until HideObject.
        [Theory]
        [InlineData("Coin", true)]
        [InlineData("LUCKYPOINT", false)]
        public void OtherHidersGiveNoPoints(string name, bool autoHide)
        {
            ObjectHider hider = null;
            EngineHost.BuildScene(() =>
            {
                hider = Scenes.Add<ObjectHider>(name);
                hider.autoHide = autoHide;
                // objectToHide is a separate Sign object. HideObject deactivates it whatever
                // autoHide is, while the hider's own object stays active when autoHide is off.
                hider.objectToHide = Scenes.Make("Sign");
            });
            EngineHost.Run(5f);

            Assert.Equal(!autoHide, hider.gameObject.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.PlayerScore));
            hider.HideObject();
            Assert.False(hider.objectToHide.activeSelf);
        }

        [Fact]
        public void EmitterPlaysRestsAndPlaysAgain()
        {
            REmitter emitter = null;
            ParticleSystem particles = null;
            EngineHost.BuildScene(() =>
            {
                emitter = Scenes.Add<REmitter>("Spray");
                particles = emitter.gameObject.AddComponent<ParticleSystem>();
                // With minSec 2 and maxSec 3, the spray is playing at 1 second, stopped at 2.1,
                // still stopped at 4.3 and playing again at 4.6.
                emitter.minSec = 2;
                emitter.maxSec = 3;
            });
            EngineHost.Run(1f);
            Assert.True(particles.isPlaying);
            EngineHost.Run(1.1f);
            Assert.False(particles.isPlaying);
            EngineHost.Run(2.2f);
            Assert.False(particles.isPlaying);
            EngineHost.Run(0.3f);
            Assert.True(particles.isPlaying);
        }

        [Fact]
        public void RagdollPiecesStartWithTheVelocity()
        {
            RagdollForce ragdoll = null;
            EngineHost.BuildScene(() =>
            {
                ragdoll = Scenes.Add<RagdollForce>("Ragdoll");
                ragdoll.startingVelocity = new Vector3(0f, 0f, 5f);
                // Two child Rigidbodies sit under the ragdoll. After one second each has moved
                // about 5 along z, which shows it started with the velocity (0, 0, 5).
                Scenes.Add<Rigidbody>("Arm", ragdoll.transform);
                Scenes.Add<Rigidbody>("Leg", ragdoll.transform);
            });
            EngineHost.Run(1f);

            foreach (var piece in ragdoll.GetComponentsInChildren<Rigidbody>())
                Assert.Equal(5f, piece.transform.position.z, 1);
        }

        // Queue sets the first material; queues then set each material in order, extras ignored.
        [Theory]
        [InlineData(new int[0], 3000, 2000)]
        [InlineData(new[] { 3100, 3200, 3300, 3400 }, 3100, 3200)]
        public void RenderQueuesGoToTheMaterials(int[] queues, int first, int second)
        {
            SetRenderQueue setter = null;
            Material[] materials = { new Material("a"), new Material("b"), new Material("c") };
            EngineHost.BuildScene(() =>
            {
                setter = Scenes.Add<SetRenderQueue>("Water");
                setter.queue = 3000;
                setter.queues = queues;
                setter.GetComponent<Renderer>().sharedMaterials = materials;
            });
            EngineHost.Frame();

            // The third expected value is 3300 only when queues has more than two entries;
            // otherwise it stays at 2000 like every untouched material.
            Assert.Equal(new[] { first, second, queues.Length > 2 ? 3300 : 2000 }, materials.Select(m => m.renderQueue));
        }

        [Fact]
        public void HoldingCSavesNumberedScreenshots()
        {
            string old = Directory.GetCurrentDirectory();
            // The screenshots are written under Assets/SS relative to the current directory, so
            // the test switches to a fresh temporary directory. The finally block restores the old
            // directory and deletes the temporary tree even when an assertion fails.
            string temp = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Directory.SetCurrentDirectory(temp);
                // The counter starts at 5. Holding C for 3/60 of a second saves 5, 6 and 7, one
                // file per frame held, and leaves the counter at 8.
                PlayerPrefs.SetInt("Sreen_shoot", 5);
                Build<Scrren_Shoot>();
                Input.Hold(KeyCode.C);
                EngineHost.Run(3f / 60f);
                Input.Release(KeyCode.C);
                EngineHost.Run(0.5f);

                var files = Directory.GetFiles(Path.Combine(temp, "Assets", "SS")).Select(Path.GetFileName).OrderBy(f => f);
                Assert.Equal(new[] { "Screen_Shoots5.png", "Screen_Shoots6.png", "Screen_Shoots7.png" }, files);
                Assert.Equal(8, PlayerPrefs.GetInt("Sreen_shoot"));
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
                Directory.Delete(temp, true);
            }
        }

        [Fact]
        public void ScreenChangerLoadsTheNamedScene()
        {
            // Loading GameOver by name replaces the current scene, so after one frame the GameOver
            // manager exists and the ScreenChanger is gone.
            Build<ScreenChanger>().LoadScene("GameOver");
            EngineHost.Frame();

            Assert.NotNull(Find<GameOverManager>());
            Assert.Null(Find<ScreenChanger>());
        }

        [Fact]
        public void BackKeyShowsTheExitAdThenQuits()
        {
            Build<StartAppBackPlugin>("ExitPlugin");
            EngineHost.Frame();
            // The first Escape logs an exit ad naming the plugin's object and does not quit. The
            // second Escape requests the quit. Each press is followed by 3/60 of a second of
            // frames.
            Input.Press(KeyCode.Escape);
            EngineHost.Run(3f / 60f);
            Assert.False(EngineHost.QuitRequested);
            Assert.Contains("StartApp: exit ad for ExitPlugin", EngineHost.Logs);

            Input.Press(KeyCode.Escape);
            EngineHost.Run(3f / 60f);
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void NoiseWandersSmoothlyWithinOneEitherWay()
        {
            var noise = new Noise(0.5f);
            // A frame runs before each Update. Over 300 frames the values of Noise(0.5) stay
            // within [-1, 1], span more than 0.05, and change by at most 0.05 from one frame to
            // the next.
            var values = Enumerable.Range(0, 300).Select(_ => { EngineHost.Frame(); return noise.Update(); }).ToList();

            Assert.All(values, v => Assert.InRange(v, -1f, 1f));
            Assert.True(values.Max() - values.Min() > 0.05f);
            Assert.All(values.Zip(values.Skip(1), (a, b) => b - a), d => Assert.InRange(d, -0.05f, 0.05f));
        }

        /// <summary>
        /// Builds the bull showcase: two bulls, each with an Animator and a child named bull
        /// carrying a Renderer, plus three materials. One frame then lets the scene start before
        /// the tests read it.
        /// </summary>
        static BullScene Bulls()
        {
            BullScene scene = null;
            EngineHost.BuildScene(() =>
            {
                scene = Scenes.Add<BullScene>("BullScene");
                scene.animationText = Scenes.Add<GUIText>("AnimationText");
                scene.bullLow = Scenes.Make("BullLow", null, false);
                scene.bullHigh = Scenes.Make("BullHigh");
                foreach (var bull in new[] { scene.bullLow, scene.bullHigh })
                {
                    bull.AddComponent<Animator>();
                    Scenes.Add<Renderer>("bull", bull.transform);
                }
                scene.material0 = new Material("Brown");
                scene.material1 = new Material("Black");
                scene.material2 = new Material("White");
            });
            EngineHost.Frame();
            return scene;
        }

        /// <summary>
        /// The frame after the press lets the button take effect before the caller asserts.
        /// </summary>
        static void Click(string label)
        {
            GUI.Click(label);
            EngineHost.Frame();
        }

        [Fact]
        public void BullButtonsDriveBothBulls()
        {
            var scene = Bulls();
            var bulls = new[] { scene.bullLow, scene.bullHigh };
            Assert.Equal("BullIdle", scene.animationText.text);

            Click("Next animation");
            Assert.Equal("BullGrazing", scene.animationText.text);
            Assert.All(bulls, b => Assert.Equal("BullGrazing", b.GetComponent<Animator>().state));

            // The slider sets the speed of both Animators, and switching to Low Poly below keeps
            // that 2.5.
            GUI.SetSlider(2.5f);
            EngineHost.Frame();
            Assert.All(bulls, b => Assert.Equal(2.5f, b.GetComponent<Animator>().speed));

            Click("Low Poly");
            Assert.True(scene.bullLow.activeSelf);
            Assert.False(scene.bullHigh.activeSelf);
            Assert.All(bulls, b => Assert.Equal(2.5f, b.GetComponent<Animator>().speed));
            Click("Normal");
            Assert.False(scene.bullLow.activeSelf);
            Assert.True(scene.bullHigh.activeSelf);

            // The results fit a starting material index of 1 (Black): one Next gives White, two
            // Next wrap to Brown, and two Previous wrap to White.
            Click("Next material");
            Assert.All(bulls, b => Assert.Equal("White", b.transform.Find("bull").GetComponent<Renderer>().material.name));
            Assert.Empty(EngineHost.Exceptions);
        }

        // The animations and the materials wrap around both ways.
        [Theory]
        [InlineData("Previous animation", 1, "BullDeath")]
        [InlineData("Next animation", 15, "BullIdle")]
        [InlineData("Previous material", 2, "White")]
        [InlineData("Next material", 2, "Brown")]
        public void BullButtonsWrapAround(string button, int clicks, string shown)
        {
            var scene = Bulls();
            // One Previous from BullIdle wraps to BullDeath, and fifteen Next clicks come back
            // round to BullIdle.
            for (int i = 0; i < clicks; i++) Click(button);

            // The expected name is compared with bullHigh's skin for material buttons and with the
            // animation text for the others.
            var skin = scene.bullHigh.transform.Find("bull").GetComponent<Renderer>().sharedMaterial;
            Assert.Equal(shown, button.EndsWith("material") ? skin.name : scene.animationText.text);
        }

        [Fact]
        public void FacebookMenusAnswerTheirButtons()
        {
            AccessTokenMenu token = null;
            AppEvents events = null;
            AppLinks links = null;
            EngineHost.BuildScene(() =>
            {
                var menus = Scenes.Make("Menus");
                token = menus.AddComponent<AccessTokenMenu>();
                events = menus.AddComponent<AppEvents>();
                links = menus.AddComponent<AppLinks>();
            });

            // Nobody is signed in, so the token refresh and both app-link calls report errors in
            // Status. Logging an app event still succeeds, records exactly one event with its
            // description, and logs a line pointing to the analytics page.
            Click("Refresh Access Token");
            Assert.Equal("Error - RefreshCurrentAccessToken: nobody is signed in", token.Status);
            Click("Log FB App Event");
            Assert.Equal("Logged FB.AppEvent", events.Status);
            var logged = Assert.Single(FB.LoggedEvents);
            Assert.Equal(AppEventName.UnlockedAchievement, logged.Key);
            Assert.Equal("Clicked 'Log AppEvent' button", logged.Value[AppEventParameterName.Description]);
            Assert.Contains(EngineHost.Logs, l => l.StartsWith("You may see results showing up at https://www.facebook.com/analytics/"));
            Click("Get App Link");
            Assert.Equal("Error - GetAppLink: nobody is signed in", links.Status);
            Click("Fetch Deferred App Link");
            Assert.Equal("Error - FetchDeferredAppLinkData: nobody is signed in", links.Status);
        }
    }
}
