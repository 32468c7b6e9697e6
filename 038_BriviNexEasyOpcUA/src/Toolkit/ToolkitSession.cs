using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using Opc.Ua;
using Opc.Ua.Client;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Implements a special class of SDK <see cref="Session"/> for the Toolkit,
    /// that has additional features.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Security", "CA2117:AptcaTypesShouldOnlyExtendAptcaBaseTypes")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    internal class ToolkitSession: SessionShim
    {
        /// <summary>
        /// Back-reference to the UA Client session.
        /// </summary>
        [CanBeNull]
        public UAClientSessionBase ClientSession { get; internal set; }

        /// <summary>
        /// Back-reference to the UA Client engine.
        /// </summary>
        [CanBeNull]
        protected UAClientEngine ClientEngine => ClientSession?.ClientEngine;

        /// <summary>
        /// A value indicating whether this instance has been disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The subscription entry dictionary.
        /// </summary>
        [NotNull]
        private readonly Dictionary<uint, ToolkitSubscriptionEntry> _subscriptionEntryDictionary =
            new Dictionary<uint, ToolkitSubscriptionEntry>();

        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="ToolkitSession" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public ToolkitSession([NotNull] ITransportChannel channel, [NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint, [CanBeNull] System.Security.Cryptography.X509Certificates.X509Certificate2 clientCertificate) :
            base(channel, configuration, endpoint, clientCertificate)
        {
            ContractUtils.RequiresNotNull(channel, nameof(channel));
            ContractUtils.RequiresNotNull(configuration, nameof(configuration));
            ContractUtils.RequiresNotNull(endpoint, nameof(endpoint));
        }

        /// <summary>
        /// Constructor. Initializes a new instance of the <see cref="ToolkitSession" /> class.
        /// </summary>
        public ToolkitSession([NotNull] ITransportChannel channel, [NotNull] Session template,
            bool copyEventHandlers) :
            base(channel, template, copyEventHandlers)
        {
            ContractUtils.RequiresNotNull(channel, nameof(channel));
            ContractUtils.RequiresNotNull(template, nameof(template));
        }

        /// <summary>
        /// Creates and initializes an instance of the SDK <see cref="Sdk.Shims.SessionShim" /> class (or its descendant).
        /// </summary>
        /// <exclude/>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static ToolkitSession Create([NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint, bool updateBeforeConnect, [NotNull] string sessionName,
            uint millisecondsSessionTimeout, [CanBeNull] IUserIdentity identity, [CanBeNull] IList<string> preferredLocales,
            [NotNull] UAClientSessionBase clientSession)
        {
            ContractUtils.RequiresNotNull(configuration, nameof(configuration));
            ContractUtils.RequiresNotNull(endpoint, nameof(endpoint));
            ContractUtils.RequiresNotNull(sessionName, nameof(sessionName));
            ContractUtils.RequiresNotNull(clientSession, nameof(clientSession));
            ContractUtils.EnsuresNotNullResult<ToolkitSession>();

            return (ToolkitSession) SessionShim.Create(configuration, endpoint, updateBeforeConnect, sessionName,
                millisecondsSessionTimeout, identity, preferredLocales, 
                (shim) => ((ToolkitSession) shim).ClientSession = clientSession);
        }

        /// <summary>
        /// Creates and initializes an instance of the SDK <see cref="Sdk.Shims.SessionShim" /> class (or its descendant).
        /// </summary>
        /// <exclude/>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Compare(System.String,System.String,System.StringComparison)")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static ToolkitSession Create([NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint, bool updateBeforeConnect, bool checkDomain, [NotNull] string sessionName,
            uint millisecondsSessionTimeout, [CanBeNull] IUserIdentity identity, [CanBeNull] IList<string> preferredLocales,
            [NotNull] Action<EndpointDescription, IList<string>> domainCheckError, [NotNull] UAClientSessionBase clientSession)
        {
            ContractUtils.RequiresNotNull(configuration, nameof(configuration));
            ContractUtils.RequiresNotNull(endpoint, nameof(endpoint));
            ContractUtils.RequiresNotNull(sessionName, nameof(sessionName));
            ContractUtils.RequiresNotNull(clientSession, nameof(clientSession));
            ContractUtils.RequiresNotNull(domainCheckError, nameof(domainCheckError));
            ContractUtils.EnsuresNotNullResult<ToolkitSession>();

            return (ToolkitSession) SessionShim.Create(configuration, endpoint, updateBeforeConnect, checkDomain, sessionName, 
                millisecondsSessionTimeout, identity, preferredLocales, domainCheckError, 
                (shim) => ((ToolkitSession) shim).ClientSession = clientSession);
        }

        /// <summary>
        /// Determines wheter the specified sequence number is past the given sequence, taking into account possible overflow.
        /// </summary>
        /// <param name="sequenceNumber">The sequence number being checked whether it is past.</param>
        /// <param name="lastSequenceNumber">The last sequence number in the past.</param>
        public static bool IsPastSequenceNumber(uint sequenceNumber, uint lastSequenceNumber)
        {
            // With int.MaxValue as the tolerance, half of the uint range counts as ahead and half
            // as past, so the comparison keeps working across a wraparound from uint.MaxValue to
            // 0.
            return IsPastSequenceNumber(sequenceNumber, lastSequenceNumber, int.MaxValue);
        }

        /// <summary>
        /// Determines wheter the specified sequence number is past the given sequence, taking into account possible overflow.
        /// </summary>
        /// <param name="sequenceNumber">The sequence number being checked whether it is past.</param>
        /// <param name="lastSequenceNumber">The last sequence number in the past.</param>
        /// <param name="sequenceNumberTolerance">What is considered &quot;small number&quot; in the hacky overflow check at the end.</param>
        public static bool IsPastSequenceNumber(uint sequenceNumber, uint lastSequenceNumber,
            uint sequenceNumberTolerance)
        {
            // A sequence number below the tolerance may have wrapped past zero, so "past" covers
            // everything from it up to the point where the window wraps back. With a tolerance of
            // 10 and a sequence number of 3, any last number from 3 up to uint.MaxValue - 6 counts
            // as past it.
            if (sequenceNumber < sequenceNumberTolerance)
            {
                // The sum cannot overflow here, because sequenceNumber is below the tolerance, so
                // the right bound is at most uint.MaxValue.
                return (sequenceNumber <= lastSequenceNumber) &&
                       (lastSequenceNumber < sequenceNumber + (uint.MaxValue - sequenceNumberTolerance) + 1);
            }
            else
            {
                // At or above the tolerance no wrap is possible, so a number is past when the last
                // number is at or after it, or is more than the tolerance behind it. With a
                // tolerance of 10 and a sequence number of 100, a last number of 89 or less, or of
                // 100 or more, counts as past.
                return (lastSequenceNumber < sequenceNumber - sequenceNumberTolerance)
                    || !(lastSequenceNumber < sequenceNumber);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the Object and optionally releases the managed resources.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        protected override void Dispose(bool disposing)
        {
            // Event handlers are detached only on the first call, so calling Dispose more than
            // once is allowed and still reaches base.Dispose every time.
            if (!_disposed)
            {
                // Unregister event handlers
                SubscriptionsChanged -= OnSubscriptionsChanged;
            }

            _disposed = true;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Checks the notification message.
        /// </summary>
        /// <returns><b>True</b> when the processing should continue, <b>false</b> when the notificaton message should be ignored.</returns>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override bool CheckNotificationMessage([NotNull] NotificationMessage notificationMessage, uint subscriptionId,
            uint retransmitSequenceNumber)
        {
            NoContract.RequiresNotNull(notificationMessage, nameof(notificationMessage));

            // The base checks run first, so a message the base rejects is never counted or logged
            // here.
            if (!base.CheckNotificationMessage(notificationMessage, subscriptionId, retransmitSequenceNumber))
                return false;

            // A session that has no client session back-reference skips all toolkit checks and
            // accepts every message the base accepts.
            if (ClientSession == null)
                return true;

            if (!ClientSession.ClientSessionParameters.CheckNotificationMessage)
                return true;

            var sequenceNumber = notificationMessage.SequenceNumber;
            var hasNotificationData = (notificationMessage.NotificationData != null)
                                      && (notificationMessage.NotificationData.Count != 0);

            // A retransmit sequence number of zero means this message came as a normal publish
            // response and not as the answer to a republish request.
            var isRetransmit = retransmitSequenceNumber != 0;

            // Handle Notification Messages with Sequence Number 0 (see section 5.13.1.2 of v1.02 specification from OPC Foundation)
            if ((sequenceNumber == 0) && (notificationMessage.PublishTime == DateTime.MinValue) &&
                !hasNotificationData)
            {
                // This catches the keep-alive form of a message, with sequence number 0, no
                // publish time and no data. It is dropped, and it is logged only the first time
                // the counter is incremented for this client session.
                var urlString = ClientSession.EndpointDescriptor.UrlString;
                var count = ClientSession.Counters.Increment("NotificationMessageEmpty");
                if (count <= 1)
                {
                    UAEngineEventSource.Log.NotificationMessageEmpty(urlString, subscriptionId);
                }
                return false;
            }

            // A zero sequence number that also carries a publish time or data does not fit the
            // keep-alive form, so it is counted separately and dropped as well.
            if (sequenceNumber == 0)
            {
                var urlString = ClientSession.EndpointDescriptor.UrlString;
                var count = ClientSession.Counters.Increment("SequenceNumberZero");
                if (count <= 1)
                {
                    UAEngineEventSource.Log.SequenceNumberZero(urlString, subscriptionId);
                }
                return false;
            }

            // The entry is created on first use, so this needs ClientSession to be non-null. The
            // check above makes sure of that.
            var subscriptionEntry = GetToolkitSubscriptionEntry(subscriptionId);

            // Check sequence number if notification message comes in response to PublishRequest (v1.03, part 4, section 5.13.5)
            var checkIfSequenceNumberReused = !hasNotificationData;

            // A republish answer must carry exactly the number that was asked for. Any other
            // number is dropped, because it cannot be matched to the request.
            if (isRetransmit)
            {
                if (sequenceNumber != retransmitSequenceNumber)
                {
                    var urlString = ClientSession.EndpointDescriptor.UrlString;
                    var count = ClientSession.Counters.Increment("SequenceNumberNotAsRequested");
                    if (count <= 1)
                    {
                        UAEngineEventSource.Log.SequenceNumberNotAsRequested(urlString, sequenceNumber,
                            retransmitSequenceNumber, subscriptionId);
                    }
                    return false;
                }
            }
            else if (subscriptionEntry.IsSequenceNumberReused(sequenceNumber))
            {
                var urlString = ClientSession.EndpointDescriptor.UrlString;
                var count = ClientSession.Counters.Increment("SequenceNumberReused");
                if (count <= 1)
                {
                    UAEngineEventSource.Log.SequenceNumberReused(urlString, sequenceNumber, subscriptionId);
                }
                return false;
            }

            // Update last sequence number in the ToolkitSubscriptionEntry class
            if (!checkIfSequenceNumberReused)
            {
                // A false result means the pending list is already at its limit. The message is
                // still accepted and only the first overflow is logged.
                if (!subscriptionEntry.RecordPendingSequenceNumber(sequenceNumber, isRetransmit))
                {
                    var urlString = ClientSession.EndpointDescriptor.UrlString;
                    var count = ClientSession.Counters.Increment("PendingMessageListOverflow");
                    if (count <= 1)
                    {
                        UAEngineEventSource.Log.PendingMessageListOverflow(urlString, subscriptionId,
                            subscriptionEntry.PendingMessagesLimit, sequenceNumber);
                    }
                }
            }

            // Reaching this point means all toolkit checks passed, or overflow of the pending list
            // was the only problem.
            return true;
        }

        /// <summary>
        /// Checks the server certificate.
        /// </summary>
        /// <param name="serverCertificateData">The raw server certificate to check.</param>
        /// <param name="endpoint">The endpoint.</param>
        /// <returns><b>True</b> when ther check succeeds or should be considered successful, <b>false</b> otherwise.</returns>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override bool CheckServerCertificate([CanBeNull] byte[] serverCertificateData,
            [NotNull] ConfiguredEndpoint endpoint)
        {
            NoContract.RequiresNotNull(endpoint, nameof(endpoint));
            // The security mode is read from the description below, so the description must be
            // present.
            NoContract.Requires<ArgumentException>(endpoint.Description != null);

            // There are certain circumstances when we want to skip the check, presumably for
            // compatibility with EasyOPC 3.x. 
            // The server certificate also get checked during AnonymousIdentityToken creation.
            if (endpoint.Description.SecurityMode == MessageSecurityMode.None)
            {
                // We seem to need to additionally check selected token policy for null, which indicates anonymous
                // EndpointConfiguration in the endpoint is in the session by then.
                if ((endpoint.SelectedUserTokenPolicy == null)
                    || (endpoint.SelectedUserTokenPolicy.TokenType == UserTokenType.Anonymous))
                {
                    // This return applies only on unsecured endpoints. A null token policy is
                    // treated as anonymous, and a secured endpoint or a non-anonymous token still
                    // goes through the base check.
                    return true;
                }
            }

            return base.CheckServerCertificate(serverCertificateData, endpoint);
        }

        /// <summary>
        /// Gets the software certificates collection (SDK specific).
        /// </summary>
        [NotNull]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        protected override SignedSoftwareCertificateCollection GetSoftwareCertificates()
        {
            ContractUtils.EnsuresNotNullResult<SignedSoftwareCertificateCollection>();

            return base.GetSoftwareCertificates();
        }

        /// <summary>
        /// Called from SDK when a subscription with the specified Id is not known.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void OnPublishResponseSubscriptionIdUnknown([NotNull] NotificationMessage notificationMessage,
            uint subscriptionId)
        {
            NoContract.RequiresNotNull(notificationMessage, nameof(notificationMessage));

            base.OnPublishResponseSubscriptionIdUnknown(notificationMessage, subscriptionId);

            // The base handling always runs. Only the toolkit logging depends on having a client
            // session.
            if (ClientSession == null)
                return;

            // Duplicate event
            var count = ClientSession.Counters.Increment("PublishResponseSubscriptionIdUnknown");
            if (count <= 1)
            {
                var urlString = ClientSession.EndpointDescriptor.UrlString;
                uint sequenceNumber = notificationMessage.SequenceNumber;
                UAEngineEventSource.Log.PublishResponseSubscriptionIdUnknown(urlString, subscriptionId,
                    sequenceNumber);
            }
        }

        /// <summary>
        /// Gets the toolkit subscription entry.
        /// </summary>
        [NotNull]
        private ToolkitSubscriptionEntry GetToolkitSubscriptionEntry(uint subscriptionId)
        {
            // Entries are kept per subscription ID for the life of the session, and nothing here
            // ever removes them.
            ContractUtils.RequiresNotNullState(ClientSession, @"ClientSession must not be null in GetToolkitSubscriptionEntry.");
            ContractUtils.EnsuresNotNullResult<ToolkitSubscriptionEntry>();
            
            ToolkitSubscriptionEntry entry;
            
            if (!_subscriptionEntryDictionary.TryGetValue(subscriptionId, out entry))
            {
                // The new entry is bound to the current client session. Later lookups return this
                // same entry, even if ClientSession is replaced afterwards.
                entry = new ToolkitSubscriptionEntry(subscriptionId, ClientSession);

                _subscriptionEntryDictionary.Add(subscriptionId, entry);
            }

            return entry;
        }

        #region Object Invariant

        /// <summary>
        /// Invariant declaration.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_subscriptionEntryDictionary != null);
        }

        #endregion

        /// <summary>
        /// Called from SDK when it encounters acknowledgeError.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private void OnNotificationAcknowledgeError([NotNull] ServiceResult serviceResult,
            [NotNull] SubscriptionAcknowledgement acknowledgement)
        {
            ContractUtils.RequiresNotNull(serviceResult, nameof(serviceResult));
            ContractUtils.RequiresNotNull(acknowledgement, nameof(acknowledgement));
            // This handler checks preconditions only and has no other effect.
            ContractUtils.RequiresNotNullState(ClientSession, Resource1.ToolkitSession_OnNotificationAcknowledgeError_ClientSessionNull);
        }


        /// <summary>
        /// Called upon SDK's SubscriptionsChanged() event.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private void OnSubscriptionsChanged([NotNull] object sender, [CanBeNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // This handler asserts that Subscriptions is set, and it has no side effects.
            System.Diagnostics.Contracts.Contract.Requires(Subscriptions != null);
        }

        /// <summary>
        /// Toolkit-specific initialization.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private void ToolkitInitialize()
        {
            // Register event handlers
            SubscriptionsChanged += OnSubscriptionsChanged;
        }
    }
}
