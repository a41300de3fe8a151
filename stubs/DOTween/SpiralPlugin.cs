// Stand-in for DOTween Pro's spiral plugin: a spiral around the axis through the start
// position. The radius grows by speed units a second (in ExpandThenContract it shrinks back
// over the second half), the angle turns by frequency radians a second, depth moves along the
// axis by that many units a second, and snapping rounds to whole numbers.
using System;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    public abstract class TweenPlugin<T1, T2, TPlugOptions>
    {
        public abstract T1 Evaluate(TPlugOptions options, T1 startValue, T2 endValue, float elapsed, float duration);
    }

    public struct SpiralOptions
    {
        public SpiralMode mode;
        public float speed;
        public float frequency;
        public float depth;
        public bool snapping;
    }

    public class SpiralPlugin : TweenPlugin<Vector3, Vector3, SpiralOptions>
    {
        private static readonly SpiralPlugin instance = new SpiralPlugin();

        public static SpiralPlugin Get()
        {
            return instance;
        }

        public override Vector3 Evaluate(SpiralOptions options, Vector3 startValue, Vector3 axis, float elapsed, float duration)
        {
            Vector3 direction = axis.normalized;
            Vector3 helper = MathF.Abs(direction.y) < 0.9f ? new Vector3(0, 1, 0) : new Vector3(1, 0, 0);
            Vector3 side = Vector3.Cross(direction, helper).normalized;
            Vector3 up = Vector3.Cross(direction, side);

            float spread = elapsed;
            if (options.mode == SpiralMode.ExpandThenContract && elapsed > duration / 2)
            {
                spread = duration - elapsed;
            }

            float radius = options.speed * spread;
            float angle = options.frequency * elapsed;
            Vector3 position = startValue + direction * (options.depth * elapsed)
                               + (side * MathF.Cos(angle) + up * MathF.Sin(angle)) * radius;
            if (options.snapping)
            {
                position = new Vector3(MathF.Round(position.x), MathF.Round(position.y), MathF.Round(position.z));
            }

            return position;
        }
    }
}
