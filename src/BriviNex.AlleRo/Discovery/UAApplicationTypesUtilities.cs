using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Discovery;

/// <summary>
/// Provide utilities for the <see cref="UAApplicationTypes"/> enumeration.
/// </summary>
[ComVisible(false)]
public static class UAApplicationTypesUtilities
{
    /// <summary>
    /// Returns a <see cref="UAApplicationTypes"/> corresponding to the given sequence of server capabilities.
    /// </summary>
    /// <param name="serverCapabilities">The server capabilities.</param>
    public static UAApplicationTypes FromServerCapabilities([NotNull] IEnumerable<string> serverCapabilities)
    {
        // Null elements are allowed and count as Server.
        Always.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

        // Flags accumulate, so mixed codes give both DiscoveryServer and Server; an empty sequence
        // returns None.
        var result = UAApplicationTypes.None;
        foreach (var serverCapability in serverCapabilities)
        {
            // Ordinal comparison means only the exact uppercase "LDS" counts; "lds" or a padded "
            // LDS" falls to the else branch and marks a plain server.
            if (string.Compare(serverCapability, "LDS", StringComparison.Ordinal) == 0)
            {
                result |= UAApplicationTypes.DiscoveryServer;
            }
            else
            {
                result |= UAApplicationTypes.Server;
            }
        }
        return result;
    }
}
