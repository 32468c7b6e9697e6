/*
 * Builds a `UAServerOnNetwork` from an SDK `ServerOnNetwork`, replacing null strings and
 * capabilities with empty values.
 */
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of the class <see cref="UAServerOnNetwork"/>.
/// </summary>
// ReSharper disable once IdentifierTypo
internal static class UAServerOnNetworkUtilities
{
    [NotNull]
    public static UAServerOnNetwork CreateFrom([NotNull] ServerOnNetwork sdkServerOnNetwork)
    {
        // Each property read goes through `Check.PassThroughNonNull` on the same argument, which
        // returns that argument for the property access.
        var recordId = Check.PassThroughNonNull(sdkServerOnNetwork, nameof(sdkServerOnNetwork)).RecordId;
        var serverName = Check.PassThroughNonNull(sdkServerOnNetwork, nameof(sdkServerOnNetwork)).ServerName;
        // A null server name becomes an empty string; the URL on the following lines is handled
        // the same way.
        serverName ??= string.Empty;
        var discoveryUrl = Check.PassThroughNonNull(sdkServerOnNetwork, nameof(sdkServerOnNetwork)).DiscoveryUrl;
        discoveryUrl ??= string.Empty;
        var serverCapabilities = Check.PassThroughNonNull(sdkServerOnNetwork, nameof(sdkServerOnNetwork)).ServerCapabilities;

        // The record id is converted to `long`, and a null capabilities list becomes an empty
        // sequence.
        return new UAServerOnNetwork((long)recordId, serverName, discoveryUrl, serverCapabilities ?? Enumerable.Empty<string>());
    }
}
