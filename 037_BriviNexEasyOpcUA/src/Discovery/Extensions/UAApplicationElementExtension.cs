using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.Discovery.Extensions
{
    /// <summary>
    ///    Provides extension methods for the <see cref="UAApplicationElement" /> class.
    /// </summary>
    [ComVisible(false)]
    [PublicAPI]
    public static class UAApplicationElementExtension
    {
        /// <summary>
        ///    Gets whether the OPC UA application element has the specified capability.
        /// </summary>
        /// <param name="applicationElement">
        ///    The OPC UA application element.
        /// </param>
        /// <param name="capabilityIdentifier">
        ///    The value that identifies the server capability.
        /// </param>
        /// <returns>
        ///    If the application element has the specified capability, the return value is 
        ///    <c>true</c>. Otherwise, the return value is <c>false</c>. When the applicable
        ///    information is not available, the return value is <c>null</c>.
        /// </returns>
        [PublicAPI]
        [Throws(typeof(ArgumentNullException))]
        public static bool? HasCapability([NotNull] this UAApplicationElement applicationElement,
            [NotNull] string capabilityIdentifier)
        {
            // Both arguments are checked before any member access, so a null element or identifier
            // throws ArgumentNullException instead of returning null.
            Always.RequiresNotNull(applicationElement, nameof(applicationElement));
            Always.RequiresNotNull(capabilityIdentifier, nameof(capabilityIdentifier));

            // The null-conditional operator yields null when no capability set is present, which
            // callers read as "unknown", distinct from false for a set lacking the identifier.
            return applicationElement.ServerCapabilitySet?.Contains(capabilityIdentifier);
        }
    }
}
