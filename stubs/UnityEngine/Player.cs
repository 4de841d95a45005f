// The host's entry to the engine (not a Unity API): runs frames in Unity's order, feeds input, sends pause and quit, resets for a new scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static double time;
        internal static int frameCount;
        private static readonly Queue<KeyValuePair<Vector2, bool>> pointer = new Queue<KeyValuePair<Vector2, bool>>();
        private static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static readonly List<string> guiPresses = new List<string>();
        private static bool inFrame, quitRequested, quitSent;
        private static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.Android;
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool Running { get; private set; } = true;
        public static event Action Resetting;

        public static string PersistentDataPath
        {
            get { Directory.CreateDirectory(persistentDataPath); return persistentDataPath; }
            set { persistentDataPath = value; }
        }

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(go => !go.destroyed && go.transform.parent == null).ToArray(); }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            pointer.Clear();
            keysUp.Clear();
            guiPresses.Clear();
            time = 0;
            frameCount = 0;
            Time.deltaTime = 0;
            Input.Reset();
            Running = true;
            inFrame = quitRequested = quitSent = false;
            Resetting?.Invoke();
        }

        public static void Frame(float deltaTime = 1f / 60)
        {
            inFrame = true;
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            KeyValuePair<Vector2, bool> p = pointer.Count > 0 ? pointer.Dequeue() : new KeyValuePair<Vector2, bool>(Input.mousePosition, Input.held);
            Input.NextFrame(p.Key, p.Value, keysUp);
            keysUp = new HashSet<KeyCode>();

            MonoBehaviour[] starting;
            while ((starting = Scripts().Where(b => !b.started).ToArray()).Length > 0)
                foreach (MonoBehaviour b in starting) if (b.live && !b.started) b.RunStart();
            // No FixedUpdate is sent in this frame loop, unlike Unity, which calls it on a fixed
            // timestep before Update.
            Send("Update");
            Resume(false);
            foreach (Animation a in behaviours.OfType<Animation>().ToArray()) if (a.live) a.Advance(deltaTime);
            Send("LateUpdate");
            // OnGUI runs once per frame here, while Unity calls it several times a frame, once for
            // each GUI event such as layout and repaint.
            Send("OnGUI");
            guiPresses.Clear();
            Resume(true);
            DestroyPending();
            inFrame = false;
            if (quitRequested) Quit();
        }

        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end && Running) Frame();
        }

        public static void SetPointer(Vector2 screenPosition, bool held) { pointer.Enqueue(new KeyValuePair<Vector2, bool>(screenPosition, held)); }
        public static void KeyUp(KeyCode key) { keysUp.Add(key); }
        public static void PressGuiButton(string text) { guiPresses.Add(text); }

        // For GUI.Button: true once for a press the host made with that text.
        public static bool ConsumeGuiPress(string text) { return guiPresses.Remove(text); }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed && b.awoken && b.gameObject.live) b.Send("OnApplicationPause", paused);
        }

        public static void Quit()
        {
            Running = false;
            if (quitSent) return;
            quitSent = true;
            foreach (MonoBehaviour b in behaviours.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed && b.awoken && b.gameObject.live) b.Send("OnApplicationQuit");
        }

        // For Application.Quit: stops the host's loop; OnApplicationQuit follows at the end of the frame.
        public static void RequestQuit()
        {
            Running = false;
            if (inFrame) quitRequested = true; else Quit();
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            return behaviours.OfType<MonoBehaviour>().Where(b => b.live);
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour b in Scripts().ToArray()) if (b.live && b.started) b.Send(message);
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.done && (c.owner.destroyed || !c.owner.gameObject.live)) c.done = true;
                if (!c.done && c.Ready(endOfFrame)) c.Step();
            }
            routines.RemoveAll(c => c.done);
        }

        private static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject go)
                    {
                        go.SetActive(false);
                        go.transform.Link(null);
                        Kill(go);
                    }
                    else if (o is Component c && !(c is Transform))
                    {
                        // A destroyed script gets OnDisable on this path but no OnDestroy, unlike
                        // Unity, which sends OnDestroy to a script that had awoken.
                        if (c.live) { c.live = false; c.OnLive(false, true); }
                        c.gameObject.components.Remove(c);
                        c.destroyed = true;
                    }
                    else o.destroyed = true;
                }
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }
    }
}
