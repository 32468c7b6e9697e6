using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Interaction;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.Server;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
    /// <summary>
    ///     Provides the SDK engine for the OPC .NET API server.
    /// </summary>
    internal class UAEasyServerEngineBase : UASmartServerEngine
    {
        // --- Private fields ---

        [NotNull]
        private EasyUAServerSharedParameters _sharedParameters;

        // --- Constructors ---
        protected UAEasyServerEngineBase()
            : this(NullServiceProvider.Instance)
        {
        }

        // ReSharper disable once MemberCanBeProtected.Global
        protected UAEasyServerEngineBase(
            [NotNull] IServiceProvider serviceProvider)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            // Starts on the shared default, so ServerEngineParameters is never null before a
            // client assigns its own set.
            _sharedParameters = EasyUAServerSharedParameters.Default;
        }

        /// <summary>
        ///     Gets the parameters to be used with the OPC UA toolkit.
        /// </summary>
        [NotNull]
        public override UAServerEngineParameters ServerEngineParameters => _sharedParameters.EngineParameters;
        
        /// <summary>
        ///     Gets or sets the set of parameters used to configure the OPC .NET SDK based server.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     The parameters are null. Please make sure they are not null when setting this property.
        /// </exception>
        /// <remarks>
        ///     <para>
        ///         By default, this property references a singleton object, <c>BriviNex.EasyOpc.UA.Engine.EasyUAServerSharedParameters.Default</c>.
        ///         This default object is never null.
        ///     </para>
        ///     <para>
        ///         Every client of the package should assign its own instance where needed.
        ///         That way, the client hides the default singleton from the package internals.
        ///     </para>
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public EasyUAServerSharedParameters SharedParameters
        {
            get => _sharedParameters;
            set => _sharedParameters = Check.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Discovery URIs are gathered from all live server instances, not only this engine's. They
        /// are computed fresh on each read.
        /// </summary>
        protected override StringCollection AutomaticDiscoveryUriStrings
        {
            get
            {
                var singleUriStrings = EasyUAServerCore.InstanceSet.SelectMany(server => server.EndpointUrlStrings).ToList();
                var urisByHttpsStrings = EasyUAServerCore.InstanceSet.SelectMany(server => server.AlternateEndpointUrlStrings).ToList();

                // Expands the configured host names into base addresses according to the
                // application's host-expansion flags.
                UAClientServerEngineBase.DetermineSdkBaseAndAlternateAddresses(singleUriStrings, urisByHttpsStrings, ApplicationParameters.HostNames,
                    HostNameUtilities.LocalDnsHostName, ApplicationParameters.AllowHostExpansionToFqdn, ApplicationParameters.AllowHostExpansionToIPAddress,
                    ApplicationParameters.AllowHostExpansionToLinkLocal, ApplicationParameters.AllowHostExpansionToLoopback,
                    out Opc.Ua.StringCollection endpointBaseAddressesByHttps, out Opc.Ua.StringCollection alternateEndpointBaseAddressesByHttps);

                // Distinct removes addresses that both the base and the expansion produce.
                return new StringCollection(base.AutomaticDiscoveryUriStrings.Concat(endpointBaseAddressesByHttps).Concat(alternateEndpointBaseAddressesByHttps).Distinct());
            }
        }

        // --- Initialization and invariants ---
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // --- Public methods ---

        /// <summary>
        ///     Does the certificate have to be accepted by the user (or user's behalf).
        /// </summary>
        /// <param name="caption">The caption to use when informing user about the reason.</param>
        /// <param name="endpointUriString">Server endpoint URL which the certificate has been presented for.</param>
        /// <param name="validationErrorMessage">The error message which is related to the certificate.</param>
        /// <param name="certificate">The certificate to be accepted.</param>
        /// <param name="pkiCommunicationStoreGroup">The PKI stores that contain the certificate.</param>
        /// <param name="defaultAccept">
        ///     A boolean value that determines whether certificate should be accepted even without asking user (i.e. default choice).
        /// </param>
        /// <param name="millisecondsTimeout">Timeout (in milliseconds) after which the connection attempt is interrupted.</param>
        /// <param name="cancellationGroup">Cancellation group to associated this operation with.</param>
        /// <returns>True of accepted, false if not accepted (the connection is to be aborted).</returns>
        protected override bool UserAcceptCertificate(string caption, string endpointUriString, string validationErrorMessage,
            IPkiCertificate certificate, IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, bool defaultAccept, int millisecondsTimeout, object cancellationGroup)
        {
            // Delegates to the interaction service. When none is registered, the null interaction
            // is used instead.
            return ClientServerInteraction.AcceptCertificate(ServiceProvider, caption, endpointUriString, 
                validationErrorMessage, certificate, pkiCommunicationStoreGroup, defaultAccept, millisecondsTimeout, cancellationGroup);
        }

        // --- Internal properties ---
        /// <summary>
        ///     Gets the client server interaction service.
        /// </summary>
        [NotNull]
        internal IEasyUAClientServerInteraction ClientServerInteraction =>
            InteractionProvider.GetService<IEasyUAClientServerInteraction>() ??
            NullEasyUAClientServerInteraction.Instance;
    }
}
