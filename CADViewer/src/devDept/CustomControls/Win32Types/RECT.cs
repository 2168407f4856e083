using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace devDept.CustomControls.Win32Types
{
    // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/rectangl_0tiq.asp
    /// <summary>
    /// Structure defining a rectangle by the coordinates of its upper-left and lower-right corners.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        /// <summary>
        /// Specifies the x-coordinate of the upper-left corner of the rectangle. 
        /// </summary>
        public int left;
        /// <summary>
        /// Specifies the y-coordinate of the upper-left corner of the rectangle.
        /// </summary>
        public int top;
        /// <summary>
        /// Specifies the x-coordinate of the lower-right corner of the rectangle.
        /// </summary>
        public int right;
        /// <summary>
        /// Specifies the y-coordinate of the lower-right corner of the rectangle.
        /// </summary>
        public int bottom;

        /// <summary>
        /// Gets the POINT Location of the RECT.
        /// </summary>
        /// <returns></returns>
        public POINT Location
        {
            get { return new POINT(left, top); }
            // Moves the rectangle without resizing it. right and bottom are shifted first because
            // they use the old left and top. With left=10, right=50 and x set to 30, right becomes
            // 70 and the width stays 40.
            set { right -= left - value.x; bottom -= top - value.y; left = value.x; top = value.y; }
        }

        /// <summary>
        /// Gets the width of the RECT.
        /// </summary>
        /// <returns></returns>
        internal uint Width
        {
            // Abs keeps the width non-negative when right is less than left. left=50, right=10
            // gives 40 rather than a wrapped uint.
            get { return (uint)System.Math.Abs(this.right - this.left); }  // Abs needed for BIDI OS
            // Keeps left fixed and moves right to left plus the new width.
            set { right = (int)(left + value); }
        }

        /// <summary>
        /// Gets the height of the RECT.
        /// </summary>
        /// <returns></returns>
        internal uint Height
        {
            get { return (uint)System.Math.Abs(this.bottom - this.top); }  // Abs needed for BIDI OS
            set { bottom = (int)(top + value); }
        }

        /// <summary>
        /// Returns the Size of the RECT.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Prints the four edges, not a size. For example, left 0, top 0, right 100, bottom 50
            // prints "0:0:100:50".
            return left.ToString() + ":" + top.ToString() + ":" + right.ToString() + ":" + bottom.ToString();
        }
    }
}
