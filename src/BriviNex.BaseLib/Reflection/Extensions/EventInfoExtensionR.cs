using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Reflection.Extensions
{

/// <summary>
/// Extension methods for <see cref="EventInfo"/>, containing members with nonstandard (extended) signatures.
/// </summary>
[ComVisible(false)]
public static class EventInfoExtensionR
{

#region Extension Methods

    /// <summary>
    /// Returns an array of <see cref="ParameterInfo"/> objects representing parameters
    /// of the Invoke method of the (unique) delegate type specified by this event.
    /// </summary>
    /// <param name="eventInfo"> The <see cref="EventInfo"/> to work with. </param>
    /// <returns>
    /// The array of parameters of the Invoke method of the (unique) delegate type specified by this event,
    /// or <b>null</b> if the proper type name is not found.
    /// </returns>
    [CanBeNull]
    [ItemNotNull]
    public static ParameterInfo[] GetDelegateParameters([NotNull] this EventInfo eventInfo)
    {
        Always.RequiresNotNull(eventInfo, nameof(eventInfo));

        return eventInfo.EventHandlerType.GetDelegateParameters();
    }

    /// <summary>
    /// Returns an array of all base <see cref="EventInfo"/>s.
    /// </summary>
    /// <param name="eventInfo"> The <see cref="EventInfo"/> to work with. </param>
    /// <param name="alsoInterfaces"> If <b>true</b>, processes interfaces, too. </param>
    /// <returns> Returns the array of base <see cref="EventInfo"/>s. </returns>
    /// <remarks>
    /// This implementation checks the add/remove methods only, not the invoke method.
    /// </remarks>
    [NotNull]
    [ItemNotNull]
    public static EventInfo[] GetBaseEvents([NotNull] this EventInfo eventInfo, bool alsoInterfaces)
    {
        Always.RequiresNotNull(eventInfo, nameof(eventInfo));

        List<EventInfo> result = new List<EventInfo>();

        // A null add accessor yields no base methods here, so the event contributes nothing from
        // that side.
        MethodInfo[] addMethods = eventInfo.AddMethod?.GetBaseMethods(alsoInterfaces);
        if (addMethods is not null)
        {
            foreach (MethodInfo methodInfo in addMethods)
            {
                // Only base accessors that belong to an event produce an entry; plain methods
                // found as bases are skipped.
                EventInfo declaringEventInfo = methodInfo.GetDeclaringEventInfo();
                if ((declaringEventInfo is not null) && (! result.Contains(declaringEventInfo)))
                {
                    result.Add(declaringEventInfo);
                }
            }
        }

        // Remove accessors are scanned too, so a base event reached only through its remove method
        // is still found; the Contains check keeps an event seen on both sides from appearing
        // twice.
        MethodInfo[] removeMethods = eventInfo.RemoveMethod?.GetBaseMethods(alsoInterfaces);
        if (removeMethods is not null)
        {
            foreach (MethodInfo methodInfo in removeMethods)
            {
                EventInfo declaringEventInfo = methodInfo.GetDeclaringEventInfo();
                if ((declaringEventInfo is not null) && (! result.Contains(declaringEventInfo)))
                {
                    result.Add(declaringEventInfo);
                }
            }
        }

        // Order follows discovery: add-side bases first, then any new remove-side ones.
        return result.ToArray();
    }

#endregion

}

}
