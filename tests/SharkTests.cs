/*
 * Checks mission sharks on the engine host: how spawners refill the enemy list over time, how a
 * shark slows as it closes in and then attacks and ends the game, how an attack meeting the lucky
 * collider removes the shark instead, and how spawners are picked and capped. Most tests begin
 * with StartMission(2) and read the shared manager field. The theory loads its scenes itself and
 * reassigns manager from MissionManager.Instance after each load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The sharks of a mission: spawning, the chase and the attack.</summary>
    public class SharkTests : MissionTest
    {
        [Fact]
        public void NewSharksComeEveryTenToFifteenSecondsAndRefillWhenOneIsLeft()
        {
            StartMission(2);
            MissionData.Instance.EnemySharkSpeed = 0f;
            // After 4.1 seconds the count is still the two starting sharks, so no timed spawn has
            // come yet.
            EngineHost.Run(4.1f);
            Assert.Equal(2, manager.enemies.Count);

            // Shooting one down still leaves two sharks after a single frame, with targetHunt at
            // 2, which is the refill the test name describes.
            ShootDown(manager.enemies[0]);
            EngineHost.Frame();
            Assert.Equal(2, manager.enemies.Count);
            Assert.Equal(2, manager.targetHunt);
            // first keeps the spawners picked before the reseed, so the Intersect below compares
            // the old pick with the new one.
            var first = manager.activeSpawners;
            Random.InitState(3); // the next pick shares no spawner with the first
            EngineHost.Run(5.5f);
            Assert.Equal(2, manager.enemies.Count);
            // After 11 seconds in all, the new pick is in place with two spawners, none shared
            // with the old ones, the old ones are inactive, and the count has reached 4.
            EngineHost.Run(5.5f);
            Assert.Equal(2, manager.activeSpawners.Length);
            Assert.Empty(manager.activeSpawners.Intersect(first));
            Assert.All(first, s => Assert.False(s.gameObject.activeSelf));
            Assert.Equal(4, manager.enemies.Count);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ASharkChasesByDistanceThenAttacksAndKillsThePlayer()
        {
            StartMission(2);
            var shark = manager.enemies[0];
            var ai = shark.GetComponent<Shark_AI>();
            var player = manager.player.transform;
            EngineHost.Frame();
            EngineHost.Frame();
            // Two frames in, while the shark is still far off, its agent runs at speed 10.
            Assert.Equal(10f, ai.agent.speed);
            float speedNear = 0f;
            // Runs up to 60 * 20 = 1200 frames and stops early once Shark_AI disables itself;
            // speedNear keeps the last speed seen while the shark was between 26 and 39 units from
            // the player.
            for (int i = 0; i < 60 * 20 && ai.enabled; i++)
            {
                EngineHost.Frame();
                float distance = Vector3.Distance(shark.transform.position, player.position);
                if (distance > 26f && distance < 39f) speedNear = ai.agent.speed;
            }
            // In that band the speed is 7.5, and when the loop ends the shark is within 20 units,
            // its agent is off, and the attack component and box collider are on.
            Assert.Equal(7.5f, speedNear);
            Assert.True(Vector3.Distance(shark.transform.position, player.position) <= 20f);
            Assert.False(ai.agent.enabled);
            Assert.True(shark.GetComponent<GameOver_Shark_Attack>().enabled);
            Assert.True(shark.GetComponent<BoxCollider>().enabled);

            // One more second plays the attack: the SharkAttack controller, blood on screen, the
            // boat and gun view gone, and the loss reason stored as YouKilled.
            EngineHost.Run(1f);
            Assert.Equal("SharkAttack", shark.GetComponent<Animator>().runtimeAnimatorController.name);
            Assert.True(shark.GetComponent<GameOver_Shark_Attack>().attack_completed);
            Assert.True(manager.Blood_on_Screen.activeSelf);
            Assert.Null(GameObject.Find("Boat"));
            Assert.Null(GameObject.Find("GunView"));
            Assert.Equal(MissionManager.GameLostReason.YouKilled, manager.gameLostReason);
            Assert.Equal("YouKilled", PlayerPrefs.GetString("GameLostReason"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AnAttackThatMeetsTheLuckyColliderRemovesTheShark()
        {
            StartMission(2);
            var shark = manager.enemies[0];
            // The chase is switched off by hand, and the shark is placed at (0, 30, -12) with no
            // rotation and its attack and collider already enabled, so the attack runs from that
            // spot.
            shark.GetComponent<Shark_AI>().enabled = false;
            shark.GetComponent<NavMeshAgent>().enabled = false;
            shark.transform.position = new Vector3(0f, 30f, -12f);
            shark.transform.rotation = Quaternion.identity;
            shark.GetComponent<GameOver_Shark_Attack>().enabled = true;
            shark.GetComponent<BoxCollider>().enabled = true;
            EngineHost.Run(0.5f);

            // == is used rather than Assert.Null because UnityEngine.Object's overloaded equality
            // makes a destroyed object compare equal to null.
            Assert.True(shark == null);
            Assert.True(manager.LuckyPoints.activeSelf);
            Assert.Equal("NO", PlayerPrefs.GetString("PLAYER_LOSE"));
            Assert.False(manager.gameOver);
        }

        [Theory]
        [InlineData(2, 2)]
        [InlineData(3, 3)]
        public void TheMissionPicksDistinctSpawnersEachMakingOneShark(int scene, int count)
        {
            // Both prefs are set once and shared by every seed, so only Random.InitState changes
            // between loads.
            PlayerPrefs.SetInt("ButtonNumber", 2);
            PlayerPrefs.SetInt("NextMissionNum", 2);
            // Each of ten seeds gives a different random pick. Every load must yield count
            // distinct spawners and exactly one shark at each spawner's position, with both
            // position lists sorted on x to pair them up.
            for (int seed = 1; seed <= 10; seed++)
            {
                Random.InitState(seed);
                Load(scene);
                manager = MissionManager.Instance;

                Assert.Equal(count, manager.activeSpawners.Distinct().Count());
                Assert.Equal(count, manager.enemies.Count);
                Assert.Equal(manager.activeSpawners.Select(s => s.transform.position).OrderBy(p => p.x),
                    manager.enemies.Select(e => e.transform.position).OrderBy(p => p.x));
            }
        }

        [Fact]
        public void ASpawnerKeepsToMaxObjectAndSpawnsOnlyWhenAsked()
        {
            StartMission(2);
            var spawner = manager.activeSpawners[0];
            // Each spawner already holds its one shark, so this call adds nothing at the default
            // cap.
            spawner.SpawnEnemy();
            Assert.Equal(2, manager.enemies.Count);

            // With MaxObject at 2, only one of the next two calls spawns, taking the count from 2
            // to 3.
            spawner.MaxObject = 2;
            spawner.SpawnEnemy();
            spawner.SpawnEnemy();
            Assert.Equal(3, manager.enemies.Count);

            // With doSpawning off, SpawnEnemy adds nothing even after a kill frees room under
            // MaxObject. Turning it back on lets the next call spawn again.
            spawner.doSpawning = false;
            ShootDown(manager.enemies[0]);
            spawner.SpawnEnemy();
            Assert.Equal(2, manager.enemies.Count);
            spawner.doSpawning = true;
            spawner.SpawnEnemy();
            Assert.Equal(3, manager.enemies.Count);
        }
    }
}
