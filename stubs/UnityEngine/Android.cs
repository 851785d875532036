// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaProxy,
// AndroidJavaRunnable), standing for the phone and the game's Java activity. Every call is logged
// with its arguments and recorded; Call<T> answers what the host set for that method, and
// "getAudioStatus" answers 2, the ringer on, unless set. runOnUiThread runs the runnable at once.
// A proxy is called back on a thread of its own, as on Android's UI thread, and Invoke waits for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaCall
    {
        public AndroidJavaObject target;
        public string method;
        public object[] args;
    }

    /// <summary>Dispose releases nothing: the stand-in holds no Java reference.</summary>
    public class AndroidJavaObject : IDisposable
    {
        private static AndroidJavaObject activity;
        private static readonly Dictionary<string, object> classAnswers = new Dictionary<string, object>();
        private readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        /// <summary>Every call made on a Java object, in order.</summary>
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();

        public readonly string className;
        public readonly object[] constructorArgs;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            constructorArgs = args;
            Debug.Log("new " + className + "(" + Format(args) + ")");
        }

        /// <summary>The game's Java activity, UnityPlayer.currentActivity.</summary>
        public static AndroidJavaObject currentActivity
        {
            get { return activity ?? (activity = new AndroidJavaObject("currentActivity")); }
        }

        /// <summary>What Call&lt;T&gt; answers for this method on this object.</summary>
        public void SetAnswer(string methodName, object answer) { answers[methodName] = answer; }

        /// <summary>What Call&lt;T&gt; answers for this method on every object of that class.</summary>
        public static void SetAnswer(string javaClass, string methodName, object answer) { classAnswers[javaClass + "." + methodName] = answer; }

        public static AndroidJavaCall[] CallsTo(string methodName) { return Calls.Where(c => c.method == methodName).ToArray(); }

        public void Dispose() { }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            object answer;
            if (answers.TryGetValue(methodName, out answer) || classAnswers.TryGetValue(className + "." + methodName, out answer))
                return (T)answer;
            return methodName == "getAudioStatus" ? (T)(object)2 : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)currentActivity : default(T);
        }

        private void Record(string methodName, object[] args)
        {
            Calls.Add(new AndroidJavaCall { target = this, method = methodName, args = args });
            Debug.Log(className + "." + methodName + "(" + Format(args) + ")");
        }

        private static string Format(object[] args) { return string.Join(", ", args.Select(a => a ?? "null")); }

        internal static void Reset()
        {
            activity = null;
            classAnswers.Clear();
            Calls.Clear();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A C# object that Java calls back; Invoke reaches its methods of any access.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            var method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            AndroidJavaObject result = null;
            Exception error = null;
            var javaThread = new Thread(() =>
            {
                try { result = method.Invoke(this, args) as AndroidJavaObject; }
                catch (TargetInvocationException e) { error = e.InnerException; }
            });
            javaThread.Start();
            javaThread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }
    }
}
