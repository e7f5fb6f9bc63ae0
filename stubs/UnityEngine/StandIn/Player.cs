// Host-facing stand-in part (not a Unity type): the Unity player's main loop. Boot resets the engine;
// Step runs one frame in Unity's order:
//   time advances (FrameTime of game time) -> Start for behaviours not started yet -> FixedUpdate
//   (once per fixedDeltaTime of game time that has passed) -> Update ->
//   Invoke timers -> web requests from earlier frames complete -> coroutines resume (null,
//   WaitForSeconds, async waits) -> LateUpdate -> WaitForEndOfFrame coroutines -> pending destroys ->
//   pending scene loads.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
    public static class Player
    {
        // Game time per frame, in seconds.
        public const float FrameTime = 1f / 30f;

        private static readonly List<string> errors = new List<string>();

        public static bool IsBooted { get; private set; }

        // Set by Application.Quit (the game asked to quit); the host decides what to do.
        public static bool QuitRequested { get; internal set; }

        // Errors and exceptions logged since Boot (Debug.LogError, LogException, exceptions thrown by
        // messages and coroutines).
        public static IReadOnlyList<string> Errors
        {
            get { return errors; }
        }

        // Debug.Log output goes to stdout unless this is false.
        public static bool LogToConsole { get; set; } = true;

        internal static void RecordError(string message)
        {
            errors.Add(message);
        }

        // Resets all engine state: every object (scene objects and prefab assets) is retired and reads as
        // null, coroutines, timers, pending destroys and loads, time, the random seed, input, web
        // requests, Application records and SceneManager.sceneLoaded / Application.logMessageReceived
        // handlers are cleared; PlayerPrefs are loaded from the new path. Registered scenes, registered
        // prefab builders (Prefabs.Register) and Web.Handler are kept. No scene is loaded.
        public static void Boot(string persistentDataPath, string resourcesPath)
        {
            if (string.IsNullOrEmpty(persistentDataPath))
                throw new ArgumentException("persistentDataPath is empty");
            Directory.CreateDirectory(persistentDataPath);

            Engine.Reset();
            Coroutines.Reset();
            Invokes.Reset();
            Scenes.Reset();
            Prefabs.Reset();
            Time.Reset();
            UnityEngine.Random.InitState(UnityEngine.Random.DefaultSeed);
            InputState.Reset();
            Web.Reset();
            AndroidCalls.Reset();
            SceneManager.Reset();
            Application.Reset(persistentDataPath, resourcesPath);
            Resources.Reset(resourcesPath);
            Screen.Reset();
            errors.Clear();
            QuitRequested = false;
            PlayerPrefs.Load(persistentDataPath);
            IsBooted = true;
        }

        // Runs one frame.
        public static void Step()
        {
            Time.Advance();
            InputState.BeginFrame();
            Engine.RunStarts();
            int fixedSteps = Time.TakeFixedSteps();
            for (int i = 0; i < fixedSteps; i++)
            {
                Time.inFixedStep = true;
                try
                {
                    Engine.RunMessage("FixedUpdate");
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            Engine.RunMessage("Update");
            Invokes.Run();
            Web.CompleteDue();
            Coroutines.RunFrame();
            Engine.RunMessage("LateUpdate");
            Coroutines.RunEndOfFrame();
            Engine.ProcessDestroys();
            Scenes.ProcessPending();
            Engine.Prune();
        }

        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
                Step();
        }

        // Runs enough frames for this much game time to pass (at timeScale 1).
        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-6));
        }

        // Runs frames until the condition holds or maxFrames have run; returns whether it holds.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Step();
            }
            return condition();
        }

        // OnApplicationFocus(focus) on every active, enabled behaviour.
        public static void SetFocus(bool focus)
        {
            Engine.Broadcast("OnApplicationFocus", focus, true);
        }

        // OnApplicationPause(paused) on every active, enabled behaviour.
        public static void SetPause(bool paused)
        {
            Engine.Broadcast("OnApplicationPause", paused, true);
        }

        // OnApplicationQuit on every active, enabled behaviour, then PlayerPrefs are saved.
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        // The live root objects in order (scene objects and DontDestroyOnLoad ones), active or not.
        public static IReadOnlyList<GameObject> Roots
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject g in Engine.roots)
                {
                    if (!g.destroyed)
                        list.Add(g);
                }
                return list;
            }
        }

        // Every live object, parent before children, roots in order (active or not).
        public static IEnumerable<GameObject> AllObjects
        {
            get
            {
                foreach (GameObject root in Roots)
                {
                    foreach (GameObject g in Engine.Subtree(root))
                        yield return g;
                }
            }
        }

        // Whether a root object is kept across scene loads.
        public static bool IsDontDestroyOnLoad(GameObject go)
        {
            return !Object.IsNull(go) && !go.isAsset && Engine.SceneRecordOf(go) == Engine.ddolScene;
        }

        // Finds a live object by name or path ("Canvas/Panel/Button"), including inactive ones.
        public static GameObject Find(string nameOrPath)
        {
            if (string.IsNullOrEmpty(nameOrPath))
                return null;
            string[] parts = nameOrPath.Split('/');
            foreach (GameObject g in AllObjects)
            {
                if (g.name != parts[parts.Length - 1])
                    continue;
                Transform t = g.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match)
                    return g;
            }
            return null;
        }
    }
}
