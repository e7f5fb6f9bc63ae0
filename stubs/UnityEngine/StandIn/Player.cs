// Host-facing stand-in part (not a Unity type): the Unity player's main loop. Boot resets the engine;
// Step runs one frame in Unity's order:
//   time advances (FrameTime of game time) -> Start for behaviours not started yet -> FixedUpdate
//   (once per 0.02 s of game time that has passed) -> Update ->
//   Invoke timers -> web requests from earlier frames complete -> coroutines resume (null,
//   WaitForSeconds, async waits) -> LateUpdate -> WaitForEndOfFrame coroutines -> pending destroys ->
//   pending scene loads.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandIn
{
    public static class Player
    {
        // Game time per frame, in seconds.
        public const float FrameTime = 1f / 30f;

        // Resets all engine state: every object (scene objects and prefab assets) is retired and reads as
        // null, coroutines, timers, pending destroys and loads, time, the random seed, input, web
        // requests and SceneManager.sceneLoaded / Application.logMessageReceived handlers are cleared;
        // PlayerPrefs are loaded from the new path. Registered scenes, registered prefab builders
        // (Prefabs.Register) and Web.Handler are kept. No scene is loaded.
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
            SceneManager.Reset();
            Application.Reset(persistentDataPath, resourcesPath);
            Resources.Reset(resourcesPath);
            PlayerPrefs.Load(persistentDataPath);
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
            for (int i = 0; i < frames && !Quitting; i++)
                Step();
        }

        // True once the game called Application.Quit: no frame runs after it.
        public static bool Quitting
        {
            get { return Application.quitting; }
        }

        // Runs enough frames for this much game time to pass (at timeScale 1).
        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-6));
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
