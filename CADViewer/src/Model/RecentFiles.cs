using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Resources;
using System.IO;
using CADViewer.Helper;
using CADViewer.Common.Model;

namespace CADViewer.Model {
    /// <summary>
    /// 最近打开的文件列表
    /// </summary>
    public class RecentFiles : ObservableCollection<FileItem> {
        /// <summary>
        /// 最多保存文件数量,默认10个
        /// </summary>
        public int MaxCount = 10;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="max">文件数量</param>
        public RecentFiles(int max = 10) {
            // MaxCount is a public field and can change later, but Add only ever evicts one item
            // per call.
            this.MaxCount = max;
            this.CollectionChanged += new NotifyCollectionChangedEventHandler(this.RecentFile_CollectionChanged);
        }
        /// <summary>
        /// 添加新的文件
        /// </summary>
        /// <param name="fi">文件对象</param>
        public new void Add(FileItem fi) {
            // Index 0 is always the oldest entry, because Add appends new items at the end.
            int index = 0;
            // 如果已经存在列表中
            if (this.Contains(fi)) {
                // 先移除，再加到末尾
                index = this.IndexOf(fi);
                // FileItem does not override Equals, so only the same instance counts as already
                // listed, not an equal path.
                this.RemoveItem(index);
            }
            else {
                // 数量已满时移除第一个（最旧的一个）
                if (!(this.Count < this.MaxCount)) {
                    // When the list is full, the oldest entry is dropped first, so the count stays
                    // at MaxCount.
                    this.RemoveItem(index);
                }
            }
            // Appending last keeps the list ordered from oldest to newest.
            base.Add(fi);
        }
        /// <summary>
        /// 移除指定文件
        /// </summary>
        public new void Remove(FileItem fi) {
            if (this.Contains(fi)) {
                var index = this.IndexOf(fi);
                this.RemoveAt(index);
            }
        }
        /// <summary>
        /// 移除所有记录
        /// </summary>
        public new void Clear() {
            base.Clear();
        }

        /// <summary>
        /// 配置项CollectionChanged，用于更改集合时触发的事件。
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">附带事件数据</param>
        private void RecentFile_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
        }

        /// <summary>
        /// 最近使用文档地址
        /// </summary>
        private string RecentFilePath = System.IO.Path.Combine(AppStartConfig.Current.UserDataDirectory, "RecentFiles.resources");

        /// <summary>
        /// 载入
        /// </summary>
        public void Load() {
            // A missing file is only logged. Any other failure, such as an unparsable date key, is
            // ignored and keeps the entries read so far. A reload replaces the entries, it does not
            // add them a second time.
            base.Clear();
            var fileItems = new System.Collections.Generic.List<FileItem>();
            try {
                using (FileStream stream = new FileStream(RecentFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    using (ResourceReader reader = new ResourceReader(stream)) {
                        var entries = reader.GetEnumerator();
                        while (entries.MoveNext()) {
                            fileItems.Add(new FileItem(DateTime.Parse(entries.Key.ToString()), entries.Value.ToString()));
                        }

                    }
                }
            }
            catch (FileNotFoundException ex) {
                Console.WriteLine($"文件未找到: {ex.Message}");
            }
            catch (Exception) {
            }
            // The file keeps its entries in key-hash order, so they are added oldest first. Loading
            // goes through this.Add, so the MaxCount limit also applies to stored entries.
            foreach (var fileItem in System.Linq.Enumerable.OrderBy(fileItems, f => f.OperationDateTime)) {
                this.Add(fileItem);
            }
        }

        /// <summary>
        /// Writes the entries in their current order. Any error is swallowed, so a failed save is
        /// silent.
        /// </summary>
        public void Save() {
            try {
                using (FileStream stream = new FileStream(RecentFilePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite)) {
                    using (ResourceWriter writer = new ResourceWriter(stream)) {
                        foreach (var item in this) {
                            // The timestamp in the round-trip format is the resource key, so entries made
                            // within one second keep keys of their own.
                            writer.AddResource(item.OperationDateTime.ToString("o"), item.PathName);
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }
    }

    /// <summary>
    /// FileName and FileSize are derived from the path each time they are read.
    /// </summary>
    [Serializable]
    public class FileItem {
        private DateTime operationDateTime;
        /// <summary>
        /// 时间属性
        /// </summary>
        public DateTime OperationDateTime { get { return this.operationDateTime; } set { this.operationDateTime = value; } }

        private String pathName;
        /// <summary>
        /// 文件路径
        /// </summary>
        public String PathName { get { return this.pathName; } set { this.pathName = value; } }


        public string FileName { get => System.IO.Path.GetFileNameWithoutExtension(PathName); }

        public string FileSize {
            get {
                if(System.IO.File.Exists(pathName)) {
                    return FileSizeConverter.GetFormattedSize(new System.IO.FileInfo(pathName).Length);
                }
                // A missing file shows an empty size here, while BaseFileModel shows "0 B".
                return "";
            }
        }
        public FileItem(DateTime operationDateTime, String pathName) {
            this.OperationDateTime = operationDateTime;
            this.PathName = pathName;
        }
    }
}
