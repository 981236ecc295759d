/*
 * Each Start puts every settable static field of the game's global-namespace types back to the
 * value read at the first Start, moves the save folder and game server to fresh ones, and loads
 * scene 0 built by GameScene. The helpers then step frames of 1/60 s, pass space-split commands to
 * Program.Execute, tap a cell's screen point and read named objects. Because this state is static,
 * the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new process would, with its own save folder and game server, and drives it
/// through the example's commands.
/// </summary>
public static class Game
{
    private static GameServer server;
    private static Dictionary<FieldInfo, object> initialStatics;

    public static string serverAddress;

    public static void Start(int stage = 0, int chapter = 0, bool keepSave = false)
    {
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(PlayerData).Assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Constants cannot be set, readonly fields are left alone, and open generic
                    // types have no static values to read.
                    if (type.Namespace == null && !type.IsGenericTypeDefinition && !field.IsLiteral && !field.IsInitOnly)
                    {
                        initialStatics[field] = field.GetValue(null);
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> field in initialStatics)
        {
            // Only references are restored: an object held in such a field keeps changes made
            // inside it.
            field.Key.SetValue(null, field.Value);
        }
        if (server != null)
        {
            server.Stop();
        }
        // Port 0 lets the system pick a free port, which is released again for GameServer to bind.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new GameServer(port);
        serverAddress = "http://127.0.0.1:" + port + "/";
        GameScene.serverAddress = serverAddress;
        if (!keepSave)
        {
            // keepSave lets a test start again on the save it already wrote.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        }
        UnityEngine.Random.InitState(7);
        I2.Loc.LocalizationManager.CurrentLanguageCode = "en";

        PlayerData.currentStage = stage;
        PlayerData.currentChapter = chapter;
        EngineHost.Reset();
        EngineHost.RegisterScene(0, "Main", GameScene.Build);
        SceneManager.LoadScene(0);
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Step(1f / 60);
        }
    }

    public static void Do(string command)
    {
        Program.Execute(command.Split(' '));
    }

    public static void TapCell(int x, int y)
    {
        // Cell rows are 0.72 units high and the point is the row's middle: y = 4 gives world y
        // 3.24.
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, (y + 0.5f) * 0.72f, 0));
        Do("tap " + screen.x + " " + screen.y);
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }
}
