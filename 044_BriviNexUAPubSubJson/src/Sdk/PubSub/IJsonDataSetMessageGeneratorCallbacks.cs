using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies callback methods (and properties) on <see cref="JsonDataSetMessageGenerator"/>.
    /// </summary>
    public interface IJsonDataSetMessageGeneratorCallbacks
    {
        /// <summary>
        /// Content mask that decides which DataSetMessage header fields are written.
        /// </summary>
        JsonDataSetMessageContentMask DataSetMessageContentMask { get; }

        /// <summary>
        /// Keep-alive period used by the generator.
        /// </summary>
        double KeepAlivePeriod { get; }
    }
}
