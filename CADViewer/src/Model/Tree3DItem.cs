using System.Collections.Generic;
using devDept.Eyeshot.Entities;

namespace CADViewer.Model
{
    /// <summary>
    /// A node of a 3D tab's assembly tree: a block reference or an entity, named by block or type.
    /// </summary>
    public class Tree3DItem
    {
        public Tree3DItem(string name)
        {
            Name = name;
        }

        public Tree3DItem(string name, Tree3DItem parent) : this(name)
        {
            Parent = parent;
        }

        public string Name { get; set; }
        public Tree3DItem Parent { get; set; }
        public NodeTag NodeTag { get; set; }
        public bool IsRootNode { get; set; }
        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }
        public List<Tree3DItem> SubItems { get; } = new List<Tree3DItem>();
    }

    /// <summary>
    /// The entity a tree node stands for and the block references above it.
    /// </summary>
    public class NodeTag
    {
        public NodeTag(Entity entity, Stack<BlockReference> parents)
        {
            Entity = entity;
            Parents = parents;
        }

        public Entity Entity { get; set; }
        public Stack<BlockReference> Parents { get; set; }
    }
}
