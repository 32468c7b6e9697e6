using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Extension methods for the <see cref="EventInfo"/> class.
/// </summary>

[System.Runtime.InteropServices.ComVisible(false)]
public static class EventInfoExtensionR
{
    #region GetDelegateParameters()
    // ------------------------------------------------------------------------

    /// <summary>
    /// Gets the array of parameters of an event (like parameters of a method).
    /// </summary>

    [CanBeNull]
    public static ParameterInfo[] GetDelegateParameters(
        [NotNull] this EventInfo eventInfo)
    {
        Always.RequiresNotNull(eventInfo, nameof(eventInfo));
        // The parameters are described through the event's handler delegate type, not through the
        // add/remove accessor methods.
        return TypeExtensionR.GetDelegateParameters(eventInfo.EventHandlerType);
    }

    #endregion
}

}
