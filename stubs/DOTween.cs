// Stand-in for DOTween (DG.Tweening), which no package serves: tweens run each frame on scaled time, with
// Sequence, the eases the game uses, loops, From, OnComplete and DOTween.Pause by target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist here, far fewer than in DOTween's Ease; OutQuad is the default, as in
    /// DOTween.
    /// </summary>
    public enum Ease { OutQuad, Linear, OutBack }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isFrom, paused;
        internal TweenCallback onComplete;
        // Takes the start values when the tween first runs; true swaps the ends, for From.
        internal Func<bool, Action<float>> startup;
        Action<float> apply;

        internal virtual void Goto(float t)
        {
            if (apply == null)
            {
                apply = startup(isFrom);
            }
            float p = duration <= 0 ? 1 : Mathf.Clamp01(t / duration);
            apply(ease == Ease.Linear ? p : ease == Ease.OutBack ? 1 + 2.70158f * (p - 1) * (p - 1) * (p - 1) + 1.70158f * (p - 1) * (p - 1) : p * (2 - p));
        }

        // Advances by dt; true once done.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            bool done = loops >= 0 && elapsed >= duration * loops;
            float t = done ? duration * loops : elapsed;
            int cycle = duration > 0 ? (int)(t / duration) : 0;
            float local = t - cycle * duration;
            if (done && cycle > 0)
            {
                cycle--;
                local = duration;
            }
            Goto(loopType == LoopType.Yoyo && cycle % 2 == 1 ? duration - local : local);
            if (done && onComplete != null)
            {
                onComplete();
            }
            return done;
        }
    }

    public class Tweener : Tween
    {
    }

    public class Sequence : Tween
    {
        List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastStart;

        public Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            return Join(t);
        }

        public Sequence Join(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(lastStart, t));
            duration = Math.Max(duration, lastStart + t.duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            lastStart = duration;
            duration += interval;
            return this;
        }

        internal override void Goto(float t)
        {
            foreach (var i in items.Where(i => t >= i.Key))
            {
                i.Value.Goto(t - i.Key);
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static int Pause(object target)
        {
            List<Tween> hit = tweens.Where(t => t.target == target).ToList();
            hit.ForEach(t => t.paused = true);
            return hit.Count;
        }

        static T Add<T>(T t) where T : Tween
        {
            if (runner == null || !runner.activeInHierarchy)
            {
                runner = new GameObject("[DOTween]", typeof(DOTweenComponent));
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            tweens.Add(t);
            return t;
        }

        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            t.startup = from =>
            {
                T a = get(), b = end;
                if (from)
                {
                    b = a;
                    a = end;
                }
                return p => set(lerp(a, b, p));
            };
            return Add(t);
        }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!t.paused && tweens.Contains(t) && t.Advance(Time.deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// The swapped start value is applied only when the tween first runs, where DOTween's From
        /// sets it immediately by default.
        /// </summary>
        public static T From<T>(this T t) where T : Tween
        {
            t.isFrom = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float F(float a, float b, float p) { return a + (b - a) * p; }
        static Vector3 V(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, V);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.rotation, v => target.rotation = v, Quaternion.Euler(endValue), duration, Quaternion.Slerp);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.x, v => target.position = new Vector3(v, target.position.y, target.position.z), endValue, duration, F);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.z, v => target.position = new Vector3(target.position.x, target.position.y, v), endValue, duration, F);
        }

        // numJumps arcs of jumpPower height on the way to endValue.
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return DOTween.To(target, () => target.position, v => target.position = v, endValue, duration, (a, b, p) =>
            {
                float f = p * numJumps % 1;
                return V(a, b, p) + Vector3.up * (jumpPower * 4 * f * (1 - f));
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration, F);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, v => target.color.a = v, endValue, duration, F);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, v => target.color.a = v, endValue, duration, F);
        }
    }
}
