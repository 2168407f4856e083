// Stand-in for CADImport's enumerations that 003 names.
namespace CADImport
{
    /// <summary>File formats by extension (see CADConst.GetFileFotmat); Unknown for any other extension.</summary>
    public enum FileFormat
    {
        Unknown,
        DXF, DWG, BMP, PBM, JPG, TGA, TIF, GIF, PNG, EMF, WMF, PDF, SVG, CGM,
        PLT, HPGL, HPGL2, PHP, RTL, PCL, AXIDRAW, GERBER, DPR, GP, HGL, HPG, HP, HP1, HP2, HPLG2, HPP,
        NC, NCG, PLO, PPR, PPRZ, SPR,
    }

    public enum DrawGraphicsMode
    {
        Screen,
        Picture,
    }

    public enum CADDrawMode
    {
        Native,
        FullDraw,
        BlackWhite,
    }

    public enum TTFSmoothing
    {
        None,
        ClearType,
    }

    public enum DWGVersion
    {
        R2000,
        R2004,
    }
}

namespace CADImport.DXF
{
    // CADPrintWindowVM imports this namespace; the stand-in puts nothing public in it.
    internal static class NamespaceMarker
    {
    }
}

namespace CADImport.Professional
{
    public enum CreatorType
    {
        Undetected,
        Point, Line, Leader, Rectangle, Polyline, PolyPencil, PolyCloud, Circle, Ellipse, Arc, Hatch, Text, MText,
    }

    /// <summary>The editor's entity-creation tool.</summary>
    public class EntitiesCreator
    {
        public CreatorType Type { get; set; }
    }
}
