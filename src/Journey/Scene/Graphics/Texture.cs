namespace Journey.Scene.Graphics
{
    /// <summary>
    /// A texture file; Id is its GL name once uploaded.
    /// </summary>
    public class Texture
    {
        public int Id { get; set; }

        public string FilePath { get; set; }
    }
}
