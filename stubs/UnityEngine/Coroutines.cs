// Stand-in for Unity's coroutines and yield instructions: yield null, WaitForSeconds (scaled time),
// WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate, nested IEnumerator
// and Coroutine, AsyncOperation. A coroutine stops when its object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private int yieldFrame;
        private float yieldTime;
        internal bool done;

        private Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
            stack.Push(root);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine(owner, routine, methodName);
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "null" : owner.name) + "' is inactive!");
                c.done = true;
                return c;
            }
            owner.coroutines.Add(c);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        internal void Stop()
        {
            if (done) return;
            done = true;
            owner.coroutines.Remove(this);
        }

        internal enum Phase { Update, FixedUpdate, EndOfFrame }

        /// <summary>Whether the coroutine may go on in this phase of the frame.</summary>
        internal bool Ready(Phase phase)
        {
            if (done) return false;
            object w = waitingOn;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate) return phase == Phase.FixedUpdate && Time.frameCount >= yieldFrame;
            if (phase != Phase.Update) return false;
            Coroutine other = w as Coroutine;
            if (other != null) return other.done;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            CustomYieldInstruction custom = w as CustomYieldInstruction;
            if (custom != null) return !custom.keepWaiting;
            if (Time.frameCount <= yieldFrame) return false;
            WaitForSeconds seconds = w as WaitForSeconds;
            if (seconds != null) return Time.time >= yieldTime + seconds.seconds;
            return true;
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, owner);
                    Stop();
                    return;
                }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = current;
                yieldFrame = Time.frameCount;
                yieldTime = Time.time;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float waitUntil;

        public WaitForSecondsRealtime(float time)
        {
            waitUntil = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting { get { return Time.realtimeSinceStartup < waitUntil; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        private bool allowActivation = true;

        public bool isDone { get { return finished; } }

        public bool allowSceneActivation
        {
            get { return allowActivation; }
            set { allowActivation = value; }
        }

        /// <summary>
        /// A handler added after Finish is never called here, whereas Unity calls a handler
        /// registered after completion at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            finished = true;
            if (completed != null) completed(this);
        }
    }
}
