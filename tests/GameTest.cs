using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a PlayerPrefs file of the tests' own, and keeps what it prints.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "game-tests-PlayerPrefs.txt");
        File.Delete(PlayerPrefs.file);
        Console.SetOut(output);
        NewStart();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>A new start of the game, as from the README's command.</summary>
    protected static void NewStart(int width = 800, int height = 480)
    {
        Engine.Clear();
        (Screen.width, Screen.height) = (width, height);
        Input.acceleration = Vector3.zero;
        Application.quit = false;
        Program.Start();
    }

    protected static void Run(params string[] commands) { foreach (var command in commands) Program.Run(command); }

    /// <summary>What the game printed since the last call.</summary>
    protected string Printed()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>The screen as the host's show prints it, after one more frame.</summary>
    protected string Shown()
    {
        Run("wait 0.034");
        Printed();
        Run("show");
        return Printed();
    }

    protected static PlayerController Player => GameObject.Find("Player").GetComponent<PlayerController>();
    protected static GameController Controller => GameObject.Find("Game Controller").GetComponent<GameController>();
    protected static ObstacleSpawner Obstacles => GameObject.Find("Obstacle Spawner").GetComponent<ObstacleSpawner>();
    protected static PowerUpSpawner PowerUps => GameObject.Find("PowerUp Spawner").GetComponent<PowerUpSpawner>();

    /// <summary>Starts a run with the spawners held, so that only what a test puts in its way meets the ship.</summary>
    protected static void Play()
    {
        Run("click Start game");
        Obstacles.pauseSpawning = PowerUps.pauseSpawning = true;
    }

    /// <summary>Puts a copy of a prefab in line with the ship, turned as its spawner turns it, and runs 0.1 s.</summary>
    protected static GameObject Meet(GameObject prefab, float z = 0.5f)
    {
        var at = Player.transform.position;
        var copy = UnityEngine.Object.Instantiate(prefab, new Vector3(at.x, at.y, z), Obstacles.transform.rotation);
        Run("wait 0.1");
        return copy;
    }
}
