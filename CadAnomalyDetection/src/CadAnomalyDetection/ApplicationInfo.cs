/*
 * Holds a lazily created, process-wide singleton that carries the command-line arguments handed to
 * the application at startup.
 */
using CADViewer.Common.Model;
using System;

namespace CadAnomalyDetection
{

    class ApplicationInfo
    {
        private static readonly Lazy<ApplicationInfo> Lazy = new Lazy<ApplicationInfo>(()=>new ApplicationInfo());
        public static ApplicationInfo Instance => Lazy.Value;
        public string[] Args { get; set; }
        private bool? _visible = false;
    }
}
