using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example host as a player would, from a fresh program start.</summary>
public static class Play
{
    public static string Prefs = Path.Combine(Path.GetTempPath(), "platformer-test-prefs.txt");

    public static Game game { get { return Game.Instance; } }
    public static Player player { get { return Game.Instance.player; } }
    public static Map map { get { return Game.Instance.map; } }

    /// <summary>Starts the program with no saved values but those given, on the title screen.</summary>
    public static void Boot(bool debug = false, int level = 0, params string[] savedFlags)
    {
        File.Delete(Prefs);
        PlayerPrefs.FilePath = Prefs;
        foreach (string flag in savedFlags) PlayerPrefs.SetInt(flag, 1);
        Host.Boot(debug, level);
    }

    /// <summary>Starts the program again with what the last run saved.</summary>
    public static void Restart()
    {
        PlayerPrefs.FilePath = Prefs;
        Host.Boot(false, 0);
    }

    /// <summary>From the title through mode select and the intro into the first level.</summary>
    public static void StartGame(string mode = "normal", bool debug = false, int level = 0)
    {
        Boot(debug, level, "disableTutorial", "hardModeUnlocked", "endlessModeUnlocked");
        Run("tap", "wait 1", "click " + mode, "wait 1", "tap", "wait 2.5");
    }

    public static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Host.Run(command, output);
        return output.ToString();
    }

    public static string Show() { return Run("show"); }

    /// <summary>Runs the game's fixed steps (about 30 a second).</summary>
    public static void Steps(int steps) { Host.Frames(steps * 2); }

    public static T Find<T>(string name = null) where T : Component
    {
        return Engine.Objects.Where(o => name == null || o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public static T Enemy<T>() where T : Enemy { return map.enemies.OfType<T>().First(); }

    /// <summary>Takes every enemy but those of type T out of the level, so they cannot interfere.</summary>
    public static void Only<T>() where T : Enemy
    {
        foreach (Enemy enemy in map.enemies.Where(e => !(e is T)))
        {
            enemy.alive = false;
            enemy.gameObject.SetActive(false);
        }
    }

    /// <summary>Puts the player at a tile of the map, standing on its floor.</summary>
    public static void PlacePlayer(int col, int row)
    {
        player.x = col * 32 + 16;
        player.y = row * 32 + 12;
        player.updateRect();
    }

    /// <summary>What the program printed while the action ran.</summary>
    public static string Logged(System.Action action)
    {
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>Leaves the level through its exit.</summary>
    public static void ReachExit()
    {
        Game.Instance.hud.unpause();
        PlacePlayer(27, 1);
        Run("wait 2");
    }
}
