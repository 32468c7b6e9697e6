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
    public interface IMetaDataSink
    {
        /// <summary>
        /// Delivers received data set metadata for the given connection.
        /// </summary>
        void OnDataSetMetaData([NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] MetaDataNotification metaDataNotification);

        /// <summary>
        /// Errors carry the tick and time pair so they can be ordered against metadata
        /// notifications.
        /// </summary>
        void OnError(long tick, DateTimeOffset dateTimeOffset, [NotNull] OperationResult operationResult,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] PubSubLocators pubSubLocators);
    }
}
