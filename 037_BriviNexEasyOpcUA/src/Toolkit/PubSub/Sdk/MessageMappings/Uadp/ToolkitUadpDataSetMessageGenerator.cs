using System;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp
{
    /// <summary>
    /// Implements a data-set message generator specific to UADP mapping,
    /// taking the data set from a data source.
    /// </summary>
    internal class ToolkitUadpDataSetMessageGenerator: UadpDataSetMessageGenerator
    {
        #region Private fields

        [NotNull]
        private readonly DataSetWriterDataType _dataSetWriterData;

        [NotNull]
        private readonly IDataSource _dataSource;

        /// <summary>
        /// Lazy so the published data set is searched once, on first request, and the same success
        /// or failure is returned afterwards.
        /// </summary>
        [NotNull] private readonly Lazy<ValueResult<DataSetMetaDataType>> _lazyGetDataSetMetaData;

        [NotNull]
        private readonly PublishedDataSetDataTypeCollection _publishedDataSetDataCollection;

        [NotNull]
        private readonly PubSubConnectionDataType _pubSubConnectionData;

        [NotNull]
        private readonly ToolkitUadpNetworkMessageGenerator _toolkitUadpNetworkMessageGenerator;

        [NotNull]
        private readonly WriterGroupDataType _writerGroupData;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pubSubConnectionData">Connection data.</param>
        /// <param name="writerGroupData">Writer settings data.</param>
        /// <param name="dataSetWriterData">Data set writer settings data.</param>
        /// <param name="publishedDataSetDataCollection">Collection of published data set data.</param>
        /// <param name="toolkitUadpNetworkMessageGenerator"></param>
        /// <param name="dataSource">Data source.</param>
        public ToolkitUadpDataSetMessageGenerator(
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] WriterGroupDataType writerGroupData,
            [NotNull] DataSetWriterDataType dataSetWriterData, [NotNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection,
            [NotNull] ToolkitUadpNetworkMessageGenerator toolkitUadpNetworkMessageGenerator, [NotNull] IDataSource dataSource)
        {
            _dataSetWriterData = dataSetWriterData;
            _dataSource = dataSource;

            // The metadata result is cached, so changes to the published data set collection after
            // first use are not seen by ObtainDataSetMetaData.
            _lazyGetDataSetMetaData = new Lazy<ValueResult<DataSetMetaDataType>>(GetDataSetMetaData);

            _publishedDataSetDataCollection = publishedDataSetDataCollection;
            _pubSubConnectionData = pubSubConnectionData;
            _toolkitUadpNetworkMessageGenerator = toolkitUadpNetworkMessageGenerator;
            _writerGroupData = writerGroupData;
        }

        #endregion

        #region Configuration properties and output properties

        /// <summary>
        /// Gets the configuration version from the published data set metadata.
        /// </summary>
        public override ConfigurationVersionDataType ConfigurationVersionData
        {
            get
            {
                // Unlike the metadata, this is searched again on every read, so it reflects the
                // current collection.
                var publishedData = FindPublishedDataSetData();
                // Falls back to the base version both when no published data set matches the
                // writer and when the match has no metadata.
                return publishedData != null
                    ? publishedData.DataSetMetaData?.ConfigurationVersion ?? base.ConfigurationVersionData
                    : base.ConfigurationVersionData;
            }
        }

        /// <summary>
        /// Gets the configured size from the data set writer message settings.
        /// </summary>
        public override ushort ConfiguredSize => DataSetWriterMessageData.ConfiguredSize;

        /// <summary>
        /// Gets the data set field content mask of the data set writer.
        /// </summary>
        public override DataSetFieldContentMask DataSetFieldContentMask => (DataSetFieldContentMask)_dataSetWriterData.DataSetFieldContentMask;

        /// <summary>
        /// Gets the data set message content mask from the data set writer message settings.
        /// </summary>
        public override UadpDataSetMessageContentMask DataSetMessageContentMask => (UadpDataSetMessageContentMask)DataSetWriterMessageData.DataSetMessageContentMask;

        /// <summary>
        /// Gets the data set offset from the data set writer message settings.
        /// </summary>
        public override ushort DataSetOffset => DataSetWriterMessageData.DataSetOffset;

        /// <summary>
        /// Gets the data set writer ID.
        /// </summary>
        public override ushort DataSetWriterId => _dataSetWriterData.DataSetWriterId;

        /// <summary>
        /// Gets the key frame count of the data set writer.
        /// </summary>
        public override uint KeyFrameCount => _dataSetWriterData.KeyFrameCount;

        /// <summary>
        /// Gets the network message number from the data set writer message settings.
        /// </summary>
        public override ushort NetworkMessageNumber => DataSetWriterMessageData.NetworkMessageNumber;

        /// <summary>
        /// Obtains the data set metadata, determined once.
        /// </summary>
        protected override ValueResult<DataSetMetaDataType> ObtainDataSetMetaData()
        {
            return _lazyGetDataSetMetaData.Value;
        }

        /// <summary>
        /// Subclass hook executed on formatting failure.
        /// </summary>
        /// <param name="operationResult">OperationResult object indicating the error.</param>
        protected override void OnFormatFailure(OperationResult operationResult)
        {
            base.OnFormatFailure(operationResult);
            // Forwards the failure to the network message generator of the writer group,
            // identifying this generator as the source.
            _toolkitUadpNetworkMessageGenerator.ReportFormattingError(this, operationResult);
        }

        /// <summary>
        /// Pulls the current data set from the data source.
        /// </summary>
        protected override (DateTime SourceTimestamp, ushort Version, StatusCode StatusCode, DataValue[] Fields)? PullData()
        {
            return _dataSource.PullDataSet(_pubSubConnectionData, _writerGroupData, _dataSetWriterData);
        }

        /// <summary>
        /// Pulls the event data set from the data source.
        /// </summary>
        protected override (DateTime SourceTimestamp, ushort Version, StatusCode StatusCode, DataValue[] Fields)? PullEvent()
        {
            // Events are pulled through the same data source call as regular data sets.
            return _dataSource.PullDataSet(_pubSubConnectionData, _writerGroupData, _dataSetWriterData);
        }

        #endregion

        #region Private and protected properties

        /// <summary>
        /// The cast throws when the writer's message settings body is missing or not UADP writer
        /// settings; every property that uses it depends on this.
        /// </summary>
        [NotNull]
        private UadpDataSetWriterMessageDataType DataSetWriterMessageData =>
            (UadpDataSetWriterMessageDataType)_dataSetWriterData.MessageSettings.Body;

        /// <summary>
        /// Gets the UADP writer group message settings, or default settings when none are given.
        /// </summary>
        [NotNull]
        protected UadpWriterGroupMessageDataType WriterGroupMessageData
        {
            get
            {
                var extensionObject = _writerGroupData.MessageSettings;
                // A missing extension object or body gives default settings; a body of another
                // type makes the cast throw.
                var writerGroupMessageData = (UadpWriterGroupMessageDataType?)extensionObject?.Body;
                return writerGroupMessageData ?? new UadpWriterGroupMessageDataType();
            }
        }

        /// <summary>
        /// Finds the published data set with the data set name of the writer.
        /// </summary>
        [CanBeNull]
        private PublishedDataSetDataType? FindPublishedDataSetData()
        {
            // A writer with no data set name matches only a published data set whose name is
            // empty.
            var dataSetName = _dataSetWriterData.DataSetName ?? string.Empty;
            // With several published data sets of the same name, the first in collection order is
            // used.
            return (from data in _publishedDataSetDataCollection
                    where dataSetName.Equals(data.Name)
                    select data).FirstOrDefault();
        }

        #endregion

        [NotNull]
        private ValueResult<DataSetMetaDataType> GetDataSetMetaData()
        {
            var publishedDataSetData = FindPublishedDataSetData();
            // A matching data set without metadata gives empty metadata rather than a failure;
            // only a missing data set fails.
            if (publishedDataSetData != null)
                return ValueResult.Success(publishedDataSetData.DataSetMetaData ?? new DataSetMetaDataType());
            else
                return ValueResult.Failure<DataSetMetaDataType>(
                    new CustomException($"Dataset '{_dataSetWriterData.DataSetName}' not found among ({_publishedDataSetDataCollection.Count}) published data sets in toolkit UADP dataset message generator."));
        }
    }
}
