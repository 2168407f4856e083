/*
 * Drives a print preview for a CAD drawing. A WinForms picture box, passed in by the load command,
 * shows the editor's image on a white background and is sized to the chosen paper's aspect ratio;
 * dragging pans the image and the wheel zooms it around the cursor. One shared instance (Current)
 * lists local print queues and the default printer's paper sizes when it is built, choosing A4 and
 * the first queue. Printing stretches the box's current view over the whole page, and closing
 * detaches the handlers that loading attached.
 */
using CADImport;
using CADImport.CADImportControls;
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
using TTFSmoothing = CADImport.TTFSmoothing;

namespace CADViewer.ViewModel
{
    public class CADPrintWindowVM : ViewModelBase
    {
        /// <summary>
        /// Editor whose image, position and scale are drawn and changed here; the mouse, paint and
        /// print handlers use it without a null check, so it must be assigned before the picture
        /// box raises events or printing starts.
        /// </summary>
        public CADEditorControl cADEditor;
        private CADPictureBox cADPictureBox;
        #region 鼠标操作使用参数
        /// <summary>
        /// Drag state shared by MouseDown, MouseMove and MouseUp; startPoint holds the last mouse
        /// position seen, so each move applies only the step since the previous event.
        /// </summary>
        private bool isDragging = false;
        private Point startPoint;
        #endregion
        #region 操作面板页面属性
        private bool _Landscape = false;
        public bool Landscape
        {
            get => _Landscape; set
            {
                if (_Landscape != value)
                {
                    // Resizes with the incoming value before the field changes, which is why
                    // CalculatePictureBoxSize takes the orientation as a parameter instead of
                    // reading the property.
                    CalculatePictureBoxSize(value);
                }
                Set(() => Landscape, ref _Landscape, value);
            }
        }

        private bool _IsFullFigureMode = false;
        public bool IsFullFigureMode
        {
            get => _IsFullFigureMode; set
            {
                Set(() => IsFullFigureMode, ref _IsFullFigureMode, value);
            }
        }
        private bool _IsPureBlackPrint = false;
        public bool IsPureBlackPrint
        {
            get => _IsPureBlackPrint; set
            {
                Set(() => IsPureBlackPrint, ref _IsPureBlackPrint, value);
                // Preview and print share this painter, so the black-only mode also applies to
                // printed output; the box is invalidated so the preview repaints in the new mode
                // at once.
                cADEditor.Image.Painter.Settings.DrawMode = value ? CADDrawMode.Black : CADDrawMode.Normal;
                cADPictureBox.Invalidate();
            }
        }
        private bool _IsShowPrintTip = true;

        public bool IsShowPrintTip
        {
            get => _IsShowPrintTip; set
            {
                Set(() => IsShowPrintTip, ref _IsShowPrintTip, value);
            }
        }


        /// <summary>
        /// Set by CalculatePictureBoxSize to half the box height above centre plus 10, for placing
        /// the print tip.
        /// </summary>
        private double _PrintTipVerticalOffset = 0;
        public double PrintTipVerticalOffset
        {
            get { return _PrintTipVerticalOffset; }
            set
            {
                Set(() => PrintTipVerticalOffset, ref _PrintTipVerticalOffset, value);
            }
        }

        /// <summary>
        /// Lazy creation means the printer and paper queries in the constructor run on first access
        /// to Current.
        /// </summary>
        private static readonly Lazy<CADPrintWindowVM> _current = new Lazy<CADPrintWindowVM>(() => new CADPrintWindowVM());
        public static CADPrintWindowVM Current => _current.Value;
        /// <summary>
        /// 加载页面显示图片
        /// </summary>
        public RelayCommand<CADPictureBox> OnLoadCommand => new RelayCommand<CADPictureBox>(OnLoad);
        /// <summary>
        /// 关闭这个页面
        /// </summary>
        public RelayCommand OnCloseCommand => new RelayCommand(OnClose);
        /// <summary>
        /// 当页面大小发生改变时，触发，更改图片大小
        /// </summary>
        public RelayCommand OnSizeChangedCommand => new RelayCommand(OnSizeChanged);

        /// <summary>
        /// 更改图片大小
        /// </summary>
        public RelayCommand PaperSizeChangedCommand => new RelayCommand(PaperSizeChanged);

        public RelayCommand OpenFullFigureModeCommand => new RelayCommand(OpenFullFigureMode);

        /// <summary>
        /// 调用打印机进行打印工作
        /// </summary>
        public RelayCommand StartPrintCommand => new RelayCommand(StartPrint);

        #endregion
        #region 绑定属性
        public string SelectPrinter
        {
            get => _SelectPrinter;
            set => Set(() => SelectPrinter, ref _SelectPrinter, value);
        }
        public ObservableCollection<string> _PrinterList = new ObservableCollection<string>();
        public ObservableCollection<string> PrinterList
        {
            get => _PrinterList;
            set => Set(() => PrinterList, ref _PrinterList, value);
        }
        public PaperSize SelectPaperSize
        {
            get => _SelectPaperSize;
            set => Set(() => SelectPaperSize, ref _SelectPaperSize, value);
        }
        public ObservableCollection<PaperSize> _PaperSizeList = new ObservableCollection<PaperSize>();
        public ObservableCollection<PaperSize> PaperSizeList
        {
            get => _PaperSizeList;
            set => Set(() => PaperSizeList, ref _PaperSizeList, value);
        }
        private string _SelectPrinter;

        private PaperSize _SelectPaperSize;

        /// <summary>
        /// Passed unchanged to PrinterSettings.Copies in StartPrint.
        /// </summary>
        public short PrintCount
        {
            get => _PrintCount;
            set => Set(() => PrintCount, ref _PrintCount, value);
        }

        private short _PrintCount;

        public CADPrintWindowVM()
        {
            // If no queue or no A4 entry exists, the selections below stay null; a null paper size
            // makes CalculatePictureBoxSize do nothing.
            PrinterList = GetPrintList().ToObservableCollection();
            PaperSizeList = GetPaperSizeList().ToObservableCollection();
            SelectPaperSize = PaperSizeList.FirstOrDefault(x => x.Kind == PaperKind.A4);
            SelectPrinter = PrinterList.FirstOrDefault();
        }
        #endregion

        #region 逻辑方法
        /// <summary>
        /// 获取本地可用的的打印机列表
        /// </summary>
        /// <returns></returns>
        private List<string> GetPrintList()
        {
            List<string> list = new List<string>();
            // Only local queues are enumerated, and each queue is disposed as soon as its name is
            // read, so only the names outlive this method.
            using (var server = new LocalPrintServer())
            using (var printQueue = server.GetPrintQueues(new[] {
             EnumeratedPrintQueueTypes.Local}))
            {
                foreach (var item in printQueue)
                {
                    using (item)
                    {
                        list.Add(item.Name);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// 获取打印机支持的纸张类型
        /// </summary>
        private List<PaperSize> GetPaperSizeList()
        {
            List<PaperSize> list = new List<PaperSize>();
            // A new PrinterSettings refers to the default printer, so these are its paper sizes
            // regardless of SelectPrinter; entries without a name are skipped.
            PrinterSettings printerSettings = new PrinterSettings();
            foreach (PaperSize item in printerSettings.PaperSizes)
            {
                if (string.IsNullOrEmpty(item.PaperName) == false)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        private void OnLoad(CADPictureBox pictureBox)
        {
            // Stored before CalculatePictureBoxSize runs, since that method does nothing while the
            // box is null.
            cADPictureBox = pictureBox;
            if (cADEditor != null)
            {
                // White background and black default colour make the preview look like paper;
                // these settings stay on the editor's painter and also apply when printing.
                cADEditor.Image.Painter.Settings.BackgroundColor = System.Drawing.Color.White.ToArgb();
                cADEditor.Image.Painter.Settings.DefaultColor = System.Drawing.Color.Black.ToArgb();
            }
            pictureBox.MouseDown += CADPictureBox_MouseDown;
            pictureBox.MouseMove += CADPictureBox_MouseMove;
            pictureBox.MouseUp += CADPictureBox_MouseUp;
            cADPictureBox.MouseWheel += CADPictureBox_MouseWheel;
            pictureBox.Paint += CADPictureBox_Paint;
            CalculatePictureBoxSize(Landscape);
        }


        /// <summary>
        /// 关闭窗口的时候解除事件
        /// </summary>
        private void OnClose()
        {
            // Assumes OnLoad has run, as cADPictureBox would otherwise be null here.
            cADPictureBox.MouseDown -= CADPictureBox_MouseDown;
            cADPictureBox.MouseMove -= CADPictureBox_MouseMove;
            cADPictureBox.MouseUp -= CADPictureBox_MouseUp;
            cADPictureBox.MouseWheel -= CADPictureBox_MouseWheel;
            cADPictureBox.Paint -= CADPictureBox_Paint;
            CloseView(true);
        }
        /// <summary>
        /// 当改变纸张大小后调用，改变图片控件宽度
        /// </summary>
        private void PaperSizeChanged()
        {
            CalculatePictureBoxSize(Landscape);
        }

        /// <summary>
        ///开启全图模式
        /// </summary>
        private void OpenFullFigureMode()
        {
            // The paint handler consumes this flag once: it fits the drawing, then sets the flag
            // back to false.
            IsFullFigureMode = true;
            cADPictureBox.Invalidate();
        }
        /// <summary>
        /// 调用打印机开始打印
        /// </summary>
        private void StartPrint()
        {
            PrintDocument printDoc = new PrintDocument();
            printDoc.DefaultPageSettings.PaperSize = SelectPaperSize;
            printDoc.DefaultPageSettings.Landscape = Landscape;
            // Zero margins let PageBounds in the print handler cover the whole sheet that the
            // preview box stands for.
            printDoc.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            printDoc.DefaultPageSettings.PrinterSettings.PrinterName = SelectPrinter;
            printDoc.DefaultPageSettings.PrinterSettings.Copies = PrintCount;

            printDoc.PrintPage += new PrintPageEventHandler((object a, PrintPageEventArgs g) =>
            {
                // 在打印输出之前对图形进行设置，我们这里设置平滑处理
                g.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // 对打印机本身做一些设置
                g.PageSettings.PrinterResolution = new PrinterResolution() { X = 300, Y = 300 };//默认是100分辨率还是低了

                #region  图纸绘制
                // Maps preview pixels to page units so the printed page shows exactly the box's
                // view. Example: a 400x566 box on A4 portrait bounds of 827x1169 gives xScale
                // 2.0675 and yScale about 2.065.
                float xScale = ((float)g.PageBounds.Width) / cADPictureBox.Width;
                float yScale = ((float)g.PageBounds.Height) / cADPictureBox.Height;
                g.Graphics.ScaleTransform(xScale, yScale);
                // These settings are written to the shared editor and stay in place after
                // printing, so the preview keeps them as well.
                cADEditor.Image.Painter.Settings.IsShowLineWeight = false;
                cADEditor.Image.Painter.Settings.TTFSmoothing = TTFSmoothing.Antialiasing;
                cADEditor.Image.IsWithoutMargins = true;
                cADEditor.Image.Painter.Draw(g.Graphics, RectangleF.Empty);
                #endregion
                // The transform is reset and HasMorePages is false, so the job always prints one
                // page.
                g.Graphics.ResetTransform();
                g.HasMorePages = false;
            });
            printDoc.Print();
        }
        /// <summary>
        /// 计算图片大小
        /// </summary>
        /// <param name="Landscape"></param>
        private void CalculatePictureBoxSize(bool Landscape)
        {
            // Keeps the box height and derives its width from the paper ratio, swapping sides for
            // landscape. Example: A4 at 827x1169 and height 700 gives width 495 in portrait (ratio
            // about 0.707) and 989 in landscape (about 1.414). A zero height is skipped, which
            // avoids a zero width.
            if (cADPictureBox != null && SelectPaperSize != null && cADPictureBox.Height > 0)
            {
                double BigScale;
                //横向
                if (Landscape)
                {
                    BigScale = (double)SelectPaperSize.Height / SelectPaperSize.Width;
                }
                else
                {
                    BigScale = (double)SelectPaperSize.Width / SelectPaperSize.Height;
                }
                cADPictureBox.Width = (int)(cADPictureBox.Height * BigScale);
                cADPictureBox.Invalidate();
                // Integer division: a height of 700 gives an offset of -340.
                PrintTipVerticalOffset = -(cADPictureBox.Height / 2) + 10;
            }
        }

        #region 图纸操纵事件
        private void OnSizeChanged()
        {
            CalculatePictureBoxSize(Landscape);
        }

        //鼠标按下，开始拖动
        private void CADPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            isDragging = true;
            startPoint = e.Location;
            // Any drag or zoom hides the print tip.
            IsShowPrintTip = false;
        }
        //鼠标move事件
        private void CADPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging)
            {
                // 计算鼠标移动的距离
                int deltaX = e.X - startPoint.X;
                // The new position is built from integer-truncated coordinates, so a fractional
                // offset left by wheel zoom is dropped on the first drag step.
                int deltaY = e.Y - startPoint.Y;
                // 更新绘制对象的位置
                cADEditor.ImagePosition = (PointF)new Point((int)cADEditor.ImagePosition.X + deltaX, (int)cADEditor.ImagePosition.Y + deltaY);
                // 刷新视图，重新绘制对象
                cADPictureBox.Invalidate();
                // 更新鼠标位置
                startPoint = e.Location;
            }
        }
        private void CADPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }
        /// <summary>
        /// Zooms by 1.1 per notch while keeping the point under the cursor fixed; a zero Delta
        /// counts as zoom out. Example: position (100,50) and cursor (300,250) give rel (200,200).
        /// Zooming in shifts the position by 20 to (80,30), and 80 + 200 x 1.1 = 300. Zooming out
        /// shifts it by about 18.18 to (118.18,68.18), and 118.18 + 200 / 1.1 = 300.
        /// </summary>
        private void CADPictureBox_MouseWheel(object sender, MouseEventArgs e)
        {
            IsShowPrintTip = false;
            //设置缩放系数
            float scaleFactor = 1.1f;
            PointF oldPos = cADEditor.ImageRectangleF.Location;
            // 计算以鼠标位置为中心点的缩放
            float relX = e.X - oldPos.X;
            float relY = e.Y - oldPos.Y;
            if (e.Delta > 0)
            {
                // 向上滚动，缩放变大
                cADEditor.ImageScale *= scaleFactor;
                float xChange = relX * (scaleFactor - 1);
                float yChange = relY * (scaleFactor - 1);

                // 更新绘制矩形的位置，实现以鼠标为中心放大
                cADEditor.ImagePosition = new PointF(oldPos.X - xChange, oldPos.Y - yChange);
            }
            else
            {
                // 向下滚动，缩放变小
                cADEditor.ImageScale /= scaleFactor;
                float xChange = relX * (1 - (1 / scaleFactor));
                float yChange = relY * (1 - (1 / scaleFactor));

                // 更新绘制矩形的位置，实现以鼠标为中心缩小
                cADEditor.ImagePosition = new PointF(oldPos.X + xChange, oldPos.Y + yChange);
            }
            cADPictureBox.Invalidate();

        }
        private void CADPictureBox_Paint(object sender, PaintEventArgs e)
        {
            // Full-figure mode fits the whole drawing into the box once. The position goes to the
            // origin and the scale is derived from the fitted width, so later paints, drags and
            // zooms start from that fitted view.
            if (IsFullFigureMode)
            {
                RectangleF result;
                var baseSize = cADEditor.ImageBaseSize;
                var size = baseSize.Width / baseSize.Height;
                // Drawings wider than the box, in proportion, fill the box width, others its height.
                // Example: a base of 400x200 in a 500x700 box gives a 500x250 rectangle and an
                // ImageScale of 1.25.
                if (size > (float)cADPictureBox.ClientRectangle.Width / cADPictureBox.ClientRectangle.Height)
                {
                    result = new RectangleF(0, 0, cADPictureBox.ClientRectangle.Width, cADPictureBox.ClientRectangle.Width / size);
                }
                else
                {
                    result = new RectangleF(0, 0, cADPictureBox.ClientRectangle.Height * size, cADPictureBox.ClientRectangle.Height);
                }
                cADEditor.ImagePosition = PointF.Empty;

                cADEditor.ImageScale = result.Width / cADEditor.ImageBaseSize.Width;
                cADEditor.Image.Painter.Draw(e.Graphics, result);
                Console.WriteLine(cADEditor.ImageScale);
                IsFullFigureMode = false;
            }
            else
            {
                // Normal path: draws at the rectangle the editor derives from its current position
                // and scale, which drag and zoom change.
                cADEditor.Image.Painter.Draw(e.Graphics, new RectangleF(cADEditor.ImageRectangleF.Location, cADEditor.ImageRectangleF.Size));
                Console.WriteLine("位置:" + cADEditor.ImageRectangleF.Location.ToString() + "position:" + cADEditor.ImagePosition.ToString());
            }
        }

        /// <summary>
        /// Fits the image extents into the editor's client area using the smaller of the width and
        /// height ratios. Example: a client of 800x600 with extents 400x100 gives 2, since 100 x 2
        /// fits in 600; extents of 100x400 first give 8, then 400 x 8 exceeds 600, so 1.5 is used.
        /// Nothing changes unless NavigateDrawMatrix is true and resize or center is requested.
        /// </summary>
        public void DoResize(bool center, bool resize)
        {
            if (cADEditor.Image == null)
            {
                return;
            }
            DRect imageRect = cADEditor.Image.Extents;
            DRect clientRect = (DRect)cADEditor.ClientRectangle;
            if (cADEditor.Image.GraphicsOutMode == DrawGraphicsMode.TVG_OPENGL)
            {
                // In OpenGL mode the client rectangle is shrunk by one unit and shifted by half a
                // unit before fitting.
                clientRect.Inflate(-1.0, -1.0);
                clientRect.Offset(-0.5, -0.5, 0.0);
            }
            double num = clientRect.Width / imageRect.Width;
            if (imageRect.Height * num > clientRect.Height)
            {
                num = clientRect.Height / imageRect.Height;
            }
            if (!cADEditor.Image.NavigateDrawMatrix)
            {
                return;
            }
            // Works on a clone, so the painter's matrix changes only through the final assignment.
            CADMatrix cADMatrix = (CADMatrix)cADEditor.Image.Painter.DrawMatrix.Clone();
            if (resize)
            {
                DPoint v = new DPoint(num, num, num);
                // Flips Z for 3D OpenGL output and Y for crossover converters, so the scale keeps
                // the axis direction those modes need.
                if (cADEditor.Image.GraphicsOutMode == DrawGraphicsMode.TVG_OPENGL3D)
                {
                    v.Z = 0.0 - v.Z;
                }
                else if (cADEditor.Image.Converter.IsCrossoverMatrix)
                {
                    v.Y = 0.0 - v.Y;
                }
                cADMatrix = cADEditor.Image.GetRealImageMatrix().Scale(v);
            }
            if (center)
            {
                // Shifts the matrix so the image centre lands on the client centre.
                CADMatrix.MatOffset(cADMatrix, clientRect.Center - cADMatrix.AffinePtXMat(cADEditor.Image.Center));
            }
            if (resize || center)
            {
                cADEditor.Image.Painter.DrawMatrix = cADMatrix;
            }
        }
        #endregion
        #endregion
    }
}
