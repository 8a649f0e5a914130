using System.Collections.Generic;
using OpenTK;

namespace Journey.Scene.Geometry
{
    /// <summary>
    /// A node of a scene: its meshes, camera, lights, animations and child models.
    /// </summary>
    public class Model
    {
        public const int RENDER_TEXTURE_ONLY = 1;
        public const int GLOWS = 2;
        public const int ENVIRONMENT_MAPPING = 4;
        public const int NO_AMBIENT = 8;
        public const int PARALLAX_OCCLUSION_MAPPING = 16;

        public string Name { get; set; }

        /// <summary>
        /// Render flags, a combination of the constants above.
        /// </summary>
        public int Instructions { get; set; }

        public Camera Camera { get; set; }

        /// <summary>
        /// Local transform in OpenTK order; a field, so it can be transposed in place.
        /// </summary>
        public Matrix4 modelMatrix;

        public List<Mesh> Meshes { get; set; } = new List<Mesh>();
        public List<Light> Lights { get; set; } = new List<Light>();
        public List<Model> Children { get; set; } = new List<Model>();
        public List<KeyframeAnimation> Animations { get; set; } = new List<KeyframeAnimation>();
    }
}
