using TorlaVex.Common.Enums;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace CADViewer.Common.Model
{
    public class AppInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// 唯一实例对象
        /// </summary>
        private static readonly Lazy<AppInfo> _instance = new Lazy<AppInfo>(() => new AppInfo(), true);

        public static AppInfo Current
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
            get => string.IsNullOrWhiteSpace(_appName) ? ProductName : _appName;
            set
            {
                _appName = value;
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
        private DataServicesPlatform platform { get; set; }

        /// <summary>
        /// 当前登录方式
        /// </summary>
        public DataServicesPlatform Platform
        {
            get => platform;
            set => platform = value;
        }
        public bool IsSemPlatform => Platform == DataServicesPlatform.EMSQH || Platform == DataServicesPlatform.EMSBingDing;
        #endregion

        #region 执行程序信息
        private string _productName;
        public string ProductName
        {
            get
            {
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
                    _userDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PackageName);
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
                    if (Directory.Exists(UserConfigDirectory))
                    {
                      return  Directory.GetCreationTime(UserConfigDirectory);
                    }
                }
                catch { }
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
                    if (File.Exists(ExePath))
                        return new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).LastWriteTime;
                }
                catch { }
                return AppInstallDateTime;
            }
        }
        public long AppInstallTimestamp => new DateTimeOffset(AppInstallDateTime).ToUnixTimeMilliseconds();
        public long AppUpdateTimestamp => new DateTimeOffset(AppUpdateDateTime).ToUnixTimeMilliseconds();
        private bool? _isFirstRun;
        public bool IsFirstRun
        {
            get
            {
                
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
                        _isFirstRun = true;
                    }
                }
                return _isFirstRun.Value;

            }
        }
        public bool IsNewUser => AppInstallDateTime.Date == DateTime.Now.Date;
        public string AppRegPath => "HKEY_CURRENT_USER\\Software\\TorlaVex\\" + ProgIdPrefix;
        #endregion

        /// <summary>
        /// 面向后台的前缀
        /// </summary>
        public string ProgIdPrefix
        {
            get
            {
                switch (Platform)
                {
                    case DataServicesPlatform.QHIJSJM:
                        return "LXCADViewer";
                    case DataServicesPlatform.TorlaVexIJSJM:
                        return "QHCADViewer";
                    case DataServicesPlatform.EMSQH:
                        return "QHSEMCADViewer";
                    case DataServicesPlatform.EMSBingDing:
                        return "BDSEMCADViewer"; //sem使用钉钉的前缀
                    case DataServicesPlatform.MSZY:
                        return "MSCADViewer";
                    case DataServicesPlatform.InnerPlatform:
                        return "InnerCADViewer";//内部开发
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



        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #region 操作

        public bool Init(Action<AppInfo> initAction)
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
        #endregion




    }
}
