// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): listeners and Dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        protected static void Call<TDelegate>(List<TDelegate> listeners, Action<TDelegate> invoke)
        {
            foreach (TDelegate listener in listeners.ToArray()) invoke(listener);
        }
    }

    public class Signal : BaseSignal
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action callback) { if (!listeners.Contains(callback)) listeners.Add(callback); }
        public void RemoveListener(Action callback) { listeners.Remove(callback); }
        public void Dispatch() { Call(listeners, l => l()); }
    }

    public class Signal<T> : BaseSignal
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> callback) { if (!listeners.Contains(callback)) listeners.Add(callback); }
        public void RemoveListener(Action<T> callback) { listeners.Remove(callback); }
        public void Dispatch(T type1) { Call(listeners, l => l(type1)); }
    }

    /// <summary>
    /// Unlike StrangeIoC's Signal&lt;T, U&gt;, this stub has no RemoveListener, so a listener added
    /// here cannot be taken off again.
    /// </summary>
    public class Signal<T, U> : BaseSignal
    {
        private readonly List<Action<T, U>> listeners = new List<Action<T, U>>();

        public void AddListener(Action<T, U> callback) { if (!listeners.Contains(callback)) listeners.Add(callback); }
        public void Dispatch(T type1, U type2) { Call(listeners, l => l(type1, type2)); }
    }
}
