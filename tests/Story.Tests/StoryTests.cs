/*
 * Tests the scene loader, the keyframe animator, level switching, one rendered frame, and the
 * parser that reads numbers from names in a small OpenTK game. Tests that need GL open a
 * GameWindow so that a context exists. MakeStory builds a temporary working directory with the
 * Shader folder and one copy of the placeholder level for each name, then changes into it; Dispose
 * changes back and deletes it. The tests run one at a time because they share the process's
 * current directory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Journey.Level;
using Journey.Scene.Geometry;
using Journey.Scene.Graphics;
using Journey.Scene.Util;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL4;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Story.Tests
{
    // GL tests run under Xvfb: each opens its own window, whose context is current on the test's thread.
    public class StoryTests : IDisposable
    {
        /// <summary>
        /// Set by MakeStory; it stays null in tests that need no files, and Dispose checks for that
        /// before deleting.
        /// </summary>
        string dir;

        /// <summary>
        /// The test assembly's folder, from which Shader and Story/01 are copied.
        /// </summary>
        static readonly string Base = Path.GetDirectoryName(typeof(StoryTests).Assembly.Location);

        /// <summary>
        /// An 800×600 window with 32-bit colour, 24-bit depth, no stencil and 4 samples.
        /// </summary>
        static GameWindow Window() { return new GameWindow(800, 600, new GraphicsMode(32, 24, 0, 4)); }

        /// <summary>A working directory with ./Shader and a ./Story of copies of the placeholder level.</summary>
        string MakeStory(params string[] levels)
        {
            // A random name under the temp folder keeps each test's files apart.
            dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Copy(Path.Combine(Base, "Shader"), Path.Combine(dir, "Shader"));
            foreach (string level in levels) Copy(Path.Combine(Base, "Story", "01"), Path.Combine(dir, "Story", level));
            // The game finds Shader and Story relative to the current directory.
            Directory.SetCurrentDirectory(dir);
            return dir;
        }

        public void Dispose()
        {
            // The current directory is moved out of the temporary folder before that folder is
            // deleted.
            Directory.SetCurrentDirectory(Base);
            if (dir != null) Directory.Delete(dir, true);
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Only files are copied, not subfolders; File.Copy throws if the target exists, so the
            // level names must differ.
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }

        [Fact]
        public void SceneLoadsModelsCameraLayoutLightsAndKeys()
        {
            string path = Path.Combine(MakeStory("01"), "Story", "01", "scene.dae");
            // The camera is renamed so that its layout comes from the name: x0c5, y0c25 and
            // width0c5 give 0.5, 0.25 and 0.5, as asserted below.
            File.WriteAllText(path, File.ReadAllText(path).Replace("camera_x0_y0_width1", "camera_x0c5_y0c25_width0c5"));
            using (Window())
            {
                List<Model> models = SceneLoader.loadScene(path, new TextureManager());

                Assert.Equal(new[] { "camera_x0c5_y0c25_width0c5", "lamp", "cube" }, models.Select(m => m.Name));
                CameraRenderLayout layout = models[0].Camera.CameraRenderLayout;
                // The name has no key for HeightScale, so HeightScale is expected to be 1.
                Assert.Equal(new[] { 0.5f, 0.25f, 0.5f, 1f }, new[] { layout.X, layout.Y, layout.Width, layout.HeightScale });
                Light light = Assert.Single(models[1].Lights);
                Assert.Equal(Light.LightSource.Point, light.LightSourceType);
                Assert.Equal(new Vector3(2, 3, 5), light.WorldPosition);
                Mesh mesh = Assert.Single(models[2].Meshes);
                // 36 indices are the cube's 12 triangles of 3 indices each.
                Assert.Equal(36, mesh.Indices.Count);
                Assert.EndsWith("blank.png", mesh.TextureDiffuse1.FilePath);
                var keys = Assert.Single(models[2].Animations).PositionKeys;
                Assert.Equal(new[] { 0.0, 4000.0 }, keys.Select(k => k.Item1));
                Assert.Equal(new Vector3(1.5f, 0, 0), keys[1].Item2);
                // Replacing the point tag with directional makes the lamp a Sun source when the
                // scene is loaded again.
                File.WriteAllText(path, File.ReadAllText(path).Replace("point>", "directional>"));
                Assert.Equal(Light.LightSource.Sun, Assert.Single(SceneLoader.loadScene(path, new TextureManager())[1].Lights).LightSourceType);
            }
        }

        [Fact]
        public void AnimatorInterpolatesBetweenKeysAndHoldsTheLast()
        {
            var positions = new List<Tuple<double, Vector3>> { Tuple.Create(0.0, Vector3.Zero), Tuple.Create(1000.0, new Vector3(2, 0, 0)) };
            var animator = new KeyFrameAnimator(new KeyframeAnimation(positions, new List<Tuple<double, Quaternion>>(), new List<Tuple<double, Vector3>>()));

            // Keys are in milliseconds and Update takes seconds: 0.5 s is 500 of 1000 ms, halfway,
            // which gives (1,0,0). The next Update adds 1.0 s, reaching 1.5 s, past the last key,
            // so the last position is held.
            animator.Update(0.5);
            Assert.Equal(new Vector3(1, 0, 0), animator.AnimationMatrix().ExtractTranslation());
            Assert.False(animator.AllFinished());
            animator.Update(1.0);
            Assert.Equal(new Vector3(2, 0, 0), animator.AnimationMatrix().ExtractTranslation());
            Assert.True(animator.AllFinished());
        }

        [Fact]
        public void FinishedLevelSwitchesToTheNext()
        {
            MakeStory("01", "02");
            using (Window())
            {
                var gameManager = new GameManager(new Size(800, 600));
                // CurrentLevelIndex is not public, so it is read through reflection.
                PropertyInfo index = typeof(GameManager).GetProperty("CurrentLevelIndex", BindingFlags.NonPublic | BindingFlags.Instance);

                // After 1 s level 01 is still running; 4 s more passes the cube's last key at 4000
                // ms, and the manager moves on to level 02.
                gameManager.Update(1);
                Assert.Equal(0, index.GetValue(gameManager));
                gameManager.Update(4);
                Assert.Equal(1, index.GetValue(gameManager));
            }
        }

        [Fact]
        public void FrameShowsTheCubeOnTheClearColour()
        {
            MakeStory("01");
            using (Window())
            {
                // GL state as Game.OnLoad sets it.
                GL.Enable(EnableCap.DepthTest);
                GL.Enable(EnableCap.CullFace);
                // One frame is drawn and saved to frame.png for checking outside GL.
                new GameManager(new Size(800, 600)).Render();
                GraphicsHelper.SaveScreenshot(800, 600, Path.Combine(dir, "frame.png"));
            }
            using (var frame = new Bitmap(Path.Combine(dir, "frame.png")))
            {
                // A corner pixel must show the black clear colour, and a pixel the cube covers
                // must not.
                Assert.Equal(Color.Black.ToArgb(), frame.GetPixel(10, 10).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), frame.GetPixel(250, 330).ToArgb());
            }
        }

        [Theory]
        [InlineData("cam_x0c25_y0_width0c5", "width", 0.5f)]
        [InlineData("cam_y0", "x", null)]
        [InlineData("cam_x1c2c3", "x", null)]
        public void ExtractFloatFromStringReadsTheNumberAfterTheKey(string name, string key, float? expected)
        {
            // The second row has no x key and the third has more than one c after x; both must
            // give null.
            Assert.Equal(expected, SceneLoader.ExtractFloatFromString(name, key));
        }

        [Fact]
        public void LevelWithoutExactlyOneSceneStopsTheLoad()
        {
            File.Delete(Path.Combine(MakeStory("01"), "Story", "01", "scene.dae"));

            // Without scene.dae the level has no scene, so the GameManager constructor must throw
            // FileLoadException.
            Assert.Throws<FileLoadException>(() => new GameManager(new Size(800, 600)));
        }
    }
}
