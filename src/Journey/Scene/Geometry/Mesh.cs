using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Journey.Scene.Graphics;
using OpenTK;
using OpenTK.Graphics.OpenGL4;

namespace Journey.Scene.Geometry
{
    /// <summary>
    /// Triangles in a vertex array object on the GPU, with their textures.
    /// </summary>
    public class Mesh
    {
        /// <summary>
        /// Sequential layout keeps the field order that the attribute offsets in the constructor
        /// assume. That is 14 floats, or 56 bytes per vertex.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Vertex
        {
            public Vector3 position;
            public Vector3 normal;
            public Vector3 color;
            public Vector2 uv;
            public Vector3 tangent;
        }

        public int vao;

        public List<int> Indices { get; set; }

        public Texture TextureDiffuse1 { get; set; }
        public Texture TextureNormals1 { get; set; }
        public Texture TextureHeight1 { get; set; }

        public Vector4 colorDiffuse;

        /// <summary>
        /// Uploads vertices and indices into a new VAO; needs a current GL context.
        /// Attributes: 0 position, 1 normal, 2 color, 3 uv, 4 tangent.
        /// </summary>
        public Mesh(List<Vertex> vertices, List<int> indices)
        {
            Indices = indices;
            int stride = Marshal.SizeOf(typeof(Vertex));
            vao = GL.GenVertexArray();
            GL.BindVertexArray(vao);

            GL.BindBuffer(BufferTarget.ArrayBuffer, GL.GenBuffer());
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(vertices.Count * stride), vertices.ToArray(), BufferUsageHint.StaticDraw);
            // The element buffer binding is stored in the bound VAO, so it must happen while vao
            // is bound.
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, GL.GenBuffer());
            GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(indices.Count * sizeof(int)), indices.ToArray(), BufferUsageHint.StaticDraw);

            // These sizes must follow the Vertex fields in order. The offsets come out as 0, 12,
            // 24, 36 and 44 bytes.
            int[] sizes = { 3, 3, 3, 2, 3 };
            int offset = 0;
            for (int i = 0; i < sizes.Length; i++)
            {
                GL.EnableVertexAttribArray(i);
                GL.VertexAttribPointer(i, sizes[i], VertexAttribPointerType.Float, false, stride, offset);
                offset += sizes[i] * sizeof(float);
            }
            // Unbinding the VAO keeps later buffer binds from changing it.
            GL.BindVertexArray(0);
        }
    }
}
