// Stand-in for the Unity engine's player loop: scene loading, the life cycle of scripts, coroutines,
// time and input, driven one frame at a time by the host program (the example) or by tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static Scene activeScene;
        private static int? pendingScene;
        private static Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
        private static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Set by Application.Quit; the host ends when it sees it.
        /// </summary>
        public static bool quitRequested;

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = new Scene(name, index);
            builders[index] = build;
        }

        internal static void RequestScene(int index)
        {
            pendingScene = index;
        }

        internal static int SceneIndex(string name)
        {
            foreach (Scene scene in scenes.Values)
            {
                if (scene.name == name)
                {
                    return scene.buildIndex;
                }
            }
            throw new ArgumentException("Scene '" + name + "' is not registered");
        }

        /// <summary>
        /// A prefab lies outside the scene: it gets no life cycle and Find does not see it.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.transform.AddToScene(false);
        }

        /// <summary>
        /// Destroys every object, kept ones included, and forgets running coroutines and input.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            pendingScene = null;
            quitRequested = false;
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
        }

        public static void SetMouse(float x, float y, bool held)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.held = held;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>
        /// Runs frames of 1/60 s until the given seconds of game time have passed.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += 1f / 60)
            {
                Step(1f / 60);
            }
        }

        /// <summary>
        /// One frame: a pending scene load, Start for new scripts, Update, coroutines, then the
        /// destroys of this frame.
        /// </summary>
        public static void Step(float deltaTime)
        {
            if (pendingScene.HasValue)
            {
                LoadPendingScene();
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    live.AddRange(go.GetComponents<MonoBehaviour>());
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.awoken && !b.started && IsLive(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Only Start and Update are sent in the frame loop; FixedUpdate and LateUpdate, which
            // Unity also calls, are never sent here.
            foreach (MonoBehaviour b in live)
            {
                if (b.started && IsLive(b))
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !IsLive(c.owner))
                {
                    coroutines.Remove(c);
                }
                else if (c.Ready())
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            Input.EndFrame();
        }

        private static bool IsLive(MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        private static void LoadPendingScene()
        {
            int index = pendingScene.Value;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.transform.root.gameObject.keptOnLoad)
                {
                    DestroyNow(go);
                }
            }
            activeScene = scenes[index];
            int first = objects.Count;
            building = true;
            try
            {
                builders[index]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                if (go.activeInHierarchy)
                {
                    foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                    {
                        WakeComponent(b);
                    }
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                    {
                        Send(b, "OnLevelWasLoaded", index);
                    }
                }
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                WakeComponent(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void WakeComponent(Component component)
        {
            if (component is MonoBehaviour b && !b.destroyed)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnEnable");
                }
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (b.awoken)
                {
                    Send(b, "OnDisable");
                }
                foreach (Coroutine c in coroutines)
                {
                    if (c.owner == b)
                    {
                        c.done = true;
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Disable(child.gameObject);
                }
            }
        }

        /// <summary>
        /// OnDestroy is never sent here, and a destroyed component gets no OnDisable either,
        /// whereas Unity sends OnDisable and OnDestroy in both cases.
        /// </summary>
        private static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                if (go.inScene && go.activeInHierarchy)
                {
                    Disable(go);
                }
                MarkDestroyed(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Calls a script's message method if it has one; an exception is logged and the frame
        /// goes on, as the engine does.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Array.ConvertAll(args, a => a.GetType()), null);
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        private IEnumerator routine;
        private int yieldFrame;
        private float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// null and a WWW resume on the next frame (a WWW first waits for its response);
        /// WaitForSeconds resumes once that much game time has passed.
        /// </summary>
        internal bool Ready()
        {
            return Time.frameCount > yieldFrame && Time.time >= resumeTime;
        }

        internal void Step()
        {
            // This blocks the thread, and with it every script, until the response arrives; Unity
            // keeps running frames and resumes the coroutine once the download is done.
            if (routine.Current is WWW www)
            {
                SpinWait.SpinUntil(() => www.isDone);
            }
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
                return;
            }
            yieldFrame = Time.frameCount;
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool held;
        internal static bool heldLastFrame;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is tracked, so any other button always reads false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && held && !heldLastFrame;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !held && heldLastFrame;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void EndFrame()
        {
            heldLastFrame = held;
            keysDown.Clear();
        }

        internal static void Clear()
        {
            held = false;
            EndFrame();
        }
    }

    /// <summary>
    /// Only three keys exist, numbered 0, 1 and 2, so their values differ from Unity's, where
    /// Escape is 27 and R is 114.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape,
        R
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Here name and buildIndex are writable fields, whereas Unity's Scene exposes them as
    /// read-only properties.
    /// </summary>
    public struct Scene
    {
        public string name;
        public int buildIndex;

        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager
    {
        /// <summary>
        /// As in the engine, the load completes at the start of the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.RequestScene(sceneBuildIndex);
        }

        /// <summary>
        /// An unregistered name throws ArgumentException here before anything is queued; Unity logs
        /// an error instead and does not throw.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestScene(EngineHost.SceneIndex(sceneName));
        }

        public static Scene GetActiveScene()
        {
            return EngineHost.activeScene;
        }
    }
}
