/*
 * Pairs a file path with the time it was used, deriving the display name and size from the path.
 * It does not override Equals, so lists compare items by reference.
 */
using CADViewer.Helper;
using System;
using System.IO;

namespace CADViewer.Model
{
    /// <summary>
    /// 存储文件的操作时间和路径名
    /// </summary>
    [Serializable]
    public class FileItem
    {
        private DateTime operationDateTime;
        private string pathName;

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperationDateTime
        {
            get { return operationDateTime; }
            set { operationDateTime = value; }
        }

        /// <summary>
        /// 路径名
        /// </summary>
        public string PathName
        {
            get { return pathName; }
            set { pathName = value; }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get
            {
                // Drops directory and extension: "C:\plans\floor.dwg" gives "floor".
                return Path.GetFileNameWithoutExtension(PathName);
            }
        }
        /// <summary>
        /// 文件大小
        /// </summary>
        public string FileSize
        {
            get
            {
                // Checked on every read, so a moved or deleted file shows an empty size instead of
                // throwing; the length is read fresh each time.
                if (File.Exists(pathName))
                {
                    var fileInfo = new FileInfo(pathName);

                    return FileSizeConverter.GetFormattedSize(fileInfo.Length);
                }

                return "";
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FileItem(DateTime operationDateTime, string pathName)
        {
            this.OperationDateTime = operationDateTime;
            this.PathName = pathName;
        }
    }
}
