using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// The default UADP data set message generator callbacks optimized for toolkit implementation.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class ToolkitDataSetMessageGeneratorCallbacks : IDataSetMessageGeneratorCallbacks
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitDataSetMessageGeneratorCallbacks(
        [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] WriterGroupDataType writerGroupData,
        [NotNull] DataSetWriterDataType dataSetWriterData,
        [NotNull] [ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection,
        [NotNull] IDataSource dataSource)
    {
        // Validate
        Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
        // Every argument is validated before any field is set.
        Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
        Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));
        Always.RequiresNotNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection));
        Always.RequiresNotNull(dataSource, nameof(dataSource));

        // Save
        this.DataSource = dataSource;
        this.DataSetWriterData = dataSetWriterData;
        this.PublishedDataSetDataCollection = publishedDataSetDataCollection;
        this.PubSubConnectionData = pubSubConnectionData;
        this.WriterGroupData = writerGroupData;

        // Initialize lazy
        _initializeGetDataSetMetaData = new Initialize<ValueResult<DataSetMetaDataType>>(this.GetDataSetMetaData);
    }

    #region Implementation of IDataSetMessageGeneratorCallbacks

    /// <summary>
    /// Gets the ConfigurationVersionData.
    /// </summary>
    public virtual ConfigurationVersionDataType ConfigurationVersionData
    {
        get
        {
            var publishedDataSetData = this.FindPublishedDataSetData();
            // When the data set or its metadata is missing, a fresh default version is returned
            // instead of null.
            return publishedDataSetData?.DataSetMetaData?.ConfigurationVersion ?? new ConfigurationVersionDataType();
        }
    }

    /// <summary>
    /// Dataset field content mask.
    /// </summary>
    public virtual DataSetFieldContentMask DataSetFieldContentMask => (DataSetFieldContentMask) this.DataSetWriterData.DataSetFieldContentMask;

    /// <summary>
    /// DataSetWriterId.
    /// </summary>
    public virtual UInt16 DataSetWriterId => this.DataSetWriterData.DataSetWriterId;

    /// <summary>
    /// DataSetWriterName.
    /// </summary>
    public string DataSetWriterName => this.DataSetWriterData.Name ?? "";

    /// <summary>
    /// Keep-alive period, in milliseconds.
    /// </summary>
    /// <remarks>
    /// 0 means <b>KeepAlive</b> messages are disabled. -1 means that the value is unknown.
    /// </remarks>
    public virtual double KeepAlivePeriod
    {
        get
        {
            var keepAliveTime = this.WriterGroupData.KeepAliveTime;
            // Any negative keep-alive time is reported as -1, meaning the value is unknown.
            if (keepAliveTime < 0)
                return -1;
            // The keep-alive period is measured after the publishing interval. For example,
            // keep-alive 5000 and interval 1000 give 4000; an interval of 1000 with keep-alive 800
            // clamps to 0, which disables keep-alives.
            return Math.Max(keepAliveTime - this.WriterGroupData.PublishingInterval, 0);
        }
    }
    
    /// <summary>
    /// Key frame count.
    /// </summary>
    public virtual UInt32 KeyFrameCount => this.DataSetWriterData.KeyFrameCount;
    
    /// <summary>
    /// Gets the namespace table.
    /// </summary>
    public NamespaceTable? GetNamespaceTable()
    {
        // Returning null means no namespace table is supplied to the generator.
        return null;
    }

    /// <summary>
    /// Obtains data set metadata.
    /// </summary>
    /// <returns>Value result with metadata on success.</returns>
    public virtual ValueResult<DataSetMetaDataType> ObtainDataSetMetaData()
    {
        return _initializeGetDataSetMetaData.Value;
    }


    /// <summary>
    /// Pulls dataset data from a data source.
    /// </summary>
    /// <returns>Timestamp of acquisition, dataset sequence number, status, values, instantaneous data set.</returns>
    public virtual (DateTime Timestamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] DataFields, bool IsMetaDataVersionChanged)? PullData()
    {
        return this.DataSource.PullDataSet(this.PubSubConnectionData, this.WriterGroupData, this.DataSetWriterData);
    }
    
    /// <summary>
    /// Pulls event from a data source.
    /// </summary>
    /// <returns>Timestamp of acquisition, dataset sequence number, status, values, instantaneous data set.</returns>
    public virtual (DateTime Timestamp, ushort PicoSeconds, StatusCode StatusCode, DataValue[] DataFields, bool IsMetaDataVersionChanged)? PullEvent()
    {
        // Events are pulled through the same data-set call as data, so PullEvent and PullData
        // yield the same source.
        return this.DataSource.PullDataSet(this.PubSubConnectionData, this.WriterGroupData, this.DataSetWriterData);
    }
    
    /// <summary>
    /// OnFormatFailure
    /// </summary>
    public virtual void OnFormatFailure(OperationResult operationResult)
    {
        Always.RequiresNotNull(operationResult, nameof(operationResult));

        // Report the error, to have this documented in the toolkit sink
        this.ReportFormattingError(this, operationResult);
    }

    #endregion // Implementation of IDataSetMessageGeneratorCallbacks

    #region Own operations

    [NotNull]
    protected DataSetWriterDataType DataSetWriterData { get; }

    [NotNull]
    protected IDataSource DataSource { get; }

    [NotNull]
    [ItemNotNull]
    protected PublishedDataSetDataTypeCollection PublishedDataSetDataCollection { get; }

    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }

    [NotNull]
    protected WriterGroupDataType WriterGroupData { get; }

    /// <summary>
    /// source is accepted but never used; every error is routed to the data source along with its
    /// configuration objects.
    /// </summary>
    internal void ReportFormattingError([NotNull] object source, [NotNull] OperationResult operationResult)
    {
        this.DataSource.OnError(operationResult, this.PubSubConnectionData, this.WriterGroupData, this.DataSetWriterData);
    }

    [CanBeNull]
    private PublishedDataSetDataType? FindPublishedDataSetData()
    {
        // A null data set name is looked up as an empty string, so Find never receives null.
        var dataSetName = this.DataSetWriterData.DataSetName ?? string.Empty;
        return this.PublishedDataSetDataCollection.Find(dataSetName);
    }

    [NotNull]
    private ValueResult<DataSetMetaDataType> GetDataSetMetaData()
    {
        var publishedDataSetData = this.FindPublishedDataSetData();
        if (publishedDataSetData is null)
        {
            return ValueResult.Failure<DataSetMetaDataType>(new UAEngineException(26151,
                $"Dataset '{this.DataSetWriterData.DataSetName}' not found among ({this.PublishedDataSetDataCollection.Count}) published data sets in toolkit UADP dataset message generator."));
        }

        // Found data set without metadata yields success with empty metadata, not failure.
        return ValueResult.Success(publishedDataSetData.DataSetMetaData ?? new DataSetMetaDataType());
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ValueResult<DataSetMetaDataType>> _initializeGetDataSetMetaData;

    #endregion // Own operations
}
