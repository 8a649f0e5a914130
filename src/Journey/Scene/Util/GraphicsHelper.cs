using System.Drawing;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
using PixelFormat = OpenTK.Graphics.OpenGL4.PixelFormat;

namespace Journey.Scene.Util
{
    internal static class GraphicsHelper
    {
        /// <summary>
        /// This is another very possibly evil thing I found on stack overflow.
        /// Not sure if we need it at all, but it's fun ;)
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private static Bitmap GrabScreenshot(int width, int height)
        {
            // Reading pixels needs a current GL context on this thread.
            if (GraphicsContext.CurrentContext == null)
                throw new GraphicsContextMissingException();

            var screenshot = new Bitmap(width, height);
            BitmapData data =
                screenshot.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // BGR bytes line up with Format24bppRgb because GDI+ stores that format as B, G, R.
            // GDI+ also pads rows to 4 bytes, which matches GL's default pack alignment of 4.
            GL.ReadPixels(0, 0, width, height, PixelFormat.Bgr,
                          PixelType.UnsignedByte, data.Scan0);
            screenshot.UnlockBits(data);
            // GL returns rows starting from the bottom. A 180° turn plus an X flip equals a
            // vertical flip, which puts the top row first.
            screenshot.RotateFlip(RotateFlipType.Rotate180FlipX);
            return screenshot;
        }

        public static void SaveScreenshot(int width, int height, string filename)
        {
            using (var screenshot = GrabScreenshot(width, height))
                screenshot.Save(filename);
        }
    }
    
}
