using System.Drawing;
using System.Runtime.InteropServices;

namespace devDept.CustomControls.Win32Types
{
    // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/rectangl_0tiq.asp
    /// <summary>
    /// Structure representing an Point (x, y).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        /// <summary>
        /// Specifies the x-coordinate of a point.
        /// </summary>
        public int x;
        /// <summary>
        /// Specifies the y-coordinate of a point.
        /// </summary>
        public int y;

        /// <summary>
        /// Structure representing an Point (x, y).
        /// </summary>
        /// <param name="x">Specifies the x-coordinate of a point</param>
        /// <param name="y">Specifies the y-coordinate of a point</param>
        public POINT(int x, int y)
        {
            // Field order x then y matches the native POINT layout under LayoutKind.Sequential.
            // Reordering the fields breaks marshalling.
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Structure representing an Point (x, y).
        /// </summary>
        /// <param name="point"></param>
        public POINT(Point point)
        {
            // Copies the coordinates unchanged, so Point(10, 20) becomes x=10, y=20. No scaling or
            // screen conversion happens here.
            x = point.X;
            y = point.Y;
        }
    }
}
