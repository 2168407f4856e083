// Stand-in for CADImport.FaceModule.CADPictureBox: the double-buffered WinForms surface a drawing is painted on.
using System.Windows.Forms;

namespace CADImport.FaceModule
{
    public class CADPictureBox : Control
    {
        public CADPictureBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }
    }
}
