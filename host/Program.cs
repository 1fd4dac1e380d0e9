// The game's start. It plays Unity's part: registers scene 0 and scene 1 (Scenes.cs), loads scene 0
// and runs the commands read from stdin, one a line (see the README); the end of input saves
// PlayerPrefs and quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        EngineHost.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Words, or "quoted words" for a name with spaces.
            string[] words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            if (words.Length == 0) continue;
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("cannot read: " + line);
            }
        }
        EngineHost.Quit();
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                EngineHost.Run(float.Parse(words[1]));
                break;
            case "press":
                With(words[1], target => EngineHost.Press(target, Point(words, 2)));
                break;
            case "move":
                EngineHost.Move(Point(words, 1));
                break;
            case "release":
                EngineHost.Release();
                break;
            case "tap":
                With(words[1], target =>
                {
                    EngineHost.Press(target, Point(words, 2));
                    EngineHost.Release();
                });
                break;
            case "click":
                With(words[1], target =>
                {
                    if (target.GetComponent<Button>() == null) Console.WriteLine(words[1] + " has no Button");
                    else target.GetComponent<Button>().onClick.Invoke();
                });
                break;
            case "collide":
            case "uncollide":
                With(words[1], target => With(words[2], other => EngineHost.Collide(target, other, words[0] == "collide")));
                break;
            case "enter":
            case "exit":
                With(words[1], target => With(words[2], other => EngineHost.Trigger(target, other, words[0] == "enter")));
                break;
            case "online":
            case "offline":
                EngineHost.SetOnline(words[0] == "online");
                break;
            case "screen":
                EngineHost.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "show":
                Show();
                break;
            case "where":
                List<GameObject> found = Find(words[1]);
                if (found.Count == 0) Console.WriteLine("no active object " + words[1]);
                foreach (GameObject go in found)
                {
                    Vector3 p = go.transform.position;
                    Console.WriteLine("{0}: ({1:F2}, {2:F2}, {3:F2}) tag {4}, parent {5}", go.name, p.x, p.y, p.z, go.tag,
                        go.transform.parent == null ? "none" : go.transform.parent.name);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // The active objects at NAME, or with NAME#2 the second of them.
    static List<GameObject> Find(string name)
    {
        int hash = name.LastIndexOf('#');
        int index;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
        {
            return EngineHost.Find(name.Substring(0, hash)).Skip(index - 1).Take(1).ToList();
        }
        return EngineHost.Find(name);
    }

    static void With(string name, Action<GameObject> act)
    {
        GameObject target = Find(name).FirstOrDefault();
        if (target == null) Console.WriteLine("no active object " + name);
        else act(target);
    }

    // The screen point given at words[at], or the centre of the screen.
    static Vector2 Point(string[] words, int at)
    {
        if (words.Length > at + 1) return new Vector2(float.Parse(words[at]), float.Parse(words[at + 1]));
        return new Vector2(Screen.width / 2f, Screen.height / 2f);
    }

    static void Show()
    {
        foreach (GameObject go in EngineHost.ActiveObjects())
        {
            foreach (Component part in go.GetComponents<Component>())
            {
                string text = part is Text ? ((Text)part).text : part is GUIText ? ((GUIText)part).text
                    : part is TextMesh ? ((TextMesh)part).text : part is Slider ? ((Slider)part).value.ToString("0.####") : null;
                if (text != null) Console.WriteLine(go.name + ": " + text);
            }
        }
        foreach (KeyValuePair<string, object> pref in EngineHost.Prefs.OrderBy(pref => pref.Key, StringComparer.Ordinal))
        {
            Console.WriteLine("PlayerPrefs " + pref.Key + ": " + pref.Value);
        }
    }
}
