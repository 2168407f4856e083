/*
 * Builds the dependency-injection container once, registering a singleton AppStore and a WCF
 * named-pipe client proxy for IRpcService, then installs it as Ioc.Default. The Channel and
 * AppStore properties resolve those singletons from Ioc.Default on each read.
 */
using CADViewer.Pay.Stores;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using RpcCommon.Interfaces;
using System;
using System.ServiceModel;

namespace CADViewer.Pay;

public class ViewModelLocator
{
    public static ViewModelLocator Instance => _lazy.Value;

    #region Private Data Members
    /// <summary>
    /// Lazy's default mode is thread-safe, so concurrent first reads of Instance still construct a
    /// single locator.
    /// </summary>
    private static readonly Lazy<ViewModelLocator>
    _lazy = new(() => new ViewModelLocator());
    #endregion


    public ViewModelLocator()
    {
        //配置依赖注入服务
        var services = new ServiceCollection();
        services.AddSingleton<AppStore>();
        var factory = new ChannelFactory<IRpcService>(new NetNamedPipeBinding(), new EndpointAddress("net.pipe://localhost/PluginService"));
        var channel = factory.CreateChannel();
        services.AddSingleton<IRpcService>(channel);
        Ioc.Default.ConfigureServices(services.BuildServiceProvider());
    }

    public IRpcService Channel => Ioc.Default.GetService<IRpcService>();

    public AppStore AppStore => Ioc.Default.GetService<AppStore>();

}
