/*
 * Runs the game's animal scripts in a simulated engine. Each test builds its objects inside
 * EngineHost.BuildScene, advances time with Frame or Run, and then checks positions, playing
 * clips, agent speeds and stored PlayerPrefs. Static helpers prepare a loaded mission scene and
 * assemble deer, predators, destination points and herds with the names, tags and components the
 * scripts look up. Most tests end by requiring EngineHost.Exceptions to be empty, so a frame that
 * throws fails the test even when the other checks pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AnimalTests : HostTest
    {
        /// <summary>A mission scene past the tutorial: it holds the MissionManager the animals ask.</summary>
        static MissionManager Mission()
        {
            // Both keys are stored before Load, so scene 2 already finds them when it starts.
            PlayerPrefs.SetInt("NextMissionNum", 3);
            PlayerPrefs.SetInt("ButtonNumber", 2);
            Scenes.SharkPrefab().GetComponent<NavMeshAgent>().enabled = false; // the sharks keep away
            Load(2);
            return Find<MissionManager>();
        }

        static Transform Point(string name, Transform parent, Vector3 at, string tag)
        {
            // The position is set after the object is parented, so "at" is a world position and is
            // converted into the parent's local frame.
            var t = Scenes.Make(name, parent, true, tag).transform;
            t.position = at;
            return t;
        }

        /// <summary>The runaway destinations: one forest point (and a decoy) and two walk areas.</summary>
        static void Destinations(Vector3 forest)
        {
            var root = Scenes.Make("RunAwayDestination").transform;
            // The deer in DeerRunsToTheForestAndEscapes ends near this tagged point, not near the
            // untagged decoy at x = -500 under the same root, so the tag picks the runaway target.
            Point("Forest", root, forest, "Forest_Desination");
            Point("Decoy", root, new Vector3(-500f, 0f, 0f), "Untagged");
            Point("AreaA", root, new Vector3(0f, 0f, 50f), "MDEER_WALK_AREA");
            Point("AreaB", root, new Vector3(50f, 0f, 0f), "MDEER_WALK_AREA");
        }

        /// <summary>The target deer as the mission has it: wandering, with its flight switched off.</summary>
        static GameObject Deer(Vector3 at, params string[] clips)
        {
            // The agent and Deer_AI start disabled, which leaves the deer wandering under
            // MDEER_Movement until ActiveAiOnCondition switches the flight on; the trigger box
            // sits on a child that carries MDEERKilledByAnimal.
            var deer = Scenes.Make("MDEER", null, true, "MDeer");
            deer.transform.position = at;
            deer.AddComponent<Animation>().clip = new AnimationClip(clips[0], 1f);
            var agent = deer.AddComponent<NavMeshAgent>();
            agent.enabled = false;
            var wander = deer.AddComponent<MDEER_Movement>();
            // Every name becomes a one-second clip, and the wander timings asserted below are
            // measured against that length.
            wander.ObjectAnimtions = clips.Select(c => new AnimationClip(c, 1f)).ToArray();
            var flight = deer.AddComponent<Deer_AI>();
            flight.Run_anim = new[] { "deer_running" };
            flight.enabled = false;
            deer.AddComponent<AfterMissedFireHandler>();
            var body = Scenes.Make("Body", deer.transform).AddComponent<BoxCollider>();
            body.isTrigger = true;
            body.gameObject.AddComponent<MDEERKilledByAnimal>();
            return deer;
        }

        [Fact]
        public void DeerRunsToTheForestAndEscapes()
        {
            var manager = Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(0f, 0f, -80f));
                deer = Deer(new Vector3(0f, 0f, -40f), "deer_walking", "deer_eating");
            });
            // Starts the flight that the asserts check: running clip, agent speed 7 and
            // MDEER_Movement switched off.
            deer.GetComponent<AfterMissedFireHandler>().ActiveAiOnCondition();

            // The 600-frame cap makes a deer that never escapes fail the assert below instead of
            // looping forever.
            for (int i = 0; i < 600 && !manager.MDeer_Escaped; i++) EngineHost.Frame();

            Assert.True(manager.MDeer_Escaped);
            // The forest point is 40 from the deer's start, and the deer is expected to escape
            // while still 3.5 to 5 short of it.
            float left = Vector3.Distance(deer.transform.position, new Vector3(0f, 0f, -80f));
            Assert.InRange(left, 3.5f, 5f);
            Assert.Equal("deer_running", deer.GetComponent<Animation>().playing);
            Assert.Equal(7f, deer.GetComponent<NavMeshAgent>().speed);
            Assert.False(deer.GetComponent<MDEER_Movement>().enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        // The escape counts only inside the 3.5-5 ring: a deer that starts closer runs in and never escapes.
        [Theory]
        [InlineData(2f, false)]
        public void DeerEscapesOnlyInsideTheRing(float away, bool escapes)
        {
            var manager = Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                // With away = 2 the forest point is at z = -42, which is already inside the 3.5
                // edge; four seconds at the flight speed of 7 covers 28, far more than the 2
                // needed.
                Destinations(new Vector3(0f, 0f, -40f - away));
                deer = Deer(new Vector3(0f, 0f, -40f), "deer_walking", "deer_eating");
            });
            deer.GetComponent<AfterMissedFireHandler>().ActiveAiOnCondition();
            EngineHost.Run(4f);

            Assert.Equal(escapes, manager.MDeer_Escaped);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DeerWandersBetweenWalkAndIdleClips()
        {
            Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(0f, 0f, -200f));
                deer = Deer(new Vector3(0f, 0f, -40f), "deer_walking", "deer_eating");
            });
            var animation = deer.GetComponent<Animation>();

            // The walk clip plays for one frame, then the first idle pick stands for a clip length.
            EngineHost.Frame();
            // The first walk phase has to be over by about half a second in, when the eating pick
            // is playing.
            Assert.Equal("deer_walking", animation.playing);
            EngineHost.Run(0.5f);
            Assert.Equal("deer_eating", animation.playing);
            Vector3 eating = deer.transform.position;
            // This is still within the one-second eating clip, so the deer must not have moved at
            // all.
            EngineHost.Run(0.4f);
            Assert.Equal(eating, deer.transform.position);

            // At about 1.9 s in, the eating pick has run its clip, and the deer is walking again.
            EngineHost.Run(1f);
            Assert.Equal("deer_walking", animation.playing);
            Vector3 from = deer.transform.position;
            EngineHost.Run(1f);
            // The walk speed is 2.2 per second: one second of walking covers 2.2, compared to one
            // decimal place.
            Assert.Equal(2.2f, Vector3.Distance(from, deer.transform.position), 1);
            // At about 7.6 s in, the idle clip is expected again.
            EngineHost.Run(4.7f);
            Assert.Equal("deer_eating", animation.playing);
            Assert.Empty(EngineHost.Exceptions);
        }

        // Gallop, trot and jump keep the deer moving, at 4.2, through the idle phase.
        [Fact]
        public void GallopIdleKeepsMovingFaster()
        {
            Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(0f, 0f, -200f));
                deer = Deer(new Vector3(0f, 0f, -40f), "deer_walking", "deer_galloping");
            });
            // Galloping is the only idle clip given, so the idle pick has landed on it within a
            // quarter second.
            EngineHost.Run(0.25f);
            Assert.Equal("deer_galloping", deer.GetComponent<Animation>().playing);
            Vector3 from = deer.transform.position;
            EngineHost.Run(0.5f);

            // 4.2 × 0.5 = 2.1 of travel; the walking speed of 2.2 from the previous test would
            // give only 1.1.
            Assert.Equal(4.2f * 0.5f, Vector3.Distance(from, deer.transform.position), 1);
        }

        static GameObject Predator(string name, Vector3 at, string tag = "Enemy")
        {
            // Tagged Enemy unless told otherwise, with a solid box collider; the agent keeps its
            // default speed of 3.5, which is the value HunterStagesByDistance expects when no
            // stage changes it.
            var predator = Scenes.Make(name, null, true, tag);
            predator.transform.position = at;
            predator.AddComponent<NavMeshAgent>();
            predator.AddComponent<Animation>().clip = new AnimationClip("idle", 1f);
            predator.AddComponent<BoxCollider>();
            return predator;
        }

        [Fact]
        public void PredatorTouchKillsTheDeerAndNamesTheKiller()
        {
            var manager = Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(0f, 0f, -200f));
                deer = Deer(new Vector3(0f, 0f, -40f), "deer_walking", "deer_eating");
                // At speed 20 the wolf crosses the 30 from z = -10 to the deer at z = -40 in about
                // 1.5 s.
                Predator("Wolf", new Vector3(0f, 0f, -10f)).GetComponent<NavMeshAgent>().speed = 20f;
            });
            EngineHost.Frame();
            // Before any touch the stored killer reads NotYet, so the later "Wolf" can only come
            // from the kill.
            Assert.Equal("NotYet", PlayerPrefs.GetString("KillerName"));
            // The destination is only where the deer stands now; the wolf's box has to reach the
            // deer's trigger body for the kill to count.
            GameObject.Find("Wolf").GetComponent<NavMeshAgent>().SetDestination(deer.transform.position);

            for (int i = 0; i < 300 && !manager.MDeer_KilledByEnemy; i++) EngineHost.Frame();

            Assert.True(manager.MDeer_KilledByEnemy);
            Assert.Equal("Wolf", PlayerPrefs.GetString("KillerName"));
            Assert.Equal("deer_died", deer.GetComponent<Animation>().playing);
            // After death both the deer's agent and its flight are off.
            Assert.False(deer.GetComponent<NavMeshAgent>().enabled);
            Assert.False(deer.GetComponent<Deer_AI>().enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        // Only a touch by something rooted at an "Enemy" kills, and only the first names the killer.
        [Fact]
        public void OnlyTheFirstEnemyTouchKills()
        {
            var manager = Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(0f, 0f, -200f));
                deer = Deer(new Vector3(0f, 0f, -40f), "deer_walking", "deer_eating");
            });
            EngineHost.Frame();
            // The expected flag runs false, true, true: the Player-tagged Hunter does nothing,
            // Bear kills, and Wolf's later touch only shows that KillerName keeps Bear.
            foreach (var (name, tag) in new[] { ("Hunter", "Player"), ("Bear", "Enemy"), ("Wolf", "Enemy") })
            {
                // Each predator is built on the deer's spot, so its box overlaps the deer's
                // trigger body in the very next frame.
                EngineHost.BuildScene(() => Predator(name, deer.transform.position, tag));
                EngineHost.Frame();
                Assert.Equal(tag == "Enemy", manager.MDeer_KilledByEnemy);
            }
            Assert.Equal("Bear", PlayerPrefs.GetString("KillerName"));
            Vector3 dead = deer.transform.position;
            EngineHost.Run(1f);
            // A dead deer must stay exactly where it fell for a full second.
            Assert.Equal(dead, deer.transform.position);
        }

        static AnimalAttackingAI Hunter(Vector3 at)
        {
            // The clip names set here are the strings that the Hunter tests below compare against.
            var ai = Predator("Lion", at).AddComponent<AnimalAttackingAI>();
            ai.RoarAnimationName = "roar";
            ai.runAnimationName = "run";
            ai.HUNTING_ANIM_NAMES = new[] { "walk" };
            ai.ATTAK_ANIM_NAME = new[] { "bite" };
            return ai;
        }

        [Fact]
        public void HunterRoarsThenRunsAtTheDeer()
        {
            Mission();
            AnimalAttackingAI lion = null;
            EngineHost.BuildScene(() =>
            {
                Scenes.Make("Deer", null, true, "MDeer").transform.position = new Vector3(0f, 0f, -40f);
                lion = Hunter(new Vector3(0f, 0f, -140f));
            });
            EngineHost.Frame();
            var animation = lion.GetComponent<Animation>();
            // The lion starts 100 behind the deer, inside the 11–150 stage, so its first frame
            // roars with its agent stopped.
            Assert.Equal("roar", animation.playing);
            Assert.True(lion.Enemy_NavMeshAgent.isStopped);

            EngineHost.Run(1.1f);
            // After the roar, the lion runs at speed 15.
            Assert.Equal("run", animation.playing);
            Assert.Equal(15f, lion.Enemy_NavMeshAgent.speed);
            float from = lion.transform.position.z;
            EngineHost.Run(2f);
            // Heading toward the deer along +z at 15, two seconds add 30 to z, compared to one
            // decimal place; the gap is still wide enough that the lion does not arrive in this
            // time.
            Assert.Equal(from + 15f * 2f, lion.transform.position.z, 1);
            Assert.Empty(EngineHost.Exceptions);
        }

        // After a close bite the stages are weighed again: a deer now 50 away is roared at and run down.
        [Fact]
        public void HunterWeighsTheStagesAgainAfterABite()
        {
            Mission();
            AnimalAttackingAI lion = null;
            EngineHost.BuildScene(() =>
            {
                Scenes.Make("Deer", null, true, "MDeer").transform.position = new Vector3(0f, 0f, -40f);
                lion = Hunter(new Vector3(0f, 0f, -45f));
            });
            EngineHost.Frame();
            // The lion is 5 from the deer at z = -40, which is under 10, so its first frame bites.
            Assert.Equal("bite", lion.GetComponent<Animation>().playing);
            // z = 5 against the lion's -45 makes the gap 50, which falls in the roar-and-sprint
            // stage.
            lion.Enemy_Target.position = new Vector3(0f, 0f, 5f);
            EngineHost.Run(1.1f);

            Assert.Equal("roar", lion.GetComponent<Animation>().playing);
            Assert.Equal(15f, lion.Enemy_NavMeshAgent.speed);
        }

        // Distance stages (11-150 roars and sprints, above): 200 and over walks looking for a hunt,
        // under 10 attacks slowly; in 150-200 and 10-11 nothing changes.
        [Theory]
        [InlineData(250f, 3.5f, "walk")]
        [InlineData(5f, 2f, "bite")]
        [InlineData(175f, 3.5f, null)]
        [InlineData(10.5f, 3.5f, null)]
        public void HunterStagesByDistance(float away, float speed, string clip)
        {
            Mission();
            AnimalAttackingAI lion = null;
            EngineHost.BuildScene(() =>
            {
                Scenes.Make("Deer", null, true, "MDeer").transform.position = new Vector3(0f, 0f, -40f);
                // The lion is placed "away" units behind the deer on z; in the 175 and 10.5 cases
                // nothing plays, so the expected clip is null and the speed stays at the default
                // 3.5.
                lion = Hunter(new Vector3(0f, 0f, -40f - away));
            });
            EngineHost.Frame();

            Assert.Equal(speed, lion.Enemy_NavMeshAgent.speed);
            Assert.Equal(clip, lion.GetComponent<Animation>().playing);
        }

        [Fact]
        public void PredatorFindsAlertsChasesAndKillsTheDeer()
        {
            var manager = Mission();
            GameObject deer = null;
            Animal_Attacking_AI dog = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(-300f, 0f, 0f));
                deer = Deer(new Vector3(-30f, 0f, 0f), "deer_walking", "deer_eating");
                // The deer faces -x, toward the forest point at x = -300, while the dog waits 45
                // away along z.
                deer.transform.rotation = Quaternion.LookRotation(Vector3.left);
                dog = Predator("Dog", new Vector3(-30f, 0f, -45f)).AddComponent<Animal_Attacking_AI>();
                dog.AlertForAttack = "howl";
                dog.EatingAnimation = "eat";
                dog.HUNTING_ANIM_NAMES = new[] { "walk" };
                dog.Attack_Run_ANIM = new[] { "gallop" };
                dog.FinalAttackAnim = new[] { "leap" };
            });
            var animation = dog.GetComponent<Animation>();
            EngineHost.Frame();
            Assert.Equal("howl", animation.playing);
            // The dog first howls, at speed 7.
            Assert.Equal(7f, dog.MyNavMeshAgent.speed);

            EngineHost.Run(1.1f);
            Assert.Equal("gallop", animation.playing);
            // This waits until the chase has switched the deer out of wandering; by then the dog
            // must be closer than 30, the deer's agent and flight must be on, and the dog must run
            // at 10.
            for (int i = 0; i < 600 && deer.GetComponent<MDEER_Movement>().enabled; i++) EngineHost.Frame();
            Assert.True(Vector3.Distance(dog.transform.position, deer.transform.position) < 30f);
            Assert.True(deer.GetComponent<Deer_AI>().enabled);
            Assert.True(deer.GetComponent<NavMeshAgent>().enabled);
            Assert.Equal(10f, dog.MyNavMeshAgent.speed);

            // The kill has to come from the dog's own touch, with "leap" the clip playing when it
            // lands.
            for (int i = 0; i < 900 && !manager.MDeer_KilledByEnemy; i++) EngineHost.Frame();
            Assert.True(manager.MDeer_KilledByEnemy);
            Assert.Equal("Dog", PlayerPrefs.GetString("KillerName"));
            Assert.Equal("leap", animation.playing);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AnimalWalksOneGroupInOrderThenTheOther()
        {
            Animal_AI ai = null;
            EngineHost.BuildScene(() =>
            {
                var root = Scenes.Make("Destinations").transform;
                foreach (var (group, x) in new[] { ("UpSideGroup", 0f), ("DownSideGroup", 100f) })
                {
                    var g = Scenes.Make(group, root).transform;
                    // Each group has AIPoint0 to AIPoint2 at z = 0, 20, 40 and a Rock child at z =
                    // -50; the count of 3 asserted below shows that Rock is not among the points.
                    for (int i = 0; i < 3; i++) Point("AIPoint" + i, g, new Vector3(x, 0f, i * 20f), "Untagged");
                    Point("Rock", g, new Vector3(x, 0f, -50f), "Untagged");
                }
                ai = Scenes.Make("Boar").AddComponent<Animal_AI>();
                ai.gameObject.AddComponent<NavMeshAgent>().speed = 30f;
            });
            var visits = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 60 * 20; i++)
            {
                EngineHost.Frame();
                // A visit is written as the group's first letter plus the text after the seven
                // letters of "AIPoint", for example U1; repeated frames on the same point are
                // merged into one entry.
                string at = ai.Destination.parent.name[0] + ai.Destination.name.Substring(7);
                if (visits.Count == 0 || visits[visits.Count - 1] != at) visits.Add(at);
            }

            Assert.Equal(3, ai.PointsOfUpGroup.Count);
            string start = visits[0];
            int first = start[1] - '0';
            // The walk may begin at any point of its group: a start at U1 expects U1, U2, and then
            // an entry from the D group next.
            var expected = Enumerable.Range(first, 3 - first).Select(n => start[0] + n.ToString()).ToList();
            string other = start[0] == 'U' ? "D" : "U";
            Assert.Equal(expected, visits.Take(expected.Count));
            Assert.StartsWith(other, visits[expected.Count]);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EnemyWalksIdlesAndObeysTheKeys()
        {
            EnemyMovement bear = null;
            EngineHost.BuildScene(() =>
            {
                bear = Scenes.Make("Bear").AddComponent<EnemyMovement>();
                bear.gameObject.AddComponent<CharacterController>();
                bear.gameObject.AddComponent<Animation>().clip = new AnimationClip("walk", 1f);
                bear.ObjectAnimtions = new[] { new AnimationClip("walk", 1f), new AnimationClip("sniff", 1f) };
            });
            var animation = bear.GetComponent<Animation>();
            EngineHost.Frame();
            // The bear walks first and then switches to the sniff clip within half a second.
            Assert.Equal("walk", animation.playing);
            EngineHost.Run(0.5f);
            Assert.Equal("sniff", animation.playing);

            // While N is held, the bear stays on sniff and does not move for three seconds.
            Input.Hold(KeyCode.N);
            Vector3 from = bear.transform.position;
            EngineHost.Run(3f);
            Assert.Equal("sniff", animation.playing);
            Assert.Equal(from, bear.transform.position);

            Input.Release(KeyCode.N);
            // Once N is released and M is pressed, the bear walks 3 along +z in one second.
            Input.Press(KeyCode.M);
            EngineHost.Run(1f);
            Assert.Equal("walk", animation.playing);
            Assert.Equal(3f, bear.transform.position.z - from.z, 1);
            Assert.Empty(EngineHost.Exceptions);
        }

        static DeerMovement Herd(string name, Vector3 at, bool active = true)
        {
            // Tagged Deer with a character controller and an Animation that has no clip; passing
            // false builds an inactive deer.
            var deer = Scenes.Make(name, null, active, "Deer");
            deer.transform.position = at;
            deer.AddComponent<CharacterController>();
            deer.AddComponent<Animation>();
            return deer.AddComponent<DeerMovement>();
        }

        [Fact]
        public void OneDeerShotSendsTheHerdRunningForFourSeconds()
        {
            DeerMovement a = null, b = null, away = null;
            Random.InitState(2); // the first mood wait of DeerA, 5 s, outlasts the flight
            EngineHost.BuildScene(() =>
            {
                a = Herd("DeerA", Vector3.zero);
                b = Herd("DeerB", new Vector3(10f, 0f, 0f));
                away = Herd("DeerC", new Vector3(20f, 0f, 0f), false);
            });
            EngineHost.Frame();
            // A single shot call on DeerA sends both active Deer-tagged deer running, while the
            // inactive DeerC plays nothing.
            a.OneDeerShot("Deer");
            EngineHost.Run(0.3f);

            foreach (var deer in new[] { a, b })
                Assert.Equal("run", deer.GetComponent<Animation>().playing);
            Assert.Null(away.GetComponent<Animation>().playing);
            float from = b.transform.position.z;
            EngineHost.Run(1f);
            // A fleeing deer covers 3 per second along +z.
            Assert.Equal(3f, b.transform.position.z - from, 1);

            EngineHost.Run(3f);
            // At about 4.3 s after the shot, the four-second flight has ended.
            Assert.NotEqual("run", a.GetComponent<Animation>().playing);

            // The flight stopped the pending mood wait, so one chain goes on: its picks (each overwrites
            // the unused state 3) come 2 s or more apart.
            float last = 0f;
            for (int i = 0; i < 60 * 20; i++)
            {
                // State 3 is written before every frame, so a frame that leaves any other value
                // marks a new mood pick.
                a.state = 3;
                EngineHost.Frame();
                if (a.state == 3) continue;
                Assert.True(Time.time - last > 1.9f);
                last = Time.time;
            }
            Assert.Empty(EngineHost.Exceptions);
        }

        // Moods: 0 and 1 stand in an idle pose, 2 walks forward; a deer in the air falls to the ground.
        [Theory]
        [InlineData(0, "idle", 0f)]
        [InlineData(1, "idle2_", 0f)]
        [InlineData(2, "walk", 3f)]
        public void DeerMoodsPickTheClipAndTheMotion(int state, string clip, float moved)
        {
            DeerMovement deer = null;
            // Starting at y = 5 separates the cases: the expected y is 0 after the walking mood
            // and still 5 after either idle mood.
            EngineHost.BuildScene(() => deer = Herd("Deer", new Vector3(0f, 5f, 0f)));
            deer.state = state;
            EngineHost.Run(1f);

            Assert.Equal(clip, deer.GetComponent<Animation>().playing);
            Assert.Equal(moved, deer.transform.position.z, 1);
            Assert.Equal(moved > 0f ? 0f : 5f, deer.transform.position.y);
        }

        // The fall speed gathered while idling in the air is per second: the first walking frame drops
        // the deer a little, not all the way down.
        [Fact]
        public void DeerFallsGraduallyAfterIdlingInTheAir()
        {
            DeerMovement deer = null;
            EngineHost.BuildScene(() => deer = Herd("Deer", new Vector3(0f, 5f, 0f)));
            deer.state = 0;
            EngineHost.Run(1f);
            deer.state = 2;
            EngineHost.Frame();

            // After one second idling at y = 5, a single walking frame must leave the deer between
            // 3 and 4.9.
            Assert.InRange(deer.transform.position.y, 3f, 4.9f);
        }

        [Fact]
        public void DeerAnimatorSetsOneBoolAndWalksForward()
        {
            string[] names = { "Walking", "Jumping", "Trotting", "Galloping", "Eating", "Lay", "Up", "Attack", "Died" };
            DeerAnimator deer = null;
            Random.InitState(8); // picks "Attack" and later "Jumping", which must clear it
            EngineHost.BuildScene(() =>
            {
                var root = Scenes.Make("Run away Destination").transform;
                // One MDEER_WALK_AREA point at (30, 0, 30).
                Point("Meadow", root, new Vector3(30f, 0f, 30f), "MDEER_WALK_AREA");
                deer = Scenes.Make("Deer").AddComponent<DeerAnimator>();
                deer.gameObject.AddComponent<CharacterController>();
                deer.deer = deer.gameObject.AddComponent<Animator>();
                // Each of the nine names becomes a one-second clip, so one rest takes one second.
                deer.deer.runtimeAnimatorController = new RuntimeAnimatorController("Deer", names.Select(n => new AnimationClip(n, 1f)).ToArray());
            });
            EngineHost.Frame();
            // Exactly one of the nine bools is set after the first frame and again after each of
            // the next 600 frames.
            Assert.Single(names, n => deer.deer.GetBool(n));
            Assert.True(deer.Walk_Anim_Played);
            Assert.True(deer.transform.position.z > 0f);

            for (int i = 0; i < 600; i++)
            {
                EngineHost.Frame();
                Assert.Single(names, n => deer.deer.GetBool(n));
            }

            // A rest (Eating, Lay, Up, Attack, Died) lasts one clip, then the next pick follows.
            for (int i = 0; i < 600 && !names.Skip(4).Any(deer.deer.GetBool); i++) EngineHost.Frame();
            // Skip(4) leaves Eating, Lay, Up, Attack and Died; the loop above stops on the first
            // frame where one of these is set.
            string rest = names.Single(deer.deer.GetBool);
            EngineHost.Run(1.5f);
            // 1.5 s outlasts the one-second rest clip, so the following pick must already have
            // cleared this bool.
            Assert.False(deer.deer.GetBool(rest));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
