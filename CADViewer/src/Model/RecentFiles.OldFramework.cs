/*
 * Keeps a bounded list of recent files, oldest first, and stores it as a .resources file in the
 * user data directory, with each entry's time text as key and path as value. Load reads entries
 * back through Add, so the size limit and ordering also apply while loading; Save writes the
 * current list. Exceptions in either are swallowed.
 */
using TorlaVex.Common.Helper;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;

namespace CADViewer.Model
{
    /// <summary>
    /// 存储文件菜单项的最近操作文件列表
    /// </summary>
    public class RecentFiles : ObservableCollection<FileItem>
    {
        public int MaxCount;
        private string RecentFilePath = Path.Combine(CADViewer.Common.Model.AppInfo.Current.UserDataDirectory, "RecentFiles.resources");

        public RecentFiles(int max = 10)
        {
            this.MaxCount = max;
            this.CollectionChanged +=
                   new NotifyCollectionChangedEventHandler(RecentFile_CollectionChanged);
        }

        /// <summary>
        /// Re-adding an instance already in the list moves it to the end; otherwise, when the list
        /// is full, index 0, the oldest, is dropped first. Contains compares by reference, so a new
        /// FileItem for the same path becomes a separate entry. Example with MaxCount 3 and
        /// [a,b,c]: adding d gives [b,c,d]; adding b then gives [c,d,b].
        /// </summary>
        public void Add(FileItem fi)
        {
            int count = 0;
            if (this.Contains(fi))
            {
                count = this.IndexOf(fi);
                this.RemoveItem(count);
            }
            else if (Count >= MaxCount)
            {
                this.RemoveItem(count);
            }
            base.Add(fi);
        }
        public void Remove(FileItem fi)
        {
            if (this.Contains(fi))
            {
                int index = this.IndexOf(fi);
                this.RemoveAt(index);
            }
        }

        public void Clear()
        {
            base.Clear();
        }

        void RecentFile_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// 加载文件
        /// </summary>
        public void Load()
        {
            try
            {
                using (FileStream resourcesFiles = new FileStream(RecentFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (ResourceReader resourceReader = new ResourceReader(resourcesFiles))
                {
                    foreach (System.Collections.DictionaryEntry entry in resourceReader)
                    {
                        // Keys are the times Save wrote with DateTime.ToString, read back with
                        // DateTime.Parse, so both sides use the current culture's format.
                        this.Add(new FileItem(DateTime.Parse(entry.Key.ToString()), entry.Value.ToString()));
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                Console.WriteLine("文件未找到: " + ex.Message);
            }
            catch (Exception ex)
            {

            }
          
        }
       
        //写数据到资源文件
        public void Save()
        {
            try
            {
                using (FileStream resourcesFiles = new FileStream(RecentFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                using (ResourceWriter resourceWriter = new ResourceWriter(resourcesFiles))
                {
                    foreach (var fileItem in this)
                    {
                        resourceWriter.AddResource(fileItem.OperationDateTime.ToString(), fileItem.PathName);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

    }
}
