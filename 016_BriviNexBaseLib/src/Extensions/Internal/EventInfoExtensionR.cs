#region Using directives

using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Extensions.Internal
{

/// <summary>
/// Supports an extended version of EventInfo that can be obtained by methods in this class.
/// </summary>
[ComVisible(false)]
public static class EventInfoExtensionR
{
    /// <summary>
    /// Returns event delegate parameters.
    /// </summary>
    // ReSharper disable once UnusedMethodReturnValue.Global
    [CanBeNull]
    [ElementsNotNull]
    public static ParameterInfo[]? GetDelegateParameters([NotNull] this EventInfo eventInfo)
    {
        // Extension over EventInfo; returns the parameters of the event's handler delegate type,
        // not of the add or remove accessor methods.
        Always.RequiresNotNull(eventInfo, nameof(eventInfo));
        Debug.Assert(eventInfo.EventHandlerType != null);

        // The handler type is asserted non-null only in debug builds; a release build reaching
        // here with no handler type fails on this call.
        return eventInfo.EventHandlerType.GetDelegateParameters();
    }
}

}
