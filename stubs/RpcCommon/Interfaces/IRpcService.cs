// Stand-in for RpcCommon.Interfaces.IRpcService: the WCF contract of the app's plugin host.
using System.ServiceModel;
using System.Threading.Tasks;

namespace RpcCommon.Interfaces
{
    [ServiceContract]
    public interface IRpcService
    {
        [OperationContract]
        Task SendAsync(string msg);
    }
}
