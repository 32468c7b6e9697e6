/*
 * Builds a client session from an application configuration and a configured endpoint, then opens
 * it on the server. The endpoint is optionally refreshed from the server, and the server
 * certificate's domains are checked against the endpoint URL. If an application certificate is
 * given it is loaded with its private key, and a transport channel is created for an endpoint URL
 * whose opc.http/opc.https scheme is rewritten. The caller's setup callbacks run against the
 * channel and the new session, and the session is then opened through Open2. Each failure after
 * the channel exists closes what was created, quietly, and rethrows the original exception.
 */
#pragma warning disable 1692,1591

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    internal partial class SessionShim
    {
        // This is a combination of Session.CreateAsync (the obsolete one) and Session.Create.
        // From the obsolete method, a Session is created using its constructor, but isn't opened.
        // From the new method, the part starting from session.Open is used.

        [NotNull]
        public static Task<SessionShim> Create([NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint, bool updateBeforeConnect, [NotNull] string sessionName,
            uint millisecondsSessionTimeout, [CanBeNull] Func<EndpointDescription, IUserIdentity> identityFunction,
            [CanBeNull, ItemNotNull] IList<string> preferredLocales,
            [NotNull] Action<SessionShim> setupSession, [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel,
            [CanBeNull] CertificateIdentifier applicationCertificate,
            [CanBeNull] CertificatePasswordProvider certificatePasswordProvider)
        {
            // Forwards with checkDomain set to false, so on this overload the DomainCheckError
            // handler passed along is never reached.
            return Create(configuration, endpoint, updateBeforeConnect, false, sessionName, millisecondsSessionTimeout, identityFunction,
                    preferredLocales, DomainCheckError, setupSession, setupTransportChannel, applicationCertificate,
                    certificatePasswordProvider);
        }

        /// <summary>
        /// The identityFunction is stored on the session and consulted only when Open2 needs an
        /// identity. The domainCheckError handler is expected to throw; if it returns normally,
        /// creation simply continues.
        /// </summary>
        [NotNull]
        public static async Task<SessionShim> Create([NotNull] ApplicationConfiguration configuration,
            [NotNull] ConfiguredEndpoint endpoint, bool updateBeforeConnect, bool checkDomain, [NotNull] string sessionName,
            uint millisecondsSessionTimeout, [CanBeNull] Func<EndpointDescription, IUserIdentity> identityFunction,
            [CanBeNull, ItemNotNull] IList<string> preferredLocales, [NotNull] Action<EndpointDescription, IList<string>> domainCheckError,
            [NotNull] Action<SessionShim> setupSession, [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupTransportChannel,
            [CanBeNull] CertificateIdentifier applicationCertificate,
            [CanBeNull] ICertificatePasswordProvider certificatePasswordProvider)
        {
            // Must be set before the UpdateBeforeConnect test below, which reads it back from the
            // endpoint.
            endpoint.UpdateBeforeConnect = updateBeforeConnect;

            // These locals are what the channel is built from; they are re-read after an update
            // from the server.
            EndpointDescription endpointDescription = endpoint.Description;
            EndpointConfiguration endpointConfiguration = endpoint.Configuration;

            // An endpoint without its own configuration gets one derived from the application
            // configuration, and that configuration is stored back on the endpoint.
            if (endpointConfiguration == null) {
                endpoint.Configuration = endpointConfiguration = EndpointConfiguration.Create(configuration);
            }

            // The message context is created once here and handed to the channel.
            ServiceMessageContext messageContext = configuration.CreateMessageContext();

            if (endpoint.UpdateBeforeConnect)
            {
                // Refreshes the endpoint's description and configuration from the server, which is
                // why both locals are read again afterwards.
                endpoint.UpdateFromServer();
                endpointDescription = endpoint.Description;
                endpointConfiguration = endpoint.Configuration;
            }

            // The check reads endpoint.Description, which after an update is the same object as
            // endpointDescription, and it passes the latter to the handler.
            if (checkDomain)
            {
                // check that the domain in the certificate matches the endpoint used.
                EndpointDescription endpointDescription1 = endpoint.Description;

                // With no server certificate in the description, the domain check is skipped
                // entirely.
                if (endpointDescription1.ServerCertificate != null) {
                    var serverCertificate = new X509Certificate2(endpointDescription1.ServerCertificate);
                    // The trailing false is passed as the third argument of UriMatchCertificate;
                    // only a mismatch produces the domain list for the handler.
                    if (!Utilities.CertificateUtilities.UriMatchCertificate(endpoint.EndpointUrl, serverCertificate, false))
                    {
                        Utilities.CertificateUtilities.GetDomainListFromCertificate(serverCertificate, out IList<string> certificateDomains);
                        domainCheckError(endpointDescription, certificateDomains);
                    }
                }
            }

            // Stays null when no application certificate is configured, and the channel and
            // session are then created without a client certificate.
            X509Certificate2 clientCertificateWithPrivateKey = null;
            if (applicationCertificate != null)
            {
                // The true argument asks for the certificate together with its private key; the
                // password provider is used for protected key files.
                clientCertificateWithPrivateKey = await applicationCertificate.Find2(true, certificatePasswordProvider);

                if (clientCertificateWithPrivateKey == null)
                {
                    // Tagged with ClientCertificateNotFoundErrorId so callers can recognise this
                    // case; the message names the identifier, store type and store path.
                    throw new ServiceResultException($"Client application certificate \"{applicationCertificate}\" not found in certificate store of store type '{applicationCertificate.StoreType}' with store path \"{applicationCertificate.StorePath}\".").SetErrorId(ClientCertificateNotFoundErrorId);
                }
            }

            // Workaround:
            //  - Replace scheme opc.http with http, and opc.https with https
            EndpointDescription fixedEndpointDescription = endpointDescription;
            {
                // A null description or a null URL leaves fixedEndpointDescription as it is.
                var url = fixedEndpointDescription?.EndpointUrl;
                if (url != null)
                {
                    url = UriUtilities.SafeReplaceScheme(url, "opc.http", "http") ?? url;
                    url = UriUtilities.SafeReplaceScheme(url, "opc.https", "https") ?? url;
                    // A shallow copy is changed, so endpoint.Description keeps the original URL;
                    // only the channel sees the rewritten one.
                    fixedEndpointDescription = (EndpointDescription)fixedEndpointDescription.MemberwiseClone();
                    fixedEndpointDescription.EndpointUrl = url;
                }
            }

            // The channel gets its own shallow clone of the application configuration rather than
            // the caller's instance.
            ITransportChannel channel = SessionChannel.Create(
                (ApplicationConfiguration)ObjectExtension.MemberwiseClone(configuration),
                fixedEndpointDescription,
                endpointConfiguration,
                clientCertificateWithPrivateKey,
                messageContext);

            // A null channel is turned into an exception before any session object exists, so
            // there is nothing to clean up yet.
            if (channel == null) {
                throw new ServiceResultException("Could not create transport channel for the session.").SetErrorId("BriviNex.{5658C322}");
            }

            // This also verifies that the application certificate was correctly protected (or none was needed)
            setupTransportChannel(configuration, channel);

            SessionShim session;
            try
            {
                // If the constructor or setupSession throws, the channel is the only resource
                // held, so only the channel is closed.
                session = new ToolkitSession(channel, configuration, endpoint, clientCertificateWithPrivateKey);
                setupSession(session);
            }
            catch (Exception)
            {
                SilentCloseChannel(channel);
                throw;
            }

            // Left null on purpose: Open2 then asks CreateUserIdentity for an identity, which uses
            // the IdentityFunction assigned just below, so that assignment must precede Open2.
            IUserIdentity identity = null;

            session.IdentityFunction = identityFunction;

            // open the session.
            try
            {
                // checkDomain is false here because the domain was already handled above.
                // closeChannel is true, so Open2 itself closes the channel when activation fails.
                session.Open2(
                    // Parameters:
                    //   sessionName:
                    sessionName
                    , // sessionTimeout:
                    millisecondsSessionTimeout
                    // identity:
                    , identity
                    // preferredLocales:
                    , preferredLocales
                    // checkDomain:
                    , false
                    // closeChannel:
                    , true);
            }
            catch (Exception)
            {
                // Close the session only when it has actually been created on the server.
                if (session.CreateSessionCalled && session.CreateSessionException == null)
                {
                    // SilentCloseSession also closes the channel and swallows any error, so the
                    // exception that is rethrown is still the one from Open2.
                    SilentCloseSession(session);
                }
                throw;
            }

            return session;
        }

        /// <summary>
        /// Handles an error when the certificate domains do not match with the URL.
        /// </summary>
        /// <exception cref="ServiceResultException"></exception>
        public static void DomainCheckError([NotNull] EndpointDescription endpointDescription,
            [CanBeNull, ItemNotNull] IList<string> certificateDomains)
        {
            // Always throws. The status is BadCertificateHostNameInvalid, with an error id
            // attached.
            var serviceResultException = new ServiceResultException(StatusCodes.BadCertificateHostNameInvalid).SetErrorId("BriviNex.{274D1E50}");

            // A null domain list yields the bare status without any detail.
            if (null != certificateDomains) {
                // Each domain is quoted and the results are comma-joined; for example, domains a
                // and b give "a", "b" with the quote marks kept.
                string certificateDomainString = string.Join(", ", certificateDomains.Select(s => "\"" + s + "\""));
                serviceResultException.AddDetail(string.Format(CultureInfo.CurrentCulture, "Endpoint URL: {0}, certificate domains: {1}.",
                    endpointDescription.EndpointUrl, certificateDomainString));
            }

            throw serviceResultException;
        }

        /// <summary>
        /// Used only on failure paths, where a close error must not hide the exception that is
        /// being rethrown.
        /// </summary>
        private static void SilentCloseChannel([NotNull] ITransportChannel channel)
        {
            try
            {
                TransportChannelObsolete.Close(channel);
            }
            catch (Exception)
            {
                // Expected to be silent here
            }
        }

        /// <summary>
        /// Used only while Open2 is failing. It closes the server session and the channel, and
        /// ignores any error from either.
        /// </summary>
        private static void SilentCloseSession([NotNull] SessionShim session)
        {
            try
            {
                // try to close the session but ignore errors.
                // We mustn't wait for more than of KeepAliveInterval if we want to cleanup quickly.
                int operationTimeoutSave = session.OperationTimeout;
                // Caps the close call's wait at the keep-alive interval; for example, an
                // OperationTimeout of 120000 with a KeepAliveInterval of 5000 waits at most 5000
                // ms.
                session.OperationTimeout = Math.Min(session.OperationTimeout, session.KeepAliveInterval);
                try
                {
                    // The true argument is CloseSession's deleteSubscriptions flag.
                    session.CloseSession(null, true);
                }
                finally
                {
                    // Restores the original timeout and closes the channel even when CloseSession
                    // throws.
                    session.OperationTimeout = operationTimeoutSave;
                    session.CloseChannel();
                }
            }
            catch (Exception)
            {
                // Expected to be silent here
            }
        }
    }
}
