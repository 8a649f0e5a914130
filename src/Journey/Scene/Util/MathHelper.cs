/*
 * Converts angles between degrees and radians: 180 degrees gives π, and π gives 180.
 */
using System;

namespace Journey.Scene.Util
{
    internal class MathHelper
    {
        public static double DegreeToRadian(double angle)
        {
            return System.Math.PI * angle / 180.0;
        }
        public static double RadianToDegree(double angle)
        {
            return angle * (180.0 / System.Math.PI);
        }
    }
}
