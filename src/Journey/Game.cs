/*
 * Runs the application window. It reads the window size, fullscreen mode and target frequencies
 * from the app settings, and sets OpenGL state once the context exists. It then passes each update
 * tick and each render tick to one GameManager, which OnLoad must create before the first frame.
 * Resizing resets the viewport, and Escape closes the window.
 */
using System;
using System.Configuration;
using System.Drawing;
using Journey.Level;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
using OpenTK.Input;

namespace Journey
{
    class Game : GameWindow
    {
        private Scene.Geometry.Model model;
        private GameManager gameManager;

        /// <summary>
        /// The base window opens at 800x600 with 32-bit color, a 24-bit depth buffer, no stencil
        /// and 4 samples for multisampling, and is then resized to the configured client size.
        /// </summary>
        public Game() : base(800, 600, new GraphicsMode(32, 24, 0, 4))
        {
            // A missing setting converts to 0 (or to false for the fullscreen flag), so a config
            // without these keys yields a zero-sized client area.
            int windowWidth = Convert.ToInt32(ConfigurationManager.AppSettings["windowWidth"]);
            int windowHeight = Convert.ToInt32(ConfigurationManager.AppSettings["windowHeight"]);
            bool fullscreen = Convert.ToBoolean(ConfigurationManager.AppSettings["fullscreen"]);
            int renderFrequency = Convert.ToInt32(ConfigurationManager.AppSettings["renderFrequency"]);
            int updateFrequency = Convert.ToInt32(ConfigurationManager.AppSettings["updateFrequency"]);

            ClientSize = new Size(windowWidth, windowHeight);
            // The target render and update frequencies are applied only in fullscreen mode;
            // windowed mode keeps the base window's defaults.
            if (fullscreen)
            {
                WindowState = WindowState.Fullscreen;
                TargetRenderFrequency = renderFrequency;
                TargetUpdateFrequency = updateFrequency;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Title = ConfigurationManager.AppSettings["windowName"];

            GL.ClearColor(0.0f, 0.0f, 0.0f, 1.0f);
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.CullFace);
            // The manager receives the window size and needs a live GL context, so it is created
            // here and not in the constructor.
            gameManager = new GameManager(Size);


        }

        protected override void OnUpdateFrame(FrameEventArgs e)
        {
            base.OnUpdateFrame(e);

            gameManager.Update(e.Time);
            // The window name fills the {0} slot and the rounded rate is appended, giving for
            // example "name @ 59.8fps".
            Title = String.Format("{0} @ " + Math.Round(RenderFrequency, 1) + "fps", ConfigurationManager.AppSettings["windowName"]);
        }

        protected override void OnRenderFrame(FrameEventArgs e)
        {
            base.OnRenderFrame(e);

            gameManager.Render();

            SwapBuffers();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            GL.Viewport(this.ClientRectangle);
        }

        protected override void OnKeyDown(KeyboardKeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key.Equals(Key.Escape))
            {
                Close();
            }
        }
    }
}
