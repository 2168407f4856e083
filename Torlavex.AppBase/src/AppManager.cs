using System;
using System.Collections.Generic;
using Torlavex.AppBase.Data;
using Torlavex.Analysis;
using Torlavex.Models.App;
using Torlavex.Server;
using Torlavex.Server.Models;

namespace Torlavex.AppBase
{
    /// <summary>
    /// The app's framework entry. The managers come from Ioc when first used, so the app may touch
    /// AppManager before they are registered.
    /// </summary>
    public class AppManager
    {
        public static AppManager Current { get; } = new AppManager();

        public AppIoc Ioc { get; } = new AppIoc();

        public IAccountManager Account => Ioc.Resolve<IAccountManager>();

        public IPaymentManager Payment => Ioc.Resolve<IPaymentManager>();

        public DataManager DataManager => Ioc.Resolve<DataManager>();

        public AnalysisManager Analysis => AnalysisManager.Instance;

        public AppInfo AppInfo { get; set; } = new AppInfo();

        public ServerAppConfig ServerAppConfig { get; set; } = new ServerAppConfig();

        public bool IsFirstRun { get; set; }

        /// <summary>
        /// When true the pages use the goods service's test goods.
        /// </summary>
        public bool IsTestEnvironment { get; set; }

        public void EnableDevLogs()
        {
            Torlavex.Common.TorlavexDev.Logger.Enabled = true;
        }

        /// <summary>
        /// Must run on the UI thread.
        /// </summary>
        public void OpenDevWindow()
        {
            new Views.DevWindow().Show();
        }

        /// <summary>
        /// Adds the app's analytics identity to an order, so the order service can attribute it.
        /// </summary>
        public void InitPayAnalysisParams(Qh360OrderParams orderParams)
        {
            orderParams.Package = Analysis.AppOptions.Package;
            orderParams.Channel = AppInfo.Platform.ToString();
            orderParams.DeviceId = Analysis.DeviceId;
        }
    }

    public class AppInfo
    {
        public PublishPlatform Platform { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// Unix time in milliseconds.
        /// </summary>
        public long FirstInstall { get; set; }

        /// <summary>
        /// Unix time in milliseconds.
        /// </summary>
        public long LastUpdate { get; set; }
    }

    /// <summary>
    /// Services by type; each is made once, when first resolved.
    /// </summary>
    public class AppIoc
    {
        private readonly Dictionary<Type, Lazy<object>> _services = new Dictionary<Type, Lazy<object>>();

        public void Register<TService>(Func<TService> factory) where TService : class
        {
            _services[typeof(TService)] = new Lazy<object>(() => factory());
        }

        public TService Resolve<TService>()
        {
            return (TService)_services[typeof(TService)].Value;
        }
    }

    public static class AppIocEx
    {
        public static AppIoc RegisterAccountManager<T>(this AppIoc ioc) where T : IAccountManager, new()
        {
            ioc.Register<IAccountManager>(() => new T());
            return ioc;
        }

        public static AppIoc RegisterPaymentManager<T>(this AppIoc ioc) where T : IPaymentManager, new()
        {
            ioc.Register<IPaymentManager>(() => new T());
            return ioc;
        }

        public static AppIoc RegisterDataManager<T>(this AppIoc ioc) where T : DataManager, new()
        {
            ioc.Register<DataManager>(() => new T());
            return ioc;
        }
    }
}
