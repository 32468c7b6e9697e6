using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Provides callback methods for the <see cref="JsonDataSetMessageGenerator{TTag}"/> class.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IJsonDataSetMessageGeneratorCallbacks
{
    /// <summary>
    /// Gets the data set message content mask.
    /// </summary>
    JsonDataSetMessageContentMask DataSetMessageContentMask { get; }

    /// <summary>
    /// Gets the KeepAlive period.
    /// </summary>
    double KeepAlivePeriod { get; }

    /// <summary>
    /// Gets the PublisherId.
    /// </summary>
    [CanBeNull]
    object? PublisherId { get; }

    /// <summary>
    /// Gets the WriterGroup name.
    /// </summary>
    [CanBeNull]
    string? WriterGroupName { get; }
}
