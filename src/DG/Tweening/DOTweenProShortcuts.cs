using System;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Shortcuts for props with special options, like Spiral effects
    /// </summary>
    public static class DOTweenProShortcuts
    {
        #region Static Constructor

        static DOTweenProShortcuts()
        {
            DG.Tweening.Plugins.SpiralPlugin sp = new DG.Tweening.Plugins.SpiralPlugin();
        }

        #endregion

        #region Transform

        /// <summary>Tweens a Transform's localPosition so that it creates a spiral towards/around the given axis.
        /// It's a good idea to set the tween as relative, so that it will be applied based on its current position
        /// (otherwise the final position will simply be Vector3.zero)</summary>
        /// <param name="duration">The duration of the tween</param>
        /// <param name="axis">The axis around/towards which to apply the spiral effect.
        /// If <see cref="Nullable"/> (default) it will default to <see cref="Vector3.forward"/>.
        /// If <see cref="Vector3.zero"/> it will be ignored and the default will be used instead</param>
        /// <param name="mode">Spiral mode</param>
        /// <param name="speed">Speed of the spiral [default/min: 1]</param>
        /// <param name="frequency">Frequency of the spiral [default: 10]</param>
        /// <param name="depth">Spiral depth [default: 0]</param>
        /// <param name="snapping">If TRUE, the tween will smoothly snap all values to integers</param>
        public static Tweener DOSpiral(this Transform target, float duration,
            Nullable<Vector3> axis = default(Nullable<Vector3>), SpiralMode mode = default(SpiralMode),
            float speed = 1, float frequency = 10, float depth = 0,
            bool snapping = false)
        {
            if (Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || (axis != null && axis.Value == Vector3.zero)) axis = Vector3.forward;
            TweenerCore<Vector3, Vector3, SpiralOptions> t = DOTween.To(SpiralPlugin.Get(), () => target.localPosition, x => target.localPosition = x, axis.Value, duration)
                .SetTarget(target);
            t.plugOptions.mode = mode;
            t.plugOptions.speed = speed;
            t.plugOptions.frequency = frequency;
            t.plugOptions.depth = depth;
            t.plugOptions.snapping = snapping;
            return t;
        }

        #endregion

        #region Rigidbody

        /// <summary>Tweens a Rigidbody's position so that it creates a spiral towards/around the given axis.
        /// It's a good idea to set the tween as relative, so that it will be applied based on its current position
        /// (otherwise the final position will simply be Vector3.zero)</summary>
        /// <param name="duration">The duration of the tween</param>
        /// <param name="axis">The axis around/towards which to apply the spiral effect.
        /// If <see cref="Nullable"/> (default) it will default to <see cref="Vector3.forward"/>.
        /// If <see cref="Vector3.zero"/> it will be ignored and the default will be used instead</param>
        /// <param name="mode">Spiral mode</param>
        /// <param name="speed">Speed of the spiral [default/min: 1]</param>
        /// <param name="frequency">Frequency of the spiral [default: 10]</param>
        /// <param name="depth">Spiral depth [default: 0]</param>
        /// <param name="snapping">If TRUE, the tween will smoothly snap all values to integers</param>
        public static Tweener DOSpiral(this Rigidbody target, float duration,
            Nullable<Vector3> axis = default(Nullable<Vector3>), SpiralMode mode = default(SpiralMode),
            float speed = 1, float frequency = 10, float depth = 0,
            bool snapping = false)
        {
            if (Mathf.Approximately(speed, 0)) speed = 1;
            if (axis == null || (axis != null && axis.Value == Vector3.zero)) axis = Vector3.forward;
            TweenerCore<Vector3, Vector3, SpiralOptions> t = DOTween.To(SpiralPlugin.Get(),
                    () => target.position, target.MovePosition,
                    axis.Value, duration)
                .SetTarget(target);
            t.plugOptions.mode = mode;
            t.plugOptions.speed = speed;
            t.plugOptions.frequency = frequency;
            t.plugOptions.depth = depth;
            t.plugOptions.snapping = snapping;
            return t;
        }

        #endregion
    }
}
