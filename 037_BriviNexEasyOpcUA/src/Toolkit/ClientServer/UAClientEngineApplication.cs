/*
 * Gives a client engine the application-level certificate, trust-list and configuration operations
 * by delegating each one to an inner SDK client application. Every public method first builds that
 * inner object through GetInnerSdkClientApplication from the engine's SDK application
 * configuration as it stands at that call. If building it fails, that exception is returned.
 * Otherwise the call and its arguments are forwarded unchanged. Failures come back as Exception
 * values, with null meaning success, so callers check the return value rather than catching.
 * RemoveInstanceCertificate is the only method that also changes engine state: on success it
 * forces a disconnect.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    #region Using Directives

    using System;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

    using BriviNex.EasyOpc.UA.Administration;
    using BriviNex.EasyOpc.UA.Gds.Internal;
    using BriviNex.EasyOpc.UA.Diagnostics;
    using BriviNex.EasyOpc.UA.Internal;

    #endregion

    internal class UAClientEngineApplication : ISdkClientApplication
    {
        /// <summary>
        /// The engine supplies both the SDK configuration and the guarded execution of SDK actions,
        /// so every delegated call depends on its current state.
        /// </summary>
        [NotNull]
        private readonly UAClientEngine _clientEngine;

        public UAClientEngineApplication([NotNull] UAClientEngine clientEngine)
        {
            _clientEngine = clientEngine;
        }

        public Exception GetApplicationStoreGroup(out IPkiApplicationStoreGroup pkiApplicationStoreGroup)
        {
            // Out parameters are cleared before the early return because C# requires them to be
            // assigned on every path, and callers then see null whenever an exception is returned.
            pkiApplicationStoreGroup = null;
            // The inner application is rebuilt on every call rather than cached, so each operation
            // sees the configuration the engine holds right now.
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.GetApplicationStoreGroup(out pkiApplicationStoreGroup);
        }

        public Exception AddTrustList(UATrustListDataType trustList)
        {
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.AddTrustList(trustList);
        }

        public Exception BinaryDecodeSdkObject(System.IO.Stream stream, Opc.Ua.IEncodeable sdkEncodeable)
        {
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.BinaryDecodeSdkObject(stream, sdkEncodeable);
        }

        public Exception CreateCsr(string privateKeyFileName, string privateKeyPassword, System.Collections.Generic.IEnumerable<string> domainNames, out byte[] certificateSigningRequest)
        {
            // default(byte[]) is null, so a failed call leaves no partial request bytes.
            certificateSigningRequest = default(byte[]);
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.CreateCsr(privateKeyFileName, privateKeyPassword, domainNames, out certificateSigningRequest);
        }

        public Exception GetApplicationConfiguration(out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
        {
            sdkApplicationConfiguration = null;
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.GetApplicationConfiguration(out sdkApplicationConfiguration);
        }

        public Exception GetApplicationManifest(out UAApplicationManifest applicationManifest)
        {
            applicationManifest = default(UAApplicationManifest);
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.GetApplicationManifest(out applicationManifest);
        }

        public Exception GetInstanceCertificate(out IPkiCertificate pkiCertificate)
        {
            pkiCertificate = null;
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.GetInstanceCertificate(out pkiCertificate);
        }

        public Exception GetInstanceCertificatePrivateKey(out IPkiCertificate privateKeyPkiCertificate)
        {
            privateKeyPkiCertificate = null;
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.GetInstanceCertificatePrivateKey(out privateKeyPkiCertificate);
        }

        public Exception GetRegisteredApplication(out Opc.Ua.Gds.Client.RegisteredApplication sdkRegisteredApplication)
        {
            sdkRegisteredApplication = null;
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.GetRegisteredApplication(out sdkRegisteredApplication);
        }

        public Exception GetSecuredApplication(out Opc.Ua.Security.SecuredApplication sdkSecuredApplication)
        {
            sdkSecuredApplication = null;
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.GetSecuredApplication(out sdkSecuredApplication);
        }

        public Exception RemoveInstanceCertificate()
        {
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            // The removal result is checked before disconnecting, so a failed removal leaves the
            // connection as it was.
            exception = sdkClientApplication.RemoveInstanceCertificate();
            if (exception != null)
                return exception;
            // Certificate is used when opening connection, so we have to force a disconnect to bring the state accurately
            _clientEngine.ExternalDisconnect();
            // The disconnect is reached only after removal succeeded.
            return null;
        }

        public Exception SetInstanceCertificate(IPkiCertificate certificate, byte[] privateKey)
        {
            Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
            if (exception != null)
                return exception;
            return sdkClientApplication.SetInstanceCertificate(certificate, privateKey);
        }

        [CanBeNull]
        private Exception GetInnerSdkClientApplication([CanBeNull] out ISdkClientApplication sdkClientApplication)
        {
            sdkClientApplication = null;

            // Without a configuration from the engine nothing can be built, so its exception is
            // passed straight back.
            Exception exception = _clientEngine.GetSdkApplicationConfiguration(out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration);
            if (exception != null)
                return exception;

            Func<string> getExecutableFileName = () =>
            {
                // The null-conditional gives null when there is no application assembly, which
                // then falls through to the empty result.
                string codeBase = BaseLib.Reflection.Utilities.AssemblyUtilities.ApplicationAssembly?.CodeBase;
                string result = string.Empty;

                if (!string.IsNullOrEmpty(codeBase))
                {
                    Uri uri = new Uri(codeBase);
                    result = uri.SafeIsFile() ? uri.LocalPath : codeBase;
                }

                return result;
            };

            // This lambda will be called in response to getting the ApplicationCertificatePrivateKeyPassword property; we need to query the engine...
            Func<string> getPrivateKeyPassword = () =>
            {
                // The lambda reads the engine parameters on each invocation, so a password changed
                // after construction is still the one used.
                return _clientEngine.ClientEngineParameters.ApplicationParameters.ApplicationCertificatePrivateKeyPassword;
            };

            // This lambda will be called in response to getting remaining a property; we need to perform the right SDK action under the protection of the engine...
            Func<string, Action, Exception> performSdkAction = (name, action) =>
            {
                // Every deferred action is tagged as an Environment call. The engine's returned
                // exception, or null, is passed back to the inner object unchanged.
                return _clientEngine.PerformSdkAction(UASdkCallType.Environment, name, action);
            };

            sdkClientApplication = new SdkApplicationConfigurationClientApplication(sdkApplicationConfiguration, getExecutableFileName, getPrivateKeyPassword, performSdkAction);

            // A null return here means success, and the out parameter holds the new inner
            // application.
            return null;
        }
    }
}
