/*
 * Declares an internal contract that sends an OPC UA read request asynchronously and returns its
 * response.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk
{
    interface IGenericClient
    {
        [NotNull]
        Task<Opc.Ua.ReadResponse> Read([NotNull] ReadRequest readRequest);
    }
}
