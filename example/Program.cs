// The start: does the engine's part of running the game (loads scene 0, runs frames in real time,
// feeds the player's input read from standard input) on the engine stand-in. No game rules here.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        EngineHost.RegisterScene(0, "Main", GameScene.Build);
        SceneManager.LoadScene(0);
        EngineHost.Step(1f / 60);
        while (!EngineHost.quitRequested && !lines.IsCompleted)
        {
            if (lines.TryTake(out string command, 16))
            {
                Execute(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            EngineHost.Step(1f / 60);
        }
    }

    /// <summary>
    /// tap X Y, key NAME, press OBJECT METHOD, type OBJECT VALUE, wait S, show [OBJECT].
    /// </summary>
    public static void Execute(string[] words)
    {
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "tap":
                EngineHost.SetMouse(float.Parse(words[1]), float.Parse(words[2]), true);
                EngineHost.Step(1f / 60);
                EngineHost.SetMouse(float.Parse(words[1]), float.Parse(words[2]), false);
                break;
            case "key":
                EngineHost.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "press":
                Press(Find(words[1]), words[2]);
                break;
            case "type":
                GameObject field = Find(words[1]);
                string value = string.Join(" ", words, 2, words.Length - 2);
                if (field.GetComponent<InputField>() != null)
                {
                    field.GetComponent<InputField>().text = value;
                }
                else
                {
                    field.GetComponent<Slider>().value = float.Parse(value);
                }
                break;
            case "wait":
                EngineHost.Run(float.Parse(words[1]));
                break;
            case "show":
                Show(words.Length > 1 ? Find(words[1]) : null, words.Length > 1);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// What a Button or EventTrigger on the object does: calls the method on the object's
    /// component that has it, with null event data where it takes one.
    /// </summary>
    private static void Press(GameObject target, string method)
    {
        if (target == null)
        {
            Console.WriteLine("no active object by that name");
            return;
        }
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo m in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] parameters = m.GetParameters();
                if (m.Name == method && (parameters.Length == 0 || (parameters.Length == 1 && parameters[0].ParameterType == typeof(BaseEventData))))
                {
                    try
                    {
                        m.Invoke(behaviour, parameters.Length == 0 ? null : new object[] { null });
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return;
                }
            }
        }
        Console.WriteLine("no method " + method + " on " + target.name);
    }

    /// <summary>
    /// NAME is the first active object of that name; NAME#N the N-th (from 0), for the copies a
    /// script instantiates, such as the stage buttons.
    /// </summary>
    private static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.name == parts[0] && index-- == 0)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    private static void Show(GameObject target, bool named)
    {
        if (named && target == null)
        {
            Console.WriteLine("no active object by that name");
            return;
        }
        if (target == null)
        {
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                if (text.text != "" && text.color.a > 0 && Visible(text.transform))
                {
                    Console.WriteLine(text.name + ": " + text.text);
                }
            }
            ShowMap();
            return;
        }
        Graphic graphic = target.GetComponent<Graphic>();
        Console.WriteLine(target.name + ": active " + target.activeInHierarchy + ", position " + target.transform.position + ", scale " + target.transform.localScale + (graphic != null ? ", colour " + graphic.color : ""));
    }

    private static bool Visible(Transform t)
    {
        return t == null || (t.localScale.x != 0 && t.localScale.y != 0 && Visible(t.parent));
    }

    /// <summary>
    /// The map as drawn: a row a line, top row first; P the player, R the rocket, C a chest, 0-4 a
    /// base camp portal, o oil, . ground, # a wall. Tap cell (x, y) at pixel (960 + 108 (x - 4),
    /// 540 + 108 (0.72 y - 3.14)).
    /// </summary>
    private static void ShowMap()
    {
        LandManager land = LandManager.instance;
        if (land == null || GameObject.Find("player") == null)
        {
            return;
        }
        Vector2 player = GameObject.Find("player").GetComponent<PlayerMoveManager>().currentPos;
        bool cave = PlayerData.currentStage != 0;
        for (int y = land.mapSize - 1; y >= 0; y--)
        {
            string row = y + " ";
            for (int x = 0; x < land.mapSize; x++)
            {
                Vector2 cell = new Vector2(x, y);
                int portal = System.Array.IndexOf(land.portalPosition, cell);
                LandScript tile = LandManager.mapArray[x, y] ? LandManager.mapArray[x, y].GetComponent<LandScript>() : null;
                row += cell == player ? 'P' : cave && cell == land.rocketPosition ? 'R' : cave && cell == land.chestPosition ? 'C'
                    : portal >= 0 && portal < 5 ? (char)('0' + portal) : !land.GetTileIsBlank(x, y) ? '#' : tile != null && tile.oilLevel != 0 && tile.GetHp() > 0 ? 'o' : '.';
            }
            Console.WriteLine(row);
        }
        Console.WriteLine("  " + "0123456789".Substring(0, System.Math.Min(10, land.mapSize)));
    }
}
