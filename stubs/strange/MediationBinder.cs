// Stand-in for StrangeIoC's mediation binder (strange.extensions.mediation.impl): which mediators a view type
// gets. The game's context fills it; Engine.Reset empties it. Views ask it when they wake (see View).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace strange.extensions.mediation.impl
{
    public static class MediationBinder
    {
        /// <summary>
        /// Static here; in StrangeIoC each context owns its own mediation binder instance.
        /// </summary>
        private static readonly Dictionary<Type, List<Type>> bindings = new Dictionary<Type, List<Type>>();

        static MediationBinder()
        {
            Engine.ResetHooks.Add(Clear);
        }

        /// <summary>A view of type TView gets a TMediator beside it.</summary>
        public static void Bind<TView, TMediator>()
            where TView : View
            where TMediator : Mediator
        {
            Bind(typeof(TView), typeof(TMediator));
        }

        /// <summary>A view of that exact type gets a mediator of that type beside it.</summary>
        public static void Bind(Type viewType, Type mediatorType)
        {
            if (viewType == null || !typeof(View).IsAssignableFrom(viewType))
            {
                throw new ArgumentException("MediationBinder: " + viewType + " is not a View");
            }
            if (mediatorType == null || !typeof(Mediator).IsAssignableFrom(mediatorType) || mediatorType.IsAbstract)
            {
                throw new ArgumentException("MediationBinder: " + mediatorType + " is not a Mediator");
            }
            List<Type> mediators;
            if (!bindings.TryGetValue(viewType, out mediators))
            {
                bindings[viewType] = mediators = new List<Type>();
            }
            if (!mediators.Contains(mediatorType))
            {
                mediators.Add(mediatorType);
            }
        }

        /// <summary>Forgets every binding.</summary>
        public static void Clear()
        {
            bindings.Clear();
        }

        internal static Type[] MediatorsFor(Type viewType)
        {
            List<Type> mediators;
            return bindings.TryGetValue(viewType, out mediators) ? mediators.ToArray() : null;
        }
    }
}
