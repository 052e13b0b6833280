// Stand-in for DOTween's settings extensions (DG.Tweening.TweenSettingsExtensions): loops, delay, Append.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>How many times the tween plays; -1 loops forever, and the tween then stays playing.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t == null)
            {
                return t;
            }
            t.loops = loops == 0 ? 1 : loops;
            if (t.LoopsForever && t.isComplete && t.parent == null)
            {
                // It finished when it was made; looping forever, it plays on instead.
                t.isComplete = false;
                t.isPlaying = true;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            return t;
        }

        /// <summary>Adds a tween at the end of the sequence, which controls it from then on.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || t == null)
            {
                return s;
            }
            DOTween.Remove(t);
            t.parent = s;
            s.children.Add(t);
            return s;
        }
    }
}
