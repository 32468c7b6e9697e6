using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction.Extensions;

/// <summary>
/// Extension methods for <b>IViewValueInteraction</b>.
/// </summary>
#if SUPPORTS_SECURITY_ATTRIBUTES
[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand,
    Name = "FullTrust")]
#endif
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public static class IViewValueInteractionExtension
{
    /// <summary>
    /// Attempts to view a value.
    /// </summary>
    /// <typeparam name="TValue">Defines the type through which the value is to be seen.</typeparam>
    /// <param name="viewValueInteraction">The <b>IViewValueInteraction</b> object to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="value">View value.</param>
    /// <param name="title">Window title.</param>
    /// <returns>A value indicating whether the operation ended with an OK exit.</returns>
    public static bool ViewValue<TValue>([NotNull] this IViewValueInteraction viewValueInteraction,
        [NotNull] System.IServiceProvider serviceProvider, TValue value, [NotNull] string title)
    {
        Always.RequiresNotNull(viewValueInteraction, nameof(viewValueInteraction));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        return ViewValue(viewValueInteraction, serviceProvider, value, title, false);
    }

    /// <summary>
    /// Attempts to view a value.
    /// </summary>
    /// <typeparam name="TValue">Defines the type through which the value is to be seen.</typeparam>
    /// <param name="viewValueInteraction">The <b>IViewValueInteraction</b> object to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="value">View value.</param>
    /// <param name="title">Window title.</param>
    /// <param name="allowCancel">Whether the allow canceling of the operation.</param>
    /// <returns>A value indicating whether the operation ended with an OK exit.</returns>
    public static bool ViewValue<TValue>([NotNull] this IViewValueInteraction viewValueInteraction,
        [NotNull] System.IServiceProvider serviceProvider, TValue value, [NotNull] string title, bool allowCancel)
    {
        Always.RequiresNotNull(viewValueInteraction, nameof(viewValueInteraction));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        return viewValueInteraction.ViewValue(serviceProvider, value, typeof(TValue), title, allowCancel);
    }
}
