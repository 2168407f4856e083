using System;
using System.Runtime.InteropServices;

namespace devDept.CustomControls.Win32Types
{
    // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowstructures/windowpos.asp
    /// <summary>
    /// PInvoke WINDOWPOS structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WINDOWPOS
    {
        /// <summary>
        /// Handle to the window.
        /// </summary>
        public IntPtr hwnd;
        /// <summary>
        /// Position of the window in Z order (front-to-back
        /// position).  (This member can be one of the value
        /// strings described for the <i>hwndInsertAfter</i> 
        /// parameter of the SetWindowPos() function.)
        /// </summary>
        public IntPtr hwndAfter;

        /// <summary>
        /// Position of the left edge of the window.
        /// </summary>
        public int x;
        ///<summary>
        /// Position of the top edge of the window.
        ///</summary>
        public int y;
        ///<summary>
        /// Window width, in pixels.
        ///</summary>
        public int cx;
        ///<summary>
        /// Window height, in pixels.
        ///</summary>
        public int cy;

        ///<summary>
        /// Window position.
        ///</summary>
        public uint flags;

        ///<summary>
        /// Returns a string representation for this object.
        ///</summary>
        public override string ToString()
        {
            // flags is cast to SWP_Flags only for display. The field stays a uint so the native
            // layout is unchanged. The format is x:y:cx:cy:flags.
            return x.ToString() + ":" + y.ToString() + ":" + cx.ToString() + ":" + cy.ToString() + ":" + ((SWP_Flags)flags).ToString();
        }
    }
}
