// Stand-in for devDept.Eyeshot.Entities: entities, meshes, block references, blocks and entity lists.
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace devDept.Eyeshot.Entities
{
    public class Entity
    {
        public string LayerName { get; set; }

        public string MaterialName { get; set; }

        internal bool Visible { get; private set; } = true;

        /// <summary>Shows or hides the entity (the parents' path is not used by the stand-in).</summary>
        public void SetVisibility(bool value, Stack<BlockReference> parents)
        {
            Visible = value;
        }
    }

    /// <summary>A triangle mesh.</summary>
    public class Mesh : Entity
    {
        public List<Point3D> Vertices { get; } = new List<Point3D>();

        /// <summary>Each triangle as three indexes into Vertices.</summary>
        public List<int[]> Triangles { get; } = new List<int[]>();
    }

    public class SketchEntity : Entity
    {
    }

    /// <summary>An instance of a named block (placed as the block is; the stand-in has no transform).</summary>
    public class BlockReference : Entity
    {
        public BlockReference(string blockName)
        {
            BlockName = blockName;
        }

        public string BlockName { get; }
    }
}

namespace devDept.Eyeshot
{
    using devDept.Eyeshot.Entities;

    public class Block
    {
        public Block(string name)
        {
            Name = name;
        }

        public string Name { get; internal set; }

        public EntityList Entities { get; } = new EntityList();
    }

    public class EntityList : List<Entity>
    {
        /// <summary>The stand-in has no entity selection: nothing to clear.</summary>
        public void ClearSelection()
        {
        }

        /// <summary>The stand-in keeps no derived geometry: nothing to regenerate.</summary>
        public void Regen(object data)
        {
        }
    }

    public enum actionType
    {
        None,
        Zoom,
    }

    [System.Flags]
    public enum exportFormats
    {
        SurfaceAndBrep = 1,
        Mesh = 2,
    }
}

namespace devDept.Eyeshot.Control.Wpf
{
    // CAD3DImageItem imports this namespace; the stand-in puts nothing public in it.
    internal static class NamespaceMarker
    {
    }
}
