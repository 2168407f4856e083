/*
 * Drives a print preview in which a CAD drawing, drawn by the painter of a CADEditorControl onto a
 * CADPictureBox, can be panned with mouse drags, zoomed with the wheel and then sent to the chosen
 * printer and paper. Loading fills the printer list, takes the first printer and its first named
 * paper size, and makes the box's width follow the paper's proportions. Later changes of printer,
 * paper, orientation or view size redo that sizing. Panning and zooming only change ImagePosition
 * and ImageScale on the editor and invalidate the box, and the Paint handler draws from that
 * state. Printing stretches the box's coordinate space over the page before drawing.
 */
using CADImport;
using CADImport.CADImportControls;
using CADImport.DXF;
using CADImport.FaceModule;
using CADViewer.Common.Extensions;
using CADViewer.Common.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Windows.Forms;

namespace CADViewer.ViewModel
{
    /// <summary>
    /// View model behind the print preview. Handlers attach to the picture box only if cadEditor is
    /// assigned before the load command runs. The same instance comes back from Current each time,
    /// so printer, paper and view state carry over between openings.
    /// </summary>
    public class CADPrintWindowVM : ViewModelBase
    {
        /// <summary>
        /// Built on first read by the Lazy in _current, whose default mode builds only one instance
        /// even if several threads read it at once.
        /// </summary>
        public static CADPrintWindowVM Current
        {
            get
            {
                return _current.Value;
            }
        }

        public CADPrintWindowVM()
        {
        }

        /// <summary>
        /// The printer is picked before the paper list is built because the list comes from that
        /// printer's settings. Assigning SelectPrinter already rebuilds the list through its
        /// setter, and the next statement builds it once more.
        /// </summary>
        private void OnLoad(CADPictureBox pictureBox)
        {
            this.PrinterList = this.GetPrintList().ToObservableCollection();
            this.SelectPrinter = this.PrinterList.FirstOrDefault();
            this.PaperSizeList = this.GetPaperSizeList(this.SelectPrinter).ToObservableCollection();
            this.SelectPaperSize = this.PaperSizeList.FirstOrDefault();
            this.cadPictureBox = pictureBox;
            if (this.cadEditor != null)
            {
                // The preview draws on a white background with black as the default colour, so it
                // looks like the printed sheet.
                this.cadEditor.Image.Painter.Settings.BackgroundColor = Color.White.ToArgb();
                this.cadEditor.Image.Painter.Settings.DefaultColor = Color.Black.ToArgb();
                this.cadPictureBox.MouseDown += this.CADPictureBox_MouseDown;
                this.cadPictureBox.MouseMove += this.CADPictureBox_MouseMove;
                this.cadPictureBox.MouseUp += this.CADPictureBox_MouseUp;
                this.cadPictureBox.MouseWheel += this.CADPictureBox_MouseWheel;
                this.cadPictureBox.Paint += this.CADPictureBox_Paint;
            }
            // Runs after cadPictureBox is stored, since the sizing reads and resizes that box. It
            // does nothing while the box has zero height or no paper is selected.
            this.CalculatePictureBoxSize(this.Landscape);
        }

        private void OnClose()
        {
            // Uses the same condition as OnLoad, so only handlers that were attached are removed.
            // If the same box were loaded again without this, a second set would attach and each
            // mouse or paint event would run twice.
            if (this.cadEditor != null)
            {
                this.cadPictureBox.MouseDown -= this.CADPictureBox_MouseDown;
                this.cadPictureBox.MouseMove -= this.CADPictureBox_MouseMove;
                this.cadPictureBox.MouseUp -= this.CADPictureBox_MouseUp;
                this.cadPictureBox.MouseWheel -= this.CADPictureBox_MouseWheel;
                this.cadPictureBox.Paint -= this.CADPictureBox_Paint;
            }
            base.CloseView(true);
        }

        /// <summary>
        /// Builds a one-page PrintDocument from the selected printer, paper, orientation and copy
        /// count. It prints through the same painter the preview uses, so drawing mode and colours
        /// match what was shown.
        /// </summary>
        private void StartPrint()
        {
            PrintDocument printDocument = new PrintDocument();
            printDocument.DefaultPageSettings.PaperSize = this.SelectPaperSize;
            printDocument.DefaultPageSettings.Landscape = this.Landscape;
            // With zero margins the whole page bounds are used, which is what the scale factors
            // below divide by.
            printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            printDocument.DefaultPageSettings.PrinterSettings.PrinterName = this.SelectPrinter;
            printDocument.DefaultPageSettings.PrinterSettings.Copies = this.PrintCount;
            printDocument.PrintPage += delegate (Object sender, PrintPageEventArgs e)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // 打印质量控度300dpi
                e.PageSettings.PrinterResolution = new PrinterResolution()
                {
                    X = 300,
                    Y = 300,
                };
                // The page is scaled to the box's pixel size so that the preview's layout maps
                // onto the sheet. For example, a page 827 units wide and a box 400 pixels wide
                // give scaleX 2.0675. X and Y are scaled separately, but the box already has the
                // paper's proportions, so the two factors stay close.
                float scaleX = (float)e.PageBounds.Width / this.cadPictureBox.Width;
                float scaleY = (float)e.PageBounds.Height / this.cadPictureBox.Height;
                e.Graphics.ScaleTransform(scaleX, scaleY);
                // These settings and IsWithoutMargins stay on the shared painter and image after
                // printing, so later preview paints also use them.
                this.cadEditor.Image.Painter.Settings.IsShowLineWeight = false;
                this.cadEditor.Image.Painter.Settings.TTFSmoothing = TTFSmoothing.ClearType;
                this.cadEditor.Image.IsWithoutMargins = true;
                this.cadEditor.Image.Painter.Draw(e.Graphics, RectangleF.Empty);
                e.Graphics.ResetTransform();
                // Only one page is ever printed, whatever the size of the drawing.
                e.HasMorePages = false;
            };

            printDocument.Print();
        }

        /// <summary>
        /// Keeps the box's width in proportion to the paper whenever the view is resized.
        /// </summary>
        private void OnSizeChanged()
        {
            this.CalculatePictureBoxSize(this.Landscape);
        }

        private void PaperSizeChanged()
        {
            this.CalculatePictureBoxSize(this.Landscape);
        }

        /// <summary>
        /// Only sets a flag. The next Paint fits the whole drawing and clears the flag again, so
        /// the fit happens once and later pans and zooms start from the fitted view.
        /// </summary>
        private void OpenFullFigureMode()
        {
            IsFullFigureMode = true;
            cadPictureBox.Invalidate();
        }

        private void PrinterSelectionChanged()
        {
            // The null check covers a machine with no local printers, where the first entry of the
            // list is null.
            if (this.SelectPrinter != null)
            {
                this.PaperSizeList = this.GetPaperSizeList(this.SelectPrinter).ToObservableCollection();
                this.SelectPaperSize = this.PaperSizeList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Any mouse button starts a drag. Pressing a button also hides the print tip.
        /// </summary>
        private void CADPictureBox_MouseDown(Object sender, MouseEventArgs e)
        {
            this.isDragging = true;
            this.startPoint = e.Location;
            this.IsShowPrintTip = false;
        }

        private void CADPictureBox_MouseMove(Object sender, MouseEventArgs e)
        {
            if (this.isDragging)
            {
                // Offsets are measured from the last move, not from the press, because startPoint
                // is updated after each move. A move from (100,100) to (105,98) shifts the image
                // by (5,-2).
                int xOffset = e.X - this.startPoint.X;
                int yOffset = e.Y - this.startPoint.Y;

                // The int casts drop any fraction that wheel zooming left in the position.
                this.cadEditor.ImagePosition = new Point((int)this.cadEditor.ImagePosition.X + xOffset, (int)this.cadEditor.ImagePosition.Y + yOffset);
                this.cadPictureBox.Invalidate();
                this.startPoint = e.Location;
            }
        }

        private void CADPictureBox_MouseUp(Object sender, MouseEventArgs e)
        {
            this.isDragging = false;
        }

        /// <summary>
        /// Zooms about the cursor. The image is shifted so the drawing point under the mouse stays
        /// put. With the image at (0,0) and the cursor at (100,50), zooming in multiplies the scale
        /// by 1.1 and moves the image to (-10,-5), so the point 100 units in, now 110, still lands
        /// at x=100. Zooming out shifts by 100*(1-1/1.1), about 9.09, the other way. A Delta of
        /// zero or less zooms out.
        /// </summary>
        private void CADPictureBox_MouseWheel(Object sender, MouseEventArgs e)
        {
            IsShowPrintTip = false;
            PointF imageLocation = this.cadEditor.ImageRectangleF.Location;
            float zoomFactor = 1.1f;
            float mouseX = e.X - imageLocation.X;
            float mouseY = e.Y - imageLocation.Y;
            if (e.Delta > 0)
            {
                this.cadEditor.ImageScale *= zoomFactor;
                float deltaX = mouseX * (zoomFactor - 1.0f);
                float deltaY = mouseY * (zoomFactor - 1.0f);
                cadEditor.ImagePosition = new PointF(imageLocation.X - deltaX, imageLocation.Y - deltaY);
            }
            else
            {
                this.cadEditor.ImageScale /= zoomFactor;
                float deltaX = mouseX * (1.0f - 1.0f / zoomFactor);
                float deltaY = mouseY * (1.0f - 1.0f / zoomFactor);
                this.cadEditor.ImagePosition = new PointF(imageLocation.X + deltaX, imageLocation.Y + deltaY);
            }

            this.cadPictureBox.Invalidate();
        }

        /// <summary>
        /// Draws one of two ways. In full-figure mode it resets the pan and zoom so the whole
        /// drawing fits the box. Otherwise it draws into the editor's image rectangle, which pans
        /// and zooms have moved.
        /// </summary>
        private void CADPictureBox_Paint(Object sender, PaintEventArgs e)
        {
            if (this.IsFullFigureMode)
            {
                RectangleF printBounds;
                float imageAspect = this.cadEditor.ImageBaseSize.Width / this.cadEditor.ImageBaseSize.Height;

                // A drawing wider than the box, in proportion, is fitted to the box width, any other
                // to its height. A 2000 by 1000 drawing in a box 400 by 300 gives bounds of 400 by
                // 200 and a scale of 0.2.
                if (imageAspect > (float)this.cadPictureBox.ClientRectangle.Width / this.cadPictureBox.ClientRectangle.Height)
                {
                    printBounds = new RectangleF(0, 0, this.cadPictureBox.ClientRectangle.Width, this.cadPictureBox.ClientRectangle.Width / imageAspect);
                }
                else
                {
                    printBounds = new RectangleF(0, 0, this.cadPictureBox.ClientRectangle.Height * imageAspect, this.cadPictureBox.ClientRectangle.Height);
                }

                // Position is reset to the origin and the scale is taken from the fitted width.
                // Because the bounds keep the drawing's aspect, that scale also fits the height.
                this.cadEditor.ImagePosition = PointF.Empty;
                this.cadEditor.ImageScale = printBounds.Width / this.cadEditor.ImageBaseSize.Width;

                this.cadEditor.Image.Painter.Draw(e.Graphics, printBounds);
                Console.WriteLine(cadEditor.ImageScale);
                // Clearing the flag here makes the fit a single event. Later paints use the normal
                // branch with the scale and position just set.
                IsFullFigureMode = false;
            }
            else
            {
                this.cadEditor.Image.Painter.Draw(e.Graphics, new RectangleF(this.cadEditor.ImageRectangleF.Location, this.cadEditor.ImageRectangleF.Size));
                Console.WriteLine("位置:" + this.cadEditor.ImageRectangleF.Location.ToString() + "position:" + this.cadEditor.ImagePosition.ToString());
            }
        }

        /// <summary>
        /// Fits the image extents into the editor's client rectangle using one zoom ratio for both
        /// axes, and can centre the image. The width ratio is used unless it makes the height
        /// overflow. Extents of 200 by 100 in a 400 by 100 client first give 2, which makes the
        /// height 200, so the height ratio of 1 is used. Nothing changes when the image is null or
        /// NavigateDrawMatrix is false, or when both arguments are false.
        /// </summary>
        public void DoResize(bool center, bool resize)
        {
            if (this.cadEditor.Image == null)
            {
                return;
            }
            // 获取图片的尺寸（包含范围）
            DRect extents = this.cadEditor.Image.Extents;
            // 调整大小到客户的矩形大小
            DRect clientRectangle = (DRect)this.cadEditor.ClientRectangle;
            if (this.cadEditor.Image.GraphicsOutMode == DrawGraphicsMode.Screen)
            {
                // In Screen mode the target rectangle is inflated by -1 and shifted by half a unit
                // before the ratio is computed.
                clientRectangle.Inflate(-1.0, -1.0);
                clientRectangle.Offset(-0.5, -0.5, 0.0);
            }
            double zoomRatioUniform = clientRectangle.Width / extents.Width;
            bool cannotCoverHeightWithZoomRatio = extents.Height * zoomRatioUniform > clientRectangle.Height;
            if (cannotCoverHeightWithZoomRatio)
            {
                zoomRatioUniform = clientRectangle.Height / extents.Height;
            }
            if (!this.cadEditor.Image.NavigateDrawMatrix)
            {
                return;
            }
            // Works on a clone so the painter's matrix changes only at the final assignment. If
            // only center is set, this clone is what gets offset.
            CADMatrix newMat = (CADMatrix)this.cadEditor.Image.Painter.DrawMatrix.Clone();
            if (resize)
            {
                DPoint zoomRatio = new DPoint(zoomRatioUniform, zoomRatioUniform, zoomRatioUniform);
                // Picture mode negates Z. Otherwise a crossover matrix in the converter negates Y,
                // so the scale keeps the axis direction that mode needs.
                if (this.cadEditor.Image.GraphicsOutMode == DrawGraphicsMode.Picture)
                {
                    zoomRatio.Z = -zoomRatio.Z;
                }
                else if (this.cadEditor.Image.Converter.IsCrossoverMatrix)
                {
                    zoomRatio.Y = -zoomRatio.Y;
                }

                // Resizing starts from the image's real matrix, so any zoom already in the draw
                // matrix is replaced rather than multiplied.
                newMat = this.cadEditor.Image.GetRealImageMatrix().Scale(zoomRatio);
            }
            if (center)
            {
                // Offsets the matrix so the image centre, mapped through it, lands on the client
                // rectangle's centre.
                CADMatrix.MatOffset(newMat, clientRectangle.Center - newMat.AffinePtXMat(this.cadEditor.Image.Center));
            }
            if (resize | center)
            {
                this.cadEditor.Image.Painter.DrawMatrix = newMat;
            }
        }

        /// <summary>
        /// Keeps the box's height and sets its width from the paper's proportions. The width and
        /// height ratio is flipped for landscape. For paper 827 by 1169 and a box 600 high,
        /// portrait gives a width of 424 and landscape gives 848. Integer division puts the tip
        /// offset at -290 for that height.
        /// </summary>
        private void CalculatePictureBoxSize(bool landscape)
        {
            if (cadPictureBox.Height > 0 && this.SelectPaperSize != null)
            {
                double aspect;
                if (landscape)
                {
                    aspect = (double)this.SelectPaperSize.Height / this.SelectPaperSize.Width;
                }
                else
                {
                    aspect = (double)this.SelectPaperSize.Width / this.SelectPaperSize.Height;
                }

                this.cadPictureBox.Width = (int)(this.cadPictureBox.Height * aspect);
                this.cadPictureBox.Invalidate();
                this.PrintTipVerticalOffset = -(cadPictureBox.Height / 2) + 10;
            }
        }

        private List<string> GetPrintList()
        {
            var printerNames = new List<string>();
            // Only local queues are listed. The server, the collection and each queue hold spooler
            // handles, so all are disposed.
            using (var local = new LocalPrintServer())
            using (var list = local.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local }))
            {
                foreach (var q in list)
                    using (q)
                        printerNames.Add(q.Name);
            }
            return printerNames;
        }

        private List<PaperSize> GetPaperSizeList(string printerName)
        {
            // Paper sizes without a name are skipped. The rest keep the order the printer reports,
            // and the first becomes the default selection.
            var paperSizes = new List<PaperSize>();
            var setting = new PrinterSettings();
            setting.PrinterName = printerName;
            var papers = setting.PaperSizes;
            foreach (PaperSize p in papers)
            {
                if (!string.IsNullOrEmpty(p.PaperName))
                {
                    paperSizes.Add(p);
                }
            }

            return paperSizes;
        }

        #region 绑定属性

        private bool _Landscape;
        private bool _IsFullFigureMode;
        private bool _IsPureBlackPrint;
        /// <summary>
        /// Starts true, so the tip shows until the first mouse press or wheel turn. Nothing in this
        /// class sets it true again.
        /// </summary>
        private bool _IsShowPrintTip = true;
        private double _PrintTipVerticalOffset;
        private string _SelectPrinter;

        private PaperSize _SelectPaperSize;

        private short _PrintCount;

        public bool Landscape
        {
            get
            {
                return _Landscape;
            }
            set
            {
                if (_Landscape != value)
                {
                    // Resizes with the incoming value before the field is stored, which works
                    // because CalculatePictureBoxSize takes the orientation as an argument instead
                    // of reading Landscape.
                    CalculatePictureBoxSize(value);
                }
                Set(nameof(Landscape), ref _Landscape, value);
            }
        }

        public bool IsFullFigureMode
        {
            get
            {
                return _IsFullFigureMode;
            }
            set
            {
                base.Set(nameof(IsFullFigureMode), ref _IsFullFigureMode, value);
            }
        }

        public bool IsPureBlackPrint
        {
            get
            {
                return _IsPureBlackPrint;
            }
            set
            {
                base.Set(nameof(IsPureBlackPrint), ref _IsPureBlackPrint, value);
                // The draw mode is set on the painter shared by preview and printing, so the
                // black-and-white choice applies to both.
                this.cadEditor.Image.Painter.Settings.DrawMode = value ? CADDrawMode.BlackWhite : CADDrawMode.Native;
                this.cadPictureBox.Invalidate();
            }
        }

        public bool IsShowPrintTip
        {
            get
            {
                return _IsShowPrintTip;
            }
            set
            {
                base.Set(nameof(IsShowPrintTip), ref _IsShowPrintTip, value);
            }
        }

        public double PrintTipVerticalOffset
        {
            get
            {
                return _PrintTipVerticalOffset;
            }
            set
            {
                base.Set(nameof(PrintTipVerticalOffset), ref _PrintTipVerticalOffset, value);
            }
        }

        public RelayCommand<CADPictureBox> OnLoadCommand
        {
            get
            {
                // Each read of a command property builds a new RelayCommand around the same
                // method.
                return new RelayCommand<CADPictureBox>(this.OnLoad);
            }
        }

        public RelayCommand OnCloseCommand
        {
            get
            {
                return new RelayCommand(this.OnClose);
            }
        }

        public RelayCommand OnSizeChangedCommand
        {
            get
            {
                return new RelayCommand(this.OnSizeChanged);
            }
        }

        public RelayCommand PaperSizeChangedCommand
        {
            get
            {
                return new RelayCommand(this.PaperSizeChanged);
            }
        }

        public RelayCommand OpenFullFigureModeCommand
        {
            get
            {
                return new RelayCommand(this.OpenFullFigureMode);
            }
        }

        public RelayCommand PrinterSelectionChangedCommand
        {
            get
            {
                return new RelayCommand(this.PrinterSelectionChanged);
            }
        }

        public RelayCommand StartPrintCommand
        {
            get 
            { return new RelayCommand(this.StartPrint); }
        }

        public string SelectPrinter
        {
            get
            {
                return this._SelectPrinter;
            }
            set
            {
                // The paper list and its selection are updated before SelectPrinter raises its own
                // change notice, so bindings see the matching papers. Assigning the same printer
                // again leaves the paper selection untouched.
                if (_SelectPrinter != value)
                {
                    this.PaperSizeList = this.GetPaperSizeList(value).ToObservableCollection();
                    this.SelectPaperSize = this.PaperSizeList.FirstOrDefault();
                }

                Set(nameof(SelectPrinter), ref _SelectPrinter, value);
            }
        }

        public ObservableCollection<string> _PrinterList = new ObservableCollection<string>();
        public ObservableCollection<string> PrinterList
        {
            get
            {
                return this._PrinterList;
            }
            set
            {
                Set(nameof(PrinterList), ref _PrinterList, value);
            }
        }
        
        public PaperSize SelectPaperSize
        {
            get
            {
                return this._SelectPaperSize;
            }
            set
            {
                Set(nameof(SelectPaperSize), ref _SelectPaperSize, value);
            }
        }
        
        public ObservableCollection<PaperSize> _PaperSizeList = new ObservableCollection<PaperSize>();
        public ObservableCollection<PaperSize> PaperSizeList
        {
            get
            {
                return this._PaperSizeList;
            }
            set
            {
                Set(nameof(PaperSizeList), ref _PaperSizeList, value);
            }
        }

        public short PrintCount
        {
            get
            {
                return this._PrintCount;
            }
            set
            {
                Set(nameof(PrintCount), ref _PrintCount, value);
            }
        }
        /// <summary>
        /// Assigned from outside before loading. Its image, painter settings, ImagePosition and
        /// ImageScale are the state that panning, zooming, painting and printing all share.
        /// </summary>
        public CADEditorControl cadEditor;
        private CADPictureBox cadPictureBox;
        
        #endregion

        private bool isDragging;
        /// <summary>
        /// Mouse location at the last press or move, used as the origin for the next drag offset.
        /// </summary>
        private Point startPoint;
        private static readonly Lazy<CADPrintWindowVM> _current = new Lazy<CADPrintWindowVM>(() => new CADPrintWindowVM());
    }
}
