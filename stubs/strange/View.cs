// Stand-in for StrangeIoC's View: when it wakes (or, if its Awake did not reach here, when it starts) it asks
// the mediation binder for its mediators; each is added beside it (or reused if already there), its [Inject]
// members are filled (the view itself, and the injection binder's instances) and OnRegister runs. When the view
// is destroyed, its mediators' OnRemove runs.
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        [NonSerialized] private bool registeredWithContext;
        [NonSerialized] private List<Mediator> mediators;

        protected virtual void Awake()
        {
            RegisterMediators();
        }

        protected virtual void Start()
        {
            RegisterMediators();
        }

        protected virtual void OnDestroy()
        {
            if (mediators == null)
            {
                return;
            }
            Mediator[] registered = mediators.ToArray();
            mediators = null;
            foreach (Mediator mediator in registered)
            {
                if (!ReferenceEquals(mediator, null))
                {
                    mediator.OnRemove();
                }
            }
        }

        private void RegisterMediators()
        {
            if (registeredWithContext)
            {
                return;
            }
            // The binder is asked directly; StrangeIoC's view instead bubbles up to its context
            // view to be mediated.
            Type[] mediatorTypes = MediationBinder.MediatorsFor(GetType());
            if (mediatorTypes == null)
            {
                return;
            }
            registeredWithContext = true;
            mediators = new List<Mediator>();
            foreach (Type mediatorType in mediatorTypes)
            {
                Mediator mediator = (Mediator)GetComponent(mediatorType);
                if (mediator == null)
                {
                    mediator = (Mediator)gameObject.AddComponent(mediatorType);
                }
                if (mediator == null)
                {
                    continue;
                }
                InjectionBinder.Inject(mediator, this);
                mediators.Add(mediator);
                mediator.OnRegister();
            }
        }
    }
}
