// Stand-in for DOTween (DG.Tweening): a small tween engine with the calls that the game makes, ticked by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Moves linearly from the value it finds when it starts, after its delay, to its end value.
    public class Tween
    {
        internal readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float delay;
        float elapsed;
        TweenCallback onComplete;
        internal bool done;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        internal void Step(float deltaTime)
        {
            if (!target)
            {
                done = true;
                return;
            }
            elapsed += deltaTime;
            if (elapsed < delay)
            {
                return;
            }
            if (apply == null)
            {
                apply = begin();
            }
            // Progress here is linear, whereas DOTween eases with OutQuad by default, so positions
            // and fades differ mid-tween, though both reach the end value.
            float part = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            apply(part);
            if (part >= 1f)
            {
                done = true;
                onComplete?.Invoke();
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.Tweens += Tick;
            Engine.Resetting += tweens.Clear;
        }

        // True while a tween on the target has not ended, its delay included.
        public static bool IsTweening(object targetOrId)
        {
            foreach (Tween tween in tweens)
            {
                if (!tween.done && ReferenceEquals(tween.target, targetOrId))
                {
                    return true;
                }
            }
            return false;
        }

        // This stand-in keeps no pool of finished tweens, so there is nothing to clear.
        public static void ClearCachedTweens()
        {
        }

        public static int TotalPlayingTweens()
        {
            return tweens.Count;
        }

        internal static Tween Add(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            Tween tween = new Tween(target, duration, begin);
            tweens.Add(tween);
            return tween;
        }

        static void Tick(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Step(deltaTime);
            }
            tweens.RemoveAll(t => t.done);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tween DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        static Tween To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = get();
                return part => set(from + (endValue - from) * part);
            });
        }

        static Tween Fade(Graphic target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.color.a;
                return part => target.color.a = from + (endValue - from) * part;
            });
        }
    }
}
