using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The mission round (scenes 2-6): MissionManager and what it rests on.</summary>
    public class MissionTests : HostTest
    {
        MissionManager manager;
        GunHanddle gun;

        /// <summary>Opens a mission scene as the level screen does: level 2 and on skip the tutorial.</summary>
        void StartMission(int scene, int level = 2, int nextMission = 2)
        {
            Random.InitState(7);
            PlayerPrefs.SetInt("ButtonNumber", level);
            PlayerPrefs.SetInt("NextMissionNum", nextMission);
            Load(scene);
            manager = MissionManager.Instance;
            gun = Find<GunHanddle>();
        }

        /// <summary>Aims the gun at the shark's body centre (its head is in front) and fires until it dies.</summary>
        void ShootDown(GameObject shark)
        {
            for (int i = 0; i < 10 && shark != null; i++)
            {
                gun.transform.LookAt(shark.transform.position);
                gun.Shoot();
                EngineHost.Frame();
            }
        }

        void ShootSky()
        {
            gun.transform.LookAt(gun.transform.position + Vector3.up);
            gun.Shoot();
            EngineHost.Frame();
        }

#pragma warning disable CS0618
        static int Scene() { return Application.loadedLevel; }
#pragma warning restore CS0618

        [Fact]
        public void MissionStartsFromMissionData()
        {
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
            Assert.Equal(3, PlayerPrefs.GetInt("NextMissionNum"));
            Assert.True(manager.gameWonImage.gameObject.activeSelf);
            EngineHost.Run(3.6f);
            Assert.Equal(2, Scene());
            EngineHost.Run(0.3f);
            Assert.Equal(Scenes.GameOver, Scene());
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
