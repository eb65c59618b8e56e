// Stands in for the Unity engine's player loop: runs the scene's scripts frame by frame, as
// Unity's player does, with their messages found by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;

        public static List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static string loading;

        // Scaled time, and how far FixedUpdate has caught up with it.
        private static double time, fixedTime;
        private static List<(double due, Action action)> timers = new List<(double due, Action action)>();

        internal static List<Component> Shown()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        internal static void After(float seconds, Action action)
        {
            timers.Add((time + seconds, action));
        }

        internal static void Send(Component target, string message, object value)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        /// <summary>
        /// The shown behaviours that are ready, each checked again just before its call.
        /// </summary>
        private static IEnumerable<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> ready)
        {
            return Shown().OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy && ready(b));
        }

        /// <summary>
        /// Awake, once, on every shown behaviour that has not woken yet.
        /// </summary>
        public static void Wake()
        {
            foreach (MonoBehaviour behaviour in Behaviours(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", null);
            }
        }

        /// <summary>
        /// Runs one frame; returns the name of a scene that a script loaded in it, or null.
        /// </summary>
        public static string Frame()
        {
            float deltaTime = FrameTime * Time.timeScale;
            time += deltaTime;
            Wake();
            foreach (MonoBehaviour behaviour in Behaviours(b => b.awoken && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            Time.deltaTime = FrameTime;
            for (; fixedTime + FrameTime <= time; fixedTime += FrameTime)
            {
                foreach (MonoBehaviour behaviour in Behaviours(b => b.started))
                {
                    Send(behaviour, "FixedUpdate", null);
                }
            }
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours(b => b.started))
            {
                Send(behaviour, "Update", null);
            }
            foreach ((double due, Action action) timer in timers.Where(t => t.due <= time).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
            return EndOfFrame();
        }

        /// <summary>
        /// Ends the scene when a script has loaded another; returns that scene's name, or null.
        /// </summary>
        public static string EndOfFrame()
        {
            if (loading == null)
            {
                return null;
            }
            objects.Clear();
            timers.Clear();
            scene = loading;
            loading = null;
            return scene;
        }
    }
}
