using System;
using System.Collections.Generic;
using OpenTK;

namespace Journey.Scene.Geometry
{
    /// <summary>
    /// Keys of one node as (time in ticks, value), in file order.
    /// </summary>
    public class KeyframeAnimation
    {
        public List<Tuple<double, Vector3>> PositionKeys { get; private set; }
        public List<Tuple<double, Quaternion>> RotationKeys { get; private set; }
        public List<Tuple<double, Vector3>> ScalingKeys { get; private set; }

        public KeyframeAnimation(List<Tuple<double, Vector3>> positionKeys, List<Tuple<double, Quaternion>> rotationKeys, List<Tuple<double, Vector3>> scalingKeys)
        {
            PositionKeys = positionKeys;
            RotationKeys = rotationKeys;
            ScalingKeys = scalingKeys;
        }
    }
}
