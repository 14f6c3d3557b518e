using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Globals and the engine's state are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty scene, fresh Globals and a new database folder. The API tests
/// share one server stand-in on this machine, started from its file of starting users.
/// </summary>
public abstract class GameTest
{
    static readonly Lazy<string> server = new Lazy<string>(() =>
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new GameServer("users.json").Start(port);
        return "http://localhost:" + port + "/";
    });

    protected GameTest()
    {
        PlayerLoop.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Globals.profileDetails = null;
        Globals.appSettings = null;
        Globals.playerID = Globals.accessToken = null;
        Globals.gameType = GameType.Game;
        Globals.levelSelected = 0;
        Globals.activePanel = Globals.ActivePanel.Menu;
        Globals.towerKills = Globals.vehicleKills = 0;
        Globals.levelDetailsList.Clear();
    }

    protected static string Server => server.Value;

    protected static void Frame() => PlayerLoop.Run(PlayerLoop.FrameTime);

    protected static T Find<T>() => UnityEngine.Object.FindObjectOfType<T>();

    protected static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }
}
