/*
 * Registers, checks and removes the Windows file-type associations that make the application's
 * executable the opener for CAD, 3D and image extensions. The extension lists are built on each
 * call, and Windows 7 gets shorter lists without the 3D formats. The desktop registration methods
 * pass each extension, with a ProgId formed from the configured prefix plus the extension, to
 * CADFileAssociationHelper. The Store-app variants delegate to RecommendAppManager instead.
 * NeedShowAssociationPrompt combines a locally stored flag with the extension list saved in the
 * registry to decide whether to ask the user again.
 */
using CADViewer.Common.Helper;
using CADViewer.Common.Helper.Microsoft.RegHelper;
using CADViewer.Common.Model;
using Stores.Store;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CADViewer.Common.Utils
{
    public class CadFileAssociation
    {
        /// <summary>
        /// Both paths are resolved once against the application's base directory, so the executable
        /// and icon must sit next to the loaded assemblies.
        /// </summary>
        static string _exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CADViewer.exe");
        static string _cadIconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Image\\default.ico");

        /// <summary>
        /// 支持关联的格式列表
        /// </summary>
        public static List<string> SupportedFileFormats
        {
            get
            {
                // A fresh list is built on every read, so callers may modify the result without
                // affecting later reads. The Windows 7 list is the other list minus the 3D
                // formats.
                if (SystemHelper.IsWindows7())
                {
                    return new List<string>() { ".dwf", ".dxf", ".dwg", ".dwt", ".hpg",
                ".plt", ".rtl", ".spl", ".prn", ".gl2", ".hpgl2",  ".hpgl", ".hp2", ".hp1",
                ".hp", ".plo", ".hg", ".hgl", ".cgm", ".pcl", ".gbr", ".gds", ".bin" };
                }
                return new List<string>() { ".dwf", ".dxf", ".dwg", ".dwt",".hpg",
                ".plt", ".rtl", ".spl", ".prn", ".gl2", ".hpgl2",  ".hpgl", ".hp2", ".hp1",
                ".hp", ".plo", ".hg", ".hgl", ".cgm", ".pcl", ".gbr", ".gds", ".bin",".step",".stp",".igs",".iges",".obj",
                    ".stl",".jt",".glb",".gltf",".ifc",".ifczip"};
            }
        }
        /// <summary>
        /// Unlike the list properties, this is one shared, mutable list.
        /// </summary>
        public static List<string> Supported3DFileFormats = new List<string>() { ".step", ".stp", ".igs", ".iges", ".obj", 
            ".stl", ".jt",".glb",".gltf",".ifc",".ifczip" };
        /// <summary>
        /// 打开CAD数据库的关联设置的格式
        /// </summary>
        public static List<string> FileAssociationFormats
        {
            get
            {
                // This smaller set is what IsCadAssociatedChange checks by default: five
                // extensions on Windows 7 and eight elsewhere.
                if (SystemHelper.IsWindows7())
                {
                    return new List<string>() { ".dwf", ".dxf", ".dwg", ".dwt",".plt" };
                }
                return new List<string>() { ".dwf", ".dxf", ".dwg", ".dwt", ".plt" , ".step", ".stp" ,".stl"};
            }
        }
        /// <summary>
        /// 图片文件关联设置的格式
        /// </summary>
        public static List<string> ImageFileAssociationFormats
        {
            get { return new List<string>() { ".jpg", ".png", ".psd", ".cdr", ".ai", ".jpeg" ,".webp",".tif",".dxf",".bmp",".gif",".jfif"}; }
        }
        /// <summary>
        /// Uses the caller's extensions with the same executable and icon as the other setters.
        /// </summary>
        public static void SetCadFileAssociationByConfig(List<string> cadExt)
        {
            SetFileAssociation(cadExt, _exePath, _cadIconPath);
        }
        /// <summary>
        /// 设置PC端CAD文件的文件关联信息：前置条件包括
        /// 1、文件后缀名存在
        /// 2、程序入口点的文件存在
        /// </summary>
        /// <returns></returns>
        public static void SetFileAssociation()
        {
            SetFileAssociation(SupportedFileFormats, _exePath, _cadIconPath);
        }
        /// <summary>
        /// 设置PC端CAD文件的文件关联信息：前置条件包括
        /// 1、文件后缀名存在
        /// 2、程序入口点的文件存在
        /// </summary>
        /// <returns></returns>
        public static void SetCadFileAssociation()
        {
            SetFileAssociation(SupportedFileFormats, _exePath, _cadIconPath);
        }
        /// <summary>
        /// Does nothing when the executable is missing, so no association is written that points at
        /// a nonexistent file.
        /// </summary>
        private static void SetFileAssociation(List<string> formats, string exePath, string iconPath)
        {
            if (File.Exists(exePath))
            {
                // Quotes both the executable and %1 so paths containing spaces reach the program
                // as a single argument each.
                var open = $"\"{exePath}\" \"%1\"";
                foreach (var format in formats)
                {
                    // Example: with a prefix P, ".dwg" is registered under ProgId "P.dwg".
                    CADFileAssociationHelper.SetAssociation(format, AppStartConfig.Current.ProgIdPrefix + format, null, open, iconPath);
                }
            }
        }
        /// <summary>
        /// 取消文件关联信息
        /// </summary>
        /// <returns></returns>
        public static void CancelFileAssociation()
        {
            // Uses the list for the current OS, so on Windows 7 the 3D extensions are left
            // untouched.
            foreach (var format in SupportedFileFormats)
            {
                CADFileAssociationHelper.CancelAssociation(format, AppStartConfig.Current.ProgIdPrefix + format);
            }
        }
        /// <summary>
        /// 是否有文件未关联
        /// </summary>
        /// <param name="formats"></param>
        /// <returns></returns>
        public static bool IsCadAssociatedChange(List<string> formats = null)
        {
            if (formats == null)
            {
                formats = FileAssociationFormats;
            }
            // Returns true as soon as one extension is not associated with its ProgId. An empty
            // list gives false.
            return formats.Any(item => !CADFileAssociationHelper.IsAssociated(item, AppStartConfig.Current.ProgIdPrefix + item));
        }
        /// <summary>
        /// 图片文件格式关联状态
        /// </summary>
        /// <param name="formats"></param>
        /// <returns></returns>
        public static bool IsImageAssociatedChange(List<string> formats = null)
        {
            if (formats == null)
            {
                formats = ImageFileAssociationFormats;
            }
            // Same rule as IsCadAssociatedChange, applied by default to the image extensions.
            return formats.Any(item => !CADFileAssociationHelper.IsAssociated(item, AppStartConfig.Current.ProgIdPrefix + item));
        }

        /// <summary>
        /// 设置文件关联信息--商店应用
        /// </summary>
        public static void SetMicrosoftStoreFileAssociation()
        {
            if (RecommendAppManager.IsNeedToSetRecommendAppForSuggestExts())
            {
                RecommendAppManager.SetRecommendAppForSuggestExts();
            }
        }
        /// <summary>
        /// 设置商店应用文件关联
        /// </summary>
        /// <param name="cadExtensions"></param>
        /// <returns></returns>
        public static bool SetMicrosoftStoreCadFileAssociation(List<string> cadExtensions)
        {
            return RecommendAppManager.SetRecommendAppForExts(cadExtensions.ToArray());
        }
        /// <summary>
        /// 获取是否已经建议关联
        /// </summary>
        /// <returns></returns>
        public static bool IsMicrosoftStoreCadAssociated()
        {
            // Counted as associated exactly when RecommendAppManager reports that no setting is
            // needed.
            return !RecommendAppManager.IsNeedToSetRecommendAppForSuggestExts();
        }
        /// <summary>
        /// 取消文件关联信息
        /// </summary>
        /// <returns></returns>
        public static bool CancelMicrosoftStoreFileAssociation()
        {
            // Resets every extension supported on the current OS, not only the ones
            // FileAssociationFormats checks.
            return RecommendAppManager.ResetRecommendAppForExts(SupportedFileFormats.ToArray());
        }
        /// <summary>
        /// 是否提示关联
        /// </summary>
        /// <returns></returns>
        public static bool NeedShowAssociationPrompt()
        {
            //不是已经关联就需要提示
            var associationOn = LocalFileStore.Instance.Get(RegistryHelper.IsOpenCadAssociation, false);
            //获取设置关联的cad后缀名
            var localAssociatedFile = RegistryHelper
                .GetKeyValue(AppStartConfig.Current.AppRegPath,
                    RegistryHelper.CadAssociation, "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            //是否已加载过
            var sameFormats = SupportedFileFormats.OrderBy(x => x).SequenceEqual(localAssociatedFile.OrderBy(x => x));
            // Both sides are sorted before comparison, so order in the stored comma-separated
            // value does not matter, but case and duplicates do. A missing value gives an empty
            // array and so a mismatch. The prompt is skipped only when the stored flag is true and
            // the saved list equals the current supported list. For example, a list saved on
            // Windows 7 does not match the longer list used elsewhere, so the prompt returns.
            return !(associationOn && sameFormats);
        }
    }
}
