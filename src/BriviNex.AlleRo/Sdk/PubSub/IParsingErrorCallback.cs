using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback for reporting any kind of parsing errors.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IParsingErrorCallback
{
    /// <summary>
    /// Called on any kind of parsing failure.
    /// </summary>
    void OnParseFailure(
        long tick,
        DateTimeOffset dateTimeOffset,
        [NotNull] object target,
        [NotNull] object source,
        [NotNull] OperationResult operationResult,
        [NotNull] PubSubLocators pubSubLocators);
}
