using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="ServiceResultException"/> type.
/// </summary>
internal static class ServiceResultExceptionExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Improves the message.
    /// </summary>
    /// <param name="serviceResultException">Object on which the method is called.</param>
    public static void ImproveMessage([NotNull] this ServiceResultException serviceResultException)
    {
        // Replace message with a more meaningful text, when available
        string message = serviceResultException.Message ?? "";
        // When the result text contains the current message, for example a status text that wraps
        // it, the longer text replaces the message. An empty message matches any non-null text.
        string? resultText = serviceResultException.Result?.ToString();
        if (resultText?.Contains(message) == true)
        {
            serviceResultException.SetInternalMessage(resultText);
        }
    }

    #endregion
}
