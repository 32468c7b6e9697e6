using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies callback methods (and properties) on <see cref="JsonNetworkMessageGenerator"/>.
    /// </summary>
    public interface IJsonNetworkMessageGeneratorCallbacks
    {
        /// <summary>
        /// Content mask that decides which NetworkMessage header fields are written.
        /// </summary>
        JsonNetworkMessageContentMask NetworkMessageContentMask { get; }
    }
}
