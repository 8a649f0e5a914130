using System;
using System.Collections.Generic;
using System.Linq;
using OpenTK;

namespace Journey.Scene.Geometry
{
    /// <summary>
    /// Plays a KeyframeAnimation: interpolates its keys at the time summed by Update.
    /// </summary>
    internal class KeyFrameAnimator
    {
        /// <summary>
        /// Collada keys from Assimp come in milliseconds.
        /// </summary>
        private const double TicksPerSecond = 1000;

        private KeyframeAnimation animation;

        private double ticks;

        public KeyFrameAnimator(KeyframeAnimation animation)
        {
            this.animation = animation;
        }

        public void Update(double time)
        {
            ticks += time * TicksPerSecond;
        }

        /// <summary>
        /// Scale, then rotation, then translation at the current time (OpenTK order).
        /// </summary>
        public Matrix4 AnimationMatrix()
        {
            return Matrix4.CreateScale(Interpolate(animation.ScalingKeys, Vector3.One, Vector3.Lerp))
                * Matrix4.CreateFromQuaternion(Interpolate(animation.RotationKeys, Quaternion.Identity, Quaternion.Slerp))
                * Matrix4.CreateTranslation(Interpolate(animation.PositionKeys, Vector3.Zero, Vector3.Lerp));
        }

        /// <summary>
        /// True once the time has reached the last key of every list.
        /// </summary>
        public bool AllFinished()
        {
            return ticks >= LastTime(animation.PositionKeys) && ticks >= LastTime(animation.RotationKeys) && ticks >= LastTime(animation.ScalingKeys);
        }

        private static double LastTime<T>(List<Tuple<double, T>> keys)
        {
            return keys.Count > 0 ? keys.Last().Item1 : 0;
        }

        private T Interpolate<T>(List<Tuple<double, T>> keys, T none, Func<T, T, float, T> mix)
        {
            if (keys.Count == 0) return none;
            if (ticks <= keys[0].Item1) return keys[0].Item2;
            for (int i = 1; i < keys.Count; i++)
            {
                if (ticks < keys[i].Item1)
                {
                    return mix(keys[i - 1].Item2, keys[i].Item2, (float)((ticks - keys[i - 1].Item1) / (keys[i].Item1 - keys[i - 1].Item1)));
                }
            }
            return keys.Last().Item2;
        }
    }
}
