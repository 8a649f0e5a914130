/*
 * Builds the engine's model tree from a scene file read with Assimp. loadScene imports the file
 * and turns each child of the root node into a model through LoadModel. LoadModel recurses into
 * child nodes and passes the accumulated parent transform down. Each model collects its node's
 * meshes from LoadMesh, which copies vertex data and requests textures relative to the scene's
 * folder. It also picks up any camera or keyframe channel that shares the node's name, plus lights
 * found by name under the node. Rendering flags, camera screen layout and shadow casting are read
 * from substrings of node and light names.
 */
using System.Collections.Generic;
using Journey.Scene.Geometry;
using Journey.Util;
using OpenTK;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.IO;
using Assimp;
using System.Linq;
using System.Windows.Media;

namespace Journey.Scene.Util
{
    class SceneLoader
    {

        /// <summary>
        /// Returns one top-level model per child of the root node; the root node itself contributes
        /// no model, so any meshes attached directly to it are not loaded.
        /// </summary>
        public static List<Geometry.Model> loadScene(String sceneFilePath, Graphics.TextureManager textureManager)
        {
            using (AssimpImporter importer = new AssimpImporter())
            {
                Console.WriteLine(sceneFilePath);
                List<Geometry.Model> modelList = new List<Geometry.Model>();
                // Triangulate splits polygons into triangles for the DrawElements triangle path,
                // CalculateTangentSpace provides the tangents LoadMesh copies, and FlipUVs flips
                // the V coordinate for OpenGL texture space.
                Assimp.Scene scene = importer.ImportFile(sceneFilePath, PostProcessSteps.Triangulate | PostProcessSteps.CalculateTangentSpace | PostProcessSteps.FlipUVs);


                for (int i = 0; i < scene.RootNode.ChildCount; i++)
                {
                    // Top-level nodes start from the identity as their parent transform. The
                    // scene's folder is passed down so texture paths in materials resolve relative
                    // to the scene file.
                    modelList.Add(LoadModel(scene.RootNode.Children[i], Matrix4.Identity, scene, Path.GetDirectoryName(sceneFilePath), textureManager));
                }
                return modelList;
            }
        }

        /// <summary>
        /// Load a Model including MeshList, CameraList, LightList and AnimationList
        /// </summary>
        /// <param name="node"></param>
        /// <param name="modelMatrixParent"></param>
        /// <param name="scene"></param>
        /// <param name="directory"></param>
        /// <param name="textureManager"></param>
        /// <returns></returns>
        public static Geometry.Model LoadModel(Node node, Matrix4 modelMatrixParent, Assimp.Scene scene, string directory, Graphics.TextureManager textureManager)
        {
            Console.Write(node.Name + ": ");
            var model = new Geometry.Model();
            model.Name = node.Name;
            // Flags come from plain substring tests and combine with |=, so a node named
            // "rock_glows_pom" gets both GLOWS and PARALLAX_OCCLUSION_MAPPING. A name like
            // "pomegranate" also turns on the "pom" flag.
            if (model.Name.Contains("texonly")) model.Instructions |= Geometry.Model.RENDER_TEXTURE_ONLY;
            if (model.Name.Contains("glows")) model.Instructions |= Geometry.Model.GLOWS;
            if (model.Name.Contains("environment")) model.Instructions |= Geometry.Model.ENVIRONMENT_MAPPING;
            if (model.Name.Contains("noambient")) model.Instructions |= Geometry.Model.NO_AMBIENT;
            if (model.Name.Contains("pom")) model.Instructions |= Geometry.Model.PARALLAX_OCCLUSION_MAPPING;

            // A node becomes a camera when a scene camera has exactly its name; a scene without
            // cameras yields null here.
            var camera = scene.Cameras != null ? scene.Cameras.FirstOrDefault(c => c.Name == node.Name) : null;
            if (camera != null)
            {
                var position = MathConverter.AssimpToOpenTK(camera.Position);
                var fov = camera.FieldOfview;
                var direction = MathConverter.AssimpToOpenTK(camera.Direction);
                var up = MathConverter.AssimpToOpenTK(camera.Up);
                var near = camera.ClipPlaneNear;
                var far = camera.ClipPlaneFar;

                // The layout is encoded in the node name with 'c' as the decimal point. For
                // "cam_x0c5_y0_width0c5", x is 0.5, y is 0 and width is 0.5, and the missing
                // heightscale falls back to 1.
                var x = ExtractFloatFromString(model.Name, "x") ?? 0;
                var y = ExtractFloatFromString(model.Name, "y") ?? 0;
                var width = ExtractFloatFromString(model.Name, "width") ?? 1;
                var heightscale = ExtractFloatFromString(model.Name, "heightscale") ?? 1;
                // Camera takes direction, far, fov and near in that order, which differs from the
                // order the values were read above.
                model.Camera = new Camera(direction, far, fov, near, position, up, new CameraRenderLayout(x, y, width, heightscale));
            }

            // Every node channel in every animation is checked, and a later channel with the same
            // node name overwrites an earlier one, so the last match wins.
            NodeAnimationChannel animationChannel = null;
            if (scene.HasAnimations)
            {
                foreach (var animation in scene.Animations)
                {
                    if (animation.HasNodeAnimations)
                    {
                        foreach (var anim in animation.NodeAnimationChannels)
                        {
                            if (anim.NodeName == node.Name)
                            {
                                animationChannel = anim;
                            }
                        }
                    }
                }
            }

            var modelMatrix = MathConverter.AssimpToOpenTK(node.Transform);
            model.modelMatrix = modelMatrix;
            // Transpose acts on the model's copy, not on the local modelMatrix, so the parent
            // product below combines matrices still in Assimp's element order.
            model.modelMatrix.Transpose();
            // With the parent on the left, the node's own transform is applied first under
            // Assimp's column-vector order, and the product is passed to children, animations and
            // lights.
            var absoluteModelMatrix = modelMatrixParent * modelMatrix;
            if (animationChannel != null)
            {
                KeyframeAnimation animation = parseAnimation(animationChannel, absoluteModelMatrix);
                model.Animations.Add(animation);
            }

            List<Geometry.Mesh> meshList = new List<Geometry.Mesh>();
            for (int i = 0; i < node.MeshCount; i++)
            {
                // MeshIndices index into the scene-wide mesh list. A mesh shared by two nodes is
                // converted twice, giving two separate Mesh objects.
                meshList.Add(LoadMesh(scene.Meshes[node.MeshIndices[i]], scene, directory, textureManager));
            }

            model.Meshes = meshList;

            var lights = scene.Lights;
            List<Geometry.Light> lightList = new List<Geometry.Light>();
            // A light belongs to this model when FindNode finds a node with the light's name from
            // this node. The light is positioned with this node's absolute transform.
            for (int i = 0; i < scene.LightCount; i++)
            {
                if (node.FindNode(lights[i].Name) != null)
                {
                    lightList.Add(LoadLight(lights[i], absoluteModelMatrix));
                }
            }
            model.Lights = lightList;

            List<Geometry.Model> models = new List<Geometry.Model>();
            for (int i = 0; i < node.ChildCount; i++)
            {
                // Children receive this node's absolute matrix so that transforms accumulate down
                // the tree.
                models.Add(LoadModel(node.Children[i], absoluteModelMatrix, scene, directory, textureManager));
            }
            model.Children = models;

            return model;
        }

        /// <summary>
        /// Returns the number that follows variableName in name, or null when there is none or it
        /// cannot be parsed. Callers then fall back to a default with ??.
        /// </summary>
        public static float? ExtractFloatFromString(string name, string variableName)
        {
            // The pattern captures an optional minus and a run of digits and 'c' characters after
            // the first occurrence of the variable name, e.g. "y-1c25" captures "-1c25".
            Regex reg = new Regex(variableName + @"(-?[\dc]+)");
            var match = reg.Match(name);
            if (match.Success)
            {
                try
                {
                    // Replacing 'c' with '.' turns "-1c25" into "-1.25". Invariant culture keeps
                    // '.' as the decimal separator whatever the machine locale is.
                    return Single.Parse(match.Groups[1].Value.Replace('c', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    // A capture like "1c2c3" becomes "1.2.3" and fails to parse; the exception is
                    // printed and the method falls through to return null.
                    Console.WriteLine(e);
                }
            }
            return null;
        }

        /// <summary>
        /// Parse our animation data from the ASSIMP NodeAnimationChannel to a actually usable
        /// object of our own design.
        /// Could lead to problems if an animation defines more key-frames than the first property,
        /// i.e.: one property has 3 keyframes and another one 5.
        /// </summary>
        /// <param name="nodeAnimationChannel"></param>
        /// <param name="modelMatrix"></param>
        /// <returns></returns>
        private static KeyframeAnimation parseAnimation(Assimp.NodeAnimationChannel nodeAnimationChannel, Matrix4 modelMatrix)
        {
            // Each key keeps its time as given by Assimp and its value converted to OpenTK. A
            // channel without keys of a kind passes an empty list for that kind.
            List<Tuple<double, Vector3>> positionKeys = new List<Tuple<double, Vector3>>();
            List<Tuple<double, Vector3>> scalingKeys = new List<Tuple<double, Vector3>>();
            List<Tuple<double, OpenTK.Quaternion>> rotationKeys = new List<Tuple<double, OpenTK.Quaternion>>();

            if (nodeAnimationChannel.HasPositionKeys)
            {
                foreach (var pos in nodeAnimationChannel.PositionKeys)
                {
                    positionKeys.Add(new Tuple<double, Vector3>(pos.Time, MathConverter.AssimpToOpenTK(pos.Value)));
                }
            }

            if (nodeAnimationChannel.HasScalingKeys)
            {
                foreach (var scale in nodeAnimationChannel.ScalingKeys)
                {
                    scalingKeys.Add(new Tuple<double, Vector3>(scale.Time, MathConverter.AssimpToOpenTK(scale.Value)));
                }
            }

            if (nodeAnimationChannel.HasRotationKeys)
            {
                foreach (var rot in nodeAnimationChannel.RotationKeys)
                {
                    rotationKeys.Add(new Tuple<double, OpenTK.Quaternion>(rot.Time, MathConverter.AssimpToOpenTK(rot.Value)));
                }
            }

            // The constructor takes positions, rotations and scalings in that order, unlike the
            // order the lists are filled.
            return new KeyframeAnimation(positionKeys, rotationKeys, scalingKeys);
        }


        /// <summary>
        /// Load a mesh; this includes Vertices, Indices and Textures;
        /// short: this has everything we need to render something
        /// </summary>
        /// <param name="mesh"></param>
        /// <param name="scene"></param>
        /// <param name="directory"></param>
        /// <param name="textureManager"></param>
        private static Geometry.Mesh LoadMesh(Assimp.Mesh mesh, Assimp.Scene scene, String directory, Graphics.TextureManager textureManager)
        {
            // Data to fill
            List<Geometry.Mesh.Vertex> vertices = new List<Geometry.Mesh.Vertex>();
            // Indices are collected flat, three per triangle after triangulation, in face order.
            List<int> indices = new List<int>();

            // These scratch vectors are reused for every vertex; each field is set before each
            // assignment, and the struct is copied into the vertex, so no values leak between
            // vertices.
            OpenTK.Vector3 tempVec;
            OpenTK.Vector2 tempVec2;


            /**
            * Load position, normals and texture coordinates for every vertex
            */
            for (int i = 0; i < mesh.VertexCount; i++)
            {
                // A fresh vertex per iteration means attributes missing from this mesh (color,
                // tangent) keep their defaults rather than earlier values.
                Geometry.Mesh.Vertex vertex = new Geometry.Mesh.Vertex();
                // Positions
                tempVec.X = mesh.Vertices[i].X;
                tempVec.Y = mesh.Vertices[i].Y;
                tempVec.Z = mesh.Vertices[i].Z;
                vertex.position = tempVec;

                // Normals
                tempVec.X = mesh.Normals[i].X;
                tempVec.Y = mesh.Normals[i].Y;
                tempVec.Z = mesh.Normals[i].Z;
                vertex.normal = tempVec;

                // Vertex Colors
                if (mesh.HasVertexColors(0))
                {
                    // Only the first color channel is read, and its alpha is dropped to fit a
                    // three-component vector.
                    tempVec.X = mesh.GetVertexColors(0)[i].R;
                    tempVec.Y = mesh.GetVertexColors(0)[i].G;
                    tempVec.Z = mesh.GetVertexColors(0)[i].B;
                    vertex.color = tempVec;
                }

                // TexCoords
                if (mesh.HasTextureCoords(0))
                {
                    // Only the first UV channel is used, and only its X and Y components.
                    tempVec2.X = mesh.GetTextureCoords(0)[i].X;
                    tempVec2.Y = mesh.GetTextureCoords(0)[i].Y;
                    vertex.uv = tempVec2;
                }
                else
                {
                    // Meshes without UVs get (0, 0) on every vertex, so a bound texture samples a
                    // single texel.
                    vertex.uv = new OpenTK.Vector2(0, 0);
                }

                // Tangents
                if (mesh.HasTangentBasis)
                {
                    // Tangents are present when the CalculateTangentSpace step could produce them
                    // for this mesh.
                    tempVec.X = mesh.Tangents[i].X;
                    tempVec.Y = mesh.Tangents[i].Y;
                    tempVec.Z = mesh.Tangents[i].Z;
                    vertex.tangent = tempVec;
                }

                vertices.Add(vertex);
            }


            // Indices
            foreach (Assimp.Face face in mesh.Faces)
            {
                foreach (uint u in face.Indices)
                {
                    // Assimp stores indices as unsigned values; each is cast to int for the mesh's
                    // index list.
                    indices.Add((int)u);
                }
            }

            Geometry.Mesh newMesh = new Geometry.Mesh(vertices, indices);

            /**
             * Load textures
             */
            if (mesh.MaterialIndex >= 0)
            {
                var material = scene.Materials[mesh.MaterialIndex];

                // Load diffuse textures
                if (material.GetTextureCount(TextureType.Diffuse) > 0)
                {
                    // Only the first texture of each type is used. Its path is joined to the scene
                    // folder, so "tex/a.png" in folder "scenes" becomes "scenes/tex/a.png". The
                    // texture manager resolves that path to a texture.
                    var texture = textureManager.GetTextureFromFilePath(directory + "/" + material.GetTexture(TextureType.Diffuse, 0).FilePath);
                    newMesh.TextureDiffuse1 = texture;
                }
                else
                {
                    Console.Write("ASDF NO TEXTURE!");
                }

                // Load normal
                if (material.GetTextureCount(TextureType.Normals) > 0)
                {
                    Graphics.Texture texture = textureManager.GetTextureFromFilePath(directory + "/" + material.GetTexture(TextureType.Normals, 0).FilePath);
                    newMesh.TextureNormals1 = texture;
                }

                if (material.GetTextureCount(TextureType.Specular) > 0)
                {
                    Graphics.Texture texture = textureManager.GetTextureFromFilePath(directory + "/" + material.GetTexture(TextureType.Specular, 0).FilePath);
                    // The first texture in the specular slot is stored as the mesh's height
                    // texture.
                    newMesh.TextureHeight1 = texture;
                }
                if (material.HasColorDiffuse)
                {
                    // The material's diffuse color is copied with its alpha as an RGBA vector.
                    newMesh.colorDiffuse = new Vector4(material.ColorDiffuse.R,material.ColorDiffuse.G,material.ColorDiffuse.B,material.ColorDiffuse.A);
                }



            }


            return newMesh;
        }

        /// <summary>
        /// Converts an Assimp light into the engine's light type and computes its world position
        /// from the owning node's absolute matrix.
        /// </summary>
        private static Geometry.Light LoadLight(Assimp.Light light, Matrix4 modelMatrix)
        {
            var realLight = new Geometry.Light();
            realLight.AngleInnerCone = light.AngleInnerCone;
            realLight.AngleOuterCone = light.AngleOuterCone;
            realLight.AttenuationConstant = light.AttenuationConstant;
            realLight.AttenuationLinear = light.AttenuationLinear;
            realLight.AttenuationQuadratic = light.AttenuationQuadratic;
            realLight.ColorAmbient = MathConverter.AssimpToOpenTK(light.ColorAmbient);
            realLight.ColorAmbient = new OpenTK.Graphics.Color4(0, 0, 0, 0);
            realLight.ColorDiffuse = MathConverter.AssimpToOpenTK(light.ColorDiffuse);
            realLight.ColorSpecular = MathConverter.AssimpToOpenTK(light.ColorSpecular);
            realLight.Direction = MathConverter.AssimpToOpenTK(light.Direction);
            realLight.Name = light.Name;
            realLight.Position = MathConverter.AssimpToOpenTK(light.Position);
            var model = modelMatrix;
            // The parameter is a value copy, so transposing it here leaves the caller's matrix
            // unchanged. Transposing puts the translation in the bottom row that Vector4.Transform
            // expects.
            model.Transpose();
            // With w = 1, translation applies: a light at (1, 0, 0) under a node translated by (0,
            // 2, 0) ends up at (1, 2, 0).
            realLight.WorldPosition = Vector4.Transform(new Vector4(realLight.Position, 1), model).Xyz;
            // The type is matched by enum name. Directional maps to Sun, and any name not listed
            // leaves LightSourceType at its default.
            var type = light.LightType.ToString();
            if (type.Equals("Point")) realLight.LightSourceType = Geometry.Light.LightSource.Point;
            else if (type.Equals("Directional")) realLight.LightSourceType = Geometry.Light.LightSource.Sun;
            else if (type.Equals("Spot")) realLight.LightSourceType = Geometry.Light.LightSource.Spot;
            else if (type.Equals("Hemi")) realLight.LightSourceType = Geometry.Light.LightSource.Hemi;
            else if (type.Equals("Area")) realLight.LightSourceType = Geometry.Light.LightSource.Area;
            // Shadow casting is a substring test on the light name, so "lamp_shadow" casts
            // shadows.
            if (light.Name.Contains("shadow")) realLight.CastShadow = true;
            else realLight.CastShadow = false;
            return realLight;
        }
    }
}
