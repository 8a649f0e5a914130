using System;
using System.Collections.Generic;
using System.Linq;
using Journey.Scene;
using Journey.Scene.Geometry;
using Journey.Scene.Graphics.Pipeline;
using Journey.Scene.Util;
using OpenTK;
using Journey.Scene.Graphics;
using System.Drawing;
using OpenTK.Graphics;
using System.IO;
using static Journey.Level.AbstractLevel;

namespace Journey.Level
{   
    internal class GameManager
    {
        private int CurrentLevelIndex { get; set; }
        private List<AbstractLevel> levels { get; set; }
        /// <summary>
        /// True only when the last level is active and finished; earlier finished levels trigger a
        /// switch instead.
        /// </summary>
        private bool isFinished() { 
            return CurrentLevelIndex == levels.Count -1 && levels[CurrentLevelIndex].Finished;
        }
        private Size size;

        public GameManager(Size size)
        {
            this.size = size;

            this.CurrentLevelIndex = 0;
            this.levels = new List<AbstractLevel>(); // List of levels is filled in order (0..n) when files are loaded.

            // Story structure: ./Story/<Level-Folder>/{scene.dae, p1.wav, ..., light.png, ...}

            #region Loading levels

            string storyPath = "./Story";
            string sceneExtension = "dae";
            string musicExtension = "wav";
            
            // Folder names decide level order, since ordinal sort makes "10" come before "2", so
            // numbered folders need zero padding.
            string[] levelDirs = Directory.GetDirectories(storyPath);
            Array.Sort(levelDirs, (String x, String y)=>string.Compare(x,y));
            foreach(string levelDir in levelDirs) // List of levels is filled in order (0..n). First path in ./Story/ is loaded first and added at levels[0], etc..
            {
                string[] scenePaths = Directory.GetFiles(levelDir, "*." + sceneExtension);
                // A level folder with zero or several scene files aborts the whole game load, not
                // only that level.
                if (scenePaths.Length != 1) { throw new FileLoadException(String.Format("Not exactly one scene file in '{0}' with extension '{1}'. Found: {2}.", levelDir, sceneExtension, scenePaths.Length)); }

                DataProvider dataProvider = new ModelDataProvider(scenePaths[0]);

                List<TimedMusic> timedMusics = new List<TimedMusic>();
                foreach (string music in Directory.GetFiles(levelDir, "*." + musicExtension))
                {
                    
                    // A clip with no "start" value in its path begins at time zero.
                    float start = SceneLoader.ExtractFloatFromString(music, "start") ?? 0f;
                    // A clip with no "stop" value keeps playing to the end of the level.
                    float stop  = SceneLoader.ExtractFloatFromString(music, "stop") ?? float.MaxValue;

                    timedMusics.Add(new TimedMusic(music, start, stop));
                }

                AbstractLevel level = new OurTimedLevel(dataProvider, timedMusics, size);

                levels.Add(level);
            }

            //background music
            foreach(string music in Directory.GetFiles(storyPath, "*." + musicExtension))
            {
                // Each background clip gets its own player and plays asynchronously; the players
                // are never kept, so nothing here stops them later.
                System.Media.SoundPlayer player = new System.Media.SoundPlayer(music);
                player.Play();
            }
            #endregion

            // Only the first level uploads textures at startup; later levels upload when the game
            // switches to them.
            levels[CurrentLevelIndex].Initialize();
        }

        private void SwitchToNextLevel()
        {
            // The next level is initialized before the previous one is disposed, so both sets of
            // textures are on the GPU for a moment.
            CurrentLevelIndex++;
            levels[CurrentLevelIndex].Initialize();

            // Always true after the increment, since the index is at least one here.
            if(CurrentLevelIndex - 1 >= 0){  levels[CurrentLevelIndex - 1].Dispose(true); }
        }

        public void Update(double time)
        {
            levels[CurrentLevelIndex].Update(time);

            // The last level stays active once finished, so a finished game keeps updating and
            // rendering its final scene instead of indexing past the list.
            if (levels[CurrentLevelIndex].Finished && !isFinished() /* In case all levels are finished, wait on game over screen */)
            {
                SwitchToNextLevel();
                isFinished();
            }
        }

        public void Render()
        {
            levels[CurrentLevelIndex].Render();
        }
    }

    /// <summary>
    /// Abstract Class Level. 
    /// Needs a datasource, which provides game objects, these will be wrapped into a GameObject
    /// so that animations and events may be added to them easily.
    /// 
    /// For rendering, the cameras of the game objects are used. At minimum one is required.
    /// Render calls are sorted by cameras.
    ///     => Quality of implementation decreases with more cameras, since for each camera 
    ///     another complete render run is required. A more ressource-friendly implementation, as
    ///     in game engines, would be deferred rendering. (Splitscreen view as special case is comparable to deferred...)
    /// 
    /// At level startup, textures are uploaded to the GPU via the textureManager.
    /// </summary>
    public abstract class AbstractLevel
    {

        /// <summary>
        /// Upper bound on lights used by the renderer; scenes with more are not trimmed here.
        /// </summary>
        public const int MaxLights = 8;

        private bool disposed = false;


        internal TextureManager textureManager;

        internal List<GameObject> GameObjects { get; set; }
        internal List<GameObject> cameraObjects; //all cameras grouped in gameobjects
        internal List<Light> Lights { get; set; } //all lights in scene

        //music list
        internal List<TimedMusic> musicFiles;

        public virtual bool Finished { get { return false; } } // children may override to make this true but left as debug functionality
        public string Name { get; set; }

        private readonly RenderingPipeline renderingPipeline; // Custom implementation -> Swappable. Dangerous mutable object -> one instance is passed to all children.
        private Size size;

        internal AbstractLevel(DataProvider dataProvider, List<TimedMusic> musicFiles, Size size, WrapModelsDelegate wrapModelDelegate = null)
        {
            this.size = size;
            this.musicFiles = musicFiles;

            wrapModelDelegate = wrapModelDelegate ?? defaultWrapModelsDelegate; // Use default wrapper if not provided.

            List<Model> loadedGameModels = dataProvider.loadGameModels();
            GameObjects = wrapModelDelegate(loadedGameModels);
            textureManager = dataProvider.loadTextureManager();


            //init cameras for world and viewports
            cameraObjects = GameObjects.FindAll(go => go.Model.Camera != null);


            // Builds an ambient-only light at each camera position, with zero diffuse and specular
            // and very high attenuation, then sets up the camera's view and projection for the
            // window size.
            foreach (var go in cameraObjects)
            {
                var worldAndCameraLight = new Light()
                {
                    AngleInnerCone = 0f,
                    AngleOuterCone = 0f,
                    AttenuationConstant = 1000f,
                    AttenuationLinear = 1000f,
                    AttenuationQuadratic = 1000f,
                    ColorAmbient = new Color4(1f, 1f, 1f, 1f),
                    ColorDiffuse = new Color4(0f, 0f, 0f, 0f),
                    ColorSpecular = new Color4(0f, 0f, 0f, 0f),
                    Position = go.Model.modelMatrix.ExtractTranslation()
                };
                worldAndCameraLight.WorldPosition = worldAndCameraLight.Position;
                worldAndCameraLight.Name = "worlds_ambient";
                worldAndCameraLight.modelMatrix = Matrix4.Identity;
                worldAndCameraLight.CastShadow = false;

                // Projection depends on the window size given at construction, so a resize is not
                // picked up afterwards.
                go.Model.Camera.GenerateViewAndProjection(size);
            }

            #region Lights
            
            //find all lights
            Lights = new List<Light>();
            
            // Lights are collected once at load time; lights added to models later are not
            // rendered.
            foreach (var model in loadedGameModels)
                Lights.AddRange(GetLights(model));
            #endregion

            // The pipeline gets one render pass per camera, so its count must match cameraObjects.
            this.renderingPipeline = new RenderingPipeline(cameraObjects.Count, size.Width, size.Height);
        }

        public void Update(double time)
        {
            foreach(GameObject go in GameObjects)
            {
                if(go.Animator != null)
                {
                    // The animator replaces the whole model matrix, discarding whatever transform
                    // the scene file gave.
                    go.Model.modelMatrix = go.Animator.AnimationMatrix();
                }

                if(go.Model.Lights != null && go.Model.Lights.Count >= 1)
                {
                    // Only the first light of a model follows its animated position; further
                    // lights keep their loaded positions.
                    go.Model.Lights[0].Position = go.Model.modelMatrix.ExtractTranslation();
                    go.Model.Lights[0].WorldPosition = go.Model.Lights[0].Position;
                }
                
            }

            GameObjects.ForEach(go => go.Update(time)); // Invoke GameObject's animator, if it exists.
            // Every clip is told the level time so it can start and stop on its own schedule.
            musicFiles.ForEach(mf => mf.Update(time));
        }

        public void Render()
        {
            renderingPipeline.Render(GameObjects, Lights, cameraObjects); //pass GameObjects, Lights and Cameras
        }

        public virtual void Initialize()
        {
            textureManager.UploadAll(); // Upload textures once at level startup
        }

        public void Dispose(bool disposing)
        {
            // Repeated calls do nothing, so textures are never unloaded twice.
            if (disposed) { return; } // Prevent frees of freed memory
            // Music is stopped even when disposing is false; only GPU textures depend on the flag.
            foreach(TimedMusic mf in musicFiles)
            {
                mf.Stop();
            }
            if (disposing)
            {
                textureManager.UnloadAll(); // Free GPU memory
            }

            disposed = true;
        }

        #region internal Static Methods

        internal static List<GameObject> defaultWrapModelsDelegate(List<Model> models)
        {
            List<GameObject> goList = new List<GameObject>();
            
            foreach(Model model in models){ goList.Add(new GameObject(model)); }
            return goList;
        }

        //get lights from meshes that are lights
        private List<Light> GetLights(Model model)
        {
            List<Light> lights = new List<Light>();
            // A light is collected only if its model has no meshes, so lights attached to visible
            // geometry are skipped while children are still searched.
            foreach (var l in model.Lights)
                if (model.Meshes.Count == 0)
                    lights.Add(l);
                

            foreach (var child in model.Children)
                lights.AddRange(GetLights(child));

            return lights;
        }
        #endregion
    }

    internal class LevelCube : AbstractLevel
    {
        /// <summary>
        /// Passes null for the music list, so Update and Dispose on this level would throw when
        /// iterating it.
        /// </summary>
        public LevelCube(DataProvider dataProvider, Size size) : base(dataProvider, null, size) { }
    }
    internal class OurTimedLevel : TimedAbstractLevel {
        public OurTimedLevel(DataProvider dataProvider, List<TimedMusic> musics, Size size) : base(dataProvider, musics, size) { }
    }
    internal class LevelCubeLoader : TimedAbstractLevel
    {
        public LevelCubeLoader(DataProvider dataProvider, Size size) : base(dataProvider, null, size) { }
    }

    public class ModelDataProvider : DataProvider
    {
        private TextureManager textureManager;
        private List<Model> models;
        public ModelDataProvider(string path)
        {
            textureManager = new TextureManager();

            // The scene is loaded here and textures are registered in this provider's manager, but
            // not uploaded until the level initializes.
            models = SceneLoader.loadScene(path, textureManager);
        }

        public List<Model> loadGameModels()
        {
            return models;
        }

        public TextureManager loadTextureManager() { return textureManager;  }
    }

    /// <summary>
    /// Abstract Class which wraps the models into TimedGameObjects for use in AbstractLevel.
    /// </summary>
    internal class TimedAbstractLevel : AbstractLevel
    {
        internal TimedAbstractLevel(DataProvider dataProvider, List<TimedMusic> musics, Size size, WrapModelsDelegate wrapModelDelegate = null) : base(dataProvider, musics, size, wrapModelDelegate) { }

        /// <summary>
        /// Objects without an animator count as finished; a level with no animators finishes on its
        /// first update.
        /// </summary>
        public override bool Finished { get { return GameObjects.All(go => go.Animator != null ? go.Animator.AllFinished() : true); } } // (Virtual) property to test if all timed animations are done.
        
    }
}
