// Stand-in for the old AssimpNet managed wrapper (namespace Assimp), which can't be had here: only the members
// SceneLoader and MathConverter call, copying the scene that Debian's native libassimp5 imports (libassimp.so.5).
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Assimp
{
    /// <summary>
    /// Holds only the three flags used here, with assimp's own bit values; AssimpNet's enum names
    /// every post-processing step.
    /// </summary>
    [Flags]
    public enum PostProcessSteps { CalculateTangentSpace = 0x1, Triangulate = 0x8, FlipUVs = 0x800000 }

    public enum TextureType { Diffuse = 1, Specular = 2, Normals = 6 }

    public enum LightSourceType { Undefined = 0, Directional = 1, Point = 2, Spot = 3, Ambient = 4, Area = 5 }

    public struct Vector2D { public float X, Y; }
    public struct Vector3D { public float X, Y, Z; }
    public struct Quaternion { public float W, X, Y, Z; }
    public struct Color3D { public float R, G, B; }
    public struct Color4D { public float R, G, B, A; }
    public struct Matrix3x3 { public float A1, A2, A3, B1, B2, B3, C1, C2, C3; }
    public struct Matrix4x4 { public float A1, A2, A3, A4, B1, B2, B3, B4, C1, C2, C3, C4, D1, D2, D3, D4; }
    public struct VectorKey { public double Time; public Vector3D Value; }
    public struct QuaternionKey { public double Time; public Quaternion Value; }
    /// <summary>
    /// Carries only FilePath. AssimpNet's TextureSlot also reports type, index, mapping, UV index,
    /// blend factor, operation, wrap mode and flags, which GetTexture here passes as null pointers
    /// and drops.
    /// </summary>
    public struct TextureSlot { public string FilePath; }

    public class Face { public uint[] Indices; }

    public class Node
    {
        public string Name;
        public Matrix4x4 Transform;
        public Node[] Children;
        public int[] MeshIndices;
        public int ChildCount { get { return Children.Length; } }
        public int MeshCount { get { return MeshIndices.Length; } }

        public Node FindNode(string name)
        {
            if (Name == name) return this;
            return Children.Select(c => c.FindNode(name)).FirstOrDefault(n => n != null);
        }
    }

    public class Camera
    {
        public string Name;
        public Vector3D Position, Direction, Up;
        public float FieldOfview, ClipPlaneNear, ClipPlaneFar;
    }

    public class Light
    {
        public string Name;
        public LightSourceType LightType;
        public Vector3D Position, Direction;
        public float AttenuationConstant, AttenuationLinear, AttenuationQuadratic, AngleInnerCone, AngleOuterCone;
        public Color3D ColorDiffuse, ColorSpecular, ColorAmbient;
    }

    public class NodeAnimationChannel
    {
        public string NodeName;
        public VectorKey[] PositionKeys, ScalingKeys;
        public QuaternionKey[] RotationKeys;
        public bool HasPositionKeys { get { return PositionKeys.Length > 0; } }
        public bool HasRotationKeys { get { return RotationKeys.Length > 0; } }
        public bool HasScalingKeys { get { return ScalingKeys.Length > 0; } }
    }

    public class Animation
    {
        public NodeAnimationChannel[] NodeAnimationChannels;
        public bool HasNodeAnimations { get { return NodeAnimationChannels.Length > 0; } }
    }

    public class Mesh
    {
        public Vector3D[] Vertices, Normals, Tangents;
        public Face[] Faces;
        public int MaterialIndex;
        internal Color4D[][] colors;
        internal Vector3D[][] texCoords;
        public int VertexCount { get { return Vertices.Length; } }
        public bool HasTangentBasis { get { return Tangents != null; } }
        /// <summary>
        /// A channel outside 0 to 7 throws IndexOutOfRangeException here, because colors and
        /// texCoords hold eight entries each; AssimpNet checks the range and returns false or null.
        /// </summary>
        public bool HasVertexColors(int channel) { return colors[channel] != null; }
        public Color4D[] GetVertexColors(int channel) { return colors[channel]; }
        public bool HasTextureCoords(int channel) { return texCoords[channel] != null; }
        public Vector3D[] GetTextureCoords(int channel) { return texCoords[channel]; }
    }

    public class Material
    {
        internal IntPtr ptr;
        public bool HasColorDiffuse;
        public Color4D ColorDiffuse;

        public int GetTextureCount(TextureType type) { return (int)Native.aiGetMaterialTextureCount(ptr, (int)type); }

        public TextureSlot GetTexture(TextureType type, int index)
        {
            IntPtr path = Marshal.AllocHGlobal(1028);
            try
            {
                Native.aiGetMaterialTexture(ptr, (int)type, (uint)index, path, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                return new TextureSlot { FilePath = Native.Str(path, 0) };
            }
            finally { Marshal.FreeHGlobal(path); }
        }
    }

    public class Scene
    {
        public Node RootNode;
        public Mesh[] Meshes;
        public Material[] Materials;
        public Animation[] Animations;
        public Light[] Lights;
        public Camera[] Cameras;
        internal IntPtr ptr;
        public bool HasAnimations { get { return Animations.Length > 0; } }
        public int LightCount { get { return Lights.Length; } }
    }

    /// <summary>
    /// Imports a file with libassimp and copies the native scene into the classes above.
    /// Materials stay native until the importer is disposed.
    /// </summary>
    public class AssimpImporter : IDisposable
    {
        private Scene scene;

        public Scene ImportFile(string file, PostProcessSteps steps)
        {
            IntPtr s = Native.aiImportFile(file, (uint)steps);
            // A failed import throws InvalidOperationException carrying libassimp's error text,
            // where AssimpNet throws its own AssimpException, so a catch written for that type
            // won't see it.
            if (s == IntPtr.Zero) throw new InvalidOperationException("Assimp: " + Marshal.PtrToStringAnsi(Native.aiGetErrorString()));
            scene = new Scene
            {
                ptr = s,
                RootNode = Native.ReadNode(Marshal.ReadIntPtr(s, 8)),
                Meshes = Native.Each(s, 16, 24, Native.ReadMesh),
                Materials = Native.Each(s, 32, 40, Native.ReadMaterial),
                Animations = Native.Each(s, 48, 56, a => new Animation { NodeAnimationChannels = Native.Each(a, 1048, 1056, Native.ReadChannel) }),
                Lights = Native.Each(s, 80, 88, Native.ReadLight),
                Cameras = Native.Each(s, 96, 104, c => new Camera
                {
                    Name = Native.Str(c, 0), Position = Native.Vec(c, 1028), Up = Native.Vec(c, 1040), Direction = Native.Vec(c, 1052),
                    FieldOfview = Native.F(c, 1064), ClipPlaneNear = Native.F(c, 1068), ClipPlaneFar = Native.F(c, 1072)
                })
            };
            return scene;
        }

        public void Dispose()
        {
            if (scene != null) Native.aiReleaseImport(scene.ptr);
            scene = null;
        }
    }

    internal static class Native
    {
        const string Lib = "libassimp.so.5";
        [DllImport(Lib)] internal static extern IntPtr aiImportFile(string file, uint flags);
        [DllImport(Lib)] internal static extern void aiReleaseImport(IntPtr scene);
        [DllImport(Lib)] internal static extern IntPtr aiGetErrorString();
        [DllImport(Lib)] internal static extern uint aiGetMaterialTextureCount(IntPtr mat, int type);
        [DllImport(Lib)] internal static extern int aiGetMaterialTexture(IntPtr mat, int type, uint index, IntPtr path, IntPtr mapping, IntPtr uvIndex, IntPtr blend, IntPtr op, IntPtr mapMode, IntPtr flags);
        [DllImport(Lib)] internal static extern int aiGetMaterialColor(IntPtr mat, string key, uint type, uint index, out Color4D color);

        internal static float F(IntPtr p, int o) { return BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(p, o)), 0); }
        internal static Vector3D Vec(IntPtr p, int o) { return new Vector3D { X = F(p, o), Y = F(p, o + 4), Z = F(p, o + 8) }; }
        internal static Color3D Col(IntPtr p, int o) { return new Color3D { R = F(p, o), G = F(p, o + 4), B = F(p, o + 8) }; }

        internal static string Str(IntPtr p, int o)
        {
            byte[] bytes = new byte[Marshal.ReadInt32(p, o)];
            Marshal.Copy(p + o + 4, bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>Reads n items of size bytes from the array at p.</summary>
        internal static T[] Items<T>(IntPtr p, int n, int size, Func<IntPtr, T> read)
        {
            return Enumerable.Range(0, p == IntPtr.Zero ? 0 : n).Select(i => read(p + i * size)).ToArray();
        }

        /// <summary>Reads an array of pointers whose count is at countOffset and pointer at arrayOffset.</summary>
        internal static T[] Each<T>(IntPtr p, int countOffset, int arrayOffset, Func<IntPtr, T> read)
        {
            return Items(Marshal.ReadIntPtr(p, arrayOffset), Marshal.ReadInt32(p, countOffset), IntPtr.Size, q => read(Marshal.ReadIntPtr(q)));
        }

        internal static Node ReadNode(IntPtr n)
        {
            float[] m = new float[16];
            Marshal.Copy(n + 1028, m, 0, 16);
            return new Node
            {
                Name = Str(n, 0),
                Transform = new Matrix4x4
                {
                    A1 = m[0], A2 = m[1], A3 = m[2], A4 = m[3], B1 = m[4], B2 = m[5], B3 = m[6], B4 = m[7],
                    C1 = m[8], C2 = m[9], C3 = m[10], C4 = m[11], D1 = m[12], D2 = m[13], D3 = m[14], D4 = m[15]
                },
                Children = Each(n, 1104, 1112, ReadNode),
                MeshIndices = Items(Marshal.ReadIntPtr(n, 1128), Marshal.ReadInt32(n, 1120), 4, q => Marshal.ReadInt32(q))
            };
        }

        internal static Mesh ReadMesh(IntPtr m)
        {
            int count = Marshal.ReadInt32(m, 4);
            Func<int, Vector3D[]> vectors = o => Marshal.ReadIntPtr(m, o) == IntPtr.Zero ? null : Items(Marshal.ReadIntPtr(m, o), count, 12, q => Vec(q, 0));
            return new Mesh
            {
                Vertices = vectors(16),
                Normals = vectors(24),
                Tangents = vectors(32),
                colors = Enumerable.Range(0, 8).Select(c => Marshal.ReadIntPtr(m, 48 + c * 8) == IntPtr.Zero ? null
                    : Items(Marshal.ReadIntPtr(m, 48 + c * 8), count, 16, q => new Color4D { R = F(q, 0), G = F(q, 4), B = F(q, 8), A = F(q, 12) })).ToArray(),
                texCoords = Enumerable.Range(0, 8).Select(c => vectors(112 + c * 8)).ToArray(),
                Faces = Items(Marshal.ReadIntPtr(m, 208), Marshal.ReadInt32(m, 8), 16,
                    f => new Face { Indices = Items(Marshal.ReadIntPtr(f, 8), Marshal.ReadInt32(f, 0), 4, q => (uint)Marshal.ReadInt32(q)) }),
                MaterialIndex = Marshal.ReadInt32(m, 232)
            };
        }

        internal static Material ReadMaterial(IntPtr m)
        {
            Color4D color;
            bool has = aiGetMaterialColor(m, "$clr.diffuse", 0, 0, out color) == 0;
            return new Material { ptr = m, HasColorDiffuse = has, ColorDiffuse = color };
        }

        internal static NodeAnimationChannel ReadChannel(IntPtr c)
        {
            Func<int, int, VectorKey[]> keys = (n, o) => Items(Marshal.ReadIntPtr(c, o), Marshal.ReadInt32(c, n), 24,
                q => new VectorKey { Time = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(q)), Value = Vec(q, 8) });
            return new NodeAnimationChannel
            {
                NodeName = Str(c, 0),
                PositionKeys = keys(1028, 1032),
                ScalingKeys = keys(1056, 1064),
                RotationKeys = Items(Marshal.ReadIntPtr(c, 1048), Marshal.ReadInt32(c, 1040), 24, q => new QuaternionKey
                {
                    Time = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(q)),
                    Value = new Quaternion { W = F(q, 8), X = F(q, 12), Y = F(q, 16), Z = F(q, 20) }
                })
            };
        }

        internal static Light ReadLight(IntPtr l)
        {
            return new Light
            {
                Name = Str(l, 0), LightType = (LightSourceType)Marshal.ReadInt32(l, 1028), Position = Vec(l, 1032), Direction = Vec(l, 1044),
                AttenuationConstant = F(l, 1068), AttenuationLinear = F(l, 1072), AttenuationQuadratic = F(l, 1076),
                ColorDiffuse = Col(l, 1080), ColorSpecular = Col(l, 1092), ColorAmbient = Col(l, 1104),
                AngleInnerCone = F(l, 1116), AngleOuterCone = F(l, 1120)
            };
        }
    }
}
