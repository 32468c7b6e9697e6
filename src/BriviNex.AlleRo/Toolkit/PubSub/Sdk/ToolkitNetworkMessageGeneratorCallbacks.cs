namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using Opc.Ua;

/// <summary>
/// UA PubSub network message generator callbacks.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class ToolkitNetworkMessageGeneratorCallbacks : INetworkMessageGeneratorCallbacks
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConnectionData">The PubSub application custom properties.</param>
    /// <param name="writerGroupData">The writer group properties.</param>
    /// <param name="dataSource">The UA PubSub dataset data source object.</param>
    /// <param name="metaDataSource">The UA PubSub meta-data source object.</param>
    // ReSharper disable once MemberCanBeProtected.Global
    public ToolkitNetworkMessageGeneratorCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData,
    [NotNull] WriterGroupDataType writerGroupData, [CanBeNull] IDataSource dataSource,
    [CanBeNull] IMetaDataSource metaDataSource)
    {
        Always.RequiresNotNull(pubSubConnectionData);
        Always.RequiresNotNull(writerGroupData);

        // Both sources may be null; error reports then go only to the one present, or to neither.
        DataSource = dataSource;
        MetaDataSource = metaDataSource;
        PubSubConnectionData = pubSubConnectionData;
        WriterGroupData = writerGroupData;
    }

    /// <inheritdoc />
    public virtual object PublisherId => PubSubConnectionData.PublisherId.Value;

    /// <inheritdoc />
    public virtual string? WriterGroupName => WriterGroupData.Name;

    /// <inheritdoc />
    public virtual void OnFormatFailure(NetworkMessageGenerator networkMessageGenerator,
    object source, OperationResult operationResult)
    {
        Always.RequiresNotNull(networkMessageGenerator);
        Always.RequiresNotNull(source);
        Always.RequiresNotNull(operationResult);

        ReportFormattingError(networkMessageGenerator, source, operationResult);
    }

    /// <summary>
    /// The UA PubSub Dataset data source object.
    /// </summary>
    [CanBeNull]
    protected IDataSource? DataSource { get; }

    /// <summary>
    /// The UA PubSub meta-data source object.
    /// </summary>
    [CanBeNull]
    protected IMetaDataSource? MetaDataSource { get; }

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
    /// Reports a formatting error.
    /// </summary>
    /// <param name="target">The target (network message generator) object.</param>
    /// <param name="source">The source object.</param>
    /// <param name="operationResult">The operation result.</param>
    private void ReportFormattingError(
    [NotNull] object target, [NotNull] object source, [NotNull] OperationResult operationResult)
    {
        // The dataset writer argument is null because a network message failure belongs to the
        // whole writer group, not to one writer. The target and source arguments are not
        // forwarded.
        DataSource?.OnError(operationResult, PubSubConnectionData, WriterGroupData, null);
        MetaDataSource?.OnError(operationResult, PubSubConnectionData, WriterGroupData, null);
    }
}
