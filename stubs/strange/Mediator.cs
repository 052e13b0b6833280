// Stand-in for StrangeIoC's Mediator: a component added beside its View; OnRegister runs once its [Inject]
// members are filled, OnRemove when the view is destroyed.
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
