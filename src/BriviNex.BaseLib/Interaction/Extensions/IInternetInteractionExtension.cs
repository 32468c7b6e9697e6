using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction.Extensions;

/// <summary>
/// Extension methods for <b>IInternetInteraction</b>.
/// </summary>
#if SUPPORTS_SECURITY_ATTRIBUTES
[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
#endif
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public static class IInternetInteractionExtension
{
    /// <summary>
    /// Attempts to view a resource using its absolute URL string.
    /// </summary>
    /// <param name="internetInteraction">The <b>IInternetInteraction</b> object to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="urlString">URL pointing to the desired resource.</param>
    public static void ViewResource([NotNull] this IInternetInteraction internetInteraction,
        [NotNull] System.IServiceProvider serviceProvider, [NotNull] string urlString) =>
        Always.PassThroughNonNull(internetInteraction, nameof(internetInteraction))
            .ViewResource(
                Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
                Always.PassThroughNonNull(urlString, nameof(urlString)),
                false
                );

    /// <summary>
    /// Attempts to view a resource using its <b>System.Uri</b> object.
    /// </summary>
    /// <param name="internetInteraction">The <b>IInternetInteraction</b> object to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="uri">URI pointing to the desired resource.</param>
    public static void ViewResource([NotNull] this IInternetInteraction internetInteraction,
        [NotNull] System.IServiceProvider serviceProvider, [NotNull] System.Uri uri) =>
        ViewResource(
            Always.PassThroughNonNull(internetInteraction, nameof(internetInteraction)),
            Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
            Always.PassThroughNonNull(uri, nameof(uri)).OriginalString);
}
