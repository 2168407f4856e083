// Stand-in for CADImport.CADConst: the format of a file extension, and curve subdivision for an output size.
using System;

namespace CADImport
{
    public static class CADConst
    {
        /// <summary>
        /// ".dxf" gives DXF; ".jpeg" and ".tiff" give JPG and TIF, the other plotter extensions HPGL; an extension with no format gives Unknown.
        /// </summary>
        public static FileFormat GetFileFotmat(string extension)
        {
            var name = (extension ?? string.Empty).TrimStart('.').ToUpperInvariant();
            if (name == "JPEG")
            {
                return FileFormat.JPG;
            }
            if (name == "TIFF")
            {
                return FileFormat.TIF;
            }
            if (name == "HG" || name == "GL" || name == "GL2" || name == "PRN" || name == "SPL")
            {
                return FileFormat.HPGL;
            }
            return name.Length > 0 && char.IsLetter(name[0]) && Enum.TryParse(name, out FileFormat format) ? format : FileFormat.Unknown;
        }

        /// <summary>
        /// Parts per circle for an output of that size: one per 8 units of its longer side, from 16 to 512.
        /// </summary>
        public static int SetNumberOfPartsInCurve(DRect rect)
        {
            return (int)Math.Max(16, Math.Min(512, Math.Max(rect.Width, rect.Height) / 8));
        }
    }
}
