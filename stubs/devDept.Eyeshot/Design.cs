// Stand-in for devDept.Eyeshot.Control.Design, the 3D model control: reads STL and OBJ files (OBJ
// objects become blocks the tree can open), keeps the open-block path, draws the open block's meshes
// as a flat XY wireframe, zooms by wheel in Zoom mode, prints a preview, writes rasters and runs
// export work units.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using devDept.Eyeshot.Entities;
using ImageFormat = System.Drawing.Imaging.ImageFormat;

namespace devDept.Eyeshot.Control
{
    /// <summary>
    /// Holds the model as named blocks plus a root whose entities are meshes or references to
    /// blocks, and a path of references whose resolved blocks form the open-block list. The last
    /// open block, or the root when none is open, is what draws and what Entities exposes. ReadFile
    /// replaces all of this and fits the view, SetCurrentStack then OpenCurrentBlock navigate in,
    /// and CloseOpenBlock or ResetOpenBlocks step back. Screen, print and raster output all go
    /// through Draw, which scales to the bounds last set by UpdateBoundingBox and to the wheel zoom
    /// factor that ZoomFit resets to 1.
    /// </summary>
    public class Design : FrameworkElement
    {
        private readonly Block _root = new Block("RootBlock");
        private readonly List<Block> _openBlocks = new List<Block>();
        private List<BlockReference> _currentStack = new List<BlockReference>();
        private Rect3D _bounds = Rect3D.Empty;
        private double _zoom = 1;

        public Design()
        {
            ActiveViewport = new Viewport(this);
        }

        public Dictionary<string, Block> Blocks { get; } = new Dictionary<string, Block>();

        /// <summary>The block shown: the last one opened, or the model's root.</summary>
        public Block OpenBlock => _openBlocks.Count > 0 ? _openBlocks[_openBlocks.Count - 1] : _root;

        /// <summary>The entities of the open block.</summary>
        public EntityList Entities => OpenBlock.Entities;

        /// <summary>The innermost reference of the current path, or null at the root.</summary>
        public BlockReference CurrentBlockReference => _currentStack.Count > 0 ? _currentStack[_currentStack.Count - 1] : null;

        public actionType ActionMode { get; set; }

        public Viewport ActiveViewport { get; }

        /// <summary>
        /// Loads an STL or OBJ file; each named OBJ object or group becomes a block referenced from the
        /// root. Other formats throw NotSupportedException.
        /// </summary>
        public void ReadFile(string fileName)
        {
            List<KeyValuePair<string, Mesh>> parts;
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".stl":
                    parts = new List<KeyValuePair<string, Mesh>> { new KeyValuePair<string, Mesh>(string.Empty, MeshFiles.ReadStl(fileName)) };
                    break;
                case ".obj":
                    parts = MeshFiles.ReadObj(fileName);
                    break;
                default:
                    throw new NotSupportedException("The Eyeshot stand-in reads STL and OBJ files only.");
            }
            Blocks.Clear();
            _root.Entities.Clear();
            _root.Name = Path.GetFileNameWithoutExtension(fileName);
            ResetOpenBlocks(false);
            foreach (var part in parts)
            {
                if (part.Key.Length == 0)
                {
                    _root.Entities.Add(part.Value);
                    continue;
                }
                var name = part.Key;
                // A repeated object name gets a numbered suffix, so a second "Gear" becomes "Gear
                // (2)" and a third, after skipping the taken "Gear (2)", becomes "Gear (3)".
                for (int i = 2; Blocks.ContainsKey(name); i++)
                {
                    name = part.Key + " (" + i + ")";
                }
                var block = new Block(name);
                block.Entities.Add(part.Value);
                Blocks.Add(name, block);
                _root.Entities.Add(new BlockReference(name));
            }
            ZoomFit();
        }

        /// <summary>Sets the path of block references, outermost at the bottom of the stack.</summary>
        public void SetCurrentStack(Stack<BlockReference> stack, bool update)
        {
            _currentStack = stack.Reverse().ToList();
        }

        /// <summary>Opens the blocks along the current path.</summary>
        public void OpenCurrentBlock(bool update)
        {
            _openBlocks.Clear();
            foreach (var reference in _currentStack)
            {
                if (Blocks.TryGetValue(reference.BlockName, out var block))
                {
                    _openBlocks.Add(block);
                }
            }
            UpdateBoundingBox();
        }

        /// <summary>Goes back one level.</summary>
        public void CloseOpenBlock(bool update)
        {
            if (_openBlocks.Count > 0)
            {
                _openBlocks.RemoveAt(_openBlocks.Count - 1);
            }
            if (_currentStack.Count > 0)
            {
                _currentStack.RemoveAt(_currentStack.Count - 1);
            }
        }

        /// <summary>Goes back to the root.</summary>
        public void ResetOpenBlocks(bool update)
        {
            _openBlocks.Clear();
            _currentStack.Clear();
        }

        /// <summary>Recomputes the bounds of the open block's visible meshes.</summary>
        public void UpdateBoundingBox()
        {
            _bounds = Rect3D.Empty;
            foreach (var point in Meshes(OpenBlock.Entities).SelectMany(m => m.Vertices))
            {
                _bounds.Union(point);
            }
        }

        public void ZoomFit()
        {
            UpdateBoundingBox();
            _zoom = 1;
            InvalidateVisual();
        }

        public void Invalidate()
        {
            InvalidateVisual();
        }

        /// <summary>Writes the view, drawn at multiplier times its size, as a raster or metafile.</summary>
        public void WriteToFileRaster(int multiplier, string fileName, ImageFormat format)
        {
            var width = (int)(ActualWidth > 0 ? ActualWidth : 800) * Math.Max(1, multiplier);
            var height = (int)(ActualHeight > 0 ? ActualHeight : 600) * Math.Max(1, multiplier);
            using (var bitmap = RenderBitmap(width, height))
            {
                if (format.Equals(ImageFormat.Emf) || format.Equals(ImageFormat.Wmf))
                {
                    using (var reference = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        var hdc = reference.GetHdc();
                        try
                        {
                            using (var metafile = new System.Drawing.Imaging.Metafile(fileName, hdc, new System.Drawing.RectangleF(0, 0, width, height), System.Drawing.Imaging.MetafileFrameUnit.Pixel))
                            using (var graphics = System.Drawing.Graphics.FromImage(metafile))
                            {
                                graphics.DrawImage(bitmap, 0, 0, width, height);
                            }
                        }
                        finally
                        {
                            reference.ReleaseHdc(hdc);
                        }
                    }
                }
                else
                {
                    bitmap.Save(fileName, format);
                }
            }
        }

        /// <summary>Shows a print preview of the view drawn at that size.</summary>
        public void PrintPreview(System.Drawing.Size size)
        {
            using (var image = RenderBitmap(size.Width, size.Height))
            using (var document = new PrintDocument())
            using (var dialog = new System.Windows.Forms.PrintPreviewDialog { Document = document })
            {
                document.PrintPage += (sender, e) =>
                {
                    var fit = Math.Min(e.MarginBounds.Width / (float)image.Width, e.MarginBounds.Height / (float)image.Height);
                    e.Graphics.DrawImage(image, e.MarginBounds.X, e.MarginBounds.Y, image.Width * fit, image.Height * fit);
                };
                dialog.ShowDialog();
            }
        }

        /// <summary>Runs the work unit in the background.</summary>
        public void StartWork(WorkUnit workUnit)
        {
            // Only DoWork runs, on the thread pool; nothing here reports completion, progress or
            // an exception thrown from it.
            Task.Run(() => workUnit.DoWork());
        }

        /// <summary>The visible meshes of the model, through every block reference.</summary>
        internal IEnumerable<Mesh> AllMeshes() => Meshes(_root.Entities);

        protected override void OnRender(DrawingContext drawingContext)
        {
            Draw(drawingContext, ActualWidth, ActualHeight);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (ActionMode == actionType.Zoom)
            {
                _zoom *= e.Delta > 0 ? 1.25 : 0.8;
                InvalidateVisual();
                e.Handled = true;
            }
            base.OnMouseWheel(e);
        }

        private IEnumerable<Mesh> Meshes(IEnumerable<Entity> entities)
        {
            foreach (var entity in entities.Where(e => e.Visible))
            {
                if (entity is Mesh mesh)
                {
                    yield return mesh;
                }
                else if (entity is BlockReference reference && Blocks.TryGetValue(reference.BlockName, out var block))
                {
                    foreach (var inner in Meshes(block.Entities))
                    {
                        yield return inner;
                    }
                }
            }
        }

        private void Draw(DrawingContext drawingContext, double width, double height)
        {
            var background = ActiveViewport.Background;
            Brush fill = background?.TopColor is SolidColorBrush top && background.BottomColor is SolidColorBrush bottom
                ? new LinearGradientBrush(top.Color, bottom.Color, 90)
                : background?.TopColor ?? Brushes.White;
            drawingContext.DrawRectangle(fill, null, new Rect(0, 0, width, height));
            if (_bounds.IsEmpty)
            {
                return;
            }
            // The tighter axis sets the scale and 0.9 leaves a 5% margin on each side: an 800×600
            // view of bounds 100×50 at zoom 1 gives min(8, 12) × 0.9 = 7.2, so the model spans
            // 720×360 pixels. The 1e-9 floor keeps a model that is flat in X or Y from dividing by
            // zero.
            var scale = 0.9 * _zoom * Math.Min(width / Math.Max(_bounds.SizeX, 1e-9), height / Math.Max(_bounds.SizeY, 1e-9));
            var centerX = _bounds.X + _bounds.SizeX / 2;
            var centerY = _bounds.Y + _bounds.SizeY / 2;
            Point ToView(Point3D p) => new Point(width / 2 + (p.X - centerX) * scale, height / 2 - (p.Y - centerY) * scale);
            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                foreach (var mesh in Meshes(OpenBlock.Entities))
                {
                    foreach (var triangle in mesh.Triangles)
                    {
                        context.BeginFigure(ToView(mesh.Vertices[triangle[0]]), false, true);
                        context.PolyLineTo(new[] { ToView(mesh.Vertices[triangle[1]]), ToView(mesh.Vertices[triangle[2]]) }, true, false);
                    }
                }
            }
            geometry.Freeze();
            drawingContext.DrawGeometry(null, new Pen(Brushes.Black, 1), geometry);
        }

        private System.Drawing.Bitmap RenderBitmap(int width, int height)
        {
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                Draw(context, width, height);
            }
            var target = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            target.Render(visual);
            var bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            var data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, bitmap.PixelFormat);
            try
            {
                target.CopyPixels(Int32Rect.Empty, data.Scan0, data.Stride * height, data.Stride);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }
    }

    public class Viewport
    {
        private readonly Design _design;

        internal Viewport(Design design)
        {
            _design = design;
        }

        public BackgroundSettings Background { get; set; } = new BackgroundSettings { TopColor = Brushes.White, BottomColor = Brushes.White };

        public void Invalidate()
        {
            _design.InvalidateVisual();
        }
    }

    public class BackgroundSettings
    {
        public Brush TopColor { get; set; }

        public Brush BottomColor { get; set; }
    }
}
