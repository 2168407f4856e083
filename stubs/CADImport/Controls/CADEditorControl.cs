// Stand-in for CADImport.CADImportControls.CADEditorControl: a WinForms editor showing one drawing,
// with a tools panel (one named button per creator tool), a status bar, zoom and fit, the layer
// dialog, the raster-size dialog, and delete, undo and redo of entities.
using System;
using System.Drawing;
using System.Windows.Forms;
using CADImport.FaceModule;
using CADImport.Professional;

namespace CADImport.CADImportControls
{
    public class CADEditorControl : UserControl
    {
        private const float ZoomFactor = 1.25f;
        private readonly ToolStrip _toolsPanel = new ToolStrip { Name = "ToolsPanel", Dock = DockStyle.Top };
        private readonly StatusStrip _statusBar = new StatusStrip();
        private readonly ToolStripStatusLabel _statusLabel = new ToolStripStatusLabel();
        private bool _toolsPanelVisible = true;
        private bool _statusBarPanelVisible = true;
        private PointF _imagePosition;
        private float _imageScale = 1;

        public CADEditorControl()
        {
            EditorCADPictureBox = new CADPictureBox { Dock = DockStyle.Fill, BackColor = Color.Black };
            EditorCADPictureBox.Paint += (sender, e) => Image?.Painter.Draw(e.Graphics, RectangleF.Empty);
            EditorCADPictureBox.Resize += (sender, e) => CalculateNewSizeImage();
            // The tools panel has a button named "tlb" + tool for each creator tool, e.g. "tlbLine";
            // its PerformClick works while the panel is hidden.
            foreach (CreatorType type in Enum.GetValues(typeof(CreatorType)))
            {
                if (type == CreatorType.Undetected)
                {
                    continue;
                }
                var button = new ToolStripButton(type.ToString()) { Name = "tlb" + type };
                button.Click += (sender, e) => EntitiesCreator.Type = type;
                _toolsPanel.Items.Add(button);
            }
            _statusBar.Items.Add(_statusLabel);
            Controls.Add(EditorCADPictureBox);
            Controls.Add(_toolsPanel);
            Controls.Add(_statusBar);
            LayerForm = new LayerForm(this);
        }

        public bool ToolsPanelVisible
        {
            get => _toolsPanelVisible;
            set => _toolsPanel.Visible = _toolsPanelVisible = value;
        }

        public bool StatusBarPanelVisible
        {
            get => _statusBarPanelVisible;
            set => _statusBar.Visible = _statusBarPanelVisible = value;
        }

        public CADImage Image { get; private set; }

        public string InFileName { get; private set; }

        public CADPictureBox EditorCADPictureBox { get; }

        public EntitiesCreator EntitiesCreator { get; } = new EntitiesCreator();

        public LayerForm LayerForm { get; }

        public SetRasterSizeForm SetRasterSizeForm { get; } = new SetRasterSizeForm();

        /// <summary>
        /// The drawing fitted into the picture box at scale 1, keeping its aspect.
        /// </summary>
        public SizeF ImageBaseSize
        {
            get
            {
                var client = EditorCADPictureBox.ClientSize;
                var extents = Image?.Extents ?? new DRect(0, 1, 1, 0);
                var width = extents.Width > 0 ? extents.Width : 1;
                var height = extents.Height > 0 ? extents.Height : 1;
                if (client.Width <= 0 || client.Height <= 0)
                {
                    return new SizeF((float)width, (float)height);
                }
                var fit = Math.Min(client.Width / width, client.Height / height);
                return new SizeF((float)(width * fit), (float)(height * fit));
            }
        }

        /// <summary>The top-left corner of the drawing in the picture box.</summary>
        public PointF ImagePosition
        {
            get => _imagePosition;
            set
            {
                _imagePosition = value;
                UpdateView();
            }
        }

        public float ImageScale
        {
            get => _imageScale;
            set
            {
                _imageScale = value;
                UpdateView();
            }
        }

        public RectangleF ImageRectangleF
        {
            get
            {
                var size = ImageBaseSize;
                return new RectangleF(ImagePosition, new SizeF(size.Width * ImageScale, size.Height * ImageScale));
            }
        }

        /// <summary>
        /// Opens the drawing file in the editor, fitted to the view. A missing file throws.
        /// </summary>
        public void LoadFile(string fileName)
        {
            var image = new CADImage();
            image.LoadFromFile(fileName);
            Image = image;
            InFileName = fileName;
            _statusLabel.Text = fileName;
            CalculateNewSizeImage();
        }

        public void DoZoomIn()
        {
            ZoomAboutCenter(ZoomFactor);
        }

        public void DoZoomOut()
        {
            ZoomAboutCenter(1 / ZoomFactor);
        }

        /// <summary>Fits the drawing into the picture box, centred, at scale 1.</summary>
        public void CalculateNewSizeImage()
        {
            var size = ImageBaseSize;
            var client = EditorCADPictureBox.ClientSize;
            _imageScale = 1;
            ImagePosition = new PointF(Math.Max(0, (client.Width - size.Width) / 2), Math.Max(0, (client.Height - size.Height) / 2));
        }

        public void DeleteSelectedEntities()
        {
            Image?.DeleteSelected();
            EditorCADPictureBox.Invalidate();
        }

        public void UndoChangeEntity()
        {
            Image?.Undo();
            EditorCADPictureBox.Invalidate();
        }

        public void RedoChangeEntity()
        {
            Image?.Redo();
            EditorCADPictureBox.Invalidate();
        }

        public void ClearSelection()
        {
            Image?.SelectedEntities.Clear();
            EditorCADPictureBox.Invalidate();
        }

        private void ZoomAboutCenter(float factor)
        {
            var client = EditorCADPictureBox.ClientSize;
            var centerX = client.Width / 2f;
            var centerY = client.Height / 2f;
            _imageScale *= factor;
            ImagePosition = new PointF(centerX - (centerX - _imagePosition.X) * factor, centerY - (centerY - _imagePosition.Y) * factor);
        }

        /// <summary>Keeps the painter's matrix on the view rectangle and repaints.</summary>
        private void UpdateView()
        {
            if (Image != null)
            {
                Image.Painter.DrawMatrix = CADMatrix.FitTo(Image.Extents, ImageRectangleF, true);
            }
            EditorCADPictureBox.Invalidate();
        }
    }
}
