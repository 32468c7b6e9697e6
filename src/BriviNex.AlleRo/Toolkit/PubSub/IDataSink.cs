using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IDataSink
    {
        /// <summary>
        /// The flags describe how the data set may be interpreted; isDeltaFrame means only changed
        /// fields are present, so values must be merged with earlier ones.
        /// </summary>
        void OnDataSet([NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] DataSetNotification dataSetNotification, bool canBeDataMessage,
            bool canBeEventMessage, bool isDeltaFrame);

        /// <summary>
        /// Reader hierarchy arguments may each be null, depending on the level at which the error
        /// occurred.
        /// </summary>
        void OnError([NotNull] OperationResult operationResult, [CanBeNull] PubSubConnectionDataType pubSubConnectionData,
            [CanBeNull] ReaderGroupDataType readerGroupData, [CanBeNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] PubSubLocators pubSubLocators);
    }
}
