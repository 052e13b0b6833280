using System;
using System.Collections;
using UnityEngine;

namespace ApplicationCore.CustomMonoBehaviours
{
    /// <summary>A MonoBehaviour with two helpers: fill a component field from this object or a parent, and call back after a delay.</summary>
    public class CustomMonoBehaviour : MonoBehaviour
    {
        protected void TrySetComponentVariable<T>(ref T variable) where T : Component
        {
            if (variable == null)
            {
                variable = GetComponentInParent<T>(true);
            }
        }

        protected void CustomInvoke(Action method, float delay)
        {
            StartCoroutine(InvokeAfter(method, delay));
        }

        private IEnumerator InvokeAfter(Action method, float delay)
        {
            yield return new WaitForSeconds(delay);
            method();
        }
    }
}
