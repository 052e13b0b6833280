// Stand-in for DOTween Pro's animation component (DG.Tweening.DOTweenAnimation): its tween, whose target is the
// component's GameObject and whose id and loops are the inspector's, is made when the component wakes and plays at
// once; the DO methods play, pause and restart it, finishing at once unless it loops forever (loops -1). Nothing
// moves.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id = "";
        public int loops = 1;

        [NonSerialized] private AnimationTween tween;

        private Tween Tween
        {
            get
            {
                if (tween == null)
                {
                    tween = new AnimationTween(this);
                    DOTween.Add(tween);
                }
                return tween;
            }
        }

        private void Awake()
        {
            Tween.PlayNow();
        }

        private void OnDestroy()
        {
            if (tween != null)
            {
                DOTween.Remove(tween);
            }
        }

        public void DOPlay()
        {
            Tween.PlayNow();
        }

        public void DOPlayForward()
        {
            Tween.PlayNow();
        }

        public void DOPause()
        {
            Tween.Pause();
        }

        public void DORestart(bool fromHere = false)
        {
            Tween.Rewind();
            Tween.PlayNow();
        }

        /// <summary>The component's tween: it reads the id and loops from the component.</summary>
        private sealed class AnimationTween : Tweener
        {
            private readonly DOTweenAnimation owner;

            public AnimationTween(DOTweenAnimation owner)
            {
                this.owner = owner;
                target = owner.gameObject;
            }

            internal override object Id
            {
                get { return string.IsNullOrEmpty(owner.id) ? null : owner.id; }
            }

            internal override bool LoopsForever
            {
                get { return owner.loops < 0; }
            }
        }
    }
}
