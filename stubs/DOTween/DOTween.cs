// Stand-in for DOTween: tweens advance on the engine's frames, call their setter, call
// OnComplete at their end, and stay afterwards so that Restart plays them again.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum SpiralMode
    {
        Expand,
        ExpandThenContract
    }

    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal TweenCallback onComplete;
        internal float duration;
        internal float elapsed;
        internal bool isPlaying = true;
        internal bool begun;

        internal abstract void Begin();

        internal abstract void Apply(float elapsed);

        internal void Step(float deltaTime)
        {
            if (!isPlaying)
            {
                return;
            }

            if (!begun)
            {
                begun = true;
                Begin();
            }

            elapsed = Math.Min(elapsed + deltaTime, duration);
            Apply(elapsed);
            if (elapsed >= duration)
            {
                isPlaying = false;
                onComplete?.Invoke();
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.id = id;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// A tween that plays at once from the getter's value when it begins.
        /// </summary>
        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(TweenPlugin<T1, T2, TPlugOptions> plugin,
            Func<T1> getter, Action<T1> setter, T2 endValue, float duration) where TPlugOptions : struct
        {
            TweenerCore<T1, T2, TPlugOptions> tween = new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, duration);
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Plays again from its start every tween with this target and id; no tween here has a
        /// delay.
        /// </summary>
        public static int Restart(object target, object id, bool includeDelay = true, float changeDelayTo = -1)
        {
            // Here includeDelay and changeDelayTo are ignored; in DOTween they decide whether the
            // delay plays again and, when not negative, set a new delay.
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (Equals(tween.target, target) && Equals(tween.id, id))
                {
                    tween.elapsed = 0;
                    tween.isPlaying = true;
                    if (tween.begun)
                    {
                        tween.Apply(0);
                    }

                    count++;
                }
            }

            return count;
        }

        public static int Pause(object targetOrId)
        {
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (tween.isPlaying && (Equals(tween.target, targetOrId) || Equals(tween.id, targetOrId)))
                {
                    tween.isPlaying = false;
                    count++;
                }
            }

            return count;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                SceneRuntime.Guard(() => tween.Step(deltaTime));
            }
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly TweenPlugin<T1, T2, TPlugOptions> plugin;
        private readonly Func<T1> getter;
        private readonly Action<T1> setter;
        private readonly T2 endValue;
        private T1 startValue;
        public TPlugOptions plugOptions;

        internal TweenerCore(TweenPlugin<T1, T2, TPlugOptions> plugin, Func<T1> getter, Action<T1> setter, T2 endValue, float duration)
        {
            this.plugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Begin()
        {
            startValue = getter();
        }

        internal override void Apply(float elapsed)
        {
            setter(plugin.Evaluate(plugOptions, startValue, endValue, elapsed, duration));
        }
    }
}
