using System;
using System.IO;
using Stores.Store;
using Torlavex.AppBase;
using Torlavex.Server;

namespace CADViewer.Tests.Framework
{
    /// <summary>
    /// The framework's managers registered as CADViewer's Program.cs does, over a local store and the
    /// goods/order service stand-in's data in a temporary folder.
    /// </summary>
    public abstract class ProgramManagersTestBase : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "managers-tests-" + Guid.NewGuid().ToString("N"));

        protected ProgramManagersTestBase()
        {
            LocalFileStore.Instance.SetWorkspace(Path.Combine(Folder, "Stores"));
            AppManager.Current.ServerAppConfig = new ServerAppConfig { DataDirectory = Path.Combine(Folder, "Server") };
            AppIocEx.RegisterDataManager<Torlavex.AppBase.Data.DataManager>(
                AppIocEx.RegisterPaymentManager<Torlavex.AppBase.Pay.PaymentManager>(
                    AppIocEx.RegisterAccountManager<Torlavex.AppBase.Account.AccountManager>(AppManager.Current.Ioc)));
        }

        public virtual void Dispose()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }
    }
}
