// Stand-in for DOTween (DG.Tweening), not the library: each shortcut the game calls runs over game time
// in the engine's frame step, from the value at its start to its end value, then calls OnComplete.
// Eases are taken and run linear; shakes and punches wobble and end where they began.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, Flash, InFlash, OutBack, InBack, InOutCubic }

    public struct Color2
    {
        public Color ca, cb;

        public Color2(Color ca, Color cb)
        {
            this.ca = ca;
            this.cb = cb;
        }
    }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal bool started, killed;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public static class TweenSettingsExtensions
    {
        public static Tween SetEase(this Tween t, Ease ease) => t;

        public static Tween SetDelay(this Tween t, float delay)
        {
            t.delay = delay;
            return t;
        }

        public static Tween OnComplete(this Tween t, TweenCallback action)
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T from = default;
            return TweenRunner.Add(new Tween
            {
                target = target,
                duration = duration,
                begin = () => from = get(),
                apply = p => set(p >= 1 ? end : lerp(from, end, p))
            });
        }

        static Tween Wobble(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 strength, float duration)
        {
            Vector3 from = default;
            return TweenRunner.Add(new Tween
            {
                target = target,
                duration = duration,
                begin = () => from = get(),
                apply = p => set(from + strength * ((float)Math.Sin(p * 8 * Math.PI) * (1 - p)))
            });
        }

        static Color Alpha(Color c, float a) => new Color(c.r, c.g, c.b, a);

        public static Tween DOFade(this Graphic g, float end, float duration) => To(g, () => g.color.a, a => g.color = Alpha(g.color, a), end, duration, Mathf.Lerp);
        public static Tween DOColor(this Graphic g, Color end, float duration) => To(g, () => g.color, c => g.color = c, end, duration, Color.Lerp);
        public static Tween DOFade(this AudioSource s, float end, float duration) => To(s, () => s.volume, v => s.volume = v, end, duration, Mathf.Lerp);

        public static Tween DOColor(this LineRenderer l, Color2 start, Color2 end, float duration) =>
            To(l, () => start, c => { l.startColor = c.ca; l.endColor = c.cb; }, end, duration,
                (a, b, p) => new Color2(Color.Lerp(a.ca, b.ca, p), Color.Lerp(a.cb, b.cb, p)));

        public static Tween DOScale(this Transform t, Vector3 end, float duration) => To(t, () => t.localScale, v => t.localScale = v, end, duration, Vector3.Lerp);
        public static Tween DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);
        public static Tween DOMove(this Transform t, Vector3 end, float duration) => To(t, () => t.position, v => t.position = v, end, duration, Vector3.Lerp);
        public static Tween DOMoveX(this Transform t, float end, float duration) => To(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), end, duration, Mathf.Lerp);
        public static Tween DOMoveY(this Transform t, float end, float duration) => To(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), end, duration, Mathf.Lerp);
        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration) => To(t, () => t.localPosition, v => t.localPosition = v, end, duration, Vector3.Lerp);
        public static Tween DOAnchorPos(this RectTransform t, Vector2 end, float duration) => To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, end, duration, Vector2.Lerp);

        /// <summary>
        /// vibrato, elasticity and randomness are ignored here. Every punch and shake below makes
        /// four sine swings along its strength vector, shrinking linearly to nothing, and never
        /// changes direction. DOTween uses vibrato for the number of swings and randomness for
        /// random directions.
        /// </summary>
        public static Tween DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Wobble(t, () => t.localPosition, v => t.localPosition = v, punch, duration);

        public static Tween DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90) =>
            Wobble(t, () => t.localPosition, v => t.localPosition = v, Vector3.one * strength, duration);

        public static Tween DOShakeRotation(this Transform t, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Wobble(t, () => t.eulerAngles, v => t.eulerAngles = v, Vector3.forward * strength, duration);

        public static Tween DOShakeScale(this Transform t, float duration, float strength = 1) =>
            Wobble(t, () => t.localScale, v => t.localScale = v, Vector3.one * strength, duration);

        /// <summary>Drops the target's tweens where they stand.</summary>
        public static int DOKill(this Component target) => TweenRunner.Kill(target, false);

        /// <summary>Jumps the target's tweens to their end and runs their OnComplete.</summary>
        public static int DOComplete(this Component target) => TweenRunner.Kill(target, true);
    }
}

namespace DG.Tweening.Plugins
{
    public static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Tween t)
        {
            tweens.Add(t);
            return t;
        }

        public static void Clear() => tweens.Clear();

        public static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray().Where(t => !t.killed))
            {
                t.elapsed += deltaTime;
                if (t.elapsed >= t.delay) Run(t, t.elapsed - t.delay);
            }
            tweens.RemoveAll(t => t.killed);
        }

        static void Run(Tween t, float time)
        {
            if (!t.started)
            {
                t.started = true;
                t.begin();
            }
            float p = t.duration <= 0 ? 1 : Math.Min(1, time / t.duration);
            t.apply(p);
            if (p < 1) return;
            t.killed = true;
            t.onComplete?.Invoke();
        }

        internal static int Kill(object target, bool complete)
        {
            Tween[] hit = tweens.Where(t => target != null && t.target == target && !t.killed).ToArray();
            foreach (Tween t in hit)
            {
                if (complete) Run(t, t.duration);
                else t.killed = true;
            }
            return hit.Length;
        }
    }
}
