/*
 * Plays one whole round through Round.Play with a callback that does nothing, then checks the win,
 * the loaded game-over scene, the stats text, the coins, the next mission number and that nothing
 * threw.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RoundTests : HostTest
    {
        [Fact]
        public void OneRoundFromTheMenuToTheGameOverScreen()
        {
            var (won, stats) = Round.Play(_ => { });

            Assert.True(won);
            Assert.Equal(Scenes.GameOver, SceneManagerIndex());
            Assert.Contains("3 times you kill Shark", stats);
            Assert.Equal("1000", Find<GameOverManager>().MissionCoins.text);
            Assert.Equal(2, PlayerPrefs.GetInt("NextMissionNum"));
            Assert.Empty(EngineHost.Exceptions);
        }

#pragma warning disable CS0618
        static int SceneManagerIndex() { return Application.loadedLevel; }
#pragma warning restore CS0618
    }
}
