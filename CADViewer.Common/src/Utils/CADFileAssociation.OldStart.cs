/*
 * Registers or removes shell associations for a fixed extension list, pointing each ProgId at
 * CADViewer.exe in the base directory with an icon. Afterwards it refreshes shell icons when at
 * least one extension had not been associated before the call. Nothing happens when the executable
 * is missing.
 */
using CADViewer.Common.Helper;
using CADViewer.Common.Model;
using System;
using System.Collections.Generic;
using System.IO;

namespace CADViewer.Common.Utils
{
    /// <summary>
    /// 文件关联
    /// </summary>
    /// <remarks>
    /// The association the old start sets: a fixed list without .dwf, then an icon refresh. The
    /// program uses CadFileAssociation.
    /// </remarks>
    public class CADFileAssociation
    {
        /// <summary>
        /// 文件格式
        /// </summary>
        public static List<string> SupportedFileFormats = new List<string>()
        {
            ".dxf",".dwg",".dwt",".hpg",".plt",".rtl",".spl",
            ".prn",".gl2",".hpgl2",".hpgl",".hp2",".hp1",".hp",
            ".plo",".hg",".hgl",".cgm",".pcl",".gbr",".gds",".bin"
        };
        /// <summary>
        /// 设置文件关联
        /// </summary>
        /// <param name="isAssociate">true：设置关联，false：取消关联</param>
        public static void SetFileAssociation(bool isAssociate)
        {
            var applicationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"CADViewer.exe");
            if (File.Exists(applicationPath))
            {
                string progId;
                bool flush = false;
                // Each extension opens the file through CADViewer.exe, with the file path quoted
                // as its single argument.
                var commandForOpen = $"\"{applicationPath}\" \"%1\"";
                foreach (var fileFormat in SupportedFileFormats)
                {
                    // Example: with a prefix P, .dwg maps to the ProgId P.dwg.
                    progId = AppStartConfig.Current.ProgIdPrefix + fileFormat;
                    // The check runs before the extension is changed and stops once one
                    // unassociated extension is found; flush then stays true for the rest of the
                    // loop.
                    if (!flush && !CADFileAssociationHelper.IsAssociated(fileFormat, progId))
                    {
                        flush = true;
                    }
                    if (isAssociate)
                    {
                        // default.ico is preferred; the fallback Image\cad.ico is passed without
                        // checking that it exists.
                        var iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Image\\default.ico");
                        if (File.Exists(iconPath))
                        {
                            CADFileAssociationHelper.SetAssociation(fileFormat, progId, null, commandForOpen,iconPath);
                        }
                        else
                        {
                            CADFileAssociationHelper.SetAssociation(fileFormat, progId, null, commandForOpen,
                                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Image","cad.ico"));
                        }
                    }
                    else
                    {
                        CADFileAssociationHelper.CancelAssociation(fileFormat, progId);
                    }
                }
                if (flush)
                {
                    // The icon refresh runs once after the loop, not once per extension.
                    CADFileAssociationHelper.FlushIcons();
                }
            }
        }
    }
}
