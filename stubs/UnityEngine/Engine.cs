// Stand-in for the Unity engine's player loop: the scene's objects, one frame at a time (Start once,
// then Update on every enabled MonoBehaviour of every active object, then the frame's Destroys),
// and message calls by name as the engine makes them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Runs one frame of deltaTime seconds, as the host's game loop does.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> running = scene.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in running.Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in running.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
                Send(b, "Update");
            List<Object> doomed = pendingDestroys.ToList();
            pendingDestroys.Clear();
            doomed.Where(o => o).ToList().ForEach(o => o.DestroyNow());
        }

        /// <summary>Calls the named method of the component, if it has one, as the engine's
        /// messages do; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(Component target, string method, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), method, args.Length);
            if (m == null) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine($"{target.GetType().Name}.{method}: {e.InnerException}"); }
        }

        static MethodInfo Find(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name, arity), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity);
            return methods[(type, name, arity)] = found;
        }
    }
}
