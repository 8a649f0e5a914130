using OpenTK;
using OpenTK.Graphics.OpenGL4;
using Journey.Scene.Geometry;

namespace Journey.Scene
{
    internal class GameObject
    {
        internal Geometry.Model Model { get; set; }

        internal KeyFrameAnimator Animator { get; set; }

        public GameObject(Geometry.Model model)
        {
            Model = model;
            // Only the first animation drives the model. Any others are kept but never played.
            if (model.Animations != null && model.Animations.Count > 0)
            {
                Animator = new KeyFrameAnimator(model.Animations[0]);
            }
        }

        public void Update(double time)
        {
            if (Animator != null)
            {
                Animator.Update(time);
            }
        }

        public void Render()
        {
            RenderModel(Model);
        }

        /// <summary>
        /// Render a model; be aware: the model should have a valid model matrix associated with it
        /// </summary>
        /// <param name="model"></param>
        private void RenderModel(Geometry.Model model)
        {
            // BIND Meshes 
            foreach (Geometry.Mesh mesh in model.Meshes)
            {
                /* Draw mesh */
                GL.BindVertexArray(mesh.vao);
                // The sampler at location 4 reads texture unit 0, where the diffuse texture is
                // bound next. Every mesh needs TextureDiffuse1 set, because its Id is read here
                // without a check.
                GL.Uniform1(4, 0);

                // Diffuse Texture
                GL.ActiveTexture(TextureUnit.Texture0);
                GL.BindTexture(TextureTarget.Texture2D, (uint)mesh.TextureDiffuse1.Id);

                // send model-to-world matrix to shader
                Matrix4 modelMatrix = model.modelMatrix;

                // The animation matrix replaces the model matrix entirely; it is not multiplied
                // with it.
                if (Animator != null)
                {
                    modelMatrix = Animator.AnimationMatrix();
                }

                // Location 1 must match the model-matrix uniform in the shader the caller has
                // bound. Passing false means GL does not transpose the matrix.
                GL.UniformMatrix4(1, false, ref modelMatrix);

                // Draw all vertices with indices
                GL.DrawElements(PrimitiveType.Triangles, mesh.Indices.Count, DrawElementsType.UnsignedInt, System.IntPtr.Zero);

                // Unbind vao of mesh
                GL.BindVertexArray(0);
            }
        }

        public Matrix4 GetFullModelMatrix()
        {
            // This makes the same choice as RenderModel, so callers get the matrix the model is
            // drawn with.
            if (Animator == null) return Model.modelMatrix;
            return Animator.AnimationMatrix();
        }
    }
}
