// Stand-in for DOTween (DG.Tweening) and its DOTweenAnimation component: tweens that interpolate
// over the engine stand-in's simulated time, with the eases, delays, loops, callbacks and pausing
// that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad, InOutQuart, InBack, OutBack, InOutBack, InCirc }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }
    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        internal readonly object target;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        float elapsed;
        internal float delay, overshoot = 1.70158f;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool paused;

        static Tween() => Engine.LateFrame += dt =>
        {
            foreach (var t in running.ToList()) if (!t.Advance(dt)) running.Remove(t);
        };

        /// <summary>startup runs when the delay is over: it reads the start value and gives the setter.</summary>
        internal Tween(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            running.Add(this);
        }

        internal static int Pause(object target)
        {
            var found = running.Where(t => t.target == target && !t.paused).ToList();
            found.ForEach(t => t.paused = true);
            return found.Count;
        }

        internal static int Kill(object target)
        {
            // Pausing first keeps the frame loop from advancing them once more if it is running now.
            Pause(target);
            return running.RemoveAll(t => t.target == target);
        }

        /// <summary>False once the tween is over (or its target destroyed).</summary>
        bool Advance(float dt)
        {
            if (target is UnityEngine.Object o && o == null) return false;
            if (paused) return true;
            elapsed += dt;
            if (elapsed < delay) return true;
            apply ??= startup();
            float t = elapsed - delay;
            bool done = loops >= 0 && t >= duration * loops;
            int loop = done ? loops - 1 : duration > 0 ? (int)(t / duration) : 0;
            float p = done || duration <= 0 ? 1 : t / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            apply(Evaluate(p));
            if (done) onComplete?.Invoke();
            return !done;
        }

        float Evaluate(float t)
        {
            float s = overshoot;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * MathF.Pow(t - 1, 4);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                case Ease.InCirc: return 1 - MathF.Sqrt(1 - t * t);
                default: return t * (2 - t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>The amplitude is the overshoot of the Back eases; the period is for elastic eases.</summary>
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.ease = ease;
            t.overshoot = amplitude;
            return t;
        }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tween Move(Transform t, Func<Vector3, float, Vector3> at, float duration) =>
            new Tween(t, duration, () => { var from = t.localPosition; return p => t.localPosition = at(from, p); });

        static Tween Scale(Transform t, Func<Vector3, float, Vector3> at, float duration) =>
            new Tween(t, duration, () => { var from = t.localScale; return p => t.localScale = at(from, p); });

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Move(target, (from, p) => Vector3.Lerp(from, endValue, p), duration);

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration) =>
            Move(target, (from, p) => new Vector3(from.x + (endValue - from.x) * p, target.localPosition.y, target.localPosition.z), duration);

        /// <summary>Moves to endValue in numJumps arcs of jumpPower height.</summary>
        public static Tween DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            Move(target, (from, p) => Vector3.Lerp(from, endValue, p) + new Vector3(0, jumpPower * MathF.Abs(MathF.Sin(MathF.PI * numJumps * p))), duration);

        public static Tween DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            Scale(target, (from, p) => Vector3.Lerp(from, endValue, p), duration);

        public static Tween DOScaleX(this Transform target, float endValue, float duration) =>
            Scale(target, (from, p) => new Vector3(from.x + (endValue - from.x) * p, target.localScale.y, target.localScale.z), duration);

        public static Tween DOScaleY(this Transform target, float endValue, float duration) =>
            Scale(target, (from, p) => new Vector3(target.localScale.x, from.y + (endValue - from.y) * p, target.localScale.z), duration);

        /// <summary>
        /// Fast takes the short way to the angles, FastBeyond360 turns through the plain difference,
        /// LocalAxisAdd turns by endValue about the object's own axes.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tween(target, duration, () =>
            {
                var start = target.rotation;
                if (mode == RotateMode.LocalAxisAdd) return p => target.rotation = start * Quaternion.Euler(endValue * p);
                var from = start.eulerAngles;
                var to = mode == RotateMode.Fast
                    ? from + new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z))
                    : endValue;
                return p => target.rotation = Quaternion.Euler(Vector3.Lerp(from, to, p));
            });

        public static Tween DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            new Tween(target, duration, () => { var from = target.localRotation; return p => target.localRotation = Quaternion.Slerp(from, endValue, p); });

        /// <summary>Swings about z, fading out over the duration, and ends where it began.</summary>
        public static Tween DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness) =>
            new Tween(target, duration, () =>
            {
                var from = target.localRotation;
                // The randomness argument is ignored and the swing is a fixed, fading sine.
                // DOTween shakes by random amounts instead.
                return p => target.localRotation = from * Quaternion.Euler(0, 0, strength * (1 - p) * MathF.Sin(p * vibrato * 2 * MathF.PI));
            });

        /// <summary>Pauses the target's running tweens and returns how many.</summary>
        public static int DOPause(this Component target) => Tween.Pause(target);

        /// <summary>Stops the target's tweens, paused ones too, where they are, and returns how many.</summary>
        public static int DOKill(this Component target) => Tween.Kill(target);

        public static Tween DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            new Tween(target, duration, () => { var from = target.color; return p => target.color = Color.Lerp(from, endValue, p); });

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var c = target.color;
            return target.DOColor(new Color(c.r, c.g, c.b, endValue), duration);
        }

        public static Tween DOFade(this Image target, float endValue, float duration) =>
            new Tween(target, duration, () => { var from = target.color; return p => target.color = new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * p); });

        public static Tween DOFillAmount(this Image target, float endValue, float duration) =>
            new Tween(target, duration, () => { var from = target.fillAmount; return p => target.fillAmount = from + (endValue - from) * p; });
    }

    /// <summary>The inspector-made tween of DOTween Pro: here a local move to endValue, played on DOPlay.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue;
        public float duration = 1;
        Tween tween;

        /// <summary>
        /// Nothing moves until DOPlay is called, whereas DOTween Pro's component by default builds
        /// its tween at start and plays it. After the move ends, a later DOPlay here only clears
        /// paused on the finished tween and moves nothing.
        /// </summary>
        public void DOPlay()
        {
            if (tween != null) tween.paused = false;
            else tween = transform.DOLocalMove(endValue, duration);
        }
    }
}
