using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.AttributeDesign;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.UAPubSubJson.Sdk.PubSub;

#region JsonMetaDataMessage class

/// <summary>
///     Represents a JSON network message payload containing a metadata message.
///     Section 7.2.4.3.3 of specification.
/// </summary>
public class JsonMetaDataMessage : JsonUAMessage
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public JsonMetaDataMessage(long tickReceivedOrGenerated, [NotNull] object origin, [CanBeNull] object publisherId,
        [CanBeNull] string messageId, [CanBeNull] string messageType, ushort dataSetWriterId,
        [CanBeNull] string dataSetWriterName, [CanBeNull] DataSetMetaDataType metaData, bool retain)
        : base(tickReceivedOrGenerated, Always.PassThroughNonNull(origin, nameof(origin)), publisherId, Guid.Empty,
            null, messageId, messageType, retain)
    {
        // Writer ID and name form the key that splits metadata messages into per-writer streams.
        DataSetWriterId = dataSetWriterId;
        DataSetWriterName = dataSetWriterName;
        MetaData = metaData;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Data set writer ID.
    /// </summary>
    public ushort DataSetWriterId { get;  }
    
    /// <summary>
    /// Data set writer name.
    /// </summary>
    [CanBeNull]
    public string DataSetWriterName { get; }

    /// <summary>
    /// The metadata contained in this message.
    /// </summary>
    [CanBeNull]
    public DataSetMetaDataType MetaData { get; }

    #endregion

    #region Overridden methods

    /// <inheritdoc />
    public override string ToString()
    {
        // Only the metadata name is shown, and nothing is added when no metadata is present.
        return base.ToString() + (MetaData == null ? "" : $", metaData={MetaData.Name}");
    }

    #endregion
}

#endregion
