// Stand-in for DOTween's static class (DG.Tweening.DOTween): creates sequences, and plays or restarts the tweens
// of a target by id. It keeps the tweens that have a target while the target lives; Engine.Reset forgets them.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.ResetHooks.Add(tweens.Clear);
        }

        /// <summary>A new, empty sequence. It plays at once, so it finishes unless it is made to loop forever.</summary>
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            sequence.PlayNow();
            return sequence;
        }

        /// <summary>Plays the tweens of this target with this id that are neither playing nor complete; returns how many.</summary>
        public static int Play(object target, object id)
        {
            int count = 0;
            foreach (Tween t in Matching(target, id))
            {
                if (t.isPlaying || t.isComplete)
                {
                    continue;
                }
                t.PlayNow();
                count++;
            }
            return count;
        }

        /// <summary>Restarts the tweens of this target with this id from their start; returns how many.</summary>
        public static int Restart(object target, object id, bool includeDelay = true)
        {
            int count = 0;
            foreach (Tween t in Matching(target, id))
            {
                t.Rewind();
                t.PlayNow();
                count++;
            }
            return count;
        }

        internal static void Add(Tween t)
        {
            Prune();
            if (t.target != null && !tweens.Contains(t))
            {
                tweens.Add(t);
            }
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        private static void Prune()
        {
            tweens.RemoveAll(t => t.target is UnityEngine.Object && (UnityEngine.Object)t.target == null);
        }

        private static List<Tween> Matching(object target, object id)
        {
            Prune();
            List<Tween> result = new List<Tween>();
            foreach (Tween t in tweens)
            {
                if (t.parent == null && Equals(t.target, target) && Equals(t.Id, id))
                {
                    result.Add(t);
                }
            }
            return result;
        }
    }
}
