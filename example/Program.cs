// The start: hosts the game's scripts and plays one round through the real classes, from the main
// menu through a won mission to the game-over screen, printing what the screens show.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        // The scenes are registered before the round starts, so that LoadScene(Scenes.MainMenu) in
        // Round.Play has a builder for index 0. Echo is switched off first.
        EngineHost.Reset();
        EngineHost.Echo = false;
        Scenes.Register();
        var result = Round.Play(Console.WriteLine);
        // Script errors that the host collected during the round are printed only after it ends.
        // The exit code is 0 only when Play reports a win, and 1 otherwise, including a mission
        // that never reached the game-over scene.
        foreach (var e in EngineHost.Exceptions) Console.WriteLine("Script error: " + e.Message);
        return result.won ? 0 : 1;
    }
}

/// <summary>One round as a player plays it.</summary>
public static class Round
{
    /// <summary>
    /// Drives the game only through the same public methods its buttons call. Between steps,
    /// EngineHost.Run advances simulated seconds and Frame advances one frame, so the scripts'
    /// Start, Update and timed work can act. Each line of screen text goes to show. The result
    /// pairs the saved didUserWin flag with the game-over stats text.
    /// </summary>
    public static (bool won, string stats) Play(Action<string> show)
    {
        EngineHost.LoadScene(Scenes.MainMenu);
        EngineHost.Run(0.5f);
        var menu = UnityEngine.Object.FindObjectOfType<ButtonControll_old>();
        show("Main menu: coins " + menu.CoinsText.text);

        menu.OnPlay();
        EngineHost.Run(0.2f);
        show("Level screen open: " + menu.LevelScreen.activeSelf);

        // Picks level 1. After one simulated second the line reports whether the shop's Next
        // button has become active.
        menu.GoToLevel(1);
        EngineHost.Run(1f);
        show("Gun shop: gun 1 picked, Next shown: " + menu.Next.activeSelf);
        menu.NextButton();
        EngineHost.Frame();
        show("Mission scene " + SceneName() + " loaded");

        var manager = MissionManager.Instance;
        // One more frame runs before the mission texts are read.
        EngineHost.Frame();
        show("Mission " + manager.missionNoText.text + ": " + manager.MissionConditionText.text);
        show(manager.popUpText.text);
        // Skipping the tutorial leads into the mission proper. The 2.5 seconds that follow pass
        // before the first shot.
        GameObject.Find("TutorialManager").GetComponent<TutorialController>().SkipTutorial();
        EngineHost.Run(2.5f);

        var gun = GameObject.Find("Main Camera").GetComponent<GunHanddle>();
        // Stops after 200 passes, on game over, or once targetHunt reaches 0. Each pass waits 0.25
        // s, then aims the camera at the first enemy still alive; a destroyed one compares equal
        // to null, so FirstOrDefault skips it. A pass with no live shark fires nothing.
        for (int shots = 0; shots < 200 && !manager.gameOver && manager.targetHunt > 0; shots++)
        {
            EngineHost.Run(0.25f);
            var shark = manager.enemies.FirstOrDefault(e => e != null);
            if (shark == null) continue;
            gun.transform.LookAt(shark.transform.position);
            // A kill lowers targetHunt, so an unchanged count after the shot is reported as a
            // wound.
            int targets = manager.targetHunt;
            gun.Shoot();
            show(manager.targetHunt == targets ? "Hit, the shark is wounded" :
                "Hit! targets " + manager.missionTargetsText.text + ", coins " + manager.coinsCurrencyText.text);
        }

        // Four seconds are given for the game-over scene to load. Without a GameOverManager the
        // round counts as lost, with empty stats.
        EngineHost.Run(4f);
        var over = UnityEngine.Object.FindObjectOfType<GameOverManager>();
        if (over == null)
        {
            show("The mission did not end.");
            return (false, "");
        }
        EngineHost.Frame();
        show("Game over screen:\n" + over.missionStatsText.text);
        show("Earned " + over.NewEarnedCoins.text + ", mission coins " + over.MissionCoins.text + ", total " + over.NewTotalCoins.text);
        show("NextMissionNum: " + PlayerPrefs.GetInt("NextMissionNum"));
        return (PlayerPrefs.GetInt("didUserWin") == 1, over.missionStatsText.text);
    }

    static string SceneName()
    {
#pragma warning disable CS0618
        return Application.loadedLevelName;
#pragma warning restore CS0618
    }
}
