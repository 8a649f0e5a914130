using OpenTK;
using OpenTK.Graphics;

namespace Journey.Scene.Geometry
{
    /// <summary>
    /// A light of the scene; WorldPosition is where the renderer places it.
    /// </summary>
    public class Light
    {
        public enum LightSource { Point, Sun, Spot, Hemi, Area }

        public string Name { get; set; }
        public LightSource LightSourceType { get; set; }
        public float AngleInnerCone { get; set; }
        public float AngleOuterCone { get; set; }
        public float AttenuationConstant { get; set; }
        public float AttenuationLinear { get; set; }
        public float AttenuationQuadratic { get; set; }
        public Color4 ColorAmbient { get; set; }
        /// <summary>
        /// RenderingPipeline reads WorldPosition, the RGB of ColorDiffuse and the three attenuation
        /// terms. Alpha is dropped there, and Position is not used for drawing.
        /// </summary>
        public Color4 ColorDiffuse { get; set; }
        public Color4 ColorSpecular { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 WorldPosition { get; set; }
        public Vector3 Direction { get; set; }
        public bool CastShadow { get; set; }
        public Matrix4 modelMatrix;
    }
}
