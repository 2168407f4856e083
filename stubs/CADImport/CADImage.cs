// Stand-in for CADImport.CADImage: a loaded drawing (its file, entities, layers and extents), its
// painter, raster and metafile output, and entity copy and paste.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace CADImport
{
    public class CADImage
    {
        private static readonly List<CADEntity> Clipboard = new List<CADEntity>();
        private readonly Stack<CADEntity[]> _undo = new Stack<CADEntity[]>();
        private readonly Stack<CADEntity[]> _redo = new Stack<CADEntity[]>();

        public CADImage()
        {
            Painter = new CADPainter(this);
        }

        public CADPainter Painter { get; }

        /// <summary>The background; the painter's BackgroundColor setting holds it.</summary>
        public Color BackgroundColor
        {
            get => Color.FromArgb(Painter.Settings.BackgroundColor);
            set => Painter.Settings.BackgroundColor = value.ToArgb();
        }

        public int NumberOfPartsInCircle { get; set; }

        public bool IsWithoutMargins { get; set; }

        /// <summary>The drawing's bounds, Y up (Top above Bottom).</summary>
        public DRect Extents { get; set; } = new DRect(0, 1, 1, 0);

        public DrawGraphicsMode GraphicsOutMode { get; set; }

        public bool NavigateDrawMatrix { get; set; }

        public CADConverter Converter { get; } = new CADConverter();

        public DPoint Center => Extents.Center;

        public CADEntityCollection Entities { get; private set; } = new CADEntityCollection();

        internal string FileName { get; private set; }

        internal FileFormat SourceFormat { get; private set; }

        internal byte[] SourceBytes { get; private set; }

        internal List<string> Layers { get; private set; } = new List<string> { "0" };

        internal HashSet<string> HiddenLayers { get; } = new HashSet<string>();

        internal List<CADEntity> SelectedEntities { get; } = new List<CADEntity>();

        public CADMatrix GetRealImageMatrix() => new CADMatrix();

        /// <summary>
        /// Reads the file. An ASCII DXF gives its entities, layers and extents; any other file is kept as it is.
        /// </summary>
        internal void LoadFromFile(string fileName)
        {
            SourceBytes = File.ReadAllBytes(fileName);
            FileName = fileName;
            SourceFormat = CADConst.GetFileFotmat(Path.GetExtension(fileName));
            // Only an ASCII DXF is parsed here; a binary DXF or any other format leaves the
            // entities and extents as they were, whereas the library also reads binary DXF.
            if (SourceFormat == FileFormat.DXF && DxfReader.IsAscii(SourceBytes))
            {
                var reader = new DxfReader();
                reader.Read(File.ReadAllLines(fileName));
                Entities = reader.Entities;
                if (reader.Layers.Count > 0)
                {
                    Layers = reader.Layers;
                }
                if (Entities.Count > 0)
                {
                    Extents = new DRect(Entities.Min(e => e.Box.Left), Entities.Max(e => e.Box.Top), Entities.Max(e => e.Box.Right), Entities.Min(e => e.Box.Bottom));
                }
            }
        }

        public void ExportToMetafile(string fileName, DRect rect, Rectangle clientRectangle)
        {
            ExportToMetafile(fileName, rect);
        }

        public void ExportToMetafile(string fileName, DRect rect)
        {
            var bounds = new RectangleF(0, 0, (float)Math.Max(1, rect.Width), (float)Math.Max(1, rect.Height));
            using (var reference = new Bitmap(1, 1))
            using (var referenceGraphics = Graphics.FromImage(reference))
            {
                var hdc = referenceGraphics.GetHdc();
                try
                {
                    using (var metafile = new Metafile(fileName, hdc, bounds, MetafileFrameUnit.Pixel))
                    using (var graphics = Graphics.FromImage(metafile))
                    {
                        Painter.Draw(graphics, bounds);
                    }
                }
                finally
                {
                    referenceGraphics.ReleaseHdc(hdc);
                }
            }
        }

        public void SaveToFile(string fileName, ImageFormat imageFormat, DRect rect, Rectangle clientRectangle, PixelFormat pixelFormat)
        {
            SaveToFile(fileName, imageFormat, rect, pixelFormat);
        }

        /// <summary>
        /// Writes a raster of the rectangle's size. Indexed pixel formats are drawn in 32-bit colour.
        /// </summary>
        public void SaveToFile(string fileName, ImageFormat imageFormat, DRect rect, PixelFormat pixelFormat)
        {
            var width = (int)Math.Max(1, Math.Round(rect.Width));
            var height = (int)Math.Max(1, Math.Round(rect.Height));
            var format = (pixelFormat & PixelFormat.Indexed) != 0 || pixelFormat == PixelFormat.Undefined ? PixelFormat.Format32bppArgb : pixelFormat;
            using (var bitmap = new Bitmap(width, height, format))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    Painter.Draw(graphics, new RectangleF(0, 0, width, height));
                }
                bitmap.Save(fileName, imageFormat);
            }
        }

        /// <summary>Copies the selected entities for PasteEntities.</summary>
        public void CopyEntities()
        {
            Clipboard.Clear();
            Clipboard.AddRange(SelectedEntities.Select(Copy));
        }

        /// <summary>Adds copies of the copied entities to the drawing and selects them.</summary>
        public void PasteEntities()
        {
            if (Clipboard.Count == 0)
            {
                return;
            }
            SaveUndo();
            var pasted = Clipboard.Select(Copy).ToList();
            Entities.AddRange(pasted);
            SelectedEntities.Clear();
            SelectedEntities.AddRange(pasted);
        }

        internal void DeleteSelected()
        {
            if (SelectedEntities.Count == 0)
            {
                return;
            }
            SaveUndo();
            Entities.RemoveAll(SelectedEntities.Contains);
            SelectedEntities.Clear();
        }

        internal void Undo() => Swap(_undo, _redo);

        internal void Redo() => Swap(_redo, _undo);

        private void SaveUndo()
        {
            _undo.Push(Entities.ToArray());
            _redo.Clear();
        }

        private void Swap(Stack<CADEntity[]> from, Stack<CADEntity[]> to)
        {
            if (from.Count == 0)
            {
                return;
            }
            to.Push(Entities.ToArray());
            Entities.Clear();
            Entities.AddRange(from.Pop());
            SelectedEntities.Clear();
        }

        private static CADEntity Copy(CADEntity entity)
        {
            var copy = (CADEntity)Activator.CreateInstance(entity.GetType());
            copy.AssignEntity(entity);
            return copy;
        }
    }

    public class CADConverter
    {
        public bool IsCrossoverMatrix { get; set; }
    }

    /// <summary>
    /// Draws the drawing: the background, then each visible entity's outline as a polyline.
    /// </summary>
    public class CADPainter
    {
        private readonly CADImage _image;

        internal CADPainter(CADImage image)
        {
            _image = image;
        }

        public CADPainterSettings Settings { get; } = new CADPainterSettings();

        /// <summary>Maps drawing coordinates to the output when Draw is given an empty rectangle.</summary>
        public CADMatrix DrawMatrix { get; set; } = new CADMatrix();

        /// <summary>
        /// Draws the extents fitted into the rectangle; an empty rectangle draws through DrawMatrix.
        /// </summary>
        public void Draw(Graphics graphics, RectangleF rect)
        {
            var matrix = rect.IsEmpty ? DrawMatrix : CADMatrix.FitTo(_image.Extents, rect, true);
            if (Settings.IsShowBackground)
            {
                var bounds = ToScreen(matrix, new[] { new DPoint(_image.Extents.Left, _image.Extents.Top, 0), new DPoint(_image.Extents.Right, _image.Extents.Bottom, 0) });
                using (var brush = new SolidBrush(Color.FromArgb(Settings.BackgroundColor)))
                {
                    graphics.FillRectangle(brush, RectangleF.FromLTRB(Math.Min(bounds[0].X, bounds[1].X), Math.Min(bounds[0].Y, bounds[1].Y), Math.Max(bounds[0].X, bounds[1].X), Math.Max(bounds[0].Y, bounds[1].Y)));
                }
            }
            var color = Settings.DrawMode == CADDrawMode.BlackWhite ? Color.Black : Color.FromArgb(Settings.DefaultColor);
            foreach (var outline in Outlines(matrix))
            {
                using (var pen = new Pen(outline.Item2.IsEmpty || Settings.DrawMode == CADDrawMode.BlackWhite ? color : outline.Item2, Settings.IsShowLineWeight ? Math.Max(1f, (float)outline.Item3) : 1f))
                {
                    graphics.DrawLines(pen, outline.Item1);
                }
            }
        }

        /// <summary>
        /// The outlines of the entities on visible layers, through the matrix, with their colour and line weight.
        /// </summary>
        internal IEnumerable<Tuple<PointF[], Color, double>> Outlines(CADMatrix matrix)
        {
            return _image.Entities
                .Where(e => e.Outline.Count > 1 && !_image.HiddenLayers.Contains(e.Layer))
                .Select(e => Tuple.Create(ToScreen(matrix, e.Outline), e.Color, e.LineWeight));
        }

        private static PointF[] ToScreen(CADMatrix matrix, IEnumerable<DPoint> points)
        {
            return points.Select(matrix.AffinePtXMat).Select(p => new PointF((float)p.X, (float)p.Y)).ToArray();
        }
    }

    public class CADPainterSettings
    {
        private CADPainterSettings _saved;

        public int BackgroundColor { get; set; } = Color.Black.ToArgb();

        public int DefaultColor { get; set; } = Color.White.ToArgb();

        public bool IsShowBackground { get; set; } = true;

        public bool IsShowLineWeight { get; set; } = true;

        public TTFSmoothing TTFSmoothing { get; set; }

        public CADDrawMode DrawMode { get; set; }

        public void SaveParams()
        {
            _saved = (CADPainterSettings)MemberwiseClone();
        }

        public void RestoreParams()
        {
            if (_saved == null)
            {
                return;
            }
            BackgroundColor = _saved.BackgroundColor;
            DefaultColor = _saved.DefaultColor;
            IsShowBackground = _saved.IsShowBackground;
            IsShowLineWeight = _saved.IsShowLineWeight;
            TTFSmoothing = _saved.TTFSmoothing;
            DrawMode = _saved.DrawMode;
        }
    }
}
