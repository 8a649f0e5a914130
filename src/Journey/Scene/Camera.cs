using System.Drawing;
using OpenTK;

namespace Journey.Scene
{
    /// <summary>
    /// Camera in 3D space.
    /// Contains rendering layout info i.e. on which part of the screen to display the output of this camera
    /// </summary>
    public class Camera
    {

        private float FarPlane { get; set; }

        private float Fov { get; set; }

        private float NearPlane { get; set; }

        public CameraRenderLayout CameraRenderLayout { get; set; }
        private Vector3 direction;
        private Vector3 position;
        private Vector3 up;

        /// <summary>
        /// Both matrices stay all zero until GenerateViewAndProjection runs.
        /// </summary>
        internal Matrix4 viewMatrix;
        internal Matrix4 projectionMatrix;

        public Camera(Vector3 direction,
                      float farPlane,
                      float fov,
                      float nearPlane,
                      Vector3 position,
                      Vector3 up,
                      CameraRenderLayout cameraRenderLayout = null)
        {
            this.direction = direction;
            FarPlane = farPlane;
            Fov = fov;
            NearPlane = nearPlane;
            this.position = position;
            this.up = up;
            CameraRenderLayout = cameraRenderLayout;
        }


        /// <summary>
        /// Generate the view and projection matrices for this camera. Needs to be done, if the camera moves or the window is resized
        /// </summary>
        /// <param name="size"></param>
        public void GenerateViewAndProjection(Size size)
        {
            // The camera looks along direction from position, so direction must be nonzero and not
            // parallel to up. Its length does not matter.
            viewMatrix = Matrix4.LookAt(position, position + direction, up);
            // The aspect ratio comes from the size argument, e.g. 1600×900 gives 1.78, so
            // size.Height must be nonzero. Fov is in radians. OpenTK throws for a fov outside (0,
            // π] or for a non-positive aspect, near or far.
            projectionMatrix = Matrix4.CreatePerspectiveFieldOfView(Fov, (float)size.Width / size.Height, NearPlane, FarPlane);
        }


    }
}
