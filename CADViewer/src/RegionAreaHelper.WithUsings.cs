/*
 * Static geometry helpers with no shared state. One measures the area and perimeter of an outline
 * through NetTopologySuite. One scales a font so that a string fits a box. One returns the integer
 * bounding rectangle of a point list.
 */
using CADImport;
using NetTopologySuite;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CADViewer
{
    public class RegionAreaHelper
    {
        /// <summary>
        /// 计算围合区域的面积和周长
        /// </summary>
        /// <param name="dPoints"></param>
        /// <returns></returns>
        public static Tuple<string,string> CalculateAreaPerimeter(CADCollection<DPoint> dPoints)
        {
            try
            {
                // With fewer than two points, or when NetTopologySuite rejects the ring (for
                // example fewer than four coordinates after closing), both returned strings are
                // empty.
                if (dPoints.Count() > 1)
                {
                    // SRID 4326 only tags the geometry; Area and Length are still planar, in the
                    // drawing's own units.
                    var geometryFactory = NtsGeometryServices.Instance.CreateGeometryFactory(srid: 4326);
                    List<Coordinate> coordinates = dPoints.Select(dPoint => new Coordinate(dPoint.X, dPoint.Y)).ToList();
                    // A polygon ring must end on its start point, so the first point is appended
                    // when the outline is open: A,B,C becomes A,B,C,A.
                    if (dPoints.First() != dPoints.Last())
                    {
                        var first = dPoints.First();
                        coordinates.Add(new Coordinate(first.X, first.Y));
                    }
                    Polygon polygon = geometryFactory.CreatePolygon(coordinates.ToArray());
                    // Both values are rounded to two decimals and formatted with the current
                    // culture; a closed 3 by 4 rectangle gives "12" and "14".
                    return new Tuple<string, string>(Math.Round(polygon.Area,2).ToString(), Math.Round(polygon.Length, 2).ToString());
                }
            }
            catch (Exception)
            {
            }
            return new Tuple<string, string>("","");
        }

        /// <summary>
        /// 计算合适的字体尺寸
        /// </summary>
        /// <param name="g"></param>
        /// <param name="longString"></param>
        /// <param name="size"></param>
        /// <param name="PreferedFont"></param>
        /// <returns></returns>
        public static Font CalculateFontSize(Graphics g, string longString, Size size, Font PreferedFont)
        {
            SizeF stringSize = g.MeasureString(longString, PreferedFont);
            // The smaller ratio wins so that the text fits both ways. For a 100x20 box and a
            // 200x10 string at size 12, the ratios are 2 and 0.5, giving 6, which the halving
            // turns into 3.
            float heightScaleRatio = size.Height / stringSize.Height;
            float widthScaleRatio = size.Width / stringSize.Width;
            float scaleRatio = (heightScaleRatio < widthScaleRatio) ? heightScaleRatio : widthScaleRatio;
            float scale = PreferedFont.Size * scaleRatio;
            return new Font(PreferedFont.FontFamily, scale / 2);
        }

        /// <summary>
        /// 计算最小外包矩形
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public static Rectangle GetBoundingRectangle(List<PointF> points)
        {
            // An empty list gives Rectangle.Empty. Otherwise the bounds start at the first point,
            // so no sentinel values are needed.
            if (points.Count == 0)
            {
                return Rectangle.Empty;
            }
            float minX = points[0].X;
            float minY = points[0].Y;
            float maxX = points[0].X;
            float maxY = points[0].Y;
            foreach (PointF point in points)
            {
                if (point.X < minX)
                    minX = point.X;
                if (point.Y < minY)
                    minY = point.Y;
                if (point.X > maxX)
                    maxX = point.X;
                if (point.Y > maxY)
                    maxY = point.Y;
            }
            // Position and size are rounded separately: points (0.4,0.4) and (2.6,2.6) give X=0,
            // Y=0 and a width and height of 2.2 rounded to 2.
            return Rectangle.Round(new RectangleF(minX, minY, maxX - minX, maxY - minY));
        }
    }
}
