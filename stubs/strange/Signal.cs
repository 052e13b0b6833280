// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): listeners, one-time listeners, Dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        protected static void Call<TDelegate>(List<TDelegate> listeners, List<TDelegate> once, Action<TDelegate> invoke)
        {
            foreach (TDelegate listener in listeners.ToArray()) invoke(listener);
            TDelegate[] onceNow = once.ToArray();
            once.Clear();
            foreach (TDelegate listener in onceNow) invoke(listener);
        }
    }

    public class Signal : BaseSignal
    {
        private readonly List<Action> listeners = new List<Action>();
        private readonly List<Action> once = new List<Action>();

        public void AddListener(Action callback) { if (!listeners.Contains(callback)) listeners.Add(callback); }
        public void AddOnce(Action callback) { once.Add(callback); }
        public void RemoveListener(Action callback) { listeners.Remove(callback); once.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); once.Clear(); }
        public void Dispatch() { Call(listeners, once, l => l()); }
    }

    public class Signal<T> : BaseSignal
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();
        private readonly List<Action<T>> once = new List<Action<T>>();

        public void AddListener(Action<T> callback) { if (!listeners.Contains(callback)) listeners.Add(callback); }
        public void AddOnce(Action<T> callback) { once.Add(callback); }
        public void RemoveListener(Action<T> callback) { listeners.Remove(callback); once.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); once.Clear(); }
        public void Dispatch(T type1) { Call(listeners, once, l => l(type1)); }
    }

    public class Signal<T, U> : BaseSignal
    {
        private readonly List<Action<T, U>> listeners = new List<Action<T, U>>();
        private readonly List<Action<T, U>> once = new List<Action<T, U>>();

        public void AddListener(Action<T, U> callback) { if (!listeners.Contains(callback)) listeners.Add(callback); }
        public void AddOnce(Action<T, U> callback) { once.Add(callback); }
        public void RemoveListener(Action<T, U> callback) { listeners.Remove(callback); once.Remove(callback); }
        public void RemoveAllListeners() { listeners.Clear(); once.Clear(); }
        public void Dispatch(T type1, U type2) { Call(listeners, once, l => l(type1, type2)); }
    }
}
