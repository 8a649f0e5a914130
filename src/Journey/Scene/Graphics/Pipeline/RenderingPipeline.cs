using System;
using System.Collections.Generic;
using Journey.Level;
using Journey.Scene.Geometry;
using Journey.Scene.Util;
using OpenTK;
using OpenTK.Graphics.OpenGL4;

namespace Journey.Scene.Graphics.Pipeline
{
    /// <summary>
    /// Draws the game objects once per camera into that camera's texture, then puts each
    /// texture on screen at its CameraRenderLayout. Glow, environment and parallax mapping
    /// draw as plain textured meshes.
    /// </summary>
    internal class RenderingPipeline
    {
        // Uniform locations of scene.vert/scene.frag; 1 (model) and 4 (sampler) are set by GameObject.
        private const int ViewLocation = 2, ProjectionLocation = 3, TextureOnlyLocation = 5;
        /// <summary>
        /// Each array base is 8 above the one before it, which leaves room for 8 lights per array.
        /// A MaxLights above 8 would write into the next array.
        /// </summary>
        private const int LightCountLocation = 7, LightPositionLocation = 8, LightColorLocation = 16, LightAttenuationLocation = 24;

        private int width;
        private int height;
        private int[] framebuffers;
        private int[] cameraTextures;
        private Shader sceneShader;
        private FullscreenRenderer fullscreenRenderer;

        /// <summary>
        /// This needs a current GL context. Each camera index gets one colour texture and one depth
        /// renderbuffer of width x height.
        /// </summary>
        internal RenderingPipeline(int cameraCount, int width, int height)
        {
            this.width = width;
            this.height = height;
            sceneShader = new Shader("./Shader/scene.vert", "./Shader/scene.frag");
            fullscreenRenderer = new FullscreenRenderer();

            framebuffers = new int[cameraCount];
            cameraTextures = new int[cameraCount];
            for (int i = 0; i < cameraCount; i++)
            {
                cameraTextures[i] = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, cameraTextures[i]);
                // IntPtr.Zero allocates the storage without uploading any pixels.
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba8, width, height, 0, OpenTK.Graphics.OpenGL4.PixelFormat.Rgba, PixelType.UnsignedByte, IntPtr.Zero);
                // There are no mipmaps, so a non-mipmap min filter is needed. Without it the
                // texture is incomplete and samples as black.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);

                framebuffers[i] = GL.GenFramebuffer();
                GL.BindFramebuffer(FramebufferTarget.Framebuffer, framebuffers[i]);
                GL.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, cameraTextures[i], 0);
                int depthBuffer = GL.GenRenderbuffer();
                GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, depthBuffer);
                GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.DepthComponent24, width, height);
                GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthAttachment, RenderbufferTarget.Renderbuffer, depthBuffer);
            }
            GL.BindTexture(TextureTarget.Texture2D, 0);
            // Framebuffer 0 is left bound so that later drawing goes to the window.
            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
        }

        /// <summary>
        /// cameraObjects[i] draws into framebuffers[i]. More cameras than the count given to the
        /// constructor would index past the arrays.
        /// </summary>
        internal void Render(List<GameObject> gameObjects, List<Light> lights, List<GameObject> cameraObjects)
        {
            // The window's viewport, as Game set it, is restored for drawing the camera textures.
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);

            // Lights past AbstractLevel.MaxLights are ignored, and list order decides which ones
            // are kept.
            int lightCount = Math.Min(lights.Count, AbstractLevel.MaxLights);

            for (int i = 0; i < cameraObjects.Count; i++)
            {
                Camera camera = cameraObjects[i].Model.Camera;
                GL.BindFramebuffer(FramebufferTarget.Framebuffer, framebuffers[i]);
                // The camera textures are width x height, which can differ from the window
                // viewport.
                GL.Viewport(0, 0, width, height);
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

                sceneShader.UseShader();
                // Assimp's Collada cameras sit at their node's origin, so the node's inverse comes first.
                Matrix4 view = Matrix4.Invert(cameraObjects[i].GetFullModelMatrix()) * camera.viewMatrix;
                GL.UniformMatrix4(ViewLocation, false, ref view);
                GL.UniformMatrix4(ProjectionLocation, false, ref camera.projectionMatrix);
                GL.Uniform1(LightCountLocation, lightCount);
                for (int l = 0; l < lightCount; l++)
                {
                    GL.Uniform3(LightPositionLocation + l, lights[l].WorldPosition);
                    GL.Uniform3(LightColorLocation + l, lights[l].ColorDiffuse.R, lights[l].ColorDiffuse.G, lights[l].ColorDiffuse.B);
                    GL.Uniform3(LightAttenuationLocation + l, lights[l].AttenuationConstant, lights[l].AttenuationLinear, lights[l].AttenuationQuadratic);
                }

                foreach (GameObject gameObject in gameObjects)
                {
                    int instructions = gameObject.Model.Instructions;
                    // This is set per object, because the program stays bound across all of them.
                    GL.Uniform1(TextureOnlyLocation, (instructions & Model.RENDER_TEXTURE_ONLY) != 0 ? 1 : 0);
                    gameObject.Render();
                }
            }

            GL.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
            GL.Viewport(viewport[0], viewport[1], viewport[2], viewport[3]);
            fullscreenRenderer.Clear();
            // With depth testing off, each camera texture draws over the cleared window. It is
            // turned back on for the next frame's scene pass.
            GL.Disable(EnableCap.DepthTest);
            for (int i = 0; i < cameraObjects.Count; i++)
            {
                fullscreenRenderer.RenderWith((uint)cameraTextures[i], cameraObjects[i].Model.Camera.CameraRenderLayout);
            }
            GL.Enable(EnableCap.DepthTest);
        }
    }
}
