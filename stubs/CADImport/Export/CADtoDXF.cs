// Stand-in for CADImport.Export.DirectCADtoDXF.CADtoDXF: writes a DXF of the requested version.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace CADImport.Export.DirectCADtoDXF
{
    public class CADtoDXF : CADExport
    {
        public CADtoDXF(CADImage image) : base(image)
        {
        }

        public DWGVersion Version { get; set; } = DWGVersion.R2000;

        private static string R(double value) => value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);

        private string AcadVer => Version == DWGVersion.R2004 ? "AC1018" : "AC1015";

        /// <summary>
        /// A drawing read from an ASCII DXF is written as read, with its $ACADVER set to the version;
        /// any other drawing is written as LINE entities along its outlines.
        /// </summary>
        public override void SaveToStream(Stream stream)
        {
            var dxf = new StringBuilder();
            if (Image.SourceFormat == FileFormat.DXF && Image.SourceBytes != null && DxfReader.IsAscii(Image.SourceBytes))
            {
                var lines = Encoding.Default.GetString(Image.SourceBytes).Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    dxf.Append(lines[i]);
                    if (i < lines.Length - 1)
                    {
                        dxf.Append("\r\n");
                    }
                    if (lines[i].Trim() == "$ACADVER" && i + 2 < lines.Length)
                    {
                        dxf.Append(lines[++i]).Append("\r\n").Append(AcadVer).Append("\r\n");
                        i++;
                    }
                }
            }
            else
            {
                dxf.Append("0\r\nSECTION\r\n2\r\nHEADER\r\n9\r\n$ACADVER\r\n1\r\n").Append(AcadVer).Append("\r\n0\r\nENDSEC\r\n");
                dxf.Append("0\r\nSECTION\r\n2\r\nENTITIES\r\n");
                foreach (var entity in Image.Entities.Where(e => e.Outline.Count > 1))
                {
                    for (int i = 1; i < entity.Outline.Count; i++)
                    {
                        dxf.Append("0\r\nLINE\r\n8\r\n").Append(entity.Layer).Append("\r\n")
                            .Append("10\r\n").Append(R(entity.Outline[i - 1].X)).Append("\r\n20\r\n").Append(R(entity.Outline[i - 1].Y)).Append("\r\n")
                            .Append("11\r\n").Append(R(entity.Outline[i].X)).Append("\r\n21\r\n").Append(R(entity.Outline[i].Y)).Append("\r\n");
                    }
                }
                dxf.Append("0\r\nENDSEC\r\n0\r\nEOF\r\n");
            }
            var bytes = Encoding.Default.GetBytes(dxf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
