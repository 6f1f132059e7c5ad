// Stand-in for Unity's engine: the player loop, coroutines, time and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The part of the Unity player that calls the scripts: Awake and Start, then each frame Update,
    /// FixedUpdate, coroutines, the frame's destroys and the scene load. The host drives it.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string sceneToLoad;
        private static long _frame;
        private static double _time;
        private static double _fixedTime;
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The loaded scene's root objects, in the order they were made.</summary>
        public static List<GameObject> SceneRoots() => objects.FindAll(o => o.inScene && o.transform.parent == null);

        internal static List<Component> SceneComponents()
        {
            var found = new List<Component>();
            foreach (var gameObject in objects)
            {
                if (gameObject.inScene && gameObject.activeInHierarchy) found.AddRange(gameObject.components);
            }
            return found;
        }

        public static void Frame(float deltaTime)
        {
            _frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            RunStarts();
            Send("Update");
            float frameDelta = Time.deltaTime;
            _time += frameDelta;
            // FixedUpdate steps run here, after Update. Unity runs a frame's FixedUpdate steps
            // before its Update. This stub also has no cap like Unity's Time.maximumDeltaTime, so
            // a long frame runs every fixed step that fits in it.
            while (_fixedTime + Time.fixedDeltaTime <= _time + 1e-6)
            {
                _fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            foreach (var coroutine in coroutines.ToArray())
            {
                // A coroutine is dropped here only when its object is destroyed, so it keeps
                // stepping while the object is inactive. Unity stops a behaviour's coroutines when
                // its GameObject is deactivated.
                if (coroutine.owner.gameObject.destroyed) coroutines.Remove(coroutine);
                else if (_frame > coroutine.frame && _time >= coroutine.resumeAt && !Step(coroutine)) coroutines.Remove(coroutine);
            }
            foreach (var gameObject in destroyQueue.ToArray()) Remove(gameObject);
            destroyQueue.Clear();
            if (sceneToLoad != null) Load();
        }

        /// <summary>Advances a coroutine to its next yield; false once it has finished.</summary>
        internal static bool Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            float wait = coroutine.routine.Current is WaitForSeconds w ? w.seconds : 0;
            // A plain yield waits for the next frame; WaitForSeconds for that much scaled time,
            // which never passes while timeScale is 0.
            coroutine.resumeAt = _time + wait;
            coroutine.frame = _frame;
            return true;
        }

        private static void Load()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (var gameObject in objects) gameObject.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            SceneManagement.SceneManager.activeScene = name;
            SceneManagement.SceneManager.builders[name]();
            foreach (var root in SceneRoots()) AwakeHierarchy(root);
            RunStarts();
        }

        internal static void AwakeHierarchy(GameObject gameObject)
        {
            if (!gameObject.active) return;
            foreach (var component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (var child in gameObject.transform.children.ToArray()) AwakeHierarchy(child.gameObject);
        }

        /// <summary>Start for each enabled behaviour that has not had it, those made meanwhile too.</summary>
        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var component in SceneComponents())
                {
                    if (component is MonoBehaviour behaviour && behaviour.awoken && !behaviour.started && behaviour.enabled)
                    {
                        behaviour.started = true;
                        any = true;
                        Call(behaviour, "Start");
                    }
                }
            }
        }

        private static void Send(string message)
        {
            foreach (var component in SceneComponents())
            {
                if (component is MonoBehaviour behaviour && behaviour.started && behaviour.enabled) Call(behaviour, message);
            }
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                _messages[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            foreach (var child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal long frame;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>Scaled; inside FixedUpdate it is the fixed step.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        /// <summary>Every exception that a script threw, as the console would list them.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        public static void LogException(Exception exception)
        {
            exceptions.Add(exception);
            Console.WriteLine("Exception: " + exception);
        }
    }
}
