// Unity's part for the two scripts: builds the scenes as their scene files would, sends Start and
// Update, runs coroutines and passes typed button presses on.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    const float Frame = 1f / 30;
    static gameManger3 level;

    static Program()
    {
        SceneManager.build = Build;
    }

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Console.WriteLine(Run("load 0"));
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line));
        }
    }

    // Runs one typed line: "wait S", "load N" or "NAME [ARG]", and gives the state line.
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        if (words.Length == 0)
        {
            return State();
        }
        if (words[0] == "wait")
        {
            for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Frame); i > 0; i--)
            {
                SceneManager.Frame(Frame);
            }
        }
        else
        {
            if (words[0] == "load")
            {
                SceneManager.LoadScene(int.Parse(arg));
            }
            else
            {
                Call(words[0], arg);
            }
            SceneManager.Frame(Frame);
        }
        return State();
    }

    // Calls a method of the current scene's script, as a button's On Click would.
    static void Call(string name, string arg)
    {
        MonoBehaviour script = SceneManager.objects.FirstOrDefault()?.GetComponent<MonoBehaviour>();
        var method = script?.GetType().GetMethod(name);
        if (method == null || method.GetParameters().Length != (arg == null ? 0 : 1))
        {
            Console.WriteLine("no such button: " + name);
            return;
        }
        method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray());
    }

    static string State()
    {
        string state = $"scene {SceneManager.buildIndex} timeScale {Time.timeScale} Level {PlayerPrefs.GetInt("Level")} Levelup {PlayerPrefs.GetInt("Levelup")}";
        if (SceneManager.buildIndex == 2)
        {
            state += $" label \"{level.LableText.text}\" player {Position(level.playerObject)} worker {Position(level.Construction_worker)}";
        }
        return state + " on: " + string.Join(" ", SceneManager.objects.Where(o => o.activeSelf).Select(o => o.name));
    }

    static string Position(GameObject obj)
    {
        Vector3 p = obj.transform.position;
        return $"({p.x}, {p.y}, {p.z})";
    }

    // The scene files: 0 is the main menu, 1 (level selection) has no script here, 2 is a level.
    static void Build(int scene)
    {
        if (scene == 0)
        {
            new GameObject("Main_menu").AddComponent<Main_menu>();
        }
        if (scene != 2)
        {
            return;
        }
        GameObject manager = new GameObject("gameManger3");
        manager.AddComponent<AudioSource>();
        level = manager.AddComponent<gameManger3>();
        level.Death_sound = new AudioClip { name = "Death_sound" };
        level.LableText = new GameObject("LableText").AddComponent<Text>();
        level.Menus = new[] { Off("Menus[0]"), Off("Menus[1]"), Off("Menus[2]") };
        level.playerObject = new GameObject("playerObject");
        level.Construction_worker = Off("Construction_worker");
        level.Rcc_Car_Control = Off("Rcc_Car_Control");
        level.Hud_Pause = Off("Hud_Pause");
        level.Player1 = Off("Player1");
        level.Player2 = Off("Player2");
        level.Player_2_Controls = Off("Player_2_Controls");
        // Spawn points are markers whose positions alone are read: level i's are at (i, 1, 0)
        // for the player and (i, 2, 0) for the worker.
        level.player_transform = PerLevel("player_transform", 1);
        level.Construction_worker_transform = PerLevel("Construction_worker_transform", 2);
        level.information_panel_1 = PerLevel("information_panel_1");
        level.information_panel_2 = PerLevel("information_panel_2");
        level.Levels = PerLevel("Levels");
        level.Destination_1 = PerLevel("Destination_1");
        level.Destinaltion_2 = PerLevel("Destinaltion_2");
        level.Level_Vechiles = PerLevel("Level_Vechiles");
    }

    static GameObject Off(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    // Eleven objects that start off, name[i] at (i, y, 0) for level i.
    static GameObject[] PerLevel(string name, float y = 0)
    {
        return Enumerable.Range(0, 11).Select(i =>
        {
            GameObject obj = Off($"{name}[{i}]");
            obj.transform.position = new Vector3(i, y, 0);
            return obj;
        }).ToArray();
    }
}
