// Part of the CADImport stand-in: reads an ASCII DXF's layer table and ENTITIES section into entities
// (type, handle, layer, colour index, line weight, points; circles and arcs as point rings), each with its DXF lines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CADImport
{
    internal class DxfReader
    {
        private static readonly Dictionary<string, Func<CADEntity>> Types = new Dictionary<string, Func<CADEntity>>
        {
            ["CIRCLE"] = () => new CADCircle(),
            ["ARC"] = () => new CADArc(),
            ["ELLIPSE"] = () => new CADEllipse(),
            ["LEADER"] = () => new CADLeader(),
            ["LWPOLYLINE"] = () => new CADPolyLine(),
            ["POLYLINE"] = () => new CADPolyLine(),
            ["SPLINE"] = () => new CADSpline(),
            ["VIEWPORT"] = () => new CADViewPort(),
            ["WIPEOUT"] = () => new CADWipeout(),
            ["ACAD_PROXY_ENTITY"] = () => new CADProxy(),
        };

        public CADEntityCollection Entities { get; } = new CADEntityCollection();

        public List<string> Layers { get; } = new List<string>();

        public static bool IsAscii(byte[] bytes)
        {
            return !Encoding.ASCII.GetString(bytes, 0, Math.Min(bytes.Length, 22)).StartsWith("AutoCAD Binary DXF");
        }

        public void Read(string[] lines)
        {
            string section = null, record = null;
            CADEntity entity = null;
            double radius = 0, startAngle = 0, endAngle = 360, pendingX = 0;
            int start = 0;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                if (!int.TryParse(lines[i].Trim(), out var code))
                {
                    continue;
                }
                var value = lines[i + 1].Trim();
                if (code == 0)
                {
                    Finish(entity, lines, start, i, radius, startAngle, endAngle);
                    entity = null;
                    start = i;
                    radius = 0;
                    startAngle = 0;
                    endAngle = 360;
                    record = value;
                    if (section == "ENTITIES" && value != "ENDSEC")
                    {
                        entity = Types.TryGetValue(value, out var create) ? create() : new CADEntity();
                        entity.EntType = value;
                    }
                    else if (value == "ENDSEC")
                    {
                        section = null;
                    }
                    continue;
                }
                if (record == "SECTION" && code == 2)
                {
                    section = value;
                }
                else if (section == "TABLES" && record == "LAYER" && code == 2 && !Layers.Contains(value))
                {
                    Layers.Add(value);
                }
                else if (entity != null)
                {
                    switch (code)
                    {
                        case 5:
                            entity.EntName = value;
                            break;
                        case 8:
                            entity.Layer = value;
                            if (!Layers.Contains(value))
                            {
                                Layers.Add(value);
                            }
                            break;
                        case 62:
                            entity.Color = AciColor(int.Parse(value, CultureInfo.InvariantCulture));
                            break;
                        case 370:
                            entity.LineWeight = Math.Max(0, int.Parse(value, CultureInfo.InvariantCulture)) / 100.0;
                            break;
                        case 40:
                            radius = Number(value);
                            break;
                        case 50:
                            startAngle = Number(value);
                            break;
                        case 51:
                            endAngle = Number(value);
                            break;
                        case >= 10 and <= 18:
                            pendingX = Number(value);
                            break;
                        case >= 20 and <= 28:
                            entity.Outline.Add(new DPoint(pendingX, Number(value), 0));
                            break;
                    }
                }
            }
            Finish(entity, lines, start, lines.Length, radius, startAngle, endAngle);
        }

        private void Finish(CADEntity entity, string[] lines, int start, int end, double radius, double startAngle, double endAngle)
        {
            if (entity == null)
            {
                return;
            }
            entity.Record = lines.Skip(start).Take(end - start).ToArray();
            if (entity.Outline.Count > 0)
            {
                entity.Point = entity.Outline[0];
            }
            if (entity is CADCircle circle)
            {
                circle.Radius = radius;
                entity.Outline = Ring(entity.Point, radius, 0, 360);
            }
            else if (entity is CADArc arc)
            {
                arc.PolyPoints = Ring(entity.Point, radius, startAngle, endAngle < startAngle ? endAngle + 360 : endAngle);
                arc.StartPoint = arc.PolyPoints.First();
                arc.EndPoint = arc.PolyPoints.Last();
                entity.Outline = arc.PolyPoints;
            }
            else if (entity is CADPolyLine polyLine)
            {
                polyLine.Vertexes = entity.Outline;
            }
            if (entity.Outline.Count > 0)
            {
                entity.Box = new DRect(entity.Outline.Min(p => p.X), entity.Outline.Max(p => p.Y), entity.Outline.Max(p => p.X), entity.Outline.Min(p => p.Y));
            }
            Entities.Add(entity);
        }

        private static List<DPoint> Ring(DPoint center, double radius, double fromDegrees, double toDegrees)
        {
            const int parts = 64;
            return Enumerable.Range(0, parts + 1)
                .Select(i => (fromDegrees + (toDegrees - fromDegrees) * i / parts) * Math.PI / 180)
                .Select(a => new DPoint(center.X + radius * Math.Cos(a), center.Y + radius * Math.Sin(a), 0))
                .ToList();
        }

        private static double Number(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);

        /// <summary>The basic AutoCAD colour indexes 1-7; others (and ByLayer/ByBlock) draw in the default colour.</summary>
        private static Color AciColor(int index)
        {
            switch (index)
            {
                case 1: return Color.Red;
                case 2: return Color.Yellow;
                case 3: return Color.Lime;
                case 4: return Color.Cyan;
                case 5: return Color.Blue;
                case 6: return Color.Magenta;
                default: return Color.Empty;
            }
        }
    }
}
