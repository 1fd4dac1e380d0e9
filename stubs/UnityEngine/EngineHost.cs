// Stand-in-only members: what the host program needs to play Unity's part. It registers the
// scenes, runs the frames and hands in what a device and the physics would: the pointer, contacts,
// the network and the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static void RegisterScene(int index, Action build)
        {
            Engine.scenes[index] = build;
        }

        // Drops every object and the time, and reads PlayerPrefs again from the data folder.
        public static void Reset()
        {
            Engine.Reset();
            AudioListener.pause = false;
            Input.mousePosition = Vector3.zero;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            SetScreen(1080, 1920);
        }

        // Loads a scene at once, as the player does with the first one.
        public static void LoadScene(int index)
        {
            Engine.Load(index, new AsyncOperation());
        }

        public static void Step()
        {
            Engine.Step();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60f); i > 0; i--) Engine.Step();
        }

        // Every active object at this name or Parent/Child path, in hierarchy order.
        public static List<GameObject> Find(string path)
        {
            return Engine.Find(path).ToList();
        }

        public static List<GameObject> ActiveObjects()
        {
            return Engine.ActiveObjects();
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs
        {
            get { return PlayerPrefs.Values; }
        }

        // Exceptions the scripts threw, which Unity would log and go on.
        public static int Errors
        {
            get { return Engine.errors; }
        }

        // Each input or contact takes one frame.
        public static void Press(GameObject target, Vector2 at)
        {
            Engine.pressed = target;
            Input.mousePosition = at;
            Input.buttonDown = true;
            Engine.Step();
        }

        public static void Move(Vector2 to)
        {
            Input.mousePosition = to;
            Engine.Step();
        }

        public static void Release()
        {
            Input.buttonUp = true;
            Engine.Step();
        }

        public static void Collide(GameObject target, GameObject other, bool enter)
        {
            Contact(target, enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision(other));
        }

        public static void Trigger(GameObject target, GameObject other, bool enter)
        {
            Contact(target, enter ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
        }

        static void Contact(GameObject target, string message, object argument)
        {
            Engine.events.Add(() =>
            {
                if (target.activeInHierarchy) target.SendMessage(message, argument);
            });
            Engine.Step();
        }

        public static void SetOnline(bool online)
        {
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // What the player does on quitting.
        public static void Quit()
        {
            PlayerPrefs.Save();
        }
    }
}
