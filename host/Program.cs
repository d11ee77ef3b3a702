// Starts the game: scene 0, then a player's commands from standard input until quit.
// Usage: dotnet run --project host [data folder]   (PlayerPrefs and the .dat saves live there)
using System;
using UnityEngine;

var data = args.Length > 0 ? args[0] : Engine.DataPath;
Player.Boot(data);
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
    Engine.Print("> " + line.Trim());
    if (!Player.Run(line)) break;
}
// Unity writes PlayerPrefs to disk when the application quits.
PlayerPrefs.Save();
