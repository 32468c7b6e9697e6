using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;

/// <summary>
/// OPC-UA PubSub Connectivity inner service.
/// </summary>
[ComVisible(false)]
[DisplayName("OPC-UA PubSub Connectivity Inner Service")]
public abstract class UAPubSubConnectivityInnerService
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="pubSubConnectivity">Connectivity reference. It will be also made available as the
    /// <see cref="PubSubConnectivity"/> property.</param>
    /// <exception cref="ArgumentNullException">The <paramref name="pubSubConnectivity"/> argument is <b>null</b>.</exception>
    protected UAPubSubConnectivityInnerService([NotNull] UAPubSubConnectivityCore pubSubConnectivity)
    {
        // The connectivity is checked here, so every derived service can rely on
        // PubSubConnectivity never being null.
        Always.RequiresNotNull(pubSubConnectivity, nameof(pubSubConnectivity));

        PubSubConnectivity = pubSubConnectivity;
    }

    /// <summary>
    /// Determines the connectivity reference of this service.
    /// </summary>
    [NotNull]
    public UAPubSubConnectivityCore PubSubConnectivity { get; }

    /// <summary>
    /// This is an empty invariant hook. It is kept so that derived classes and tools find it by
    /// name; it is not called anywhere in this class.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
