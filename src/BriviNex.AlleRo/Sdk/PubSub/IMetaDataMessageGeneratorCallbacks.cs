using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback methods for the <see cref="MetaDataMessageGenerator{TTag}"/> class.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IMetaDataMessageGeneratorCallbacks
{
    /// <summary>
    /// Gets the data set writer ID.
    /// </summary>
    ushort DataSetWriterId { get; }

    /// <summary>
    /// Gets the data set writer name.
    /// </summary>
    [CanBeNull]
    string? DataSetWriterName { get; }

    /// <summary>
    /// Returns a source of data, to be used for sampling timing and meta data.
    /// </summary>
    [NotNull]
    IObservable<(StatusCode StatusCode, DataSetMetaDataType DataSetMetaData)> Observable { get; }

    /// <summary>
    /// Gets the publisher ID.
    /// </summary>
    [CanBeNull]
    object? PublisherId { get; }

    /// <summary>
    /// Gets the WriterGroup name.
    /// </summary>
    [CanBeNull]
    string? WriterGroupName { get; }

    /// <summary>
    /// Called when the operation of generating a message failed.
    /// </summary>
    void OnFormatFailure([NotNull] object source, [NotNull] OperationResult operationResult);
}
