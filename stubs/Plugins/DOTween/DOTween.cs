// Stand-in for the DOTween plugin (DG.Tweening): transform tweens that move their value over their
// duration on the frames that run, updated by a kept runner object as the plugin does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        OutQuart
    }

    public class Tweener
    {
        internal Transform target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from;
        internal Vector3 to;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool finished;

        public bool IsPlaying()
        {
            return !finished;
        }

        internal void Advance(float deltaTime)
        {
            elapsed = Math.Min(duration, elapsed + deltaTime);
            float t = duration <= 0 ? 1 : elapsed / duration;
            t = ease == Ease.OutQuart ? 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t) : 1 - (1 - t) * (1 - t);
            if (target)
            {
                setter(from + (to - from) * t);
            }
            finished = elapsed >= duration || !target;
        }
    }

    public class DOTweenRunner : MonoBehaviour
    {
        private static DOTweenRunner runner;
        private static List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Start(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            if (!runner)
            {
                GameObject holder = new GameObject("[DOTween]");
                DontDestroyOnLoad(holder);
                runner = holder.AddComponent<DOTweenRunner>();
                tweens.Clear();
            }
            // The start value is read here, when the tween is created. DOTween reads it when the
            // tween first starts, so here a change made between the call and the next update is
            // not used as the starting point.
            Tweener tween = new Tweener { target = target, getter = getter, setter = setter, from = getter(), to = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        internal static int Complete(Transform target)
        {
            int count = 0;
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.target == target && !tween.finished)
                {
                    tween.Advance(tween.duration);
                    count++;
                }
            }
            tweens.RemoveAll(t => t.finished);
            return count;
        }

        private void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                tween.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.finished);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTweenRunner.Start(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            Vector3 end = target.localScale;
            end.x = endValue;
            return DOTweenRunner.Start(target, () => target.localScale, v => target.localScale = new Vector3(v.x, target.localScale.y, target.localScale.z), end, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            Vector3 end = target.localScale;
            end.y = endValue;
            return DOTweenRunner.Start(target, () => target.localScale, v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), end, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // The Euler angles are interpolated one component at a time. A turn from y 350 to y 10
            // therefore sweeps back through 180, whereas DOTween's default rotate mode takes the
            // short 20-degree way.
            return DOTweenRunner.Start(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        }

        public static int DOComplete(this Transform target)
        {
            return DOTweenRunner.Complete(target);
        }

        public static Tweener SetEase(this Tweener tween, Ease ease)
        {
            tween.ease = ease;
            return tween;
        }
    }
}
