using System;
using OpenTK.Graphics.OpenGL4;

namespace Journey.Scene.Geometry
{
    /// <summary>
    /// Two triangles over -1..1 with UVs 0..1: attribute 0 position (xy), 1 uv.
    /// </summary>
    internal class Quad
    {
        public int Vao { get; private set; }

        public Quad()
        {
            // There are four floats per vertex (x, y, u, v). Six vertices make two triangles that
            // share the corners (-1,-1) and (1,1).
            float[] vertices = { -1, -1, 0, 0, 1, -1, 1, 0, 1, 1, 1, 1, -1, -1, 0, 0, 1, 1, 1, 1, -1, 1, 0, 1 };
            Vao = GL.GenVertexArray();
            GL.BindVertexArray(Vao);
            GL.BindBuffer(BufferTarget.ArrayBuffer, GL.GenBuffer());
            GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(vertices.Length * sizeof(float)), vertices, BufferUsageHint.StaticDraw);
            GL.EnableVertexAttribArray(0);
            GL.VertexAttribPointer(0, 2, VertexAttribPointerType.Float, false, 4 * sizeof(float), 0);
            GL.EnableVertexAttribArray(1);
            // uv starts 8 bytes into each 16-byte vertex.
            GL.VertexAttribPointer(1, 2, VertexAttribPointerType.Float, false, 4 * sizeof(float), 2 * sizeof(float));
            GL.BindVertexArray(0);
        }
    }
}
