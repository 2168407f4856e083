/*
 * Backs the recent-documents panel through one shared instance that holds a RecentFiles list. The
 * list is loaded when the control loads, and each removal or clear is saved at once.
 * ShowRecentList is kept in step with whether any entries remain. Opening a file closes this view
 * first and then hands the work to CADContentAreaVM.Current.
 */
using CADViewer.Common.Mvvm;
using CADViewer.Model;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace CADViewer.ViewModel
{
    public class RecentDocViewModel : ViewModelBase
    {
        private static readonly Lazy<RecentDocViewModel> _current = new Lazy<RecentDocViewModel>(() => new RecentDocViewModel());
        public static RecentDocViewModel Current => _current.Value;

        public RecentDocViewModel()
        {
            
        }

        /// <summary>
        /// Created with the argument 10 and filled from storage only when OnLoad runs.
        /// </summary>
        private RecentFiles _RecentFiles = new RecentFiles(10);
        /// <summary>
        /// 最近打开的文件记录
        /// </summary>
        public RecentFiles RecentFiles
        {
            get { return _RecentFiles; }
            set { Set(() => RecentFiles, ref _RecentFiles, value); }
        }

        private bool _ShowRecentList;
        public bool ShowRecentList
        {
            get { return _ShowRecentList; }
            set { Set(() => ShowRecentList, ref _ShowRecentList, value); }
        }

        /// <summary>
        /// 控件加载时
        /// </summary>
        public RelayCommand OnLoadCommand => new RelayCommand(OnLoad);
        /// <summary>
        /// 打开文件夹
        /// </summary>
        public RelayCommand<FileItem> OpenFolderCommand => new RelayCommand<FileItem>(OpenFolder);
        /// <summary>
        /// 移除选中文件
        /// </summary>
        public RelayCommand<FileItem> RemoveFileCommand => new RelayCommand<FileItem>(RemoveFile);
        /// <summary>
        /// 清空文件
        /// </summary>
        public RelayCommand ClearFileCommand => new RelayCommand(ClearFile);

        /// <summary>
        /// 打开dwg文件
        /// </summary>
        public RelayCommand OpenCADFileCommand => new RelayCommand(OpenCADFile);
        /// <summary>
        /// 打开选中的文件
        /// </summary>
        public RelayCommand<string> OpenRecentFileCommand => new RelayCommand<string>(OpenRecentFile);

        private void OnLoad()
        {
            RecentFiles.Load();
            // The list is shown only when the loaded record has at least one entry.
            ShowRecentList = RecentFiles.Count() > 0;
        }
        /// <summary>
        /// 在新窗口中打开相关的文件夹
        /// </summary>
        /// <param name="fileItem"></param>
        private void OpenFolder(FileItem fileItem)
        {
            try
            {
                // File.Exists returns false for a null path, so a null item or a missing file does
                // nothing. The explorer /select argument opens the folder with the file
                // highlighted, and the quotes keep paths with spaces intact. Failures to start
                // explorer are swallowed.
                if (System.IO.File.Exists(fileItem?.PathName))
                {
                    System.Diagnostics.Process.Start("explorer", $"/select,\"{fileItem.PathName}\"");
                }
            }
            catch (Exception)
            {

            }
        }

        private void RemoveFile(FileItem fileItem)
        {
            // Saved right after each change, so the stored record matches what the panel shows.
            RecentFiles.Remove(fileItem);
            ShowRecentList = RecentFiles.Count() > 0;
            RecentFiles.Save();
        }

        private void ClearFile()
        {
            RecentFiles.Clear();
            ShowRecentList = false;
            RecentFiles.Save();
        }

        /// <summary>
        /// 打开本地文件
        /// </summary>
        private void OpenCADFile()
        {
            // The view is closed before the open is delegated, so it is already gone while the
            // file loads.
            CloseView(true);
            CADContentAreaVM.Current.OpenCADFiles();
        }
        /// <summary>
        /// 打开本地已经有的文件
        /// </summary>
        private void OpenRecentFile(string filePath)
        {
            CloseView(true);
            CADContentAreaVM.Current.OpenRecentFile(filePath);
        }
    }
}
