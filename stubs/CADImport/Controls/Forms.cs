// Stand-in for CADImport's editor dialogs: the layer list (ticked = shown) and the raster output size.
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CADImport.CADImportControls
{
    public class LayerForm : Form
    {
        private readonly CADEditorControl _editor;
        private readonly CheckedListBox _layers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public LayerForm(CADEditorControl editor)
        {
            _editor = editor;
            Text = "Layers";
            Controls.Add(_layers);
            _layers.ItemCheck += (sender, e) =>
            {
                var layer = (string)_layers.Items[e.Index];
                if (e.NewValue == CheckState.Checked)
                {
                    _editor.Image?.HiddenLayers.Remove(layer);
                }
                else
                {
                    _editor.Image?.HiddenLayers.Add(layer);
                }
                _editor.EditorCADPictureBox.Invalidate();
            };
        }

        protected override void OnLoad(System.EventArgs e)
        {
            _layers.Items.Clear();
            var image = _editor.Image;
            if (image != null)
            {
                foreach (var layer in image.Layers)
                {
                    _layers.Items.Add(layer, !image.HiddenLayers.Contains(layer));
                }
            }
            base.OnLoad(e);
        }
    }

    public class SetRasterSizeForm : Form
    {
        private readonly NumericUpDown _width = new NumericUpDown { Maximum = 20000, Minimum = 1, Dock = DockStyle.Top };
        private readonly NumericUpDown _height = new NumericUpDown { Maximum = 20000, Minimum = 1, Dock = DockStyle.Top };

        public SetRasterSizeForm()
        {
            Text = "Raster size";
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(_height);
            Controls.Add(_width);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public CADImage Image { get; set; }

        public string SaveFileName { get; set; }

        public PixelFormat ImagePixelFormat { get; set; } = PixelFormat.Format24bppRgb;

        /// <summary>The size the dialog starts from.</summary>
        public DRect CurrentSize
        {
            set
            {
                _width.Value = System.Math.Max(1, System.Math.Min(20000, (decimal)value.Width));
                _height.Value = System.Math.Max(1, System.Math.Min(20000, (decimal)value.Height));
            }
        }

        /// <summary>The size chosen.</summary>
        public DRect SizeImage => new DRect(0, 0, (double)_width.Value, (double)_height.Value);
    }
}
