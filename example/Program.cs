using System;
using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays one round as Unity's player would host it, against the scoreboard server at the given
/// address: start screen, ride, name entry, and the start screen again.
/// </summary>
public static class Program
{
    static string loaded;

    public static int Main(string[] args)
    {
        if (args.Length != 2 || !Regex.IsMatch(args[1], "^[A-Z]{1,7}$"))
        {
            Console.WriteLine("usage: dotnet run --project example -- <server address> <NAME: 1 to 7 letters A-Z>");
            return 2;
        }
        Host.Reset();
        Host.LogToConsole = false;
        Application.dataPath = Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ski-example")).FullName;
        Scenes.Load(args[0], true);
        Host.SceneLoaded += scene => loaded = scene;
        Scenes.StartScreen();

        ShowLeaderboard("Start screen");
        Scenes.actions["Jump Action"].Press();
        Scenes.actions["Shoot"].Press();
        Host.RunUntil(() => loaded == "Level1");
        Scenes.actions["Jump Action"].Release();
        Scenes.actions["Shoot"].Release();
        Console.WriteLine("Both buttons held: Level1 loaded");

        GameObject player = GameObject.Find("Player");
        Collider2D playerCollider = player.GetComponent<BoxCollider2D>();
        Host.RunSeconds(1.2f);
        Hold("Push Action", 0.1f);
        Show("Pushed off");
        Host.RunSeconds(2);
        Host.Touch(playerCollider, GameObject.Find("Collectible").GetComponent<Collider2D>());
        Host.Frame();
        Show("Picked up the collectible, ammo: " + player.GetComponent<StorageBag>().projectilesStack.Count);
        Host.RunSeconds(2);
        Hold("Shoot", 0.1f);
        Transform projectiles = GameObject.Find("Projectiles").transform;
        Host.Touch(projectiles.GetChild(0).GetComponent<Collider2D>(), GameObject.Find("Skier 1").GetComponent<Collider2D>());
        Host.Frame();
        Show("Shot Skier 1");
        Host.Touch(playerCollider, GameObject.Find("Skier 2").transform.GetChild(0).GetComponent<Collider2D>());
        Host.Frame();
        Show("Rode into the helmet of Skier 2");
        Hold("Jump Action", 0.1f);
        Show("Jumped, rising at " + player.GetComponent<Rigidbody2D>().linearVelocity.y);
        Host.RunSeconds(2);
        Host.Touch(playerCollider, GameObject.Find("Ziel").GetComponent<Collider2D>());
        Host.Frame();
        Show("Crossed the finish");
        Host.RunSeconds(4.1f);

        string name = args[1].PadRight(7, '.');
        foreach (char letter in name)
        {
            for (int i = 0; letter != '.' && i <= letter - 'A'; i++) { Hold("Scroll Letter", 0.05f); }
            Hold("Confirm Letter", 0.05f);
        }
        HighScoreTMPManager table = Object.FindAnyObjectByType<HighScoreTMPManager>();
        table.enabled = false;
        table.enabled = true;
        Console.WriteLine("Typed " + name + "; local high-score table:\n" + table.textMeshProUGUI.text);

        if (!Host.RunUntil(() => loaded == "Start Screen", 20))
        {
            Console.WriteLine("The start screen did not come back");
            return 1;
        }
        ShowLeaderboard("Start screen after the upload");
        return 0;
    }

    static void Hold(string action, float seconds)
    {
        Scenes.actions[action].Press();
        Host.RunSeconds(seconds);
        Scenes.actions[action].Release();
    }

    static void Show(string step)
    {
        string timer = GameObject.Find("Timer TMP").GetComponent<TextMeshProUGUI>().text;
        string clonks = GameObject.Find("Clonk HUD").GetComponent<TextMeshProUGUI>().text;
        Console.WriteLine(step + " | timer " + timer + " | clonks " + clonks);
    }

    static void ShowLeaderboard(string screen)
    {
        ScoreboardFetcher fetcher = Object.FindAnyObjectByType<ScoreboardFetcher>();
        Host.Frame();
        Host.RunUntil(() => fetcher.httpClientDisposed);
        Console.WriteLine(screen + " leaderboard:\n" + (fetcher.tmPro.text == "" ? "(empty)\n" : fetcher.tmPro.text));
    }
}
