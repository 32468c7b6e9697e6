/*
 * Session subclass that links an OPC UA client session to the toolkit's client session object. It
 * names the data encoding, adds software certificates through the client engine, and keeps
 * per-subscription sequence entries. Both constructors subscribe to SubscriptionsChanged, and each
 * change prunes entries whose subscription is gone. Dispose unsubscribes at most once. Create
 * delegates to SessionShim.Create, and in the setup callback it sets ClientSession before the
 * caller's setup runs. IsPastSequenceNumber decides with wraparound whether a sequence number is
 * at or behind the last one.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using SessionShim = BriviNex.EasyOpc.UA.Sdk.Shims.SessionShim;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

internal class ToolkitSession : SessionShim
{
    /// <summary>
    /// Both constructors end in ToolkitInitialize, so every instance is subscribed to
    /// SubscriptionsChanged.
    /// </summary>
    public ToolkitSession([NotNull] ITransportChannel channel, [NotNull] ApplicationConfiguration configuration, [NotNull] ConfiguredEndpoint endpoint, [CanBeNull] X509Certificate2 clientCertificate)
        : base(
            Check.PassThroughNonNull(channel, nameof(channel)),
            Check.PassThroughNonNull(configuration, nameof (configuration)),
            Check.PassThroughNonNull(endpoint, nameof (endpoint)),
            clientCertificate)
    {
        ToolkitInitialize();
    }

    public ToolkitSession([NotNull] ITransportChannel channel, [NotNull] Opc.Ua.Client.Session template, bool copyEventHandlers)
        : base(Check.PassThroughNonNull(channel, nameof(channel)),
            Check.PassThroughNonNull(template, nameof(template)),
            copyEventHandlers)
    {
        ToolkitInitialize();
    }

    [NotNull]
    public static async Task<ToolkitSession> Create([NotNull] ApplicationConfiguration configuration,
        [NotNull] ConfiguredEndpoint endpoint, bool updateBeforeConnect, bool checkDomain, [NotNull] string sessionName, uint millisecondsSessionTimeout,
        [CanBeNull] Func<EndpointDescription, IUserIdentity> identityFunction,
        [ItemNotNull] [CanBeNull] IList<string> preferredLocales,
        [NotNull] Action<EndpointDescription, IList<string>> domainCheckError,
        [NotNull] Action<SessionShim> setupSession,
        [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel,
        [CanBeNull] CertificateIdentifier? applicationCertificate,
        [CanBeNull] ICertificatePasswordProvider? certificatePasswordProvider,
        [NotNull] UAClientSessionBase clientSession)
    {
        // ClientSession is assigned before setupSession runs, so the caller's setup can already
        // reach ClientEngine through it.
        return (ToolkitSession) await SessionShim.Create(configuration,
            endpoint, updateBeforeConnect, checkDomain, sessionName, millisecondsSessionTimeout, identityFunction, preferredLocales,
            domainCheckError, shim =>
        {
            ((ToolkitSession) shim).ClientSession = clientSession;
            // Perform setup tasks on a newly created session - e.g. associate security certificate
            setupSession.Invoke(shim);
        }, setupTransportChannel, applicationCertificate, certificatePasswordProvider);
    }

    /// <summary>
    /// The default tolerance is half the uint range, 2147483647.
    /// </summary>
    public static bool IsPastSequenceNumber(uint sequenceNumber, uint lastSequenceNumber)
    {
        return IsPastSequenceNumber(sequenceNumber, lastSequenceNumber, uint.MaxValue / 2);
    }

    /// <summary>
    /// Equal numbers count as past. For example, with the default tolerance, seq 10 and last 20
    /// take the first branch: 10 &lt;= 20 and 20 &lt; 10 + 2147483648 + 1, so the result is true.
    /// Seq 4294967290 and last 3 take the second branch: 3 &lt; 4294967290 - 2147483647, so true,
    /// because last has wrapped. Seq 3000000000 and last 2900000000 give false, meaning seq is
    /// newer.
    /// </summary>
    public static bool IsPastSequenceNumber(uint sequenceNumber, uint lastSequenceNumber, uint sequenceNumberTolerance)
    {
        // The original algorithm from OPC Foundation did not provide an original result in all cases.
        // Refer to: https://reference.opcfoundation.org/v104/Core/docs/Part6/6.7.2/ in "NOTE 3".
        // The example in the NOTE 3 was not true - by their defined algorithm. In a 0-rollover scenario, the last
        // sequence number may well be lower for a message that is not a republish, e.g. when losing network connection
        // and then getting back to work.

        unchecked
        {
            // Here seq + (Max - T) + 1 is at most uint.MaxValue, so this addition cannot wrap.
            // With a tolerance of zero this branch never runs, and the second branch then always
            // returns true.
            if (sequenceNumber < sequenceNumberTolerance)
            {
                // Handle the wraparound case where sequenceNumber is small and lastSequenceNumber is large
                return sequenceNumber <= lastSequenceNumber && lastSequenceNumber < sequenceNumber + (uint.MaxValue - sequenceNumberTolerance) + 1;
            }
            // Handle the case where sequenceNumber is greater than or equal to the tolerance
            return lastSequenceNumber < sequenceNumber - sequenceNumberTolerance || lastSequenceNumber >= sequenceNumber;
        }
    }

    /// <summary>
    /// Only Create's setup callback assigns this in the shown code. Sessions built directly through
    /// a constructor keep null until something sets it.
    /// </summary>
    [CanBeNull]
    public UAClientSessionBase? ClientSession { get; internal set; }

    [NotNull]
    public string DataTransportEncodingName
    {
        get
        {
            // Binary wins whenever the endpoint configuration asks for it. A null configuration
            // counts as not binary.
            if (EndpointConfiguration?.UseBinaryEncoding ?? false) {return "Binary";}
            var transportDataEncodingNames = ClientUtils.GetTransportDataEncodingNames(TransportProfileUriString);
            if (transportDataEncodingNames.ToList().Contains("XML"))
            {
                return "XML";
            }
            // An empty string means neither binary encoding is configured nor XML is listed for
            // the transport profile.
            return "";
        }
    }

    [NotNull]
    public string TransportProfileUriString
    {
        // This returns an empty string when the endpoint or its transport profile URI is null.
        get { return Endpoint?.TransportProfileUri ?? ""; }
    }

    #region Private + protected definitions

    // Remembers whether the event handler has already been detached.
    private bool _disposed;

    /// <summary>
    /// The flag prevents detaching the handler twice when Dispose is called repeatedly. The base
    /// Dispose still runs on every call.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            SubscriptionsChanged -= OnSubscriptionsChanged;
        }
        _disposed = true;
        base.Dispose(disposing);
    }

    [CanBeNull]
    protected UAClientEngine? ClientEngine
    {
        get { return ClientSession?.ClientEngine; }
    }

    [ItemCanBeNull]
    [NotNull]
    protected override SignedSoftwareCertificateCollection GetSoftwareCertificates()
    {
        SignedSoftwareCertificateCollection? signedSoftwareCertificates = null;
        // The base certificates are fetched and then filled in by the client engine, both inside
        // the callback. The local is read only after the envelope returns.
        ClientEngine.SdkCallbackEnvelope("Session.GetSoftwareCertificates", () =>
        {
            signedSoftwareCertificates = base.GetSoftwareCertificates();
            ClientEngine?.FillSdkClientSoftwareCertificates(signedSoftwareCertificates);
        });
        return signedSoftwareCertificates!;
    }

    /// <summary>
    /// This returns 0 for a subscription id with no entry. It shares the dictionary lock with the
    /// pruning handler.
    /// </summary>
    protected uint LastSequenceNumber(uint subscriptionId)
    {
        lock (_subscriptionEntryDictionary)
        {
            {
                if (!_subscriptionEntryDictionary.TryGetValue(subscriptionId, out var subscriptionEntry)) return 0;
                return subscriptionEntry.LastPendingSequenceNumber;
            }
        }
    }

#pragma warning disable 169
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#pragma warning restore 169

    private void OnSubscriptionsChanged([NotNull] object sender, [CanBeNull] EventArgs? eventArgs)
    {
        // Remove all subscription entries that are not present in the current list of subscriptions.
        var currentSubscriptionIdSet = new HashSet<uint>();
        // The current ids are collected outside the lock, and only the dictionary update below is
        // locked.
        foreach (var sdkSubscription in Subscriptions)
        {
            currentSubscriptionIdSet.Add(sdkSubscription.Id);
        }
        lock (_subscriptionEntryDictionary)
        {
            // Keys are copied first, because removing entries while enumerating the dictionary's
            // own key collection is not allowed.
            var subscriptionIdsToRemove = new HashSet<uint>(_subscriptionEntryDictionary.Keys);
            subscriptionIdsToRemove.ExceptWith(currentSubscriptionIdSet);
            foreach (var subscriptionId in subscriptionIdsToRemove)
            {
                _subscriptionEntryDictionary.Remove(subscriptionId);
            }
        }
    }

    /// <summary>
    /// Called from both constructors, so the handler is attached exactly once per instance.
    /// </summary>
    private void ToolkitInitialize()
    {
        SubscriptionsChanged += OnSubscriptionsChanged;
    }

    /// <summary>
    /// Access is guarded by locking on the dictionary itself. The pruning handler only removes
    /// entries and never adds any.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<uint, ToolkitSubscriptionEntry> _subscriptionEntryDictionary = new();

    #endregion
}
