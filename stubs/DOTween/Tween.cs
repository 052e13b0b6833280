// Stand-in for DOTween's tweens (DG.Tweening Tween, Tweener, Sequence): visual only. A tween keeps its target
// and loops, and finishes at once when it plays (its end value applied), unless it loops forever, in
// which case it stays playing.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal int loops = 1;
        internal bool isPlaying;
        internal bool isComplete;
        internal Sequence parent;

        /// <summary>The id that DOTween.Play and Restart look for.</summary>
        internal virtual object Id { get { return null; } }

        internal virtual bool LoopsForever { get { return loops < 0; } }

        /// <summary>Puts the target where the tween ends.</summary>
        internal virtual void ApplyEndValue()
        {
        }

        /// <summary>Plays: finishes at once, unless it loops forever (then it stays playing).</summary>
        internal void PlayNow()
        {
            if (isComplete)
            {
                return;
            }
            isPlaying = true;
            if (!LoopsForever)
            {
                ApplyEndValue();
                isPlaying = false;
                isComplete = true;
            }
        }

        internal void Pause()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Only the flags are reset; the target is not moved back to its start value, unlike
        /// DOTween's Rewind.
        /// </summary>
        internal void Rewind()
        {
            isPlaying = false;
            isComplete = false;
        }
    }

    public class Tweener : Tween
    {
        private readonly Action applyEnd;

        internal Tweener()
        {
        }

        internal Tweener(object target, Action applyEnd)
        {
            this.target = target;
            this.applyEnd = applyEnd;
        }

        internal override void ApplyEndValue()
        {
            if (applyEnd != null)
            {
                applyEnd();
            }
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();

        internal override void ApplyEndValue()
        {
            foreach (Tween child in children)
            {
                child.ApplyEndValue();
            }
        }
    }
}
