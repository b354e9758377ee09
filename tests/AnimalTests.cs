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
            PlayerPrefs.SetInt("NextMissionNum", 3);
            PlayerPrefs.SetInt("ButtonNumber", 2);
            Load(2);
            return Find<MissionManager>();
        }

        static Transform Point(string name, Transform parent, Vector3 at, string tag)
        {
            var t = Scenes.Make(name, parent, true, tag).transform;
            t.position = at;
            return t;
        }

        /// <summary>The runaway destinations: one forest point (and a decoy) and two walk areas.</summary>
        static void Destinations(Vector3 forest)
        {
            var root = Scenes.Make("RunAwayDestination").transform;
            Point("Forest", root, forest, "Forest_Desination");
            Point("Decoy", root, new Vector3(-500f, 0f, 0f), "Untagged");
            Point("AreaA", root, new Vector3(0f, 0f, 50f), "MDEER_WALK_AREA");
            Point("AreaB", root, new Vector3(50f, 0f, 0f), "MDEER_WALK_AREA");
        }

        /// <summary>The target deer as the mission has it: wandering, with its flight switched off.</summary>
        static GameObject Deer(Vector3 at, params string[] clips)
        {
            var deer = Scenes.Make("MDEER", null, true, "MDeer");
            deer.transform.position = at;
            deer.AddComponent<Animation>().clip = new AnimationClip(clips[0], 1f);
            var agent = deer.AddComponent<NavMeshAgent>();
            agent.enabled = false;
            var wander = deer.AddComponent<MDEER_Movement>();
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

        // A1
        [Fact]
        public void DeerRunsToTheForestAndEscapes()
        {
            var manager = Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(0f, 0f, 40f));
                deer = Deer(Vector3.zero, "deer_walking", "deer_eating");
            });
            deer.GetComponent<AfterMissedFireHandler>().ActiveAiOnCondition();

            for (int i = 0; i < 600 && !manager.MDeer_Escaped; i++) EngineHost.Frame();

            Assert.True(manager.MDeer_Escaped);
            float left = Vector3.Distance(deer.transform.position, new Vector3(0f, 0f, 40f));
            Assert.InRange(left, 3.5f, 5f);
            Assert.Equal("deer_running", deer.GetComponent<Animation>().playing);
            Assert.Equal(7f, deer.GetComponent<NavMeshAgent>().speed);
            Assert.False(deer.GetComponent<MDEER_Movement>().enabled);
            Assert.Empty(EngineHost.Exceptions);
        }

        // The escape counts only inside the 3.5-5 ring: a deer that starts closer runs in and never escapes.
        [Theory]
        [InlineData(4.5f, true)]
        [InlineData(20f, true)]
        [InlineData(2f, false)]
        public void DeerEscapesOnlyInsideTheRing(float away, bool escapes)
        {
            var manager = Mission();
            GameObject deer = null;
            EngineHost.BuildScene(() =>
            {
                Destinations(new Vector3(0f, 0f, away));
                deer = Deer(Vector3.zero, "deer_walking", "deer_eating");
            });
            deer.GetComponent<AfterMissedFireHandler>().ActiveAiOnCondition();
            EngineHost.Run(4f);

            Assert.Equal(escapes, manager.MDeer_Escaped);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
