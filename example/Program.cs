using System;
using System.Globalization;
using Models.CommonResponse;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: plays the engine's part. It builds the menu, logs in and syncs with the server
/// stand-in, then loads a level and runs it for the seconds given.
/// Usage: Example [seconds] [server URL]
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 12;
        Scenes.Menu(args.Length > 1 ? args[1] : "http://localhost:5080/");
        PlayerLoop.Run(PlayerLoop.FrameTime);

        // What the sign-in plug-in hands in for the player of the server's starting users.
        Object.FindObjectOfType<PlayGamesAPI>().PlayServiceLogin(new SubmitLoginRequest { Email = "player1@example.com", GoogleId = "google-1", deviceType = "android" });
        PlayerLoop.Run(PlayerLoop.FrameTime);
        Object.FindObjectOfType<ScoreAPI>().getUserScores();
        Object.FindObjectOfType<PurchaseAPI>().UpdateProgress();
        PlayerLoop.Run(PlayerLoop.FrameTime);
        Console.WriteLine("Gems: " + Globals.profileDetails.Gems + ", levels with scores: " + Globals.levelDetailsList.Count);

        PlayerLoop.Reset();
        Globals.gameType = GameType.Game;
        Scenes.Level();
        PlayerLoop.Run(seconds);
    }
}
