namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// UA PubSub network message parser callbacks.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class ToolkitNetworkMessageParserCallbacks : INetworkMessageParserCallbacks
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataTypeSchemaHeader">The schema of the data types contained in the metadata.</param>
    /// <param name="readerGroupData">The reader group custom properties.</param>
    /// <param name="dataSetReaderData">The dataset reader custom properties.</param>
    // ReSharper disable once MemberCanBeProtected.Global
    public ToolkitNetworkMessageParserCallbacks([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] ReaderGroupDataType readerGroupData,
    [NotNull] DataSetReaderDataType dataSetReaderData)
    {
        Always.RequiresNotNull(dataTypeSchemaHeader);
        Always.RequiresNotNull(readerGroupData);
        Always.RequiresNotNull(dataSetReaderData);

        DataSetReaderData = dataSetReaderData;
        ReaderGroupData = readerGroupData;
        // The custom properties are built once here; later changes to the reader data are not seen
        // by origin or topic-tree filtering.
        this.ToolkitDataSetReaderDataCustomProperties = new ToolkitDataSetReaderDataCustomProperties(dataTypeSchemaHeader, dataSetReaderData);
    }

    /// <inheritdoc />
    [MustUseReturnValue]
    public override string ToString()
    {
        // Either name may be null, which concatenates as an empty string.
        return ReaderGroupData.Name + ", " + DataSetReaderData.Name;
    }

    /// <inheritdoc />
    public virtual bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId)
    {
        // With no metadata, or a metadata class ID of Guid.Empty, any dataset class is accepted.
        Guid expectedDataSetClassId = DataSetReaderData.DataSetMetaData is { } dataSetMetaData
            ? (Guid)dataSetMetaData.DataSetClassId
            : Guid.Empty;
        return expectedDataSetClassId.IsEmpty() || (dataSetClassId == expectedDataSetClassId);
    }

    /// <inheritdoc />
    public bool AcceptOrigin(object origin)
    {
        Always.RequiresNotNull(origin);

        // With no origin pattern, every origin passes.
        if (String.IsNullOrEmpty(ToolkitDataSetReaderDataCustomProperties.OriginPattern))
            return true;

        // The origin is formatted with the invariant culture, so matching does not depend on the
        // machine locale.
        return origin.FormatToString(CultureInfo.InvariantCulture).MatchPattern(ToolkitDataSetReaderDataCustomProperties.OriginPattern);
    }

    /// <inheritdoc />
    public virtual bool AcceptPublisherId(object publisherId, bool wasCoercedToString)
    {
        // With no expected publisher ID configured, messages from every publisher are accepted.
        var expectedPublisherId = DataSetReaderData.PublisherId.Value;
        if (expectedPublisherId == null)
            return true;
        if (NetworkMessageProcessor.PublisherIdsEqual(publisherId, expectedPublisherId, wasCoercedToString))
            return true;
        // In topic-tree mode, a message that carries no publisher ID is still accepted, since the
        // reader then identifies the publisher some other way.
        if (ToolkitDataSetReaderDataCustomProperties.AssumeTopicTree && publisherId == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The reader dataset properties.
    /// </summary>
    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }
    
    /// <summary>
    /// The reader group properties.
    /// </summary>
    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }

    /// <summary>
    /// The toolkit-specific custom properties, including the <see cref="ToolkitDataSetReaderDataCustomProperties.OriginPattern"/> property.
    /// <para>If there is a pattern string specified, only telegrams from this Origin are accepted.</para>
    /// <para>This way multiple readers could be defined for the same publisherId and kind of messages, and yet separated.</para> 
    /// </summary>
    [NotNull]
    protected ToolkitDataSetReaderDataCustomProperties ToolkitDataSetReaderDataCustomProperties { get; }
}
