using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host program: it does the engine's part. It builds the scenes the game loads, runs 60
/// frames a second and reads commands from standard input:
///   wait SECONDS     let the game run
///   tap              press and release the pointer on no object
///   click NAME       press and release the on-screen object NAME
///   hold NAME        press NAME and keep it held;  release NAME  lets it go
///   key KEY          press a key: escape (back), r, 1-4 (debug build)
///   focus on|off     give or take the window's focus
///   show             the scene, the music, the player, the camera, every text and button on screen
/// Options: --debug makes a debug build; --level N sets the Main scene's Map.currentLevel.
/// </summary>
public static class Host
{
    static readonly Dictionary<string, GameObject> held = new Dictionary<string, GameObject>();

    public static void Main(string[] args)
    {
        int level = Array.IndexOf(args, "--level");
        Boot(args.Contains("--debug"), level >= 0 ? int.Parse(args[level + 1]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null) Run(line, Console.Out);
        // As the engine does when the program quits.
        PlayerPrefs.Save();
    }

    /// <summary>Starts the program afresh on the title screen; the platform's sign-in starts signed out.</summary>
    public static void Boot(bool debug, int level)
    {
        Engine.Reset();
        held.Clear();
        Social.localUser = new LocalUser();
        Social.scores.Clear();
        Social.achievements.Clear();
        Debug.isDebugBuild = debug;
        Scenes.level = level;
        Scenes.Register();
        Application.LoadLevel("TitleScreen");
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1] : string.Empty;
        GameObject target = OnScreen().FirstOrDefault(o => o.name == argument);

        switch (words[0])
        {
            case "wait":
                Frames((int)Math.Round(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) / Engine.FrameTime));
                break;
            case "tap":
            case "click":
                if (words[0] == "click" && target == null)
                {
                    output.WriteLine("nothing called " + argument + " on screen");
                    break;
                }
                Engine.PointerDown(target);
                Frames(6);
                Engine.PointerUp(target);
                Frames(1);
                break;
            case "hold":
                if (target == null)
                {
                    output.WriteLine("nothing called " + argument + " on screen");
                    break;
                }
                held[argument] = target;
                Engine.PointerDown(target);
                Frames(1);
                break;
            case "release":
                held.TryGetValue(argument, out target);
                held.Remove(argument);
                Engine.PointerUp(target);
                Frames(1);
                break;
            case "key":
                string key = argument.Length == 1 && char.IsDigit(argument[0]) ? "Alpha" + argument : argument;
                if (!Enum.TryParse(key, true, out KeyCode code))
                {
                    output.WriteLine("unknown key " + argument);
                    break;
                }
                Engine.KeyDown(code);
                Frames(1);
                break;
            case "focus":
                Engine.Focus(argument != "off");
                Frames(1);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>The active objects, less the menus slid off the bottom of the screen.</summary>
    public static IEnumerable<GameObject> OnScreen()
    {
        return Engine.Objects.Where(o =>
        {
            for (Transform t = o.transform; t != null; t = t.parent)
            {
                if (t.localPosition.y < -Screen.height / 2) return false;
            }
            return true;
        });
    }

    public static void Show(TextWriter output)
    {
        AudioManager audio = AudioManager.Instance;
        output.WriteLine("scene: " + Engine.SceneName + "   music: " + (audio?.PlayingMusic ?? "none") + (audio != null && !audio.sfxEnabled ? "   sound: off" : string.Empty));

        Game game = Game.Instance;
        if (game != null)
        {
            Player player = game.player;
            output.WriteLine("level " + game.map.currentLevel + " (" + Game.gameMode + ")   player: x " + Math.Round(player.x) + ", y " + Math.Round(player.y)
                + (player.alive ? string.Empty : ", dead") + "   enemies: " + game.map.enemies.Count(e => e.alive)
                + "   coins: " + game.map.pickups.Count(p => p.alive) + (game.paused ? "   paused" : string.Empty)
                + (Time.timeScale != 1 ? "   time scale " + Time.timeScale : string.Empty)
                + (game.darkLevel.gameObject.activeSelf ? "   dark" : string.Empty));
            Transform camera = Camera.main.transform;
            output.WriteLine("camera: x " + Math.Round(camera.position.x) + ", y " + Math.Round(camera.position.y)
                + (camera.eulerAngles.z != 0 ? ", roll " + Math.Round(camera.eulerAngles.z, 1) : string.Empty));
            if (game.map.boss != null) output.WriteLine("boss health: " + game.map.boss.health + "/" + game.map.boss.maxHealth);
        }

        foreach (GameObject obj in OnScreen())
        {
            tk2dTextMesh text = obj.GetComponent<tk2dTextMesh>();
            if (text != null && text.text.Length > 0) output.WriteLine("  " + obj.name + ": " + text.text);
        }

        IEnumerable<string> buttons = OnScreen().Select(o => o.GetComponent<CustomUIButton>())
            .Where(b => b != null && b.IsEnabled())
            .Select(b => b.gameObject.name + (b.sprite.spriteName != b.gameObject.name ? " [" + b.sprite.spriteName + "]" : string.Empty));
        output.WriteLine("buttons: " + string.Join(", ", buttons));
    }
}
