// Stand-in for CADImport's entity classes: the members 003 reads, filled by the stand-in's DXF reader.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace CADImport
{
    public class CADEntity
    {
        /// <summary>The DXF entity name, e.g. "LINE".</summary>
        public string EntType { get; set; }

        /// <summary>The entity's handle.</summary>
        public string EntName { get; set; }

        /// <summary>Sub-entities; null for a simple entity.</summary>
        public CADEntityCollection Entities { get; set; }

        public int Count => Entities?.Count ?? 0;

        public double LineWeight { get; set; }

        public Color Color { get; set; }

        public DRect Box { get; set; }

        public DPoint Point { get; set; }

        internal string Layer { get; set; } = "0";

        /// <summary>The points drawn as a polyline for this entity.</summary>
        internal List<DPoint> Outline { get; set; } = new List<DPoint>();

        /// <summary>The entity's group code and value lines as read from an ASCII DXF.</summary>
        internal string[] Record { get; set; }

        /// <summary>
        /// Copies every field of the type levels this entity shares with the source (a shallow copy).
        /// </summary>
        public virtual void AssignEntity(CADEntity entity)
        {
            for (var type = GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (!type.IsInstanceOfType(entity))
                {
                    continue;
                }
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(this, field.GetValue(entity));
                }
            }
        }
    }

    public class CADEntityCollection : List<CADEntity>
    {
    }

    public class CADCircle : CADEntity
    {
        public double Radius { get; set; }
    }

    public class CADArc : CADEntity
    {
        public DPoint StartPoint { get; set; }
        public DPoint EndPoint { get; set; }
        public List<DPoint> PolyPoints { get; set; } = new List<DPoint>();
    }

    public class CADProxy : CADEntity
    {
        public List<object> SubEntitiesProps { get; set; } = new List<object>();
    }

    public class CADSpline : CADEntity
    {
        public List<double> Weights { get; set; } = new List<double>();
        public int FitCount { get; set; }
        public List<double> Knots { get; set; } = new List<double>();
        public int ControlCount { get; set; }
    }

    public class CADEllipse : CADEntity
    {
        public List<DPoint> PolyPoints { get; set; } = new List<DPoint>();
    }

    public class CADLeader : CADEntity
    {
        public List<DPoint> PolyPoints { get; set; } = new List<DPoint>();
    }

    public class CADPolyLine : CADEntity
    {
        public CADPolyLine()
        {
        }

        public List<DPoint> Vertexes { get; set; } = new List<DPoint>();
    }

    public class CADViewPort : CADEntity
    {
        public double PSpaceWidth { get; set; }
        public double PSpaceHeight { get; set; }
        public double MSpaceHeight { get; set; }
    }

    public class CADWipeout : CADEntity
    {
        public DPoint UVector { get; set; }
        public DPoint VVector { get; set; }
        public DPoint Size { get; set; }
        public List<DPoint> ClipPoints { get; set; } = new List<DPoint>();
    }
}
