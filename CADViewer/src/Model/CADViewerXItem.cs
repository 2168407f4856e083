/*
 * Wraps one drawing in an AxCADViewerX control and implements the IBaseCADItem commands by
 * forwarding each to a method or command string of that control. Save writes in place, and SaveAs
 * picks PDF, PNG or DWG output from the chosen file's extension. Null-conditional calls do nothing
 * when CADEditor is null, while the ExecuteAction commands, SetBackgroundColor, SearchText and
 * SetWaterMark use the control directly.
 */
using System;
using System.IO;

using CADViewer.Common.Mvvm;
using CADViewer.Controls;
using CADViewer.Enums;

namespace CADViewer.Model
{
    public class CADViewerXItem : ViewModelBase,IBaseCADItem
    {
        #region Properties
        private string _FilePath;
        private string _FileName;

        public SDKType SDKType => SDKType.CADViewerX;

        public AxCADViewerX CADEditor { get; set; } = new AxCADViewerX();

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
        #endregion

        #region Methods
        public bool Save()
        {
            // Convert.ToBoolean turns the control's result into a bool, and a null editor gives
            // false because a null object converts to false.
            return Convert.ToBoolean(CADEditor?.Save());
        }

        public bool? SaveAs()
        {
            try
            {
                Microsoft.Win32.SaveFileDialog sfd = new();
                sfd.Filter = "AutoCAD DWG(*.dwg)|*.dwg|AutoCAD DXF(*.dxf)|*.dxf|AutoCAD DWF(*.dwf)|*.dwf|Adobe Acrobat Document(*.pdf)|*.pdf|PNG(*.png)|*.png";

                if (sfd.ShowDialog() == true)
                {
                    string pngPath;

                    // The extension is lowercased, so .PDF and .pdf take the same branch. Every
                    // other extension, including .dxf and .dwf, goes to SaveAsDwg with the chosen
                    // name.
                    switch (Path.GetExtension(sfd.FileName).ToLower())
                    {
                        case ".pdf":
                            // Passes the open drawing's FilePath as the source and the chosen name
                            // as the target.
                            return Convert.ToBoolean(CADEditor.PrintToPDF(1, 0, 0, 0, FilePath, sfd.FileName, ""));
                        case ".png":
                            // Only the folder of the chosen name is passed, with a fixed size of
                            // 1920 by 1080. The control returns the path it wrote, which is
                            // checked before Explorer opens with that file selected; a missing
                            // file breaks out and returns false.
                            pngPath = CADEditor.PrintToPng(FilePath, Path.GetDirectoryName(sfd.FileName), 1920, 1080);
                            if (File.Exists(pngPath))
                            {
                                System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + pngPath + "\"");
                                return true;
                            }
                            break;
                        default:
                            return Convert.ToBoolean(CADEditor?.SaveAsDwg(sfd.FileName));
                    }

                    return false;
                }

                return null;
            }
            catch (Exception)
            {
                // A failed save returns false; only a cancelled dialog returns null.
                return false;
            }
        }

        public void PrintView()
        {
            CADEditor?.DoPrint();
        }

        public void DoZoomIn()
        {
            CADEditor?.ZoomIn();
        }

        public void DoZoomOut()
        {
            CADEditor?.ZoomOut();
        }

        public void FitView()
        {
            CADEditor?.ZoomAll();
        }

        public void ShowLayerForm()
        {
            CADEditor?.LayerMgr();
        }

        /// <summary>
        /// Cloud, and any type not listed such as Point or Arc, do nothing here; Translate switches
        /// to Dolly.
        /// </summary>
        public void SetEditMode(CreatorType creatorType)
        {
            switch (creatorType)
            {
                case CreatorType.Undetected:
                    CADEditor?.MarkSelEnt();
                    break;
                case CreatorType.Translate:
                    CADEditor?.Dolly();
                    break;
                case CreatorType.Line:
                    CADEditor?.MarkLine();
                    break;
                case CreatorType.Rectangle:
                    CADEditor?.MarkRect();
                    break;
                case CreatorType.Polyline:
                    CADEditor?.MarkPLine();
                    break;
                case CreatorType.Cloud:
                    break;
                case CreatorType.Pen:
                    CADEditor?.MarkPen();
                    break;
                case CreatorType.Circle:
                    CADEditor?.MarkCircle();
                    break;
                case CreatorType.Text:
                    CADEditor?.MarkText();
                    break;
                case CreatorType.MText:
                    CADEditor?.MarkMText();
                    break;
            }
        }

        public void DistanceMeasure()
        {
            CADEditor?.DistTool();
        }

        public void AreaMeasure()
        {
            CADEditor?.AreaTool();
        }

        public void ChangeMarkVisible()
        {
            Console.WriteLine("Changing mark visibility...");
        }

        public void DeleteEntity()
        {
            // Delete, undo and redo are sent to the control as command strings.
            CADEditor.ExecuteAction("erase");
        }

        public void Undo()
        {
            CADEditor.ExecuteAction("undo");
        }

        public void Redo()
        {
            CADEditor.ExecuteAction("redo");
        }

        public void Copy()
        {
            
        }

        public void Paste()
        {
            
        }

        public void SetBackgroundColor(System.Drawing.Color color)
        {
            // Only the red, green and blue components are passed, so the color's alpha is dropped.
            CADEditor.SetBackgroundColor(color.R,color.G,color.B);
        }

        public void SearchText(string keyWord)
        {
            CADEditor.FindLocation(keyWord);
        }

        public void SetWaterMark(string waterMark)
        {
            CADEditor.SetWaterMark(waterMark);
        }
        #endregion
    }
}
