using System;
using System.Collections.Generic;
using System.IO;

namespace Torlavex.Common.TorlavexDev
{
    /// <summary>
    /// Developer log: off until AppManager.EnableDevLogs; then each line goes to LogFile and is kept
    /// for the developer window.
    /// </summary>
    public static class Logger
    {
        private static readonly object s_lock = new object();

        public static bool Enabled { get; set; }

        public static string LogFile { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DevLogs", "dev.log");

        public static List<string> Lines { get; } = new List<string>();

        public static void Debug(string message, string source)
        {
            Write("DEBUG", message, source);
        }

        public static void Error(string message, string source)
        {
            Write("ERROR", message, source);
        }

        private static void Write(string level, string message, string source)
        {
            if (!Enabled) return;
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} [{source}] {message}";
            lock (s_lock)
            {
                Lines.Add(line);
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, line + Environment.NewLine);
            }
        }
    }
}
