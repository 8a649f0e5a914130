using System;
using System.IO;
using OpenTK.Graphics.OpenGL4;

namespace Journey.Scene.Graphics
{
    /// <summary>
    /// A GL program linked from a vertex and a fragment shader file.
    /// </summary>
    internal class Shader
    {
        private int program;

        public Shader(string vertexPath, string fragmentPath)
        {
            int vertexShader = Compile(ShaderType.VertexShader, vertexPath);
            int fragmentShader = Compile(ShaderType.FragmentShader, fragmentPath);
            program = GL.CreateProgram();
            GL.AttachShader(program, vertexShader);
            GL.AttachShader(program, fragmentShader);
            GL.LinkProgram(program);
            int status;
            GL.GetProgram(program, GetProgramParameterName.LinkStatus, out status);
            // A failed link throws with GL's program info log as the message.
            if (status == 0) throw new InvalidOperationException(GL.GetProgramInfoLog(program));
            // Deleting after linking only marks the shaders; the linked program keeps working.
            GL.DeleteShader(vertexShader);
            GL.DeleteShader(fragmentShader);
        }

        public void UseShader()
        {
            GL.UseProgram(program);
        }

        private static int Compile(ShaderType type, string path)
        {
            int shader = GL.CreateShader(type);
            // A missing file throws from File.ReadAllText before any GL check runs.
            GL.ShaderSource(shader, File.ReadAllText(path));
            GL.CompileShader(shader);
            int status;
            GL.GetShader(shader, ShaderParameter.CompileStatus, out status);
            // The message starts with the path, so it shows which of the two files failed.
            if (status == 0) throw new InvalidOperationException(path + ": " + GL.GetShaderInfoLog(shader));
            return shader;
        }
    }
}
