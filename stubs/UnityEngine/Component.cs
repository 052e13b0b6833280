// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the lifecycle messages are found by
// name (private ones too) and called by the stand-in engine's player loop; coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;
        internal bool isAssetFlag;
        internal bool awoken;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef == null ? null : gameObjectRef.transform; } }

        public override string name
        {
            get { return gameObjectRef == null ? base.name : gameObjectRef.name; }
            set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; }
        }

        /// <summary>
        /// Read-only in this stub; Unity's Component.tag can also be set, which sets the tag of the
        /// GameObject.
        /// </summary>
        public string tag
        {
            get { return gameObjectRef.tag; }
        }

        public bool CompareTag(string tag) { return gameObjectRef.tag == tag; }

        public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)gameObjectRef.GetComponentInChildren(typeof(T), includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
        public T GetComponentInParent<T>(bool includeInactive) { return gameObjectRef.GetComponentInParent<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObjectRef.GetComponentsInChildren(includeInactive, result); }

        /// <summary>The engine calls these when the component wakes, is enabled, disabled and destroyed.</summary>
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool enableCalled;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.BehaviourEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && gameObjectRef != null && gameObjectRef.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal MessageSet messages;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal MessageSet Messages
        {
            get
            {
                if (messages == null) messages = MessageSet.For(this);
                return messages;
            }
        }

        internal override void EngineAwake() { Messages.Call("Awake"); }
        internal override void EngineEnable() { Messages.Call("OnEnable"); }

        internal override void EngineDisable()
        {
            Messages.Call("OnDisable");
        }

        internal override void EngineDestroy()
        {
            StopAllCoroutines();
            Engine.CancelInvokes(this, null);
            if (awoken) Messages.Call("OnDestroy");
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.CallForEnumerator(methodName, value);
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            return Coroutine.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.root == routine) c.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.methodName == methodName) c.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Stop();
        }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
    }
}
