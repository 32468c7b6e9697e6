/*
 * Declares the sending side of a message mapping: writer groups and their data set writers are
 * added and removed, observables of encoded network messages are created per writer group or per
 * writer, and SendDataSets triggers sending for a writer group. Transport start and stop come from
 * IMessageMapping.
 */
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
    public interface ISendMessageMapping : IMessageMapping
    {
        [NotNull]
        string OutputContentType { get; }

        [NotNull]
        string OutputEncodingName { get; }

        void AddDataSetWriter([NotNull] WriterGroupDataType writerGroupData,
            [NotNull] DataSetWriterDataType dataSetWriterData);

        void AddWriterGroup([NotNull] WriterGroupDataType writerGroupData);

        /// <summary>
        /// Creation is wrapped in ValueResult so it can fail without throwing; each emitted item
        /// pairs an encoded buffer with its DataSetMessages.
        /// </summary>
        [NotNull]
        ValueResult<IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>> CreateDataSendObservable(
            [NotNull] WriterGroupDataType writerGroupData);

        [NotNull]
        ValueResult<IObservable<byte[]>> CreateMetaDataSendObservable([NotNull] WriterGroupDataType writerGroupData,
            [NotNull] DataSetWriterDataType dataSetWriterData);

        void RemoveDataSetWriter([NotNull] WriterGroupDataType writerGroupData,
            [NotNull] DataSetWriterDataType dataSetWriterData);

        void RemoveWriterGroup([NotNull] WriterGroupDataType writerGroupData);

        /// <summary>
        /// The current tick and DateTimeOffset are supplied by the caller.
        /// </summary>
        void SendDataSets(long currentTick, DateTimeOffset currentDateTimeOffset,
            [NotNull] WriterGroupDataType writerGroupData);
    }
}
