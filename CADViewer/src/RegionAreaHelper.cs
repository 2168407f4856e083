/*
 * Turns point and text measurements into display values using three independent static helpers
 * that share no state. CalculateAreaPerimeter builds a closed polygon with NetTopologySuite and
 * returns its area and perimeter as strings rounded to two places. CalculateFontSize scales a font
 * to fit text in a box, and GetBoundingRectangle returns the extent of a point list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CADViewer
{
    public class RegionAreaHelper
    {
        public static Tuple<string, string> CalculateAreaPerimeter(CADImport.CADCollection<CADImport.DPoint> dPoints)
        {
            try
            {
                // Fewer than two points, or any exception while building the polygon, yields a
                // pair of empty strings.
                if (dPoints.Count() > 1)
                {
                    var geometryFactory = NetTopologySuite.NtsGeometryServices.Instance.CreateGeometryFactory(4326);
                    var points = dPoints.Select(d => new NetTopologySuite.Geometries.Coordinate(d.X, d.Y)).ToList();
                    // Repeats the first point when the last differs, so the ring is closed; a
                    // square (0,0),(1,0),(1,1),(0,1) becomes five coordinates, giving area "1" and
                    // perimeter "4".
                    if (dPoints.First()!= dPoints.Last())
                    {
                        var p = dPoints.First();
                        points.Add(new NetTopologySuite.Geometries.Coordinate(p.X, p.Y));
                    }
                    var polygon = geometryFactory.CreatePolygon(points.ToArray());
                    return new Tuple<string, string>(Math.Round(polygon.Area, 2).ToString(), Math.Round(polygon.Length, 2).ToString());
                }
            }
            catch (Exception)
            {

            }
            return new Tuple<string, string>("","");
        }

        public static System.Drawing.Font CalculateFontSize(System.Drawing.Graphics g, string longString, System.Drawing.Size size, System.Drawing.Font preferredFont)
        {
            // Let's calculate the optimum size
            SizeF realSize = g.MeasureString(longString, preferredFont);

            float HeightScaleRatio = size.Height / realSize.Height;
            float WidthScaleRatio = size.Width / realSize.Width;

            float ScaleRatio = (HeightScaleRatio < WidthScaleRatio) ? HeightScaleRatio : WidthScaleRatio;
            float ScaleFontSize = preferredFont.Size * ScaleRatio;
            return new System.Drawing.Font(preferredFont.FontFamily, ScaleFontSize / 2);
        }

        public static System.Drawing.Rectangle GetBoundingRectangle(List<System.Drawing.PointF> points)
        {
            if (points.Count == 0)
                return System.Drawing.Rectangle.Empty;

            float minX = points[0].X;
            float minY = points[0].Y;
            float maxX = points[0].X;
            float maxY = points[0].Y;

            foreach (var point in points)
            {
                if (point.X < minX) minX = point.X;
                if (point.Y < minY) minY = point.Y;
                if (point.X > maxX) maxX = point.X;
                if (point.Y > maxY) maxY = point.Y;
            }

            // Rectangle.Round rounds each float coordinate and extent to the nearest integer.
            return System.Drawing.Rectangle.Round(new RectangleF(minX, minY, maxX - minX, maxY - minY));
        }
    }
}
