// Stand-in for DOTween's shortcuts on Transform (DG.Tweening.ShortcutExtensions): the tween plays at once and
// so puts the transform at its end value at once.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Start(new Tweener(target, () => target.rotation = Quaternion.Euler(endValue)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Start(new Tweener(target, () => target.localScale = endValue));
        }

        private static Tweener Start(Tweener t)
        {
            DOTween.Add(t);
            t.PlayNow();
            return t;
        }
    }
}
