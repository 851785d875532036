// Stand-in for the Unity engine's player loop. Host is not a Unity class: it is the part of the
// stand-in that a test or the example drives, frame by frame, in place of the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static bool levelRequested;
        /// <summary>The engine's thread: the one that last reset the host, else the first to use it.</summary>
        internal static Thread mainThread = Thread.CurrentThread;

        /// <summary>Every line that Debug, GUI and the service stand-ins wrote, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// One frame: Start where due, Update, coroutines, callbacks due this frame, OnGUI, then the
        /// destroyed objects go and a requested level clears the scene.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var behaviours = Behaviours();
            foreach (var b in behaviours.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in behaviours.Where(b => b.started && Runs(b))) Call(b, "Update", null);
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
                    coroutines.Remove(c);
            }
            var callbacks = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var callback in callbacks) callback();
            foreach (var b in Behaviours().Where(Runs)) Call(b, "OnGUI", null);
            EndFrame();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs an action on the next frame, as a service answering later would.</summary>
        public static void Later(Action action) { nextFrame.Add(action); }

        /// <summary>Clears the scene, kept objects, resources, input, time, logs and service state.</summary>
        public static void Reset()
        {
            mainThread = Thread.CurrentThread;
            foreach (var go in objects.ToArray()) go.DestroyNow();
            pendingDestroy.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            levelRequested = false;
            Log.Clear();
            Resources.registered.Clear();
            Input.Clear();
            Camera.current = null;
            Time.time = 0;
            Application.loadedLevelName = string.Empty;
            AudioListener.volume = 1;
            AndroidJavaObject.Reset();
            FB.IsInitialized = FB.IsLoggedIn = false;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().Where(go => go.Live).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
        }

        private static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.Live; }

        private static void EndFrame()
        {
            foreach (var obj in pendingDestroy.ToArray())
            {
                if (obj is GameObject go) go.DestroyNow();
                else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            pendingDestroy.Clear();
            if (levelRequested)
            {
                levelRequested = false;
                foreach (var go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.asset) go.DestroyNow();
            }
            Input.Clear();
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// Calls a method of that name on the target, the most derived one of any access taking no
        /// argument or one; a number is converted to the parameter's number type. False when the
        /// target has no such method.
        /// </summary>
        internal static bool Call(object target, string methodName, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                if (method == null) continue;
                var parameters = method.GetParameters();
                object[] args = new object[0];
                if (parameters.Length == 1)
                {
                    var parameterType = parameters[0].ParameterType;
                    var arg = value;
                    if (arg != null && !parameterType.IsInstanceOfType(arg) && arg is IConvertible)
                        arg = Convert.ChangeType(arg, parameterType);
                    args = new[] { arg };
                }
                try
                {
                    method.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
            return false;
        }
    }
}
