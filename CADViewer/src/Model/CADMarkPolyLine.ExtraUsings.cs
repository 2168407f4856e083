/*
 * A CADPolyLine subtype that adds no members; its constructor does nothing.
 */
using CADImport;
using CADViewer.Common.Mvvm;
using System.Resources;


namespace CADViewer.Model
{
    public class CADMarkPolyLine : CADPolyLine
    {
       
        public CADMarkPolyLine()
        {

        }

    }
}
