/*
 * Converts Assimp.NET math types to their OpenTK counterparts field by field, through overloads of
 * one method.
 */
using Assimp;
using OpenTK;
using OpenTK.Graphics;

namespace Journey.Util
{
    /// <summary>
    /// Convert between Assimp.NET math types and OpenTK math types
    /// </summary>
    internal class MathConverter
    {
        /* Matrix 4x4*/
        public static OpenTK.Matrix4 AssimpToOpenTK(Assimp.Matrix4x4 assimp)
        {
            // Elements are copied row by row unchanged, so the translation stays in the fourth
            // column as in Assimp. Callers transpose when they need OpenTK's row-vector layout,
            // where the translation sits in the bottom row.
            return new Matrix4(
                assimp.A1, assimp.A2, assimp.A3, assimp.A4,
                assimp.B1, assimp.B2, assimp.B3, assimp.B4,
                assimp.C1, assimp.C2, assimp.C3, assimp.C4,
                assimp.D1, assimp.D2, assimp.D3, assimp.D4
            );
        }

        /* Matrix 3x3*/
        public static OpenTK.Matrix3 AssimpToOpenTK(Assimp.Matrix3x3 assimp)
        {
            return new Matrix3(
                assimp.A1, assimp.A2, assimp.A3,
                assimp.B1, assimp.B2, assimp.B3,
                assimp.C1, assimp.C2, assimp.C3
            );
        }

        /* Vector3 */
        public static OpenTK.Vector3 AssimpToOpenTK(Assimp.Vector3D assimp)
        {
            return new Vector3(assimp.X, assimp.Y, assimp.Z);
        }

        // Vector2
        public static OpenTK.Vector2 AssimpToOpenTK(Assimp.Vector2D assimp)
        {
            return new Vector2(assimp.X, assimp.Y);
        }

        /* Quaternion */
        public static OpenTK.Quaternion AssimpToOpenTK(Assimp.Quaternion quaternion)
        {
            // OpenTK's constructor takes X, Y, Z, W, so W is passed last here.
            return new OpenTK.Quaternion(quaternion.X, quaternion.Y, quaternion.Z, quaternion.W);
        }

        /* Colors */
        // Color3
        public static Color4 AssimpToOpenTK(Assimp.Color3D color)
        {
            // Three-component colors get alpha 1, i.e. fully opaque.
            return new Color4(color.R, color.G, color.B, 1);
        }
        // Color4
        public static Color4 AssimpToOpenTK(Assimp.Color4D color)
        {
            return new Color4(color.R, color.G, color.B, color.A);
        }


    }
}
