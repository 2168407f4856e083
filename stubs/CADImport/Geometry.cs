// Stand-in for CADImport's geometry types: DPoint, DRect, CADCollection<T> and CADMatrix (scale plus offset).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CADImport
{
    [Serializable]
    public struct DPoint
    {
        public DPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static DPoint operator -(DPoint a, DPoint b) => new DPoint(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static bool operator ==(DPoint a, DPoint b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;

        public static bool operator !=(DPoint a, DPoint b) => !(a == b);

        public override bool Equals(object obj) => obj is DPoint p && p == this;

        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17);
    }

    /// <summary>
    /// A rectangle given by its sides. Drawing extents have Top above Bottom (Y up); screen
    /// rectangles have Top below Bottom.
    /// </summary>
    [Serializable]
    public struct DRect
    {
        public double Left;
        public double Top;
        public double Right;
        public double Bottom;

        public DRect(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Width => Math.Abs(Right - Left);

        public double Height => Math.Abs(Top - Bottom);

        public DPoint Center => new DPoint((Left + Right) / 2, (Top + Bottom) / 2, 0);

        public void Inflate(double dx, double dy)
        {
            Left -= dx;
            Right += dx;
            if (Top <= Bottom)
            {
                Top -= dy;
                Bottom += dy;
            }
            else
            {
                Top += dy;
                Bottom -= dy;
            }
        }

        public void Offset(double dx, double dy, double dz)
        {
            Left += dx;
            Right += dx;
            Top += dy;
            Bottom += dy;
        }

        public static explicit operator DRect(Rectangle rect) => new DRect(rect.Left, rect.Top, rect.Right, rect.Bottom);
    }

    public class CADCollection<T> : List<T>
    {
    }

    /// <summary>
    /// An axis-aligned transform: each coordinate is scaled, then offset.
    /// </summary>
    public class CADMatrix
    {
        /// <summary>
        /// The library's CADMatrix is a full affine matrix that can also rotate and shear, but this
        /// stub holds only a scale and an offset per axis, so it cannot represent a rotated
        /// transform.
        /// </summary>
        private double _sx = 1, _sy = 1, _sz = 1;
        private double _ox, _oy, _oz;

        public object Clone() => MemberwiseClone();

        public CADMatrix Scale(DPoint factor)
        {
            return new CADMatrix
            {
                _sx = _sx * factor.X, _sy = _sy * factor.Y, _sz = _sz * factor.Z,
                _ox = _ox * factor.X, _oy = _oy * factor.Y, _oz = _oz * factor.Z,
            };
        }

        public DPoint AffinePtXMat(DPoint point) => new DPoint(point.X * _sx + _ox, point.Y * _sy + _oy, point.Z * _sz + _oz);

        public static void MatOffset(CADMatrix matrix, DPoint offset)
        {
            matrix._ox += offset.X;
            matrix._oy += offset.Y;
            matrix._oz += offset.Z;
        }

        /// <summary>
        /// Maps the extents onto the rectangle; with flipY the extents' top goes to the rectangle's top.
        /// </summary>
        internal static CADMatrix FitTo(DRect extents, RectangleF rect, bool flipY)
        {
            var left = Math.Min(extents.Left, extents.Right);
            var bottom = Math.Min(extents.Top, extents.Bottom);
            var top = Math.Max(extents.Top, extents.Bottom);
            var matrix = new CADMatrix
            {
                _sx = rect.Width / (extents.Width > 0 ? extents.Width : 1),
                _sy = rect.Height / (extents.Height > 0 ? extents.Height : 1),
            };
            matrix._ox = rect.X - left * matrix._sx;
            if (flipY)
            {
                matrix._sy = -matrix._sy;
                matrix._oy = rect.Y - top * matrix._sy;
            }
            else
            {
                matrix._oy = rect.Y - bottom * matrix._sy;
            }
            return matrix;
        }
    }
}
