/*
 * Provides a lazily created, process-wide singleton that reports the running program's identity
 * and folder layout, and exposes settings read once from appSettings. Identity values come from
 * the entry assembly and are cached on first read. Folder properties build paths under the roaming
 * application-data folder or the executable's folder, and create each folder when it is first
 * requested. Install, update and first-run facts are derived from those folders and a marker file,
 * and the platform setting picks the prefix used in the registry path. A static helper merges a
 * culture-specific XAML resource dictionary into the running WPF application.
 */
using Torlavex.Models.App;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace CADViewer.Common.Model
{
    /// <summary>
    /// The application's identity, paths and settings. Platform and the settings below come from the
    /// program's config file (appSettings), so one build runs as any platform.
    /// </summary>
    public class AppStartConfig : INotifyPropertyChanged
    {
        /// <summary>
        /// 唯一实例对象
        /// </summary>
        private static readonly Lazy<AppStartConfig> _instance = new Lazy<AppStartConfig>(() => new AppStartConfig(), true);

        /// <summary>
        /// The Lazy is created as thread-safe, so concurrent first reads share one instance. Its
        /// constructor runs every property initializer, including the appSettings reads, at that
        /// moment.
        /// </summary>
        public static AppStartConfig Current
        {
            get { return _instance.Value; }
        }


        private string _appName;
        private string _appIconPath = "/CADViewer;component/cad.ico";
        #region 应用信息
        /// <summary>
        /// 应用程序名称
        /// </summary>
        public string AppName
        {
            // Null, empty or whitespace names fall back to the entry assembly's product attribute,
            // so assigning "  " still reads back as the product name.
            get => string.IsNullOrWhiteSpace(_appName) ? ProductName : _appName;
            set
            {
                _appName = value;
                // Only AppName and AppIconPath raise PropertyChanged. Every other setter in the
                // class changes its value without notifying bindings.
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 应用程序图标路径
        /// </summary>
        public string AppIconPath
        {
            get => _appIconPath;
            set
            {
                _appIconPath = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 包名
        /// </summary>
        public string PackageName { get; set; } = "windows.torlavex.cadreader";
        #endregion

        #region 配置字段
        /// <summary>
        /// 当前登录方式
        /// </summary>
        private PublishPlatform platform { get; set; } = Enum.TryParse(Setting("Platform"), out PublishPlatform configured) ? configured : default;

        /// <summary>
        /// 当前登录方式
        /// </summary>
        public PublishPlatform Platform
        {
            // An absent Platform key yields null, which TryParse rejects, leaving the enum
            // default. The value is fixed when the singleton is built and changes only through
            // this setter, which raises no notification.
            get => platform;
            set => platform = value;
        }
        #endregion

        #region 执行程序信息
        private string _productName;
        public string ProductName
        {
            get
            {
                // Each identity property caches its first result in its field. The null check
                // takes no lock, so two threads may both compute it, but both arrive at the same
                // value.
                if (_productName == null)
                    _productName = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyProductAttribute>().Product;
                return _productName;
            }
        }
        private string _publisher;
        public string Publisher
        {
            get
            {
                if (_publisher == null)
                    _publisher = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyCompanyAttribute>().Company;
                return _publisher;
            }
        }
        private string _version;
        public string Version
        {
            get
            {
                if (_version == null)
                    _version = Assembly.GetEntryAssembly().GetName().Version.ToString(3);
                return _version;
            }
        }
        private string _exeAssemblyName;
        public string ExeAssemblyName
        {
            get
            {
                if (_exeAssemblyName == null)
                    _exeAssemblyName = Assembly.GetEntryAssembly().GetName().Name;
                return _exeAssemblyName;
            }
        }
        private string _exePath;
        public string ExePath
        {
            get
            {
                if (_exePath == null)
                    _exePath = Assembly.GetEntryAssembly().Location;
                return _exePath;
            }
        }
        private string _exeName;
        public string ExeName
        {
            get
            {
                if (_exeName == null)
                
                    _exeName = System.IO.Path.GetFileName(Assembly.GetEntryAssembly().Location);
                
                return _exeName;
            }
        }
        private string _exeNameWithoutExtension;
        public string ExeNameWithoutExtension
        {
            get
            {
                if (_exeNameWithoutExtension == null)
                    _exeNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
                return _exeNameWithoutExtension;
            }
        }
        private string _exeDirectory;
        public string ExeDirectory
        {
            get
            {
                if (_exeDirectory == null)
                    _exeDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                return _exeDirectory;
            }
        }
        private string _userDirectory;
        public string UserDirectory
        {
            get
            {
                if (_userDirectory == null)
                {
                    // Resolves to the roaming application-data folder plus PackageName.
                    // PackageName is read only on this first access, so a later change has no
                    // effect until ClearPathInfo resets the cache.
                    _userDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PackageName);
                    // CreateDirectory does nothing when the folder already exists, so each
                    // directory property hands back a folder that exists at the time of the read.
                    Directory.CreateDirectory(_userDirectory);
                }
                return _userDirectory;
            }
        }
        private string _userConfigDirectory;
        public string UserConfigDirectory
        {
            get
            {
                if (_userConfigDirectory == null)
                {
                    _userConfigDirectory = Path.Combine(UserDirectory, "Configs");
                    Directory.CreateDirectory(_userConfigDirectory);
                }
                return _userConfigDirectory;
            }
        }
        private string _appConfigDirectory;
        public string AppConfigDirectory
        {
            get
            {
                if (_appConfigDirectory == null)
                {
                    // AppConfigDirectory and AppDataDirectory sit beside the executable, so
                    // creating them needs write access to that folder.
                    _appConfigDirectory = Path.Combine(ExeDirectory, "Configs");
                    Directory.CreateDirectory(_appConfigDirectory);
                }
                return _appConfigDirectory;
            }
        }
        public string _userDataDirectory;
        public string UserDataDirectory
        {
            get
            {
                if (_userDataDirectory == null)
                {
                    _userDataDirectory = Path.Combine(UserDirectory, "Data");
                    Directory.CreateDirectory(_userDataDirectory);
                }
                return _userDataDirectory;
            }
        }
        private string _appDataDirectory;
        public string AppDataDirectory
        {
            get
            {
                if (_appDataDirectory == null)
                {
                    _appDataDirectory = Path.Combine(ExeDirectory, "Data");
                    Directory.CreateDirectory(_appDataDirectory);
                }
                return _appDataDirectory;
            }
        }

        public string UserDataSHXDirectory
        {
            get
            {
                // This path is not cached: it is rebuilt and checked on every read, so a folder
                // deleted while the program runs is recreated on the next access.
                var dir = Path.Combine(UserDirectory, "Data\\shx");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        public string UserDWGBackDataDirectory
        {
            get
            {
                var dir = Path.Combine(UserDirectory, "Data\\DWG");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        /// <summary>
        /// Resets the cached names and folders so the next read recomputes them, for example after
        /// PackageName changes. Product name, publisher, version and ExePath keep their cached
        /// values.
        /// </summary>
        public void ClearPathInfo()
        {
            _exeAssemblyName = null;
            _exeName = null;
            _exeNameWithoutExtension = null;
            _exeDirectory = null;
            _userDirectory = null;
            _userConfigDirectory = null;
            _appConfigDirectory = null;
            _userDataDirectory = null;
            _appDataDirectory = null;
        }

        #endregion

        #region 配置与用户信息
        public DateTime AppInstallDateTime
        {
            get
            {
                try
                {
                    // Reading UserConfigDirectory creates the folder if it is missing. On the very
                    // first run this therefore returns about the current time, and on later runs
                    // the time the folder was first made.
                    if (Directory.Exists(UserConfigDirectory))
                    {
                      return  Directory.GetCreationTime(UserConfigDirectory);
                    }
                }
                catch { }
                // Reached only if the first attempt throws. When both attempts fail, the current
                // time is returned.
                try
                {
                    if (Directory.Exists(ExeDirectory))
                        return Directory.GetCreationTime(ExeDirectory);
                }
                catch { }
                return DateTime.Now;
            }
        }
        public DateTime AppUpdateDateTime
        {
            get
            {
                try
                {
                    // Uses the executable's last write time, so replacing the file counts as an
                    // update. When the time can't be read, the install time is used instead.
                    if (File.Exists(ExePath))
                        return File.GetLastWriteTime(ExePath);
                }
                catch { }
                return AppInstallDateTime;
            }
        }
        /// <summary>
        /// The local time is converted to UTC using the machine's offset before conversion, so
        /// 1970-01-01 08:00 at UTC+8 gives 0.
        /// </summary>
        public long AppInstallTimestamp => new DateTimeOffset(AppInstallDateTime).ToUnixTimeMilliseconds();
        public long AppUpdateTimestamp => new DateTimeOffset(AppUpdateDateTime).ToUnixTimeMilliseconds();
        private bool? _isFirstRun;
        public bool IsFirstRun
        {
            get
            {
                
                // The answer is fixed for the whole process. The first read creates the marker
                // file, so this run keeps reporting true, and the next launch finds the file and
                // reports false. Only the file's existence matters, not its content.
                if (!_isFirstRun.HasValue)
                {
                    try
                    {
                        var filepath = Path.Combine(UserDirectory, "ft.bin");
                        if (File.Exists(filepath))
                        {
                            _isFirstRun = false;
                        }
                        else
                        {
                            _isFirstRun = true;
                            File.WriteAllText(filepath, "1");
                        }
                    }
                    catch
                    {
                        // If the check or the write fails, the run is treated as a first run. If
                        // the write keeps failing, every launch reports true.
                        _isFirstRun = true;
                    }
                }
                return _isFirstRun.Value;

            }
        }
        /// <summary>
        /// True only on the calendar day AppInstallDateTime falls on, which on a first run is
        /// today.
        /// </summary>
        public bool IsNewUser => AppInstallDateTime.Date == DateTime.Now.Date;
        /// <summary>
        /// The key path ends with ProgIdPrefix, so the MicrosoftStore platform uses a registry key
        /// separate from all other platforms.
        /// </summary>
        public string AppRegPath => "HKEY_CURRENT_USER\\Software\\TorlaVex\\" + ProgIdPrefix;
        #endregion

        /// <summary>
        /// 面向后台的前缀
        /// </summary>
        public string ProgIdPrefix
        {
            get
            {
                // Only MicrosoftStore gets its own prefix. Every other value, including the
                // default used when the setting is missing, maps to "CADViewer".
                switch (Platform)
                {
                    case PublishPlatform.MicrosoftStore:
                        return "MSCADViewer";
                    default:
                        return "CADViewer";
                }
            }
        }




        #region 支付宝相关
        /// <summary>
        /// 支付宝AppId
        /// </summary>
        public string AliAppId { get; set; } = "YOUR_ALIPAY_APP_ID";
        /// <summary>
        /// 阿里扫码请求认证key
        /// </summary>
        public string AuthKey { get; set; }  = "YOUR_AUTH_KEY";

        /// <summary>
        /// 商户ID
        /// </summary>
        public string EvritraMchId { get; set; } = "YOUR_MCH_ID";
        /// <summary>
        /// 服务商会员
        /// </summary>
        public string EvritraAppId { get; set; } = "YOUR_APP_ID";

        /// <summary>
        /// 私钥，用于解密内容
        /// </summary>
        public string EvritraPrivateKey { get; set; } = "YOUR_PRIVATE_KEY";
        #endregion



        #region 配置文件
        /// <summary>
        /// 内核版本，价格方案按它区分（如 1020、1030、1011）
        /// </summary>
        public string VersionCore { get; set; } = Setting("VersionCore");

        /// <summary>
        /// 360联运 AppId
        /// </summary>
        public string QiHuIntermodalAppId { get; set; } = Setting("QiHuIntermodalAppId");

        /// <summary>
        /// 360联运 AppSecret
        /// </summary>
        public string QiHuIntermodalAppSecret { get; set; } = Setting("QiHuIntermodalAppSecret");

        /// <summary>
        /// 360联运 Qid
        /// </summary>
        public ulong QiHuIntermodalQid { get; set; } = ulong.TryParse(Setting("QiHuIntermodalQid"), out var qid) ? qid : 0;

        /// <summary>
        /// A/B实验配置所在的地址，其下是 CadABTestConfig_{Platform}.json
        /// </summary>
        public string ABTestConfigUrl { get; set; } = Setting("ABTestConfigUrl");

        /// <summary>
        /// ConfigurationManager.AppSettings returns null for an absent key, so the string settings
        /// then hold null. QiHuIntermodalQid falls back to 0 when its value is missing or is not an
        /// unsigned number.
        /// </summary>
        private static string Setting(string key) => ConfigurationManager.AppSettings[key];
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region 操作

        /// <summary>
        /// Runs the caller's setup on this instance and reports whether it threw. A null action
        /// counts as success, and changes made before an exception are not undone.
        /// </summary>
        public bool Init(Action<AppStartConfig> initAction)
        {
            try
            {
                initAction?.Invoke(this);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Merges &lt;basePath&gt;/&lt;UI culture&gt;.xaml, else &lt;basePath&gt;/en-US.xaml, into the application's
        /// resources, last, so its keys win.
        /// </summary>
        public static void SetAppLanguage(string basePath)
        {
            // Copies the merged dictionaries into a list, so the search works on a snapshot
            // separate from the later Remove and Add on the live collection.
            List<ResourceDictionary> list = new List<ResourceDictionary>();
            foreach (ResourceDictionary res in Application.Current.Resources.MergedDictionaries)
            {
                list.Add(res);
            }
            // For example, basePath "/Lang" under UI culture zh-CN requests "/Lang/zh-CN.xaml".
            var reqUri = basePath + "/" + System.Globalization.CultureInfo.CurrentUICulture.Name + ".xaml";

            // A dictionary already merged under exactly the same Source string is reused rather
            // than loaded again. The match is a plain string comparison, so an equivalent URI
            // written differently loads a second copy.
            var resource = list.FirstOrDefault(d => reqUri.Equals(d.Source?.OriginalString)) ?? LoadDictionary(reqUri);
            if (resource == null)
            {
                reqUri = basePath + "/en-US.xaml";
                resource = list.FirstOrDefault(d => reqUri.Equals(d.Source?.OriginalString)) ?? LoadDictionary(reqUri);
            }
            // Removing and then adding moves the dictionary to the end even if it was already
            // merged, because WPF resolves keys from the last merged dictionary first. Remove does
            // nothing when the dictionary was newly loaded.
            Application.Current.Resources.MergedDictionaries.Remove(resource);
            Application.Current.Resources.MergedDictionaries.Add(resource);
        }

        private static ResourceDictionary LoadDictionary(string uri)
        {
            try
            {
                // Setting Source loads the XAML at once. Only an IOException is turned into null,
                // which triggers the en-US fallback; any other load error propagates to the
                // caller.
                return new ResourceDictionary { Source = new Uri(uri, UriKind.RelativeOrAbsolute) };
            }
            catch (IOException)
            {
                return null;
            }
        }
        #endregion




    }
}
