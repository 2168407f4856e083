// Stand-in for CADImport.Export: the vector exporters 003 uses (PDF, HPGL, CGM, SVG, DWG), each writing
// a file of its kind from the drawing's entity outlines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CADImport.Export.Formats;

namespace CADImport.Export
{
    public abstract class CADExport
    {
        protected CADExport(CADImage image)
        {
            Image = image ?? throw new ArgumentNullException(nameof(image));
        }

        protected CADImage Image { get; }

        public void SaveToFile(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create))
            {
                SaveToStream(stream);
            }
        }

        public abstract void SaveToStream(Stream stream);

        /// <summary>The outlines fitted into a box of that size (aspect kept), Y up unless flipY.</summary>
        internal IEnumerable<Tuple<PointF[], Color, double>> Outlines(float width, float height, bool flipY)
        {
            var extents = Image.Extents;
            var fit = (float)Math.Min(width / (extents.Width > 0 ? extents.Width : 1), height / (extents.Height > 0 ? extents.Height : 1));
            var rect = new RectangleF(0, 0, (float)(extents.Width * fit), (float)(extents.Height * fit));
            return Image.Painter.Outlines(CADMatrix.FitTo(extents, rect, flipY));
        }

        internal SizeF FittedSize(float width, float height)
        {
            var extents = Image.Extents;
            var fit = (float)Math.Min(width / (extents.Width > 0 ? extents.Width : 1), height / (extents.Height > 0 ? extents.Height : 1));
            return new SizeF((float)(extents.Width > 0 ? extents.Width * fit : width), (float)(extents.Height > 0 ? extents.Height * fit : height));
        }

        internal static string N(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    /// <summary>A one-page PDF (page fitted to the drawing, longer side 842 pt) with the outlines as paths.</summary>
    public class CADToPDF : CADExport, IDisposable
    {
        public CADToPDF(CADImage image) : base(image)
        {
        }

        public PDFExportSettings Settings { get; } = new PDFExportSettings();

        public override void SaveToStream(Stream stream)
        {
            var size = FittedSize(842, 842);
            var content = new StringBuilder();
            foreach (var outline in Outlines(size.Width, size.Height, false))
            {
                // Only each outline's points and line weight reach the page, and its colour
                // (Item2) is never written, so every path strokes in black; the library's PDF
                // export draws entities in their own colours.
                content.Append(Settings.IsShowLineWeight ? N(Math.Max(0.5, outline.Item3 * 72 / 25.4)) : "0.5").Append(" w ");
                content.Append(N(outline.Item1[0].X)).Append(' ').Append(N(outline.Item1[0].Y)).Append(" m");
                foreach (var point in outline.Item1.Skip(1))
                {
                    content.Append(' ').Append(N(point.X)).Append(' ').Append(N(point.Y)).Append(" l");
                }
                content.Append(" S\n");
            }
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + N(size.Width) + " " + N(size.Height) + "] /Contents 4 0 R >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "endstream",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            var bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>HPGL: the outlines as pen-up/pen-down moves in plotter units (longer side 10000).</summary>
    public class CADToHPGL : CADExport
    {
        public CADToHPGL(CADImage image) : base(image)
        {
        }

        public override void SaveToStream(Stream stream)
        {
            var hpgl = new StringBuilder("IN;SP1;");
            foreach (var outline in Outlines(10000, 10000, false))
            {
                var points = outline.Item1.Select(p => N(Math.Round(p.X)) + "," + N(Math.Round(p.Y))).ToArray();
                hpgl.Append("PU").Append(points[0]).Append(";PD").Append(string.Join(",", points.Skip(1))).Append(';');
            }
            hpgl.Append("PU;SP0;");
            var bytes = Encoding.ASCII.GetBytes(hpgl.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>A binary CGM with one picture holding the outlines as polylines (16-bit integer VDC).</summary>
    public class CADToCGM : CADExport
    {
        public CADToCGM(CADImage image) : base(image)
        {
        }

        public override void SaveToStream(Stream stream)
        {
            var name = Encoding.ASCII.GetBytes(Path.GetFileNameWithoutExtension(Image.FileName ?? "drawing"));
            var nameParameter = new[] { (byte)Math.Min(name.Length, 254) }.Concat(name.Take(254)).ToArray();
            Element(stream, 0, 1, nameParameter);                        // BEGIN METAFILE
            Element(stream, 1, 1, Int16s(1));                            // METAFILE VERSION
            Element(stream, 1, 11, Int16s(1, -1, 1));                    // METAFILE ELEMENT LIST: drawing set
            Element(stream, 0, 3, nameParameter);                        // BEGIN PICTURE
            Element(stream, 0, 4, new byte[0]);                          // BEGIN PICTURE BODY
            foreach (var outline in Outlines(32767, 32767, false))
            {
                Element(stream, 4, 1, Int16s(outline.Item1.SelectMany(p => new[] { (int)Math.Round(p.X), (int)Math.Round(p.Y) }).ToArray()));   // POLYLINE
            }
            Element(stream, 0, 5, new byte[0]);                          // END PICTURE
            Element(stream, 0, 2, new byte[0]);                          // END METAFILE
        }

        private static byte[] Int16s(params int[] values)
        {
            return values.SelectMany(v => new[] { (byte)((short)v >> 8), (byte)(short)v }).ToArray();
        }

        private static void Element(Stream stream, int elementClass, int id, byte[] parameters)
        {
            var header = (elementClass << 12) | (id << 5);
            var offset = 0;
            do
            {
                // Long form in partitions of at most 32766 bytes; the top bit marks a following partition.
                var length = Math.Min(parameters.Length - offset, 32766);
                if (parameters.Length < 31)
                {
                    Write16(stream, header | parameters.Length);
                }
                else
                {
                    if (offset == 0)
                    {
                        Write16(stream, header | 31);
                    }
                    Write16(stream, (offset + length < parameters.Length ? 0x8000 : 0) | length);
                }
                stream.Write(parameters, offset, length);
                if (length % 2 == 1)
                {
                    stream.WriteByte(0);
                }
                offset += length;
            }
            while (offset < parameters.Length);
        }

        private static void Write16(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }

    /// <summary>An SVG with the drawing's size and the outlines as polylines.</summary>
    public class CADtoSVGFrame : CADExport
    {
        public CADtoSVGFrame(CADImage image) : base(image)
        {
        }

        /// <summary>
        /// The stroke is fixed to black with no width, so each outline's colour and line weight are
        /// dropped; the library's SVG export keeps entity colours.
        /// </summary>
        public override void SaveToStream(Stream stream)
        {
            var size = FittedSize(1000, 1000);
            var svg = new StringBuilder();
            svg.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"")
                .Append(N(size.Width)).Append("\" height=\"").Append(N(size.Height)).Append("\" viewBox=\"0 0 ")
                .Append(N(size.Width)).Append(' ').Append(N(size.Height)).Append("\">\n");
            foreach (var outline in Outlines(size.Width, size.Height, true))
            {
                svg.Append("<polyline fill=\"none\" stroke=\"black\" points=\"")
                    .Append(string.Join(" ", outline.Item1.Select(p => N(p.X) + "," + N(p.Y)))).Append("\"/>\n");
            }
            svg.Append("</svg>\n");
            var bytes = Encoding.UTF8.GetBytes(svg.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public static class CADtoDWG
    {
        /// <summary>
        /// The stand-in writes no DWG of its own: a drawing read from a DWG is written back as read;
        /// any other drawing throws NotSupportedException.
        /// </summary>
        public static void SaveAsDWG(CADImage image, string fileName)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }
            // The library's CADtoDWG writes a DWG from any loaded drawing, but this stub only
            // copies the source file's bytes, and it writes nothing at all when the target path is
            // the source file itself.
            if (image.SourceFormat != FileFormat.DWG)
            {
                throw new NotSupportedException("The CADImport stand-in writes DWG only for a drawing read from a DWG file.");
            }
            if (!string.Equals(Path.GetFullPath(image.FileName), Path.GetFullPath(fileName), StringComparison.OrdinalIgnoreCase))
            {
                File.WriteAllBytes(fileName, image.SourceBytes);
            }
        }
    }
}

namespace CADImport.Export.Formats
{
    public class PDFExportSettings
    {
        public bool IsShowLineWeight { get; set; } = true;
    }
}
