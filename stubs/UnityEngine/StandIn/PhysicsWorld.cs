// Part of the stand-in engine's physics: the live colliders and rigidbodies, and the fixed step. Each step moves
// the bodies, then finds the pairs of colliders that overlap (at least one of them on a Rigidbody; the moving
// shapes are swept along their move, so that a fast bullet does not skip a thin target), and sends, in the order the
// pairs first touched during the step,
// OnTriggerEnter (either is a trigger) or OnCollisionEnter (neither is; a non-kinematic body is needed, as in
// Unity) when a pair starts to overlap, to the scripts of both objects (and of their bodies' objects).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    internal static class PhysicsWorld
    {
        private static readonly Action step = Step;
        public static readonly Registry<Collider> colliders = new Registry<Collider>(Engine.FixedStepHooks, step);
        public static readonly Registry<Rigidbody> bodies = new Registry<Rigidbody>(Engine.FixedStepHooks, step);
        private static HashSet<long> touching = new HashSet<long>();

        static PhysicsWorld()
        {
            Engine.ResetHooks.Add(() => touching = new HashSet<long>());
        }

        private sealed class Entry
        {
            public Collider collider;
            public Shape shape;
            public Bounds swept;
            public Rigidbody body;
            public Vector3 displacement;
        }

        private struct Contact
        {
            public Entry first;
            public Entry second;
            public bool trigger;
            public float time;
        }

        private static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody rb in bodies.Live())
            {
                if (rb.IsLive) rb.Integrate(dt);
                else rb.stepDisplacement = Vector3.zero;
            }

            List<Entry> entries = new List<Entry>();
            foreach (Collider c in colliders.Live())
            {
                if (!c.IsLive) continue;
                Entry e = new Entry { collider = c, shape = c.WorldShape(), body = c.attachedRigidbody };
                if (e.body != null && e.body.IsLive) e.displacement = e.body.stepDisplacement;
                Bounds swept = e.shape.Bounds;
                swept.Encapsulate(e.shape.Moved(-e.displacement).Bounds);
                e.swept = swept;
                entries.Add(e);
            }

            HashSet<long> now = new HashSet<long>();
            List<Contact> started = new List<Contact>();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry x = entries[i];
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry y = entries[j];
                    if (x.body == null && y.body == null) continue;
                    if (x.body != null && ReferenceEquals(x.body, y.body)) continue;
                    bool trigger = x.collider.isTrigger || y.collider.isTrigger;
                    if (!trigger && !Dynamic(x.body) && !Dynamic(y.body)) continue;
                    float time = BoxesMeet(x.swept, y.swept) ? FirstTouch(x, y) : -1f;
                    if (time < 0f) continue;
                    long key = Key(x.collider, y.collider);
                    now.Add(key);
                    if (!touching.Contains(key)) started.Add(new Contact { first = x, second = y, trigger = trigger, time = time });
                }
            }
            touching = now;
            started = started.OrderBy(c => c.time).ToList();

            foreach (Contact contact in started)
            {
                Collider a = contact.first.collider, b = contact.second.collider;
                if (contact.trigger)
                {
                    Deliver(a, b, "OnTriggerEnter", b);
                    Deliver(b, a, "OnTriggerEnter", a);
                }
                else
                {
                    Vector3 from = contact.first.shape.center;
                    Vector3 point = contact.second.shape.ClosestPoint(from);
                    Deliver(a, b, "OnCollisionEnter", new Collision(b, new[] { new ContactPoint(point) }));
                    Deliver(b, a, "OnCollisionEnter", new Collision(a, new[] { new ContactPoint(point) }));
                }
            }
        }

        private static bool Dynamic(Rigidbody rb) { return rb != null && !rb.isKinematic; }

        private static long Key(Collider a, Collider b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        private static bool BoxesMeet(Bounds p, Bounds q)
        {
            Vector3 pl = p.min, ph = p.max, ql = q.min, qh = q.max;
            return pl.x <= qh.x && ph.x >= ql.x && pl.y <= qh.y && ph.y >= ql.y && pl.z <= qh.z && ph.z >= ql.z;
        }

        /// <summary>
        /// When in this step's moves the two shapes first meet (0 to 1; -1: never), tested in steps no longer than the
        /// smaller shape.
        /// </summary>
        private static float FirstTouch(Entry x, Entry y)
        {
            Vector3 relative = x.displacement - y.displacement;
            float length = relative.magnitude;
            float spacing = Math.Max(0.02f, Math.Min(x.shape.MinSize, y.shape.MinSize));
            int steps = Math.Min(64, Math.Max(1, (int)Math.Ceiling(length / spacing)));
            if (length < 1E-06f) steps = 0;
            for (int k = 0; k <= steps; k++)
            {
                float time = steps == 0 ? 1f : (float)k / steps;
                if (Shape.Overlap(x.shape.Moved(-relative * (1f - time)), y.shape)) return time;
            }
            return -1f;
        }

        /// <summary>Sends a contact message to the scripts of the collider's object and of its body's object.</summary>
        private static void Deliver(Collider self, Collider other, string message, object argument)
        {
            if (!self.IsLive || !other.IsLive) return;
            GameObject go = self.gameObject;
            Send(go, message, argument);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go && self.IsLive) Send(rb.gameObject, message, argument);
        }

        private static void Send(GameObject go, string message, object argument)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && go.activeInHierarchy) mb.Messages.Call(message, true, argument);
            }
        }
    }
}
