// Part of the devDept.Eyeshot stand-in: STL (ASCII or binary) and OBJ reading, and the STL and OBJ
// writers (work units) that Design.StartWork runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media.Media3D;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot
{
    /// <summary>A job Design.StartWork runs in the background.</summary>
    public abstract class WorkUnit
    {
        protected internal abstract void DoWork();
    }

    /// <summary>Writes every visible mesh of the model to an ASCII STL file.</summary>
    public class WriteSTL : WorkUnit
    {
        private readonly Design _design;
        private readonly string _fileName;

        public WriteSTL(Design design, string fileName)
        {
            _design = design;
            _fileName = fileName;
        }

        protected internal override void DoWork()
        {
            var text = new StringBuilder("solid model\n");
            foreach (var mesh in _design.AllMeshes())
            {
                foreach (var triangle in mesh.Triangles)
                {
                    var a = mesh.Vertices[triangle[0]];
                    var b = mesh.Vertices[triangle[1]];
                    var c = mesh.Vertices[triangle[2]];
                    var normal = Vector3D.CrossProduct(b - a, c - a);
                    if (normal.Length > 0)
                    {
                        normal.Normalize();
                    }
                    text.Append("facet normal ").Append(MeshFiles.Format(normal.X, normal.Y, normal.Z)).Append("\nouter loop\n");
                    foreach (var p in new[] { a, b, c })
                    {
                        text.Append("vertex ").Append(MeshFiles.Format(p.X, p.Y, p.Z)).Append('\n');
                    }
                    text.Append("endloop\nendfacet\n");
                }
            }
            text.Append("endsolid model\n");
            File.WriteAllText(_fileName, text.ToString());
        }
    }

    /// <summary>Writes every visible mesh of the model to an OBJ file, one object per mesh.</summary>
    public class WriteOBJ : WorkUnit
    {
        private readonly Design _design;
        private readonly string _fileName;

        public WriteOBJ(Design design, string fileName)
        {
            _design = design;
            _fileName = fileName;
        }

        protected internal override void DoWork()
        {
            var text = new StringBuilder();
            var offset = 1;
            var number = 0;
            foreach (var mesh in _design.AllMeshes())
            {
                text.Append("o mesh").Append(++number).Append('\n');
                foreach (var p in mesh.Vertices)
                {
                    text.Append("v ").Append(MeshFiles.Format(p.X, p.Y, p.Z)).Append('\n');
                }
                foreach (var triangle in mesh.Triangles)
                {
                    text.Append("f ").Append(string.Join(" ", triangle.Select(i => (i + offset).ToString(CultureInfo.InvariantCulture)))).Append('\n');
                }
                offset += mesh.Vertices.Count;
            }
            File.WriteAllText(_fileName, text.ToString());
        }
    }

    internal static class MeshFiles
    {
        public static string Format(params double[] values) => string.Join(" ", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));

        public static Mesh ReadStl(string fileName)
        {
            var bytes = File.ReadAllBytes(fileName);
            var mesh = new Mesh();
            if (bytes.Length >= 84 && 84 + 50L * BitConverter.ToUInt32(bytes, 80) == bytes.Length)
            {
                var count = BitConverter.ToUInt32(bytes, 80);
                for (int t = 0; t < count; t++)
                {
                    var at = 84 + t * 50 + 12;
                    for (int v = 0; v < 3; v++, at += 12)
                    {
                        mesh.Vertices.Add(new Point3D(BitConverter.ToSingle(bytes, at), BitConverter.ToSingle(bytes, at + 4), BitConverter.ToSingle(bytes, at + 8)));
                    }
                    mesh.Triangles.Add(new[] { t * 3, t * 3 + 1, t * 3 + 2 });
                }
                return mesh;
            }
            var corners = new List<int>();
            foreach (var line in File.ReadLines(fileName))
            {
                var parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 4 && parts[0] == "vertex")
                {
                    corners.Add(mesh.Vertices.Count);
                    mesh.Vertices.Add(new Point3D(Number(parts[1]), Number(parts[2]), Number(parts[3])));
                }
                else if (parts.Length > 0 && parts[0] == "endloop")
                {
                    AddFace(mesh, corners);
                    corners.Clear();
                }
            }
            return mesh;
        }

        /// <summary>
        /// The meshes of an OBJ file by object ("o") or group ("g") name; faces before any name go under "".
        /// </summary>
        public static List<KeyValuePair<string, Mesh>> ReadObj(string fileName)
        {
            var vertices = new List<Point3D>();
            var meshes = new List<KeyValuePair<string, Mesh>>();
            Mesh mesh = null;
            Dictionary<int, int> map = null;
            var name = string.Empty;
            string material = null;
            foreach (var line in File.ReadLines(fileName))
            {
                var parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }
                switch (parts[0])
                {
                    case "v" when parts.Length >= 4:
                        vertices.Add(new Point3D(Number(parts[1]), Number(parts[2]), Number(parts[3])));
                        break;
                    case "o":
                    case "g":
                        name = string.Join(" ", parts.Skip(1));
                        mesh = null;
                        break;
                    case "usemtl" when parts.Length > 1:
                        material = parts[1];
                        break;
                    case "f" when parts.Length >= 4:
                        if (mesh == null)
                        {
                            mesh = new Mesh { MaterialName = material };
                            map = new Dictionary<int, int>();
                            meshes.Add(new KeyValuePair<string, Mesh>(name, mesh));
                        }
                        var corners = new List<int>();
                        foreach (var corner in parts.Skip(1))
                        {
                            var index = int.Parse(corner.Split('/')[0], CultureInfo.InvariantCulture);
                            index = index < 0 ? vertices.Count + index : index - 1;
                            if (!map.TryGetValue(index, out var local))
                            {
                                local = map[index] = mesh.Vertices.Count;
                                mesh.Vertices.Add(vertices[index]);
                            }
                            corners.Add(local);
                        }
                        AddFace(mesh, corners);
                        break;
                }
            }
            return meshes;
        }

        /// <summary>Adds a polygon as a fan of triangles.</summary>
        private static void AddFace(Mesh mesh, List<int> corners)
        {
            for (int i = 2; i < corners.Count; i++)
            {
                mesh.Triangles.Add(new[] { corners[0], corners[i - 1], corners[i] });
            }
        }

        private static double Number(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
