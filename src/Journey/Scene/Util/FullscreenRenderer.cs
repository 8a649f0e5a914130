using Journey.Scene.Geometry;
using Journey.Scene.Graphics;
using OpenTK;
using OpenTK.Graphics.OpenGL4;

namespace Journey.Scene.Util
{
    internal class FullscreenRenderer
    {
        /// <summary>
        /// The quad which is rendered fullscreen
        /// </summary>
        private Quad fullscreenQuad;

        /// <summary>
        /// The shader used for the fullscreen rendering
        /// </summary>
        private Shader fullscreenShader;

        private Matrix4 modelMatrix;

        private Matrix4 scale;

        private float heightcrop;

        public FullscreenRenderer()
        {
            fullscreenQuad = new Quad();
            fullscreenShader = new Shader("./Shader/fullscreen.vert", "./Shader/fullscreen.frag");
            modelMatrix = Matrix4.Identity;
            // The half scale lets the four corner methods draw into one quadrant each.
            scale = Matrix4.CreateScale(0.5f);
            // The shader receives 1 here until RenderAt is called.
            heightcrop = 1;
        }

        /// <summary>
        /// Render a texture at this position and with this size to a part of the screen.
        /// </summary>
        /// <param name="textureHandle"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="heightcrop"></param>
        public void RenderAt(uint textureHandle, float x, float y, float width, float heightcrop = 1f)
        {
            // OpenTK applies the translation first and then the uniform scale, so a quad vertex v
            // ends at v·width + width − 1 + 2x. For a −1..1 quad this spans 2x − 1 to 2x − 1 +
            // 2·width in NDC. For example, x = 0.5 and width = 0.5 give 0 to 1, the right half. Y
            // works the same way, and width must be nonzero.
            modelMatrix = Matrix4.CreateTranslation(-1.0f / width + 1 + 2 / width * x, -1.0f / width + 1 + 2 / width * y, 0)
                * Matrix4.CreateScale(width);
            // The value stays in the field, so later RenderFullscreen or corner calls send it to
            // the shader too.
            this.heightcrop = heightcrop;
            Render(textureHandle);
        }

        /// <summary>
        /// Analogue to Render at, but with a pre-defined CameraRenderLayout
        /// </summary>
        /// <param name="textureHandle"></param>
        /// <param name="cameraRenderLayout"></param>
        internal void RenderWith(uint textureHandle, CameraRenderLayout cameraRenderLayout)
        {
            RenderAt(textureHandle, cameraRenderLayout.X, cameraRenderLayout.Y, cameraRenderLayout.Width, cameraRenderLayout.HeightScale);
        }

        public void RenderFullscreen(uint textureHandle)
        {
            // Identity leaves the quad at its own coordinates. Heightcrop keeps whatever value it
            // had last.
            modelMatrix = Matrix4.Identity;
            Render(textureHandle);
        }

        /// <summary>
        /// Render to the upper left corner of the viewport
        /// </summary>
        /// <param name="textureHandle"></param>
        public void RenderTopLeft(uint textureHandle)
        {
            // A vertex v becomes (v + (−1, 1))·0.5, so a −1..1 quad covers x −1..0 and y 0..1, the
            // top-left quadrant. The other corner methods differ only in the signs.
            modelMatrix = Matrix4.CreateTranslation(-1.0f, 1.0f, 0) * scale;
            Render(textureHandle);
        }

        /// <summary>
        /// Render to the upper right corner of the viewport
        /// </summary>
        /// <param name="textureHandle"></param>
        public void RenderTopRight(uint textureHandle)
        {
            modelMatrix = Matrix4.CreateTranslation(1.0f, 1.0f, 0) * scale;
            Render(textureHandle);
        }

        /// <summary>
        /// Render to the lower left corner of the viewport
        /// </summary>
        /// <param name="textureHandle"></param>
        public void RenderBottomLeft(uint textureHandle)
        {
            modelMatrix = Matrix4.CreateTranslation(-1.0f, -1.0f, 0) * scale;
            Render(textureHandle);
        }

        /// <summary>
        /// Render to the lower right corner of the viewport
        /// </summary>
        /// <param name="textureHandle"></param>
        public void RenderBottomRight(uint textureHandle)
        {
            modelMatrix = Matrix4.CreateTranslation(1.0f, -1.0f, 0) * scale;
            Render(textureHandle);
        }

        /// <summary>
        /// Clear buffer bits so that we can again draw to the next layer
        /// </summary>
        public void Clear()
        {
            // Clear color and depth buffer
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        private void Render(uint textureHandle)
        {
            fullscreenShader.UseShader();
            GL.BindVertexArray(fullscreenQuad.Vao);

            // Locations 1, 3 and 2 must match the fullscreen shader: the model matrix, heightcrop,
            // and the sampler on unit 0.
            GL.UniformMatrix4(1, false, ref modelMatrix);
            GL.Uniform1(3, heightcrop);
            GL.Uniform1(2, 0);
            GL.ActiveTexture(TextureUnit.Texture0);
            GL.BindTexture(TextureTarget.Texture2D, textureHandle);


            // Six vertices make two triangles, so the quad's vertex array must hold at least six.
            GL.DrawArrays(PrimitiveType.Triangles, 0, 6);
            GL.BindVertexArray(0);
        }
    }
}
