using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.unity3d.player;
using Example;
using ThinkingAnalytics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new process would, through example's scenes, and drives it as the player.
/// </summary>
public static class TestGame
{
    private static readonly Commands Commands = new Commands(TextWriter.Null);

    /// <summary>The game's static fields as a new process has them.</summary>
    private static readonly List<KeyValuePair<FieldInfo, object>> InitialStatics = new List<KeyValuePair<FieldInfo, object>>();

    static TestGame()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        Program.RegisterScenes();
        foreach (Type type in typeof(PlayerSave).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    InitialStatics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
    }

    /// <summary>A first start on a fresh device, on the home screen once the ad SDK has answered.</summary>
    public static void Start(int seed = 1)
    {
        // The last test's objects go first, so that nothing they report on the way out is kept.
        Host.Reset();
        PlayerPrefs.DeleteAll();
        StandInStore.Reset();
        Advertisement.Reset();
        ThinkingAnalyticsAPI.Reset();
        UnityPlayer.currentActivity.Reset();
        UnityEngine.Random.InitState(seed);
        Restart();
    }

    /// <summary>Another start of the app: what was saved stays.</summary>
    public static void Restart()
    {
        Host.Reset();
        Host.Echo = false;
        ResetStatics();
        Assets.Reset();
        LevelPrefabs.Reset();
        Host.LoadScene("Menu");
        Run("wait 1");
    }

    private static void ResetStatics()
    {
        foreach (var field in InitialStatics)
        {
            field.Key.SetValue(null, field.Value);
        }
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static PlayerSave Save => PlayerSave.GetInstance();

    /// <summary>The analytics events tracked so far with that name.</summary>
    public static List<TrackedEvent> Events(string name) =>
        ThinkingAnalyticsAPI.Events.Where(e => e.Name == name).ToList();

    public static bool Logged(string text) => Host.Log.Any(line => line.Contains(text));

    /// <summary>Clicks Play and waits for the battle to begin.</summary>
    public static void EnterBattle()
    {
        Run("wait 0.1", "click PlayButton", "wait 1.5");
    }

    /// <summary>The action panel's points in the order the shown shape connects them.</summary>
    public static Vector2[] SignPath()
    {
        ShapePanel shape = Get<ShapePanel>();
        Point[] actionPoints = Get<ActionPanel>().PointCreator.Points;
        List<Point> connected = shape.Points.Where(p => p.IsConnected).ToList();
        Point start = connected.FirstOrDefault(p => p.ConnectedPoints.Count == 1) ?? connected[0];
        var path = new List<Point> { start };
        Point previous = null;
        Point current = start;
        while (true)
        {
            Point next = current.ConnectedPoints.FirstOrDefault(p => p.ID != previous?.ID &&
                (!path.Any(q => q.ID == p.ID) || (p.ID == start.ID && path.Count > 2)));
            if (next == null)
            {
                break;
            }
            path.Add(next);
            previous = current;
            current = next;
            if (current.ID == start.ID)
            {
                break;
            }
        }
        return path.Select(p => actionPoints.First(a => a.ID == p.ID).Position).ToArray();
    }

    /// <summary>Swipes the shown sign.</summary>
    public static void PlaySign()
    {
        Commands.Swipe(SignPath());
    }

    public static void Swipe(params Vector2[] points) => Commands.Swipe(points);

    public static GameObject Boss => Level.Instance.StageManager.BossInstance;

    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    public static int Stage => Level.Instance.StageManager.CurrentStage;

    /// <summary>Damage the hero cannot survive.</summary>
    public static void Kill() => Player.GetComponent<IDamageable>().MakeDamage(Player.GetComponent<ILife>().CurrentLife);

    /// <summary>Plays signs until the stage's boss dies, up to a limit, then waits for the next stage unless told not to.</summary>
    public static void FinishStage(bool toNextStage = true)
    {
        int stage = Stage;
        GameObject boss = Boss;
        for (int i = 0; i < 40 && boss != null; i++)
        {
            if (Get<ActionCharge>().CanCast)
            {
                Run("press ChargeButton", "release ChargeButton");
            }
            PlaySign();
            for (int j = 0; j < 10 && boss != null; j++)
            {
                Run("wait 0.1");
            }
        }
        for (int i = 0; i < 100 && toNextStage && Stage == stage; i++)
        {
            Run("wait 0.1");
        }
    }

    /// <summary>A serialized field, as the inspector shows it.</summary>
    public static T Field<T>(object target, string name) => (T)Build.FieldOf(target, name).GetValue(target);

    public static void NoExceptions() => Assert.Empty(Host.Exceptions);
}
