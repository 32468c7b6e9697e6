// Service contract that EasyDAClientCore exposes to a hosting service provider: the client operations
// (IEasyDAClient) together with its settings (IEasyDAClientSettings). Written for EasyDAClientCore, the only place
// that names it.
using System.ServiceModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// OPC Data Access client operations and settings, as offered through a service provider.
    /// </summary>
    [ServiceContract(Namespace="http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess", SessionMode=SessionMode.Required)]
    public interface IEasyDAClientProvider : IEasyDAClient, IEasyDAClientSettings
    {
    }
}
