// Stand-in of DOTween: a small working replacement. Tweens and sequences are stepped each frame by a
// DontDestroyOnLoad updater; only the members the game calls are here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear, InOutSine, InOutCubic, OutElastic }
    public enum RotateMode { LocalAxisAdd }
    public enum LoopType { Incremental }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object id;
        internal Component target;
        internal Ease ease = Ease.OutQuad;
        internal float amplitude = 1f, period;
        internal int loops = 1;
        internal bool killed;

        // A killed tween, or one whose target was destroyed, is dropped.
        internal bool dead => killed || (target is Component && target == null);

        // Steps the tween by dt seconds; true once it has ended.
        internal abstract bool Step(float dt);
    }

    public class Tweener : Tween
    {
        internal float duration, elapsed;
        internal Action begin = () => { };
        internal Action<float> apply = e => { };
        bool begun;

        internal override bool Step(float dt)
        {
            if (!begun) { begun = true; begin(); }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            apply(Evaluate(t));
            if (t < 1 || loops == 1) return t >= 1;
            // Another loop begins from where this one ended.
            if (loops > 0) loops--;
            elapsed -= duration;
            begun = false;
            return false;
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * t) - 1) / 2;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - MathF.Pow(-2 * t + 2, 3) / 2;
                case Ease.OutElastic:
                    if (t <= 0 || t >= 1) return t;
                    float p = period == 0 ? 0.3f : period, a = Math.Max(amplitude, 1f);
                    float s = p / (2 * MathF.PI) * MathF.Asin(1 / a);
                    return a * MathF.Pow(2, -10 * t) * MathF.Sin((t - s) * 2 * MathF.PI / p) + 1;
                default: return t * (2 - t);
            }
        }
    }

    // Runs its appended tweens, intervals and callbacks in order.
    public class Sequence : Tween
    {
        internal readonly List<object> steps = new List<object>();
        int index;

        internal override bool Step(float dt)
        {
            for (; index < steps.Count; index++, dt = 0)
            {
                if (steps[index] is TweenCallback callback) callback();
                else if (steps[index] is Tween tween && !tween.dead && !tween.Step(dt)) return false;
            }
            return true;
        }
    }

    public class DOTweenUpdater : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (tween.dead || tween.Step(Time.deltaTime)) tweens.Remove(tween);
        }
    }

    public static class DOTween
    {
        static DOTweenUpdater updater;

        internal static List<Tween> tweens
        {
            get
            {
                if (updater == null)
                {
                    GameObject go = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    updater = go.AddComponent<DOTweenUpdater>();
                }
                return updater.tweens;
            }
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        // A killed tween stays where it is.
        internal static int Kill(Predicate<Tween> which) => tweens.RemoveAll(t => which(t) && (t.killed = true));

        public static Sequence Sequence() => Add(new Sequence());
        /// <summary>
        /// complete is ignored here; in DOTween, true first sends the tweens to their end values
        /// before killing them.
        /// </summary>
        public static int Kill(object id, bool complete = false) => Kill(t => Equals(t.id, id));
        public static bool IsTweening(object id) => tweens.Exists(t => Equals(t.id, id) && !t.dead);
    }

    public static class TweenExtensions
    {
        static Tweener To<T>(Component target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T from = default;
            return DOTween.Add(new Tweener { target = target, duration = duration, begin = () => from = get(), apply = e => set(lerp(from, end, e)) });
        }

        static float Lerp(float a, float b, float e) => a + (b - a) * e;
        static Vector3 Lerp(Vector3 a, Vector3 b, float e) => a + (b - a) * e;

        /// <summary>
        /// snapping is ignored here; in DOTween, true rounds the moved values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            To(t, () => t.localPosition, v => t.localPosition = v, end, duration, Lerp);
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration) =>
            To(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), end, duration, Lerp);
        public static Tweener DOLocalMoveZ(this Transform t, float end, float duration) =>
            To(t, () => t.localPosition.z, z => t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z), end, duration, Lerp);
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, end, duration, Lerp);
        public static Tweener DOScaleY(this Transform t, float end, float duration) =>
            To(t, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), end, duration, Lerp);
        public static Tweener DOLocalRotateQuaternion(this Transform t, Quaternion end, float duration) =>
            To(t, () => t.localRotation, q => t.localRotation = q, end, duration, Quaternion.Slerp);
        public static Tweener DOFade(this CanvasGroup group, float end, float duration) =>
            To(group, () => group.alpha, a => group.alpha = a, end, duration, Lerp);

        // LocalAxisAdd: the whole angle is turned on top of the current rotation, a full turn and more included.
        public static Tweener DOLocalRotate(this Transform t, Vector3 angles, float duration, RotateMode mode)
        {
            Vector3 turned = Vector3.zero;
            return DOTween.Add(new Tweener
            {
                target = t, duration = duration, begin = () => turned = Vector3.zero,
                apply = e => { t.localRotation = t.localRotation * Quaternion.Euler(angles * e - turned); turned = angles * e; }
            });
        }

        /// <summary>
        /// complete is ignored here, unlike DOTween, where true completes the target's tweens
        /// before killing them.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(t => t.target == target);

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween.SetEase(ease, tween.amplitude, tween.period);

        public static T SetEase<T>(this T tween, Ease ease, float amplitude, float period) where T : Tween
        {
            tween.ease = ease;
            tween.amplitude = amplitude;
            tween.period = period;
            return tween;
        }

        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.id = id;
            return tween;
        }

        // -1 loops for ever.
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        public static Sequence Append(this Sequence sequence, Tween tween)
        {
            DOTween.tweens.Remove(tween);
            sequence.steps.Add(tween);
            return sequence;
        }

        public static Sequence AppendInterval(this Sequence sequence, float interval) => sequence.Append(new Tweener { duration = interval });

        public static Sequence AppendCallback(this Sequence sequence, TweenCallback callback)
        {
            sequence.steps.Add(callback);
            return sequence;
        }
    }
}
