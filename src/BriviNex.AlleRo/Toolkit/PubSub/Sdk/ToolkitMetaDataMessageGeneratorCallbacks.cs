namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// UA PubSub meta-data message generator callbacks.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class ToolkitMetaDataMessageGeneratorCallbacks : IMetaDataMessageGeneratorCallbacks
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConnectionData">The PubSub application custom properties.</param>
    /// <param name="writerGroupData">The writer group properties.</param>
    /// <param name="dataSetWriterData">The dataset writer properties.</param>
    /// <param name="metaDataSource">The UA PubSub meta-data source object.</param>
    // ReSharper disable once MemberCanBeProtected.Global
    public ToolkitMetaDataMessageGeneratorCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData,
    [NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData,
    [NotNull] IMetaDataSource metaDataSource)
    {
        Always.RequiresNotNull(pubSubConnectionData);
        Always.RequiresNotNull(writerGroupData);
        Always.RequiresNotNull(dataSetWriterData);
        Always.RequiresNotNull(metaDataSource);

        MetaDataSource = metaDataSource;
        DataSetWriterData = dataSetWriterData;
        PubSubConnectionData = pubSubConnectionData;
        WriterGroupData = writerGroupData;

        // The observable is created lazily, so ObserveMetaData is called only on first access to
        // Observable, and only once per instance.
        _lazyObservable = new Lazy<IObservable<(StatusCode, DataSetMetaDataType?)>>(CreateObservable);
    }

    /// <inheritdoc />
    public ushort DataSetWriterId => DataSetWriterData.DataSetWriterId;

    /// <inheritdoc />
    public string DataSetWriterName => DataSetWriterData.Name ?? "";

    /// <inheritdoc />
    public IObservable<(StatusCode, DataSetMetaDataType?)> Observable => _lazyObservable.Value;

    /// <inheritdoc />
    public object PublisherId => PubSubConnectionData.PublisherId.Value;

    /// <inheritdoc />
    public virtual void OnFormatFailure(object source, OperationResult operationResult)
    {
        Always.RequiresNotNull(source);
        Always.RequiresNotNull(operationResult);

        ReportFormattingError(source, operationResult);
    }

    /// <inheritdoc />
    public string WriterGroupName => WriterGroupData.Name ?? "";

    /// <summary>
    /// Reports a formatting error.
    /// </summary>
    /// <param name="source">The source object.</param>
    /// <param name="operationResult">The operation result.</param>
    internal void ReportFormattingError([NotNull] object source, [NotNull] OperationResult operationResult)
    {
        // The source argument is checked for null by the caller, but it is not passed on to the
        // meta-data source.
        MetaDataSource.OnError(operationResult, PubSubConnectionData, WriterGroupData, DataSetWriterData);
    }

    /// <summary>
    /// This is called at most once, through the Lazy field, so the meta-data source sees a single
    /// subscription request per writer.
    /// </summary>
    [NotNull]
    private IObservable<(StatusCode, DataSetMetaDataType?)> CreateObservable()
    {
        return MetaDataSource.ObserveMetaData(PubSubConnectionData, WriterGroupData, DataSetWriterData);
    }

    /// <summary>
    /// The writer DataSet properties.
    /// </summary>
    [NotNull]
    protected DataSetWriterDataType DataSetWriterData { get; }
    
    /// <summary>
    /// The UA PubSub meta-data source object.
    /// </summary>
    [NotNull]
    protected IMetaDataSource MetaDataSource { get; }

    /// <summary>
    /// The PubSub application custom properties.
    /// </summary>
    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }

    /// <summary>
    /// The writer group properties.
    /// </summary>
    [NotNull]
    protected WriterGroupDataType WriterGroupData { get; }

    /// <summary>
    /// The default Lazy mode is thread-safe, so concurrent first reads of Observable share one
    /// observable.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<IObservable<(StatusCode, DataSetMetaDataType?)>> _lazyObservable;
}
