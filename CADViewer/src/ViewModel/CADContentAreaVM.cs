using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using CADImport;

using CADViewer.Common.Analysis;
using CADViewer.Common.Helper;
using CADViewer.Common.Mvvm;
using CADViewer.Common.Utils;
using CADViewer.Enums;
using CADViewer.Helper;
using CADViewer.Model;

using devDept.Eyeshot.Control;

using HandyControl.Data;

namespace CADViewer.ViewModel
{
    /// <summary>
    /// The document area: the open drawings (one tab each), the selected one, and the commands of
    /// the area's toolbars, which go to the selected tab.
    /// </summary>
    public class CADContentAreaVM : ViewModelBase
    {
        private static readonly Lazy<CADContentAreaVM> _current = new Lazy<CADContentAreaVM>(() => new CADContentAreaVM());
        public static CADContentAreaVM Current => _current.Value;

        public ObservableCollection<IBaseCADItem> CADItems { get; } = new ObservableCollection<IBaseCADItem>();

        private IBaseCADItem _SelectedItem;
        public IBaseCADItem SelectedItem
        {
            get { return _SelectedItem; }
            set { Set(nameof(SelectedItem), ref _SelectedItem, value); }
        }

        #region Open
        /// <summary>
        /// Opens a drawing in a tab: a 3D extension goes to the 3D engine, any other supported one
        /// to the 2D engine of AppToolBarVM.SDKType. A file already open is only selected. A missing
        /// file, an unsupported extension or a file the engine cannot read opens nothing.
        /// </summary>
        public async Task ExecuteOpenFileAsync(string filePath, string source)
        {
            var extension = Path.GetExtension(filePath)?.ToLower();
            IBaseCADItem item = null;
            if (File.Exists(filePath) && CadFileAssociation.SupportedFileFormats.Contains(extension))
            {
                item = CADItems.FirstOrDefault(i => string.Equals(i.FilePath, filePath, StringComparison.OrdinalIgnoreCase));
                if (item == null)
                {
                    try
                    {
                        item = LoadItem(filePath, extension);
                        CADItems.Add(item);
                    }
                    catch (Exception)
                    {
                        item = null;
                    }
                }
            }
            EventTrack.SendOpenFileEvent(Path.GetFileName(filePath), source, item != null);
            if (item == null)
            {
                return;
            }

            SelectedItem = item;
            var recentFiles = RecentDocViewModel.Current.RecentFiles;
            recentFiles.Load();
            var fileItem = recentFiles.FirstOrDefault(f => string.Equals(f.PathName, filePath, StringComparison.OrdinalIgnoreCase)) ?? new FileItem(DateTime.Now, filePath);
            fileItem.OperationDateTime = DateTime.Now;
            recentFiles.Add(fileItem);
            recentFiles.Save();
        }

        private IBaseCADItem LoadItem(string filePath, string extension)
        {
            var fileName = Path.GetFileName(filePath);
            if (CadFileAssociation.Supported3DFileFormats.Contains(extension))
            {
                return Load3DItem(filePath, fileName);
            }

            if (AppToolBarVM.Current.SDKType == SDKType.CADViewerX)
            {
                var xItem = new CADViewerXItem { FilePath = filePath, FileName = fileName };
                // The control runs once it is hosted in its tab; the file opens then.
                xItem.CADEditor.HandleCreated += (sender, e) => xItem.CADEditor.OpenFile(filePath);
                return xItem;
            }

            var item = new CADImageItem { FilePath = filePath, FileName = fileName };
            item.CADEditor.LoadFile(filePath);
            item.OriginalEntities = CADEntityHelp.CopyEntities(item.CADEditor.Image.Entities);
            item.FileSaveStatus = FileSaveStatus.Saved;
            return item;
        }

        // Kept apart from LoadItem so that opening a 2D drawing does not load the 3D engine's types.
        private static IBaseCADItem Load3DItem(string filePath, string fileName)
        {
            var design = new Design();
            design.ReadFile(filePath);
            var item3D = new CAD3DImageItem(design, filePath, fileName);
            item3D.PopulateTree(design.Entities);
            return item3D;
        }

        public void OpenRecentFile(string filePath)
        {
            ExecuteOpenFileAsync(filePath, "RecentFile");
        }

        /// <summary>
        /// Lets the user pick a drawing of a supported format and opens it.
        /// </summary>
        public void OpenCADFiles()
        {
            EventTrack.SendClickOpenFileEvent("OpenFileDialog");
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "CAD(" + string.Join(",", CadFileAssociation.SupportedFileFormats.Select(f => "*" + f)) + ")|" + string.Join(";", CadFileAssociation.SupportedFileFormats.Select(f => "*" + f))
            };
            if (dialog.ShowDialog() == true)
            {
                EventTrack.SendSelectCADFileEvent(dialog.FileName, "OpenFileDialog");
                ExecuteOpenFileAsync(dialog.FileName, "OpenFileDialog");
            }
        }
        #endregion

        #region Close
        /// <summary>
        /// A tab's Closing event, or the main window's closing (then the source is the tab control
        /// and every open tab is handled): a 2D drawing whose entities changed since it was loaded
        /// is offered for saving. Cancel in that prompt keeps a single tab open.
        /// </summary>
        public RelayCommand<CancelRoutedEventArgs> TabClosingCommand => new RelayCommand<CancelRoutedEventArgs>(TabClosing);

        private void TabClosing(CancelRoutedEventArgs e)
        {
            var items = (e?.OriginalSource as FrameworkElement)?.DataContext is IBaseCADItem closingItem ? new List<IBaseCADItem> { closingItem } : CADItems.ToList();
            foreach (var cadImageItem in items.OfType<CADImageItem>())
            {
                if (CADEntityHelp.AreEntityListsEqual(cadImageItem.OriginalEntities.Cast<CADEntity>().ToList(), cadImageItem.CADEditor.Image.Entities.Cast<CADEntity>().ToList()))
                {
                    continue;
                }
                cadImageItem.FileSaveStatus = FileSaveStatus.Modified;
                var result = MessageBox.Show(string.Format(LanguageHelper.GetValue("Lang_SaveChangesTip"), cadImageItem.FileName), cadImageItem.FileName, MessageBoxButton.YesNoCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                if (result == MessageBoxResult.Yes && cadImageItem.Save())
                {
                    cadImageItem.FileSaveStatus = FileSaveStatus.Saved;
                    EventTrack.SendSaveFileEvent();
                }
            }
        }
        #endregion

        #region Toolbar commands
        public RelayCommand OpenFileCommand => new RelayCommand(OpenCADFiles);
        public RelayCommand SaveCommand => new RelayCommand(() => { if (SelectedItem?.Save() == true) EventTrack.SendSaveFileEvent(); });
        public RelayCommand SaveAsCommand => new RelayCommand(() => { if (SelectedItem?.SaveAs() == true) EventTrack.SendSaveAsFileEvent(); });
        public RelayCommand PrintCommand => new RelayCommand(() => SelectedItem?.PrintView());
        public RelayCommand ZoomInCommand => new RelayCommand(() => SelectedItem?.DoZoomIn());
        public RelayCommand ZoomOutCommand => new RelayCommand(() => SelectedItem?.DoZoomOut());
        public RelayCommand FitViewCommand => new RelayCommand(() => SelectedItem?.FitView());
        public RelayCommand ShowLayerCommand => new RelayCommand(() => SelectedItem?.ShowLayerForm());
        public RelayCommand<CreatorType> SetEditModeCommand => new RelayCommand<CreatorType>(creatorType =>
        {
            EventTrack.SendClickEditEvent(creatorType.ToString());
            SelectedItem?.SetEditMode(creatorType);
        });
        public RelayCommand DistanceMeasureCommand => new RelayCommand(() => SelectedItem?.DistanceMeasure());
        public RelayCommand AreaMeasureCommand => new RelayCommand(() =>
        {
            EventTrack.SendAreaMeasureEvent();
            SelectedItem?.AreaMeasure();
        });
        public RelayCommand ChangeMarkVisibleCommand => new RelayCommand(() => SelectedItem?.ChangeMarkVisible());
        public RelayCommand DeleteEntityCommand => new RelayCommand(() =>
        {
            EventTrack.SendDeleteEntitiesEvent();
            SelectedItem?.DeleteEntity();
        });
        public RelayCommand UndoCommand => new RelayCommand(() =>
        {
            EventTrack.SendUndoEvent();
            SelectedItem?.Undo();
        });
        public RelayCommand RedoCommand => new RelayCommand(() =>
        {
            EventTrack.SendRedoEvent();
            SelectedItem?.Redo();
        });
        public RelayCommand CopyCommand => new RelayCommand(() => SelectedItem?.Copy());
        public RelayCommand PasteCommand => new RelayCommand(() => SelectedItem?.Paste());
        /// <summary>
        /// The parameter is a colour name, e.g. "Black" or "White".
        /// </summary>
        public RelayCommand<string> SetBackgroundColorCommand => new RelayCommand<string>(color => SelectedItem?.SetBackgroundColor(System.Drawing.Color.FromName(color)));
        public RelayCommand<string> SearchTextCommand => new RelayCommand<string>(keyWord => SelectedItem?.SearchText(keyWord));
        #endregion
    }
}
