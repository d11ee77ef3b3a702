using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through host/ from a fresh data folder, keeping what it prints.</summary>
static class Play
{
    public static readonly List<string> Printed = new List<string>();

    public static void Boot(string folder = null)
    {
        Printed.Clear();
        Engine.Errors.Clear();
        Engine.QuitRequested = false;
        Engine.Print = Printed.Add;
        Steamworks.SteamUserStats.Achievements.Clear();
        // A new run of the program reads the PlayerPrefs back from their file.
        typeof(PlayerPrefs).GetField("loadedFrom", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        EventControl.LauncherStart = false;
        EventControl.Frend = "";
        EventControl.CR = EventControl.AR = EventControl.BR = EventControl.JR = 0;
        folder ??= Path.Combine(Path.GetTempPath(), "duel-tests", Path.GetRandomFileName());
        Player.Boot(folder);
    }

    public static void Run(params string[] commands)
    {
        foreach (var c in commands) Player.Run(c);
    }

    public static T Get<T>() => GameObject.Find("EventSystem").GetComponent<T>();

    public static T At<T>(string path) => Player.Find(path).GetComponent<T>();

    public static string File(string name) => Path.Combine(Application.persistentDataPath, name);

    /// <summary>Free mode against the opponent with the given deck; waits until the player's first turn.</summary>
    public static GameControl Duel(string deck, string opponent = "Claire")
    {
        Boot();
        Run("click Free");
        EventControl.YourDeck = deck;
        EventControl.LauncherSelect = opponent;
        Run("click ButtonStart", "wait 6");
        return Get<GameControl>();
    }

    /// <summary>The index in the hand of the first card with that ID.</summary>
    public static int InHand(int id) => Get<GameControl>().HandPlayer.FindIndex(c => c.GetComponent<CardControl>().ID == id);

    public static int Stat(GameObject row) => row.GetComponent<ParamControl>().N;

    public static void NoErrors() => Assert.Empty(Engine.Errors);
}
