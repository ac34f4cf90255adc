// Stand-in for DOTween (DG.Tweening), a small working replacement: tweens move one axis of a
// transform frame by frame, run by a component that Init puts in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack,
    }

    public class Tween
    {
        internal object id;
        internal bool paused, relative;
        internal Ease ease;
        internal int loops = 1;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // The end value becomes an offset from where the tween starts.
        public Tween SetRelative()
        {
            relative = true;
            return this;
        }

        public Tween SetId(object id)
        {
            this.id = id;
            return this;
        }

        // -1 loops forever.
        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        // True once the tween and all its loops are done.
        internal bool Advance(float deltaTime)
        {
            if (!Step(deltaTime))
                return false;
            if (loops != -1 && --loops <= 0)
                return true;
            Restart();
            return false;
        }

        internal virtual bool Step(float deltaTime) => true;

        internal virtual void Restart()
        {
        }
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly bool alongX;
        readonly float endValue, duration;
        float from, to, elapsed;
        bool begun;

        internal Tweener(Transform target, bool alongX, float endValue, float duration)
        {
            this.target = target;
            this.alongX = alongX;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override bool Step(float deltaTime)
        {
            if (target == null)
                return true;
            Vector3 position = target.position;
            if (!begun)
            {
                begun = true;
                from = alongX ? position.x : position.y;
                to = relative ? from + endValue : endValue;
            }
            elapsed = Math.Min(elapsed + deltaTime, duration);
            float value = from + (to - from) * Eased(elapsed / duration);
            if (alongX)
                position.x = value;
            else
                position.y = value;
            target.position = position;
            return elapsed >= duration;
        }

        internal override void Restart()
        {
            // Restart reads the start again from the current position, unlike DOTween's restart
            // loops, which go back to the first start value: here a non-relative tween stays at
            // its end and a relative one moves endValue further each loop.
            begun = false;
            elapsed = 0;
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return t * (2 - t);
                case Ease.OutBack:
                    return 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
                default:
                    return t;
            }
        }
    }

    // Appended tweens run one after another.
    public class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        int current;

        public Sequence Append(Tween tween)
        {
            DOTween.runner.tweens.Remove(tween);
            tweens.Add(tween);
            return this;
        }

        internal override bool Step(float deltaTime)
        {
            // One tween is stepped per frame and the time left when it ends is dropped, while
            // DOTween runs a whole sequence on one timeline.
            if (current < tweens.Count && tweens[current].Step(deltaTime))
                current++;
            return current >= tweens.Count;
        }

        internal override void Restart()
        {
            current = 0;
            tweens.ForEach(tween => tween.Restart());
        }
    }

    public static class DOTween
    {
        internal static TweenRunner runner;

        public static void Init()
        {
            if (runner != null)
                return;
            var gameObject = new GameObject("[DOTween]");
            runner = gameObject.AddComponent<TweenRunner>();
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static int Pause(object id)
        {
            var found = runner.tweens.FindAll(tween => Equals(tween.id, id) && !tween.paused);
            found.ForEach(tween => tween.paused = true);
            return found.Count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            Init();
            runner.tweens.Add(tween);
            return tween;
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.paused && tween.Advance(Time.deltaTime))
                    tweens.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored; DOTween rounds the moved value to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Add(new Tweener(target, true, endValue, duration));

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Add(new Tweener(target, false, endValue, duration));
    }
}
