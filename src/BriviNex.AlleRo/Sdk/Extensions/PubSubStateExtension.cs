using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="PubSubState"/> type.
/// </summary>
internal static class PubSubStateExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Determines whether this PubSub is in a running state ("operational" or "in error").
    /// </summary>
    /// <param name="pubSubState">State of PubSub.</param>
    /// <returns><b>True</b> if this PubSub is in a running state; otherwise, <b>False</b>.</returns>
    public static bool IsRunning(this PubSubState pubSubState)
    {
        // Error counts as running; Disabled, Paused and PreOperational do not.
        return pubSubState
            is PubSubState.Operational
            or PubSubState.Error;
    }

    #endregion
}
