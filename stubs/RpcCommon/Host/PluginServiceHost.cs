// Stand-in for the app's plugin host (not in the repo): a named-pipe WCF ServiceHost for IRpcService
// that keeps the messages the app sends and raises an event for each.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using RpcCommon.Interfaces;

namespace RpcCommon.Host
{
    public sealed class PluginServiceHost : IDisposable
    {
        /// <summary>The address the app's channel uses.</summary>
        public const string DefaultAddress = "net.pipe://localhost/PluginService";

        private readonly RpcService _service = new RpcService();
        private readonly ServiceHost _host;

        public PluginServiceHost(string address = DefaultAddress)
        {
            _host = new ServiceHost(_service);
            _host.AddServiceEndpoint(typeof(IRpcService), new NetNamedPipeBinding(), address);
        }

        public event Action<string> MessageReceived
        {
            add => _service.MessageReceived += value;
            remove => _service.MessageReceived -= value;
        }

        /// <summary>The messages received so far, oldest first.</summary>
        public IReadOnlyCollection<string> Messages => _service.Messages.ToArray();

        public void Open() => _host.Open();

        public void Dispose()
        {
            if (_host.State == CommunicationState.Opened)
            {
                _host.Close();
            }
            else
            {
                _host.Abort();
            }
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
        private sealed class RpcService : IRpcService
        {
            public readonly ConcurrentQueue<string> Messages = new ConcurrentQueue<string>();

            public event Action<string> MessageReceived;

            public Task SendAsync(string msg)
            {
                Messages.Enqueue(msg);
                MessageReceived?.Invoke(msg);
                return Task.CompletedTask;
            }
        }
    }
}
