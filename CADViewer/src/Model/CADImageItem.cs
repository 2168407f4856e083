/*
 * Wraps one open drawing in a CAD editor control and exposes the editor's commands as view-model
 * members of IBaseCADItem: save and export, print, zoom, layers, drawing tools, undo/redo,
 * clipboard and background. Save and SaveAs both go through SaveToFile, which picks an exporter
 * from the target file's extension and reports success as a bool. Raster and metafile targets are
 * handed to SaveAsImage, and extensions with no branch of their own are handed to SaveAsOtherType.
 * SaveAsImage and PrintView change painter and view state for a while and then write the saved
 * values back, so the editor looks as before once they return. Most commands forward to CADEditor
 * through null-conditional calls and do nothing when it is null.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CADImport;
using CADImport.CADImportControls;
using CADImport.Export;
using CADImport.Export.DirectCADtoDXF;
using CADImport.Export.Formats;

using CADViewer.Common.Analysis;
using CADViewer.Common.Mvvm;
using CADViewer.Enums;
using CADViewer.Helper;
using CADViewer.Model.CadData;
using CADViewer.Windows;

namespace CADViewer.Model
{
    /// <summary>
    /// Implements IBaseCADItem on top of the CADImport SDK, as SDKType reports.
    /// </summary>
    public class CADImageItem : ViewModelBase,IBaseCADItem
    {
        #region Properties
        private string _FilePath;
        private string _FileName;

        private bool _IsUseDefaultFont;
        private CADEntityCollection _DefaultStyle;

        public SDKType SDKType => SDKType.CADImport;

        /// <summary>
        /// Created with its tool panel and status bar hidden, so only the drawing area shows;
        /// drawing tools are switched in code through SetEditMode instead.
        /// </summary>
        public CADEditorControl CADEditor { get; set; } = new CADEditorControl { ToolsPanelVisible = false, StatusBarPanelVisible = false };
        
        public List<CustomCadData> CustomCadDatas { get; set; } = new();
        public CADEntityCollection OriginalEntities { get; set; } = new();

        public bool IsShowMark
        {
            get => _IsShowMark;
            set => Set(nameof(IsShowMark), ref _IsShowMark, value);
        }
        /// <summary>
        /// Marks are shown by default.
        /// </summary>
        private bool _IsShowMark=true;

        public string FilePath
        {
            get { return _FilePath; }
            set { Set(nameof(FilePath), ref _FilePath, value); }
        }

        public string FileName
        {
            get { return _FileName; }
            set { Set(nameof(FileName), ref _FileName, value); }
        }

        public bool IsUseDefaultFont
        {
            get { return _IsUseDefaultFont; }
            set { Set(nameof(IsUseDefaultFont), ref _IsUseDefaultFont, value); }
        }
        
        public CADEntityCollection DefaultStyle
        {
            get { return _DefaultStyle; }
            set { Set(nameof(DefaultStyle), ref _DefaultStyle, value); }
        }

        /// <summary>
        /// Plain auto-property: unlike the properties above, it raises no change notification
        /// through Set.
        /// </summary>
        public FileSaveStatus FileSaveStatus { get; set; }
        #endregion

        #region Methods
        public bool Save()
        {
            // Writes back to the file the editor loaded. Filter index 1 makes a DXF target save as
            // AutoCAD 2000, and every other extension picks its exporter the same way SaveAs does.
            return SaveToFile(CADEditor, CADEditor.InFileName, 1);
        }

        public bool? SaveAs()
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            // SaveToFile reads the 1-based FilterIndex, so the order of the entries matters. Only
            // entries 1 and 2 (DXF 2000 and DXF 2004) change its behaviour; every other target is
            // told apart by the extension of the typed file name alone.
            sfd.Filter = "AutoCAD 2000 DXF(*.dxf)| *.dxf| AutoCAD 2004 DXF(*.dxf) | *.dxf| AutoCAD DWG(*.dwg)|*.dwg | " +
                "HPGL / 2(*.plt, *.hgl, *.hg, *.hpg, *.plo, *.hp, *.hp1, *.hp2, *.hpgl, *.hpgl2, *.hpp, *.gl, *.gl2, *.prn, *.spl, *.rtl, *.pcl) | *.plt,*.hgl,*.hg,*.hpg,*.plo,*.hp,*.hp1,*.hp2,*.hpgl,*.hpgl2,*.hpp,*.gl,*.gl2,*.prn,*.spl,*.rtl,*.pcl|" +
                " Adobe Acrobat Document(*.pdf)| *.pdf|" +
                " Computer Graphics Metafile(*.cgm)| *.cgm|" +
                " Bitmap(*.bmp) | *.bmp| JPEG(*.jpg) | *.jpg| TIFF(*.tiff) | *.tiff|" +
                " GIF(*.gif) | *.gif| PNG(*.png) | *.png| Enhanced Metafile Format(*.emf)| *.emf|" +
                " Windows Metafile(*.wmf) | *.wmf| XAML file(*.xaml) | *.xaml|SVG File(*.svg) | *.svg";
            if (sfd.ShowDialog() == true)
            {
                return SaveToFile(CADEditor, sfd.FileName, sfd.FilterIndex);
            }
            
            // A null result means the dialog was cancelled, which is kept apart from false for a
            // failed save.
            return null;
        }

        /// <summary>
        /// Chooses the exporter from the extension of fileName, through CADConst.GetFileFotmat, and
        /// not from the dialog filter. Any exception from any exporter is caught and turned into
        /// false; leaving the switch normally returns true.
        /// </summary>
        private bool SaveToFile(CADEditorControl cADEditor, string fileName, int filterIndex = 1)
        {
            try
            {
                var fileExtension = Path.GetExtension(fileName);
                var format = CADConst.GetFileFotmat(fileExtension);

                switch (format)
                {
                    case FileFormat.DXF:
                        var cadToDxfFile = new CADtoDXF(cADEditor?.Image);
                        // Only the DXF branch reads filterIndex: 1 selects R2000, 2 selects R2004,
                        // and any other value keeps the exporter's own version. Example: choosing
                        // the second filter and typing plan.dxf writes an AutoCAD 2004 DXF.
                        switch (filterIndex)
                        {
                            case 1:
                                cadToDxfFile.Version = DWGVersion.R2000;
                                break;
                            case 2:
                                cadToDxfFile.Version = DWGVersion.R2004;
                                break;
                        }
                        cadToDxfFile.SaveToFile(fileName);
                        break;
                    case FileFormat.DWG:
                        CADtoDWG.SaveAsDWG(cADEditor?.Image, fileName);
                        break;
                    case FileFormat.BMP:
                        SaveAsImage(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                    // PBM falls through to the JPEG branch, and TGA falls through to TIFF in the
                    // same way, so those extensions are written in the encoding of the case below
                    // them.
                    case FileFormat.PBM:
                    case FileFormat.JPG:
                        SaveAsImage(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case FileFormat.TGA:
                    case FileFormat.TIF:
                        SaveAsImage(fileName, System.Drawing.Imaging.ImageFormat.Tiff);
                        break;
                    case FileFormat.GIF:
                        SaveAsImage(fileName, System.Drawing.Imaging.ImageFormat.Gif);
                        break;
                    case FileFormat.PNG:
                        SaveAsImage(fileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                    case FileFormat.EMF:
                        SaveAsImage(fileName, System.Drawing.Imaging.ImageFormat.Emf);
                        break;
                    case FileFormat.WMF:
                        SaveAsImage(fileName, System.Drawing.Imaging.ImageFormat.Wmf);
                        break;
                    case FileFormat.PDF:
                        var pdfExport = new CADToPDF(cADEditor?.Image);
                        // The exporter is disposed in finally, so it is released even when
                        // SaveToFile throws; the exception still reaches the outer catch and gives
                        // false.
                        try
                        {
                            pdfExport.SaveToFile(fileName);
                        }
                        finally
                        {
                            pdfExport.Dispose();
                        }

                        break;
                    case FileFormat.SVG:
                        var svgFrame = new CADtoSVGFrame(cADEditor?.Image);
                        // FileMode.Create overwrites an existing file, and the using block closes
                        // the stream once the SVG has been written.
                        using (FileStream outStream = new FileStream(fileName, FileMode.Create))
                        {
                            StreamWriter writer = new StreamWriter(outStream);
                            svgFrame.SaveToStream(writer.BaseStream);
                        }
                        break;
                    default:
                        // HPGL-family and CGM extensions are handled by SaveAsOtherType.
                        SaveAsOtherType(cADEditor, fileName, format);
                        break;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds one exporter and writes the file with it. Every plotter- and CNC-style format in
        /// the first group shares the HPGL exporter, and PDF and CGM get their own. Any other
        /// format throws NotSupportedException, which the catch in SaveToFile turns into false.
        /// </summary>
        private void SaveAsOtherType(CADEditorControl cADEditor, string filename, FileFormat format)
        {
            CADExport fileExport = null;
            switch (format)
            {
                case FileFormat.PLT:
                case FileFormat.HPGL:
                case FileFormat.HPGL2:
                case FileFormat.PHP:
                case FileFormat.RTL:
                case FileFormat.PCL:
                case FileFormat.AXIDRAW:
                case FileFormat.GERBER:
                case FileFormat.DPR:
                case FileFormat.GP:
                case FileFormat.HGL:
                case FileFormat.HPG:
                case FileFormat.HP:
                case FileFormat.HP1:
                case FileFormat.HP2:
                case FileFormat.HPLG2:
                case FileFormat.HPP:
                case FileFormat.NC:
                case FileFormat.NCG:
                case FileFormat.PLO:
                case FileFormat.PPR:
                case FileFormat.PPRZ:
                case FileFormat.SPR:
                    fileExport = new CADToHPGL(cADEditor?.Image);
                    break;
                case FileFormat.PDF:
                    fileExport = new CADToPDF(cADEditor?.Image);
                    ((fileExport as CADToPDF).Settings as PDFExportSettings).IsShowLineWeight = false;   //是否显示线宽
                    break;
                case FileFormat.CGM:
                    fileExport = new CADToCGM(cADEditor?.Image);
                    break;
                // A format with no exporter, such as XAML, writes no file, so SaveToFile reports false.
                default:
                    throw new NotSupportedException("不支持的导出格式: " + format);
            }
            // Every case either assigns fileExport or throws, so it is never null at this point.
            fileExport?.SaveToFile(filename);
        }

        /// <summary>
        /// Writes the current drawing as a raster image or a metafile. With the editor enabled, the
        /// size is the image rectangle and the control's client rectangle is passed along. With it
        /// disabled, a size dialog is shown first, and cancelling it returns without writing
        /// anything. A null editor writes nothing.
        /// </summary>
        private void SaveAsImage(string fileName, System.Drawing.Imaging.ImageFormat imageFormat)
        {
            if (this.CADEditor != null)
            {
                var rect = new DRect(0, 0, this.CADEditor.ImageRectangleF.Width, this.CADEditor.ImageRectangleF.Height);
                if (!this.CADEditor.Enabled)
                {
                    rect = new DRect(0, 0, this.CADEditor.ImageRectangleF.Width, this.CADEditor.ImageRectangleF.Height);
                    this.CADEditor.SetRasterSizeForm.Image = this.CADEditor.Image;
                    this.CADEditor.SetRasterSizeForm.CurrentSize = rect;
                    this.CADEditor.SetRasterSizeForm.SaveFileName = fileName;
                    if (!(this.CADEditor.SetRasterSizeForm.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                    {
                        return;
                    }
                    // The size chosen in the dialog replaces the default rectangle built from
                    // ImageRectangleF.
                    rect = this.CADEditor.SetRasterSizeForm.SizeImage;
                }
                // The curve part count and the painter settings are saved before being changed and
                // restored in finally, so the on-screen drawing keeps its own quality and colors
                // even when the export throws.
                int numberOfPartsInCircle = this.CADEditor.Image.NumberOfPartsInCircle;
                this.CADEditor.Image.Painter.Settings.SaveParams();
                // Entities drawn in the default color come out black in the exported file.
                this.CADEditor.Image.Painter.Settings.DefaultColor = System.Drawing.Color.Black.ToArgb();
                // Metafiles get a transparent background that is not drawn; raster formats get a
                // solid white one.
                if (imageFormat == System.Drawing.Imaging.ImageFormat.Emf || imageFormat == System.Drawing.Imaging.ImageFormat.Wmf)
                {
                    this.CADEditor.Image.Painter.Settings.BackgroundColor = System.Drawing.Color.Transparent.ToArgb();
                    this.CADEditor.Image.Painter.Settings.IsShowBackground = false;
                }
                else
                {
                    this.CADEditor.Image.Painter.Settings.BackgroundColor = System.Drawing.Color.White.ToArgb();
                    this.CADEditor.Image.Painter.Settings.IsShowBackground = true;
                }
                try
                {
                    // The curve part count is derived from the output rectangle for the length of
                    // the export only.
                    this.CADEditor.Image.NumberOfPartsInCircle = CADConst.SetNumberOfPartsInCurve(rect);
                    // The enabled path maps rect into the control's client rectangle; the disabled
                    // path exports rect alone, at the size chosen in the dialog.
                    if (this.CADEditor.Enabled)
                    {
                        if (imageFormat == System.Drawing.Imaging.ImageFormat.Emf || imageFormat == System.Drawing.Imaging.ImageFormat.Wmf)
                        {
                            this.CADEditor.Image.ExportToMetafile(fileName, rect, this.CADEditor.ClientRectangle);
                        }
                        else
                        {
                            this.CADEditor.Image.SaveToFile(fileName, imageFormat, rect, this.CADEditor.ClientRectangle, this.CADEditor.SetRasterSizeForm.ImagePixelFormat);
                        }
                    }
                    else if (imageFormat == System.Drawing.Imaging.ImageFormat.Emf || imageFormat == System.Drawing.Imaging.ImageFormat.Wmf)
                    {
                        this.CADEditor.Image.ExportToMetafile(fileName, rect);
                    }
                    else
                    {
                        this.CADEditor.Image.SaveToFile(fileName, imageFormat, rect, this.CADEditor.SetRasterSizeForm.ImagePixelFormat);
                    }
                }
                finally
                {
                    this.CADEditor.Image.NumberOfPartsInCircle = numberOfPartsInCircle;
                    this.CADEditor.Image.Painter.Settings.RestoreParams();
                }
            }
        }

        /// <summary>
        /// Opens the modal print window. Position, scale, image background and picture-box color
        /// are captured first and written back after ShowDialog returns, which undoes any change
        /// the print window made to them. Does nothing when no image is loaded.
        /// </summary>
        public void PrintView()
        {
            if (CADEditor?.Image != null)
            {
                EventTrack.SendPrintPreviewEvent();
                //保存预览前的数据 
                var saveLastImagePosition = CADEditor.ImagePosition;
                var saveLastImageScale = CADEditor.ImageScale;
                var saveLastBackgroundColor = CADEditor.Image.BackgroundColor;
                var saveLastPictureBoxBackColor = CADEditor.EditorCADPictureBox.BackColor;
                System.Console.WriteLine("打印前:" + CADEditor.ImageRectangleF.ToString());
                var printWindow = new CADPrintWindow(CADEditor);
                printWindow.ShowDialog();
                //再打印还原
                CADEditor.ImagePosition = saveLastImagePosition;
                CADEditor.ImageScale = saveLastImageScale;
                CADEditor.Image.BackgroundColor = saveLastBackgroundColor;
                CADEditor.EditorCADPictureBox.BackColor = saveLastPictureBoxBackColor;
                CADEditor.Image.Painter.Settings.DrawMode = CADDrawMode.Native; // 在全画模式下实体操作变慢，此处将绘制模式重置
            }
        }

        public void DoZoomIn()
        {
            CADEditor?.DoZoomIn();
        }

        public void DoZoomOut()
        {
            CADEditor?.DoZoomOut();
        }

        public void FitView()
        {
            CADEditor?.CalculateNewSizeImage();
        }

        public void ShowLayerForm()
        {
            // Sizes the layer dialog to 550 by 460 before showing it modally.
            FormHelper.SetFormInfo(CADEditor?.LayerForm, 550, 460);
            CADEditor?.LayerForm.ShowDialog();
        }

        /// <summary>
        /// Most cases select a drawing tool by the name of the editor's toolbar button, through
        /// CADEditorControlHelper. Undetected sets the creator type directly on EntitiesCreator.
        /// Image, and any value not listed such as Translate, change nothing. Undetected needs a
        /// non-null CADEditor.
        /// </summary>
        public void SetEditMode(CreatorType creatorType)
        {
            switch (creatorType)
            {
                case CreatorType.Undetected:
                    CADEditor.EntitiesCreator.Type = CADImport.Professional.CreatorType.Undetected;
                    break;
                case CreatorType.Image:
                    break;
                case CreatorType.Point:
                    CADEditorControlHelper.SetCreatorType("tlbPoint", CADEditor);
                    break;
                case CreatorType.Line:
                    CADEditorControlHelper.SetCreatorType("tlbLine", CADEditor);
                    break;
                case CreatorType.Leader:
                    CADEditorControlHelper.SetCreatorType("tlbLeader", CADEditor);
                    break;
                case CreatorType.Rectangle:
                    CADEditorControlHelper.SetCreatorType("tlbRectangle", CADEditor);
                    break;
                case CreatorType.Polyline:
                    CADEditorControlHelper.SetCreatorType("tlbPolyline", CADEditor);
                    break;
                case CreatorType.Pen:
                    CADEditorControlHelper.SetCreatorType("tlbPolyPencil", CADEditor);
                    break;
                case CreatorType.Cloud:
                    CADEditorControlHelper.SetCreatorType("tlbPolyCloud", CADEditor);
                    break;
                case CreatorType.Circle:
                    CADEditorControlHelper.SetCreatorType("tlbCircle", CADEditor);
                    break;
                case CreatorType.Ellipse:
                    CADEditorControlHelper.SetCreatorType("tlbEllipse", CADEditor);
                    break;
                case CreatorType.Arc:
                    CADEditorControlHelper.SetCreatorType("tlbArc", CADEditor);
                    break;
                case CreatorType.Hatch:
                    CADEditorControlHelper.SetCreatorType("tlbHatch", CADEditor);
                    break;
                case CreatorType.Text:
                    CADEditorControlHelper.SetCreatorType("tlbText", CADEditor);
                    break;
                case CreatorType.MText:
                    CADEditorControlHelper.SetCreatorType("tlbMText", CADEditor);
                    break;
            }
        }

        public void DistanceMeasure()
        {
            Console.WriteLine("Measuring distance...");
        }

        public void AreaMeasure()
        {
            Console.WriteLine("Measuring area...");
        }

        public void ChangeMarkVisible()
        {
            Console.WriteLine("Changing mark visibility...");
            CADEditor?.EditorCADPictureBox.Invalidate();
        }

        public void DeleteEntity()
        {
            CADEditor?.DeleteSelectedEntities();
        }

        public void Undo()
        {
            CADEditor?.UndoChangeEntity();
        }

        public void Redo()
        {
            CADEditor?.RedoChangeEntity();
        }

        public void Copy()
        {
            // Does nothing when either the editor or its image is null.
            CADEditor?.Image?.CopyEntities();
            
        }

        /// <summary>
        /// Pastes the copied entities into the image and then clears the editor's selection.
        /// </summary>
        public void Paste()
        {
            CADEditor?.Image?.PasteEntities();
            CADEditor?.ClearSelection();
        }

        /// <summary>
        /// Sets both the drawing background and the picture box's back color so the two match;
        /// needs a non-null CADEditor and Image.
        /// </summary>
        public void SetBackgroundColor(System.Drawing.Color color)
        {
            CADEditor.Image.BackgroundColor = color;
            CADEditor.EditorCADPictureBox.BackColor = color;
        }

        public void SearchText(string keyWord)
        {
            
        }

        public void SetWaterMark(string waterMark)
        {

        }
        #endregion
    }
}
