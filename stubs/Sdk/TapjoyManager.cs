// Stand-in for the Tapjoy SDK's manager. It connects in Init, as the SDK does once started, and
// keeps the placements defined; no ad network is here, so showing a defined placement answers
// what hasContent holds, by default no content.
using System;
using System.Collections.Generic;

namespace Common.Managers
{
    public class TapjoyManager : Manager
    {
        public bool hasContent;
        public readonly List<string> placements = new List<string>();
        private readonly List<Action> onConnected = new List<Action>();
        private bool connected;

        public override void Init()
        {
            connected = true;
            foreach (Action callback in onConnected) callback();
            onConnected.Clear();
        }

        public void AddOnConnectedCallback(Action callback)
        {
            if (connected) callback();
            else onConnected.Add(callback);
        }

        public void DefinePlacement(string placement)
        {
            placements.Add(placement);
        }

        public void ShowPlacement(string placement, Action<bool> onShown)
        {
            onShown(placements.Contains(placement) && hasContent);
        }
    }
}
