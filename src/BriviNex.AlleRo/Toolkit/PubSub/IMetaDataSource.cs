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
    public interface IMetaDataSource
    {

        /// <summary>
        /// Must return an observable, never null; each item pairs a status with metadata, so a bad
        /// status may accompany metadata that should not be applied.
        /// </summary>
        [NotNull]
        IObservable<(StatusCode statusCode, DataSetMetaDataType dataSetMetaData)> ObserveMetaData(
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] WriterGroupDataType writerGroupData,
            [NotNull] DataSetWriterDataType dataSetWriterData);

        /// <summary>
        /// Writer hierarchy arguments may be null, depending on the level at which the error
        /// occurred.
        /// </summary>
        void OnError([NotNull] OperationResult operationResult, [CanBeNull] PubSubConnectionDataType pubSubConnectionData,
            [CanBeNull] WriterGroupDataType writerGroupData, [CanBeNull] DataSetWriterDataType dataSetWriterData);
    }
}
