using System;
using Microsoft.Win32;

namespace CADViewer.Common.Helper
{
    /// <summary>
    /// Value names kept under the app's registry path (AppStartConfig.AppRegPath, a full
    /// HKEY_CURRENT_USER\... path). The same names are keys of the local store, whose keys are file
    /// names.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>关联的CAD后缀名，逗号分隔</summary>
        public const string CadAssociation = "CadAssociation";
        /// <summary>打开CAD文件关联</summary>
        public const string IsOpenCadAssociation = "IsOpenCadAssociation";
        /// <summary>监听文件并打开</summary>
        public const string MonitorFilesAOpen = "MonitorFilesAOpen";
        /// <summary>不再显示CAD文件提醒</summary>
        public const string IsNeverShowCadNotify = "IsNeverShowCadNotify";
        /// <summary>不再显示CAD文件提醒的截止时间</summary>
        public const string NeverShowCadNotifyTime = "NeverShowCadNotifyTime";
        /// <summary>关联提示不再提醒</summary>
        public const string NoMorePrompts = "NoMorePrompts";
        /// <summary>试用结束时间</summary>
        public const string TrailEndTime = "TrailEndTime";
        /// <summary>已领取满减优惠券</summary>
        public const string IsShowSubTenCouponReceived = "IsShowSubTenCouponReceived";
        /// <summary>已领取优惠券</summary>
        public const string IsShowCouponReceived = "IsShowCouponReceived";
        /// <summary>首次启动</summary>
        public const string IsFirstLaunch = "IsFirstLaunch";

        /// <summary>
        /// The value, converted to T; defaultValue when the key or the value is missing.
        /// </summary>
        public static T GetKeyValue<T>(string keyPath, string name, T defaultValue)
        {
            var value = Registry.GetValue(keyPath, name, null);
            if (value == null) return defaultValue;
            return (T)Convert.ChangeType(value, typeof(T));
        }

        public static void SetKeyValue<T>(string keyPath, string name, T value)
        {
            Registry.SetValue(keyPath, name, value.ToString());
        }

        /// <summary>
        /// The stored value, or null when the key or the value is missing.
        /// </summary>
        public static object GetRegistryKeyValue(string keyPath, string name)
        {
            return Registry.GetValue(keyPath, name, null);
        }

        public static void SetRegistryKey(string keyPath, string name, object value)
        {
            Registry.SetValue(keyPath, name, value);
        }
    }
}
