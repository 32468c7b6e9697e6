using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IReceiveMessageMapping : IMessageMapping
    {
        /// <summary>
        /// Used to decide whether this mapping handles incoming messages with the given content
        /// type.
        /// </summary>
        bool AcceptInputContentType([NotNull] string inputContentType);
        /// <summary>
        /// Used together with the content type check; both must accept for this mapping to be
        /// chosen.
        /// </summary>
        bool AcceptInputEncodingName([NotNull] string inputEncodingName);

        /// <summary>
        /// The filter may be null or contain null items; captureMode yields a processor for capture
        /// rather than data set delivery.
        /// </summary>
        [NotNull]
        ValueResult<INetworkMessageProcessor> CreateDataPlaneNetworkMessageProcessor(
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
            [CanBeNull, ItemCanBeNull] KeyValuePairCollection promotedFieldsFilter, bool captureMode);
        /// <summary>
        /// Builds a processor for discovery messages instead of data plane messages on the same
        /// reader.
        /// </summary>
        [NotNull]
        ValueResult<INetworkMessageProcessor> CreateDiscoveryNetworkMessageProcessor(
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData);
    }
}
