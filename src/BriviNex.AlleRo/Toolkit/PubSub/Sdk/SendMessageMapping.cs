/*
 * Base for encoders of outgoing PubSub messages, parameterised by the concrete writer group and
 * DataSet writer message settings types. The public AddWriterGroup and AddDataSetWriter unwrap the
 * MessageSettings extension objects into those types. Only when every unwrap succeeds do they call
 * the protected overloads that derived classes override; otherwise the failure goes to
 * Transport.SourceFailure and the add stops. Derived classes supply the output content type, the
 * send observables and tick-driven SendDataSets, while the remove methods and protected hooks here
 * only check their arguments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// A mapping of messages to be sent represented by <typeparamref name="TWriterGroupMessageDataType"/>
    /// and <typeparamref name="TDataSetWriterMessageDataType"/>.
    /// </summary>
    /// <typeparam name="TWriterGroupMessageDataType">The <see cref="WriterGroupMessageDataType"/>-derived type to use.</typeparam>
    /// <typeparam name="TDataSetWriterMessageDataType">The <see cref="DataSetWriterMessageDataType"/>-derived type to use.</typeparam>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public abstract class SendMessageMapping<TWriterGroupMessageDataType, TDataSetWriterMessageDataType> :
        MessageMapping, ISendMessageMapping
        where TWriterGroupMessageDataType : WriterGroupMessageDataType
        where TDataSetWriterMessageDataType : DataSetWriterMessageDataType
    {
        /// <summary>
        /// Content type for the output.
        /// </summary>
        public abstract string OutputContentType { get; }

        /// <summary>
        /// Creates an observable for sending data messages.
        /// </summary>
        public abstract ValueResult<IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>>
            CreateDataSendObservable(WriterGroupDataType writerGroupData);

        /// <summary>
        /// Creates an observable for sending metadata.
        /// </summary>
        public abstract ValueResult<IObservable<byte[]>> CreateMetaDataSendObservable(
            WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData);

        /// <summary>
        /// For receiving of timing signal.
        /// </summary>
        public abstract void SendDataSets(long currentTick, DateTimeOffset currentDateTimeOffset,
            WriterGroupDataType writerGroupData);

        /// <summary>
        /// Constructor
        /// </summary>
        protected SendMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
            : base(Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)))
        {
        }

        /// <summary>
        /// Content encoding for the output. If empty, no explicit encoding is specified.
        /// </summary>
        public virtual string OutputEncodingName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Adds DataSet writer.
        /// </summary>
        public void AddDataSetWriter(WriterGroupDataType writerGroupData,
            DataSetWriterDataType dataSetWriterData)
        {
            // Null arguments fail as contract violations here, unlike bad message settings, which
            // are reported through the transport instead.
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));

            // The writer group settings are unwrapped first, so when both settings are wrong only
            // the writer group error is reported.
            var writerGroupMessageDataTypeResult =
                ExtensionObjectUtilities.GetBodyNotNull<TWriterGroupMessageDataType>(
                    writerGroupData.MessageSettings, "WriterGroupDataType.MessageSettings");
            if (!writerGroupMessageDataTypeResult.Succeeded)
            {
                // Both objects go with the failure so it can be tied to the group and writer that
                // caused it. Returning skips the protected hook, so derived classes never see a
                // writer whose settings failed to unwrap.
                Transport.SourceFailure(writerGroupMessageDataTypeResult, writerGroupData, dataSetWriterData);
                return;
            }

            var writerGroupMessageData = writerGroupMessageDataTypeResult.Value;

            // The writer's own settings are unwrapped only after the group's have succeeded.
            var dataSetWriterMessageDataTypeResult =
                ExtensionObjectUtilities.GetBodyNotNull<TDataSetWriterMessageDataType>(
                    dataSetWriterData.MessageSettings, "DataSetWriterDataType.MessageSettings");
            if (!dataSetWriterMessageDataTypeResult.Succeeded)
            {
                Transport.SourceFailure(dataSetWriterMessageDataTypeResult, writerGroupData, dataSetWriterData);
                return;
            }

            var dataSetWriterMessageData = dataSetWriterMessageDataTypeResult.Value;

            // Hands both typed settings to the protected overload; overriding that overload is
            // where a derived mapping takes up the writer.
            AddDataSetWriter(writerGroupData, dataSetWriterData, writerGroupMessageData, dataSetWriterMessageData);
        }

        /// <summary>
        /// Adds writer group.
        /// </summary>
        public void AddWriterGroup(WriterGroupDataType writerGroupData)
        {
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

            // The same unwrap as for a DataSet writer, applied to the group alone.
            var writerGroupMessageDataResult =
                ExtensionObjectUtilities.GetBodyNotNull<TWriterGroupMessageDataType>(
                    writerGroupData.MessageSettings, "WriterGroupDataType.MessageSettings");
            if (!writerGroupMessageDataResult.Succeeded)
            {
                // Null is passed for the DataSet writer because adding a group involves none.
                Transport.SourceFailure(writerGroupMessageDataResult, writerGroupData, null);
                return;
            }

            var writerGroupMessageData = writerGroupMessageDataResult.Value;

            // Reached only with typed settings in hand.
            AddWriterGroup(writerGroupData, writerGroupMessageData);
        }

        /// <summary>
        /// Removes data set writer.
        /// </summary>
        public virtual void RemoveDataSetWriter(WriterGroupDataType writerGroupData,
            DataSetWriterDataType dataSetWriterData)
        {
            // Only argument checks happen here; overrides do the actual removal and can call this
            // to keep the checks.
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));
        }

        /// <summary>
        /// Removes writer group.
        /// </summary>
        public virtual void RemoveWriterGroup(WriterGroupDataType writerGroupData)
        {
            // Same as for writers: the base only checks the argument.
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
        }

        /// <summary>
        /// Executed when a data set writer is added.
        /// </summary>
        protected virtual void AddDataSetWriter(
            [NotNull] WriterGroupDataType writerGroupData,
            [NotNull] DataSetWriterDataType dataSetWriterData,
            [NotNull] TWriterGroupMessageDataType writerGroupMessageData,
            [NotNull] TDataSetWriterMessageDataType dataSetWriterMessageData)
        {
            // Re-checks every argument, so overrides that call base keep the same non-null
            // contract as the public entry point.
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));
            Always.RequiresNotNull(writerGroupMessageData, nameof(writerGroupMessageData));
            Always.RequiresNotNull(dataSetWriterMessageData, nameof(dataSetWriterMessageData));
        }

        /// <summary>
        /// Executed when a writer group is added.
        /// </summary>
        protected virtual void AddWriterGroup(
            [NotNull] WriterGroupDataType writerGroupData,
            [NotNull] TWriterGroupMessageDataType writerGroupMessageData)
        {
            // The base keeps no state; it only enforces non-null arguments.
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(writerGroupMessageData, nameof(writerGroupMessageData));
        }
    }
}
