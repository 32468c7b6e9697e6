/*
 * OPC UA client session that carries a link to its owning client session object and a dictionary
 * of per-subscription entries read by LastSequenceNumber. Both constructors subscribe to
 * SubscriptionsChanged, whose handler prunes entries for subscriptions the session no longer has,
 * and Dispose detaches that handler once. Create goes through SessionShim.Create and sets
 * ClientSession inside the setup callback before the caller's setupSession runs. The static
 * IsPastSequenceNumber compares sequence numbers across 32-bit wrap-around within a tolerance
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Opc.Ua.Client;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal class ToolkitSession : SessionShim
{
    #region Construction

    public ToolkitSession([NotNull] ITransportChannel channel,
        [NotNull] ApplicationConfiguration configuration,
        [NotNull] ConfiguredEndpoint endpoint, [CanBeNull] X509Certificate2 clientCertificate) : base(
        Check.PassThroughNonNull(channel, "channel"),
        Check.PassThroughNonNull(configuration, "configuration"),
        Check.PassThroughNonNull(endpoint, "endpoint"), clientCertificate)
    {
        this.ToolkitInitialize();
    }

    public ToolkitSession([NotNull] ITransportChannel channel, [NotNull] Session template, bool copyEventHandlers) :
        base(Check.PassThroughNonNull(channel, "channel"), Check.PassThroughNonNull(template, "template"),
            copyEventHandlers)
    {
        this.ToolkitInitialize();
    }

    /// <summary>
    /// Creates a session and activates it.
    /// </summary>
    [NotNull]
    public static async Task<ToolkitSession> Create([NotNull] ApplicationConfiguration configuration,
        [NotNull] ConfiguredEndpoint endpoint, bool updateBeforeConnect, bool checkDomain, [NotNull] string sessionName,
        uint millisecondsSessionTimeout, [CanBeNull] Func<EndpointDescription, IUserIdentity> identityFunction,
        [CanBeNull] [ItemNotNull] IList<string> preferredLocales, [NotNull] Action<EndpointDescription, IList<string>> domainCheckError,
        [NotNull] Action<SessionShim> setupSession, [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel,
        CertificateIdentifier? applicationCertificate, ICertificatePasswordProvider? certificatePasswordProvider,
        [NotNull] UAClientSessionBase clientSession)
    {
        return (ToolkitSession)await SessionShim.Create(configuration, endpoint, updateBeforeConnect, checkDomain,
            sessionName, millisecondsSessionTimeout, identityFunction, preferredLocales, domainCheckError,
            shim =>
            {
                // The cast needs SessionShim.Create to have built a ToolkitSession. ClientSession
                // is set before setupSession, so that callback can already use it and
                // ClientEngine.
                var toolkitSessionShim = (ToolkitSession)shim;
                toolkitSessionShim.ClientSession = clientSession;
                setupSession(shim);
            }, setupTransportChannel, applicationCertificate, certificatePasswordProvider);
    }

    #endregion

    #region Class Methods

    /// <summary>
    /// Returns <c>true</c> if this sequence number is beyond (is newer than) a certain sequence number.
    /// </summary>
    public static bool IsPastSequenceNumber(uint sequenceNumber, uint lastSequenceNumber)
    {
        // Uses Int32.MaxValue, 2147483647, as the tolerance, which is about half the 32-bit range.
        return ToolkitSession.IsPastSequenceNumber(sequenceNumber, lastSequenceNumber, Int32.MaxValue);
    }
    
    public static bool IsPastSequenceNumber(uint sequenceNumber, uint lastSequenceNumber, uint sequenceNumberTolerance)
    {
        // Returns true when lastSequenceNumber is at or ahead of sequenceNumber within the window.
        // In this branch the bound cannot overflow: with sequenceNumber 5 and tolerance 2147483647
        // it is 5 + 2147483648 + 1 = 2147483654, so last 10 gives true and last 3000000000 gives
        // false. In the other branch, subtraction cannot underflow: with sequenceNumber 3000000000
        // the cut-off is 852516353, so last 100 or last 3000000000 gives true and last 2999999999
        // gives false.
        if (sequenceNumber < sequenceNumberTolerance)
        {
            // Handle roll-over scenario
            return (sequenceNumber <= lastSequenceNumber) && (lastSequenceNumber <
                                                              sequenceNumber +
                                                              (UInt32.MaxValue - sequenceNumberTolerance) +
                                                              1);
        }
        // More typical
        return (lastSequenceNumber < sequenceNumber - sequenceNumberTolerance) || (lastSequenceNumber >= sequenceNumber);
    }

    #endregion

    #region Instance Properties

    [CanBeNull]
    public UAClientSessionBase? ClientSession { get; internal set; }

    [NotNull]
    public string DataTransportEncodingName
    {
        get
        {
            // Binary wins whenever the endpoint configuration asks for it. Otherwise XML is
            // reported only if the transport profile's encoding names include it, and an empty
            // string means neither applies.
            if (this.EndpointConfiguration?.UseBinaryEncoding ?? false)
            {
                return "Binary";
            }

            if (ClientUtils.GetTransportDataEncodingNames(this.TransportProfileUriString).ToList().Contains("XML"))
            {
                return "XML";
            }
            return "";
        }
    }

    /// <summary>
    /// Gives an empty string rather than null when there is no endpoint or it has no transport
    /// profile URI.
    /// </summary>
    [NotNull]
    public string TransportProfileUriString => this.Endpoint?.TransportProfileUri ?? "";

    #endregion

    #region Instance Methods

    protected override void Dispose(bool disposing)
    {
        // The handler is detached only on the first call, while base.Dispose runs on every call
        // with the given flag.
        if (!this._disposed)
        {
            // Note that we do not want to dispose subscriptions, because sessions didn't create them

            // undo event connections
            this.SubscriptionsChanged -= this.OnSubscriptionsChanged;
        }
        this._disposed = true;
        base.Dispose(disposing);
    }

    private bool _disposed;

    [CanBeNull]
    protected UAClientEngine? ClientEngine => this.ClientSession?.ClientEngine;

    #endregion

    #region Subscription Channel Acknowledgements

    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<uint, ToolkitSubscriptionEntry> _subscriptionEntryDictionary = new();

    /// <summary>
    /// Returns the last pending sequence number recorded for the given subscription, or 0 if there is no entry for it.
    /// </summary>
    protected uint LastSequenceNumber(uint subscriptionId)
    {
        // The lock covers only the dictionary lookup; LastPendingSequenceNumber is read from the
        // entry after the lock is released.
        ToolkitSubscriptionEntry subscriptionEntry;
        lock (this._subscriptionEntryDictionary)
        {
            // Find pre-existing entry
            if (!this._subscriptionEntryDictionary.TryGetValue(subscriptionId, out subscriptionEntry))
            {
                // Shouldn't happen; something is wrong.
                return 0;
            }
        }

        return subscriptionEntry.LastPendingSequenceNumber;
    }

    #endregion
    #region Auxiliary

    [UsedImplicitly]
    private void ObjectInvariant() {}

    #endregion

    private void OnSubscriptionsChanged([NotNull] object sender, [CanBeNull] EventArgs eventArgs)
    {
        // Remove any entries that are no longer needed.

        // Obtain subscription IDs of subscriptions the session has
        var sessionSubscriptionIds = new HashSet<uint>();
        // Live IDs are collected before taking the lock, so the lock is held only for the
        // dictionary work.
        foreach (var subscription in this.Subscriptions)
        {
            sessionSubscriptionIds.Add(subscription.Id);
        }

        lock (this._subscriptionEntryDictionary)
        {
            // Obtain subscription IDs for entries we have in the dictionary, and get rid of those not needed
            var dictionarySubscriptionIds = new HashSet<uint>(this._subscriptionEntryDictionary.Keys);
            // Works on a copy of the keys because removing from the dictionary while enumerating
            // its Keys would throw. For example, entries {1, 2, 3} with live subscriptions {2, 3,
            // 4} remove only 1, and no entry is added for 4.
            dictionarySubscriptionIds.ExceptWith(sessionSubscriptionIds);

            // Remove entries that are no longer needed because the subscriptions in the session went away
            foreach (var dictionarySubscriptionId in dictionarySubscriptionIds)
            {
                this._subscriptionEntryDictionary.Remove(dictionarySubscriptionId);
            }
        }
    }

    private void ToolkitInitialize()
    {
        this.SubscriptionsChanged += this.OnSubscriptionsChanged;
    }
}
