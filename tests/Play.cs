// Starts the game as host/ does, each time in a data folder of its own, and drives it through the
// stand-in's frames and input. The engine is one per process, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string Folder;

    // A fresh engine with no objects, and a data folder of its own.
    public static void Fresh(string folder = null)
    {
        Folder = folder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        EngineHost.Reset();
        UnityEngine.Random.InitState(7);
    }

    // Scene 0 loads scene 1, whose first restart is over by 1.5 s.
    public static void Boot(string folder = null, bool loadGame = true)
    {
        Fresh(folder);
        Scenes.Register();
        EngineHost.LoadScene(0);
        if (loadGame) EngineHost.Run(2f);
    }

    public static GameObject Find(string path)
    {
        return EngineHost.Find(path).FirstOrDefault();
    }

    public static T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    public static string TextOf(string path)
    {
        GameObject go = Find(path);
        return go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : go.GetComponent<GUIText>().text;
    }

    public static void Tap(string path, float wait = 1f)
    {
        EngineHost.Press(Find(path), new Vector2(540f, 960f));
        EngineHost.Release();
        EngineHost.Run(wait);
    }

    // Presses at the centre, moves the pointer through the offsets given, one a frame, and releases.
    public static void Drag(string path, params float[] offsets)
    {
        EngineHost.Press(Find(path), new Vector2(540f, 960f));
        for (int i = 0; i < offsets.Length; i += 2) EngineHost.Move(new Vector2(540f + offsets[i], 960f + offsets[i + 1]));
        EngineHost.Release();
        EngineHost.Run(1f);
    }

    public static void Click(string path)
    {
        Get<Button>(path).onClick.Invoke();
    }

    public static void Collide(string path, string other)
    {
        EngineHost.Collide(Find(path), Find(other), true);
    }

    public static void Enter(string path, string other)
    {
        EngineHost.Trigger(Find(path), Find(other), true);
    }

    public static Vector3 Where(string path)
    {
        return Find(path).transform.position;
    }
}
