/*
 * Models for files the viewer lists and stores with LiteDB. The id, name, path and like flag are
 * stored, while size and last access time are marked BsonIgnore and read from disk on every get.
 * History entries add a day bucket based on the access date, and collected entries add an MD5
 * string. Collect only writes a console line.
 */
using CADViewer.Bll;
using CADViewer.Common.Helper;
using CADViewer.Common.Mvvm;
using CADViewer.Common.Service;
using LiteDB;
using System;
using System.IO;
using System.Windows;

namespace CADViewer.Model {
    public class HistoryFileModel : BaseFileModel {
        /// <summary>
        /// 时间分类
        /// </summary>
        [BsonIgnore]
        public string TimeCategory {
            get {
                // Subtracting the date parts gives whole days, so an access yesterday at 23:59
                // counts as 1. A missing file gives MinValue, which falls into the earlier bucket.
                TimeSpan timeSpan = DateTime.Now.Date - LastAccessTime.Date;
                if (timeSpan.TotalDays == 0) return LanguageHelper.GetValue("Lang_Today");
                else if (timeSpan.TotalDays == 1) return LanguageHelper.GetValue("Lang_YesterDay");
                else if (timeSpan.TotalDays <= 7) return LanguageHelper.GetValue("Lang_SevenDay");
                else return LanguageHelper.GetValue("Lang_Earlier");
            }
        }
    }

    public class CollectFileModel : BaseFileModel {
        public string MD5 { get; set; }

        /// <summary>
        /// Adds nothing to the base behaviour and only passes the flag on.
        /// </summary>
        public override void Collect(bool isLiked) {
            base.Collect(isLiked);
        }
    }

    public class BaseFileModel : ViewModelBase {
        // 文件ID
        [BsonId]
        public ObjectId Id { get; set; }

        // 文件名
        public string FileName { get; set; }

        // 文件路径
        public string FilePath { get; set; }

        // 文件大小
        [BsonIgnore]
        public string FileSize { get {
                if(File.Exists(FilePath)) {
                    string[] sizes = { "B", "KB", "MB", "GB" };
                    int order = 0;
                    double size = new FileInfo(FilePath).Length;

                    // Divides by 1024 until the size is under 1024 or has reached GB. For example,
                    // 1,536,000 bytes becomes 1500 KB, then 1.46 MB, shown as 1.5 MB.
                    while (size >= 1024 && order < sizes.Length - 1) {
                        size /= 1024;
                        order++;
                    }
                    // 格式化输出（保留1位小数）
                    return $"{size:0.#} {sizes[order]}";
                }
                else return "0 B";
            }
        }

        // 最后访问时间
        [BsonIgnore]
        public DateTime LastAccessTime { get {
                if (File.Exists(FilePath)) {
                    return File.GetLastAccessTime(FilePath);
                }
                else return DateTime.MinValue;
            }
        }

        private bool _IsLike = false;
        public bool IsLike { get => _IsLike; set => Set(ref _IsLike, value); }

        // 收藏状态切换方法
        public virtual void Collect(bool isLiked) {
            Console.WriteLine($"文件 {(isLiked ? "已收藏" : "已取消收藏")}: {FileName}");
        }
    }

    public class LocalFileModel : BaseFileModel { }
}
