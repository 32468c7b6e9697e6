using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Intended for internal use only. Its declaration is public because there's a possibility of an
    /// application developer providing a custom implementation if needed.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public interface IDataSource
    {
        (DateTime sourceTimestamp, ushort sequenceNumber, StatusCode statusCode, DataValue[] dataValues,
            bool canBeSentAsDeltaFrame)? PullDataSet([NotNull] PubSubConnectionDataType pubSubConnectionData,
                [NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData);

        /// <summary>
        /// Any of the writer hierarchy arguments may be null when the error is not tied to that
        /// level.
        /// </summary>
        void OnError([NotNull] OperationResult operationResult, [CanBeNull] PubSubConnectionDataType pubSubConnectionData,
            [CanBeNull] WriterGroupDataType writerGroupData, [CanBeNull] DataSetWriterDataType dataSetWriterData);
    }
}
