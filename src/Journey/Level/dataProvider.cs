/*
 * Declares how a level obtains its loaded models and their texture manager, plus a delegate type
 * that wraps models into game objects.
 */
using System.Collections.Generic;
using Journey.Scene;
using Journey.Scene.Geometry;
using OpenTK;
using Journey.Scene.Graphics;

namespace Journey.Level
{
    public interface DataProvider
    {
        List<Model> loadGameModels();
        TextureManager loadTextureManager();
    }

    // Makes things easier for decoupled classes...
    internal delegate List<GameObject> WrapModelsDelegate(List<Model> models);
}
