using System.Linq;


/// <summary>
/// This class is used for specifying the rendering layout of a camera in the scene, i.e. defining where the output of the camera should be displayed on the screen.
/// </summary>
public class CameraRenderLayout
{
    /// <summary>
    /// X is measured from the left, each pixel of the window measures 1.0.
    /// The camera layout can exceed the window borders, even being only partly visible.
    /// </summary>
    public float X { get; set; }

    /// <summary>
    /// Y is measured from the bottom, each pixel of the window measures 1.0.
    /// The camera layout can exceed the window borders, even being only partly visible.
    /// </summary>
    public float Y { get; set; }

    /// <summary>
    /// The width of the camera view plane in pixels.
    /// </summary>
    public float Width { get; set; }

    /// <summary>
    /// The height scale describes the relation between width of the view plane and its height.
    /// 0 means 1:0 (landscape), 1 means 1:1 (square) and 1 means 0:1 (portrait).
    /// </summary>
    public float HeightScale { get; set; }


    /// <summary>
    /// Create a new CameraRenderLayout.
    /// </summary>
    /// <param name="x">X is measured from the left, each pixel of the window measures 1.0. The camera layout can exceed the window borders, even being only partly visible.</param>
    /// <param name="y">Y is measured from the bottom, each pixel of the window measures 1.0. The camera layout can exceed the window borders, even being only partly visible.</param>
    /// <param name="width">The width of the camera view plane in pixels.</param>
    /// <param name="heightScale">The height scale describes the relation between width of the view plane and its height. 0 means 1:0 (landscape), 1 means 1:1 (square) and 1 means 0:1 (portrait).</param>
    public CameraRenderLayout(float x=0, float y = 0, float width=1f, float heightScale = 1f)
    {
        // SceneLoader uses the defaults x = 0, y = 0, width = 1, heightScale = 1 when a camera
        // node name gives no value. FullscreenRenderer.RenderAt places a −1..1 quad from 2x − 1 to
        // 2x − 1 + 2·width. So the defaults cover the whole viewport, and x = 0.5 with width = 0.5
        // covers the right half.
        X = x;
        Y = y;
        Width = width;
        HeightScale = heightScale;
    }
}
