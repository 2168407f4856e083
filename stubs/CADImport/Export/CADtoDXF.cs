// Stand-in for CADImport.Export.DirectCADtoDXF.CADtoDXF: writes a DXF of the requested version.
using System;
using System.Collections.Generic;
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
        /// A drawing read from an ASCII DXF is written as read, with its $ACADVER set to the version and its
        /// ENTITIES section holding the drawing's current entities; any other drawing is written as LINE
        /// entities along its outlines.
        /// </summary>
        public override void SaveToStream(Stream stream)
        {
            var dxf = new StringBuilder();
            if (Image.SourceFormat == FileFormat.DXF && Image.SourceBytes != null && DxfReader.IsAscii(Image.SourceBytes))
            {
                var lines = Encoding.Default.GetString(Image.SourceBytes).Replace("\r\n", "\n").Split('\n');
                var output = new List<string>();
                for (int i = 0; i < lines.Length; i++)
                {
                    output.Add(lines[i]);
                    if (lines[i].Trim() == "$ACADVER" && i + 2 < lines.Length)
                    {
                        output.Add(lines[++i]);
                        output.Add(AcadVer);
                        i++;
                    }
                    else if (lines[i].Trim() == "ENTITIES" && i > 1 && lines[i - 2].Trim() == "SECTION")
                    {
                        output.AddRange(Image.Entities.SelectMany(e => e.Record));
                        while (i + 2 < lines.Length && lines[i + 2].Trim() != "ENDSEC")
                        {
                            i += 2;
                        }
                    }
                }
                dxf.Append(string.Join("\r\n", output));
            }
            else
            {
                dxf.Append("0\r\nSECTION\r\n2\r\nHEADER\r\n9\r\n$ACADVER\r\n1\r\n").Append(AcadVer).Append("\r\n0\r\nENDSEC\r\n");
                dxf.Append("0\r\nSECTION\r\n2\r\nENTITIES\r\n");
                // Every entity is flattened into plain LINE segments, with only its layer kept and
                // its colour, line weight and entity type dropped; the library's DXF export writes
                // each entity under its own DXF type.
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
