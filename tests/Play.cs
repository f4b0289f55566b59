using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a player does, through the main menu, on the stand-in's frames.
/// </summary>
static class Play
{
    public static void Game()
    {
        Scenes.Start();
        Find<MainMenu>().StartGame();
        Engine.Frame();
    }

    /// <summary>
    /// The game scene with its waves stopped and the first wave's enemies gone.
    /// </summary>
    public static void Quiet()
    {
        Game();
        Engine.Frame();
        Object.Destroy(Find<LevelManager>());
        foreach (var enemy in Object.FindObjectsOfType<Enemy>()) Object.Destroy(enemy.gameObject);
        Engine.Frame();
    }

    public static T Find<T>() => Object.FindObjectsOfType<T>().FirstOrDefault();
}
