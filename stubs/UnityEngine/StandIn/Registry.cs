// Part of the stand-in engine: how the stand-in systems (physics, navigation, animation, cameras) keep their
// registries of live components and put their steps into the engine's frame. Engine.Reset empties the hook
// lists, so a system hooks its step again whenever a component registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal sealed class Registry<T> where T : Component
    {
        private readonly List<T> items = new List<T>();
        private readonly List<Action> hookList;
        private readonly Action step;

        /// <summary>A registry; step (may be null) goes into hookList while the registry is in use.</summary>
        public Registry(List<Action> hookList, Action step)
        {
            this.hookList = hookList;
            this.step = step;
            Engine.ResetHooks.Add(items.Clear);
        }

        public void Add(T item)
        {
            if (item.isAssetFlag) return;
            if (!items.Contains(item)) items.Add(item);
            if (step != null && !hookList.Contains(step)) hookList.Add(step);
        }

        public void Remove(T item) { items.Remove(item); }

        /// <summary>A copy of the registered items that are still alive, in registration order.</summary>
        public T[] Live()
        {
            items.RemoveAll(c => c.destroyed);
            return items.ToArray();
        }
    }
}
