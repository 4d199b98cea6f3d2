// Stand-in for Unity's UnityEngine.Events: UnityEvent, UnityAction, and the Inspector's (persistent) listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    /// <summary>A listener with no argument.</summary>
    public delegate void UnityAction();

    /// <summary>A listener with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener with two arguments.</summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners: persistent ones (set in the Inspector, kept by Instantiate) run first, then runtime ones.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> persistent = new List<Delegate>();
        private protected readonly List<Delegate> runtime = new List<Delegate>();

        public int GetPersistentEventCount()
        {
            return persistent.Count;
        }

        public void RemoveAllListeners()
        {
            runtime.Clear();
        }

        private protected Delegate[] Calls()
        {
            return persistent.Where(d => !(d.Target is Object o) || o).Concat(runtime).ToArray();
        }

        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in persistent)
            {
                object target = Retarget(d.Target, map);
                copy.persistent.Add(target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
            }
            return copy;
        }

        /// <summary>
        /// The copy of an object of the copied tree; for a lambda (an Inspector call with an
        /// argument, such as SetActive(true)), a copy of it whose captured objects are re-pointed.
        /// </summary>
        private static object Retarget(object target, Dictionary<Object, Object> map)
        {
            if (target is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (target == null || !target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                return target;
            }
            object closure = RuntimeHelpers.GetUninitializedObject(target.GetType());
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = f.GetValue(target);
                f.SetValue(closure, value is Object captured && map.TryGetValue(captured, out Object copy) ? copy : value);
            }
            return closure;
        }
    }

    /// <summary>
    /// An event with no argument.
    /// </summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            runtime.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            runtime.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in Calls())
            {
                call();
            }
        }
    }

    /// <summary>
    /// An event with one argument; a persistent listener may also take none.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            runtime.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in Calls())
            {
                if (call is UnityAction action)
                {
                    action();
                }
                else
                {
                    ((UnityAction<T0>)call)(arg0);
                }
            }
        }
    }

    /// <summary>
    /// Stand-in only: adds the listeners Unity's Inspector would have saved with the object.
    /// </summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call)
        {
            unityEvent.persistent.Add(call);
        }
    }
}
