// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners (AddListener) and the
// editor's persistent calls (a target, a method name and fixed arguments), which host/ adds in
// place of the scene files. A listener on a destroyed object is skipped; an exception in one is
// printed and the others still run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        readonly List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();
        protected readonly List<Delegate> runtime = new List<Delegate>();

        /// <summary>A call the editor would have stored with the scene: target.method(args).</summary>
        public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add((target, method, args));

        internal UnityEventBase CopyWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var (target, method, args) in persistent)
                copy.persistent.Add((map.TryGetValue(target, out var t) ? t : target,
                    method, args.Select(a => a is Object o && map.TryGetValue(o, out var n) ? n : a).ToArray()));
            return copy;
        }

        protected void Call(object[] dynamicArgs)
        {
            foreach (var (target, method, args) in persistent.ToArray())
            {
                if (target == null) continue;
                var call = args.Length == 0 ? dynamicArgs : args;
                Run(() =>
                {
                    var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                        .Where(x => x.Name == method).OrderBy(x => x.GetParameters().Length == call.Length ? 0 : 1).First();
                    m.Invoke(target, m.GetParameters().Length == 0 ? null : call);
                });
            }
            foreach (var d in runtime.ToArray())
                if (!(d.Target is Object o) || o != null)
                    Run(() => d.DynamicInvoke(dynamicArgs));
        }

        static void Run(Action call)
        {
            try { call(); }
            catch (Exception e) { Engine.Report(e); }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);

        public void RemoveListener(UnityAction call) => runtime.Remove(call);

        public void Invoke() => Call(Array.Empty<object>());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);

        public void RemoveListener(UnityAction<T0> call) => runtime.Remove(call);

        public void Invoke(T0 arg0) => Call(new object[] { arg0 });
    }
}
