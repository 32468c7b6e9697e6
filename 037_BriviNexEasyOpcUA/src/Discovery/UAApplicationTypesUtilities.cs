/*
 * Derives UAApplicationTypes from the capability strings a server advertises, combining one flag
 * per entry with bitwise OR; the partial class's SDK file adds the mapping from SDK application
 * types.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Discovery
{
/// <remarks/>
[System.Runtime.InteropServices.ComVisible(false)]
public static partial class UAApplicationTypesUtilities
{
    /// <summary>
    /// Converts server capabilities to <see cref="UAApplicationTypes"/>.
    /// </summary>
    /// <param name="serverCapabilities">Server capabilities.</param>
    /// <returns>Application types.</returns>
    [Pure]
    [SuppressMessage("Build", "IDE0053:Use expression body for lambda expression", Justification = "Style choice."), SuppressMessage("Build", "IDE0007:Use implicit type", Justification = "Style choice."), SuppressMessage("ReSharper", "UseImplicitlyTypedVariableEvident")]
    public static UAApplicationTypes FromServerCapabilities([NotNull] IEnumerable<string> serverCapabilities)
    {
        // A null sequence is rejected here, before enumeration starts.
        Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

        // Starting from None means an empty sequence returns None.
        UAApplicationTypes applicationType = UAApplicationTypes.None;
        foreach(var capability in serverCapabilities)
        {
            // Ordinal comparison makes the check exact and case-sensitive: only "LDS" adds
            // DiscoveryServer, while any other entry, null included, adds Server; for example
            // {"LDS", "DA"} yields DiscoveryServer | Server.
            if (String.Compare(capability, "LDS", StringComparison.Ordinal) == 0)
                applicationType |= UAApplicationTypes.DiscoveryServer;
            else
                applicationType |= UAApplicationTypes.Server;
        }

        // Repeated capabilities change nothing, since ORing the same flag again leaves the value
        // as it was.
        return applicationType;
    }
}
}
