using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from a fresh host with the game's build list, quietly.</summary>
    public abstract class HostTest
    {
        protected HostTest()
        {
            EngineHost.Reset();
            EngineHost.Echo = false;
            Scenes.Register();
        }

        protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

        protected static void Load(int scene)
        {
            EngineHost.LoadScene(scene);
            EngineHost.Frame();
        }
    }
}
