// Stand-in for the DOTween library (DG.Tweening), which no registry serves: the tweens the game
// starts, moved each frame by scaled time, and a DOTweenAnimation that scales its object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Vector3 start, end;
        internal Action<Vector3> set;
        internal float duration, elapsed;
        internal bool playing = true;

        internal void Apply() => set(Vector3.Lerp(start, end, elapsed / duration));
    }

    public static class DOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Add(new Vector3(getter(), 0f, 0f), new Vector3(endValue, 0f, 0f), v => setter(v.x), duration);
        }

        internal static Tweener Add(Vector3 start, Vector3 end, Action<Vector3> set, float duration)
        {
            var t = new Tweener { start = start, end = end, set = set, duration = duration };
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.playing)
                {
                    t.elapsed = Math.Min(t.elapsed + deltaTime, t.duration);
                    t.Apply();
                    t.playing = t.elapsed < t.duration;
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image image, float endValue, float duration)
        {
            return DOTween.Add(new Vector3(image.color.a, 0f, 0f), new Vector3(endValue, 0f, 0f), v => image.color = new Color(image.color.r, image.color.g, image.color.b, v.x), duration);
        }

        public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            return DOTween.Add(transform.localScale, endValue, v => transform.localScale = v, duration);
        }

        /// <summary>
        /// The tween runs from its end value back to the value it started at.
        /// </summary>
        public static T From<T>(this T t) where T : Tweener
        {
            (t.start, t.end) = (t.end, t.start);
            t.Apply();
            return t;
        }
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue = Vector3.one;
        public float duration = 1f;
        private Tweener tween;

        private void Start()
        {
            tween = transform.DOScale(endValue, duration);
        }

        public void DOPause() => tween.playing = false;

        public void DORestart()
        {
            tween.elapsed = 0f;
            tween.Apply();
            tween.playing = true;
        }
    }
}
