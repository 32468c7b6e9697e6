using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback methods for the <see cref="NetworkMessageGenerator{TTag}"/> classes.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface INetworkMessageGeneratorCallbacks
{
    /// <summary>
    /// Gets the PublisherId.
    /// </summary>
    [CanBeNull]
    object PublisherId { get; }

    /// <summary>
    /// Gets the WriterGroup name.
    /// </summary>
    [CanBeNull]
    string WriterGroupName { get; }

    /// <summary>
    /// Called when the operation of generating a message failed.
    /// </summary>
    void OnFormatFailure([NotNull] NetworkMessageGenerator networkMessageGenerator,
        [NotNull] object source, [NotNull] OperationResult operationResult);
}
