using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using Opc.Ua;
using Opc.Ua.Gds.Client;
using Opc.Ua.Security;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Utilities;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Serialization.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Application.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.Gds.Implementation;
using BriviNex.EasyOpc.UA.IO.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// An abstract implementation of OPC UA client/server application.
    /// </summary>
    /// <seealso cref="EasyUAApplication"/>
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComTypes._EasyUAClientServerApplication))]
    [Description("An abstract implementation of OPC UA client/server application.")]
    [ExceptionContractAnnotation, ExceptionContractVerification]
    [Guid("0CABA38D-0D77-40FE-BCDE-FDD8981B96AA")]
    [ComVisible(true), CLSCompliant(false)]
    public abstract class AbstractEasyUAClientServerApplication : DisposableObject,
        ComTypes._EasyUAClientServerApplication, IEasyUAClientServerApplication, IEventLocking
    {
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.AbstractEasyUAClientServerApplication";

        /// <summary>Thread-static marker: true if we are updating GDS registration in this thread.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        internal static bool InUpdateGdsRegistration;

        /// <summary>OPC UA Certificate Management Client.</summary>
        [NotNull]
        private readonly IEasyUACertificateManagementClient _certificateManagementClient;

        /// <summary>OPC UA Client.</summary>
        [NotNull]
        private readonly IEasyUAClient _client;

        /// <summary>OPC UA Client connection control, or null if no support for such is needed.</summary>
        [CanBeNull]
        private readonly IEasyUAClientConnectionControl _clientConnectionControl;

        /// <summary>OPC UA File Transfer Client.</summary>
        [NotNull]
        private readonly IEasyUAFileTransferClient _fileTransferClient;

        /// <summary>OPC UA Global Discovery Client.</summary>
        [NotNull]
        private readonly IEasyUAGlobalDiscoveryClient _globalDiscoveryClient;

        /// <summary>Current application record, or null if none.</summary>
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAApplicationRecordDataType _currentApplicationRecord;

        /// <summary>Initialize.</summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Initialize<bool> _initializeSupportsGds;

        #region Private trace control

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Abstract implementation of OPC UA client/server application.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSourceAttribute(TraceSourceName)]
        private static TraceSource TraceSource
        {
            [ThrowsNothing]
            get { return _traceSource; }
        }

        private static readonly TraceSource _traceSource = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        #endregion

        #region Public properties

        /// <summary>
        /// Determines whether events are currently locked.
        /// </summary>
        [Description("Determines whether events are currently locked.")]
        [DisplayName("Are Events Locked")]
        [DefaultValue(false)] // Hopefully performance optimization
        [ThrowsNothing]
        public abstract bool AreEventsLocked { get; }

        /// <summary>
        /// Locks events of this instance.
        /// </summary>
        [ThrowsNothing]
        public abstract void LockEvents();

        /// <summary>
        /// Unlocks events of this instance.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        public abstract void UnlockEvents();

        /// <summary>
        /// Gets a dictionary containing the application ID for each GDS endpoint the application is registered with,
        /// as known to the application.
        /// </summary>
        [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
        [DisplayName("Application ID Dictionary")]
        [ThrowsNothing]
        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary => ApplicationState.ApplicationIdDictionary;

        /// <summary>
        /// Determines whether GDS and CM operations are supported.
        /// </summary>
        [Description("Determines whether GDS and CM operations are supported.")]
        [DisplayName("Supports GDS")]
        [DefaultValue(true)] // Hopefully performance optimization
        [ThrowsNothing]
        public bool SupportsGds => _initializeSupportsGds.Value;

        /// <summary>
        /// Gets the PKI store group used by the OPC UA application.
        /// </summary>
        [Description("The PKI store group used by the OPC UA application.")]
        [DisplayName("Application Store Group")]
        [NotNull, ThrowsNothing]
        public abstract IPkiApplicationStoreGroup ApplicationStoreGroup { get; }

        /// <summary>
        /// Gets the certificate generation parameters used by the application if no other parameters are specified.
        /// </summary>
        [Description("The certificate generation parameters used by the application if no other parameters are specified.")]
        [DisplayName("Certificate Generation Parameters")]
        [NotNull, ThrowsNothing]
        public abstract CertificateGenerationParameters CertificateGenerationParameters { get; }

        /// <summary>
        /// Gets the certificate request parameters used by the application if no other parameters are specified.
        /// </summary>
        [Description("The certificate request parameters used by the application if no other parameters are specified.")]
        [DisplayName("Certificate Request Parameters")]
        [NotNull, ThrowsNothing]
        public abstract UACertificateRequestParameters CertificateRequestParameters { get; }

        /// <summary>
        /// Gets the certificate type Id of the default certificate type used by the application.
        /// </summary>
        [Description("The certificate type Id of the default certificate type used by the application.")]
        [DisplayName("Default Certificate Type Id")]
        [ThrowsNothing]
        public abstract UANodeId DefaultCertificateTypeId { get; }

        /// <summary>
        /// Gets a collection of host names for the application instance.
        /// </summary>
        [Description("A collection of host names for the application instance.")]
        [DisplayName("Host Names")]
        [NotNull, ThrowsNothing]
        public abstract StringCollection HostNames { get; }

        /// <summary>
        /// Gets certificate type Ids of the certificates in the application certificate pack.
        /// </summary>
        [Description("The certificate type Ids of the certificates in the application certificate pack.")]
        [DisplayName("Pack Certificate Type Ids")]
        [NotNull, ThrowsNothing]
        public abstract UANodeIdCollection PackCertificateTypeIds { get; }

        #endregion

        #region Public events

        /// <summary>
        /// Raised when the application certificate environment has changed.
        /// </summary>
        [Description("Raised when the application certificate environment has changed.")]
        [DisplayName("Certificates Changed")]
        public abstract event UACertificatesChangedEventHandler CertificatesChanged;

        #endregion

        #region Abstract methods

        /// <summary>
        /// Assures that own certificate, or certificate pack, is present among the trusted peer certificates.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id, or null for the whole certificate pack.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId);

        /// <summary>
        /// Creates own certificate, or certificate pack.
        /// </summary>
        /// <param name="createCertificateArguments">Details of the request.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void CreateOwnCertificateOrCertificatePack(UACreateCertificateArguments createCertificateArguments);

        /// <summary>
        /// Finds own certificate.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <returns>Found certificate, or null if none was found.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract IPkiCertificate FindOwnCertificate(string certificateSubId, UANodeId certificateTypeId);

        /// <summary>
        /// Gets the effective application manifest.
        /// </summary>
        /// <returns>The effective application manifest.</returns>
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest();

        /// <summary>
        /// Gets the effective host names.
        /// </summary>
        /// <param name="hostNames">The host names to start from.</param>
        /// <returns>The effective host names.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract StringCollection GetEffectiveHostNames(StringCollection hostNames);

        /// <summary>
        /// Gets the certificate subject name for the given certificate sub-id.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <returns>The certificate subject name.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract string GetCertificateSubjectName(string certificateSubId);

        /// <summary>
        /// Gets the strength of the private key password for the given certificate sub-id.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <returns>The password strength.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract float GetPrivateKeyPasswordStrength(string certificateSubId);

        /// <summary>
        /// Lists certificate sub-ids that match the given pattern.
        /// </summary>
        /// <param name="certificateSubIdPattern">Pattern for certificate sub-ids.</param>
        /// <returns>The matching certificate sub-ids.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract StringSet ListCertificateSubIds(string certificateSubIdPattern);

        /// <summary>
        /// Protects or unprotects own certificate, or certificate pack, with a new private key password.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id, or null for the whole certificate pack.</param>
        /// <param name="newPrivateKeyPassword">The new private key password.</param>
        /// <returns>True if anything has been changed.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract bool ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, UANodeId certificateTypeId, string newPrivateKeyPassword);

        /// <summary>
        /// Removes own certificates, or certificate packs, that match the given pattern.
        /// </summary>
        /// <param name="certificateSubIdPattern">Pattern for certificate sub-ids.</param>
        /// <param name="certificateTypeId">The certificate type Id, or null for all certificate types.</param>
        /// <param name="mustExist">Whether the certificates must exist.</param>
        /// <param name="updateTrustedPeerCertificates">Whether to update trusted peer certificates.</param>
        /// <returns>Number of certificates removed.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract int RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, UANodeId certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates);

        /// <summary>
        /// Removes the private key password for the given certificate sub-id.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void RemovePrivateKeyPassword(string certificateSubId);

        /// <summary>
        /// Sets the private key password for the given certificate sub-id.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="privateKeyPassword">The private key password.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword);

        /// <summary>
        /// Validates own certificate, or certificate pack.
        /// </summary>
        /// <param name="validateCertificateArguments">Details of the request.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void ValidateOwnCertificateOrCertificatePack(UAValidateCertificateArguments validateCertificateArguments);

        #endregion

        #region Methods

        /// <summary>Construction.</summary>
        /// <param name="client">OPC UA Client.</param>
        [Throws(typeof(ArgumentNullException))]
        protected AbstractEasyUAClientServerApplication([NotNull] IEasyUAClient client)
        {
            Always.RequiresNotNull(client, nameof(client));
            // All helper clients are taken from the given client, so they share its configuration
            // and services.
            _certificateManagementClient = client.AsCertificateManagementClient();
            _client = client;
            // This can be null. Every lock site below uses ?. and a using on a possibly null
            // IDisposable, and C# skips Dispose for null.
            _clientConnectionControl = client.GetService<IEasyUAClientConnectionControl>();
            _fileTransferClient = client.AsFileTransferClient();
            _globalDiscoveryClient = client.AsGlobalDiscoveryClient();
            // GDS support is decided on the first read of SupportsGds, not at construction,
            // because GetSupportsGds queries a service of the client.
            _initializeSupportsGds = new Initialize<bool>(GetSupportsGds);
        }

        /// <summary>Create CRL safely.</summary>
        [CanBeNull, ThrowsNothing]
        internal static X509Crl SafeCreateCrl([CanBeNull] byte[] rawData) => X509Crl.TryNew(rawData, out X509Crl crl) == null ? crl : null;

        /// <summary>Create Crls safely.</summary>
        [NotNull, ThrowsNothing]
        internal static IEnumerable<X509Crl> SafeCreateCrls([NotNull] IEnumerable<byte[]> rawDataSequence)
            => rawDataSequence.Select(SafeCreateCrl).Where(crl => crl is not null);

        /// <summary>
        /// Gets service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        /// A service object of type <paramref name="serviceType"/>.
        /// -or-
        /// null if there is no service object of type <paramref name="serviceType"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        public virtual object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            return Client.GetService(serviceType);
        }

        /// <summary>
        /// Asynchronously obtains a new certificate, or certificate pack, depending on the value of the
        /// <paramref name="arguments"/> parameter.
        /// </summary>
        /// <param name="arguments">Details of the request. This parameter cannot be null.</param>
        /// <param name="asyncCallback">An optional asynchronous callback, to be called when the operation is complete.</param>
        /// <param name="state">A user-provided object that distinguishes this particular asynchronous request from other requests.</param>
        /// <param name="progress">Optional object to report progress information of the operation.</param>
        /// <returns>An <see cref="IAsyncResult"/> that represents the asynchronous operation, which could still be pending.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="arguments"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <remarks>
        /// To obtain the result of the operation, you must call
        /// <see cref="EndObtainNewCertificateOrCertificatePack"/>.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))] // Indirectly from IEasyUAClientServerApplicationExtension.GetCertificateSubjectName
        // Note that the method here is not marked by [Throws(typeof(UAException))]. That's because the UAException can arrive late, via EndObtainNewCertificatePack(). This is a true asynchronous method.
        public IAsyncResult BeginObtainNewCertificateOrCertificatePack([NotNull] UAObtainCertificateArguments arguments, AsyncCallback asyncCallback, object state, IProgress<string[]> progress)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var worker = new ObtainNewCertificateBackgroundWorker(this, arguments, asyncCallback, state, progress);

            // We need to prevent BackgroundWorker from touching the current SynchronizationContext, because the
            // workflow is not synchronous.
            AsyncOperationManager.SynchronizationContext = null;

            // Work starts only after the context is cleared. Swapping these two lines would let
            // the worker capture the caller's context.
            worker.RunWorkerAsync();

            return worker;
        }

        /// <summary>
        /// Requests canceling an asynchronous operation that was initiated by calling
        /// <see cref="BeginObtainNewCertificateOrCertificatePack"/>.
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <exception cref="ArgumentNullException"><paramref name="asyncResult"/> is a null reference.</exception>
        /// <exception cref="InvalidOperationException">The <paramref name="asyncResult"/> was not returned by this instance.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <remarks>
        /// The method returns immediately and does not wait for the processing to be actually canceled.<br/>
        /// If the processing of the operation has already been completed, the call has no effect.<br/>
        /// If the client application does not need the result anymore and cancels, the completion callback (if
        /// any) still gets called.<br/>
        /// If a completion callback for the operation gets called after asking for cancellation, the completion of the
        /// operation is signaled, but <see cref="EndObtainNewCertificateOrCertificatePack"/> throws an
        /// <see cref="OperationCanceledException"/>.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        public void CancelObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            GetObtainNewCertificateBackgroundWorker(asyncResult).CancelAsync();
        }

        /// <summary>
        /// Waits for the pending asynchronous operation to complete, and returns the certificates
        /// that were obtained for the specified application.
        /// </summary>
        /// <param name="asyncResult">The reference to the pending asynchronous operation request.</param>
        /// <returns>Obtained certificates, keyed by their certificate type Ids.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="asyncResult"/> is a null reference.</exception>
        /// <exception cref="InvalidOperationException">The <paramref name="asyncResult"/> was not returned by this instance.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="OperationCanceledException">The operation has been canceled by a call of
        /// <see cref="CancelObtainNewCertificateOrCertificatePack"/> (its completion callback, if any, has been
        /// called). </exception>
        /// <exception cref="UAException">The operation failed.</exception>
        /// <remarks>
        /// If the operation is still pending when this method is called, this method blocks the calling thread
        /// until the operation is complete. If the operation is already complete when this method is called, the
        /// method returns immediately.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack(IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var backgroundWorker = GetObtainNewCertificateBackgroundWorker(asyncResult);

            // This blocks until OnRunWorkerCompleted has set the event, whether the work
            // succeeded, failed or was cancelled. It can be called any number of times, because
            // the event is a ManualResetEvent that is never reset.
            backgroundWorker.AsyncWaitHandle.WaitOne();
            // A failure is rethrown before the null check. A failed run therefore surfaces its own
            // exception, not an OperationCanceledException.
            backgroundWorker.ExceptionDispatchInfo?.Throw();
            var pkiCertificateDictionary = backgroundWorker.PkiCertificateDictionary;
            // PkiCertificateDictionary is assigned only as the last step of a Work call that
            // finished. A null here means Work returned false because cancellation was requested.
            // A cancel that arrives after Work finished has no effect, and the result is returned
            // normally.
            if (pkiCertificateDictionary is null)
                throw (new OperationCanceledException("Obtaining of a new OPC UA application certificate or certificate pack has been cancelled.")).SetErrorId("BriviNex.{B17439DD}");

            return pkiCertificateDictionary;
        }

        /// <summary>
        /// Exports the application configuration to the specified file.
        /// The file will contain the details of the OPC UA application that are specified
        /// by <see cref="EasyUAApplication.ApplicationInstance"/>.
        /// </summary>
        /// <param name="stream">The I/O stream to be written to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">Data not successfully exported.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportApplicationConfiguration([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            Opc.Ua.ApplicationConfiguration applicationConfiguration = (Opc.Ua.ApplicationConfiguration)GetApplicationConfiguration();

            Exception exception = new DataContractSerializer(typeof(Opc.Ua.ApplicationConfiguration)).TryWriteXmlDocument(stream, applicationConfiguration);
            if (exception is not null)
                throw UAException.Create(exception);
        }

        /// <summary>
        /// Exports certificate (or certificate pack) of the OPC UA application to the
        /// specified file.
        /// </summary>
        /// <param name="exportCertificateArguments">Details of the request. This parameter cannot be null.</param>
        /// <exception cref="ArgumentNullException"><paramref name="exportCertificateArguments"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">The get operation failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportOwnCertificateOrCertificatePackToFile([NotNull] UAExportCertificateArguments exportCertificateArguments)
        {
            Always.RequiresNotNull(exportCertificateArguments, nameof(exportCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            if (exportCertificateArguments.CertificateTypeId is null)
                throw UAException.Create((new NotImplementedException("Exporting OPC UA application certificate pack to file is not implemented.")).SetErrorId("BriviNex.{44C6D329}"));

            // Argument checks
            bool withPrivateKey = exportCertificateArguments.WithPrivateKey;
            PkiFileFormat pkiFileFormat = exportCertificateArguments.PkiFileFormat;

            // This check comes before the certificate is loaded, so an unsupported combination
            // fails without touching the private key.
            if (withPrivateKey && !pkiFileFormat.SupportsPrivateKey())
                throw UAException.Create((new CustomException($"Cannot export own OPC UA certificate to file format '{pkiFileFormat}' with private key, because this PKI file format does not support private keys.")).SetErrorId("BriviNex.{132D1D98}"));

            // Retrieve the certificate
            var pkiCertificate = GetOwnCertificate(exportCertificateArguments.CertificateSubId,
                exportCertificateArguments.CertificateTypeId, withPrivateKey);

            // Make sure we have a proper path with a proper extension
            var filePath = exportCertificateArguments.FilePath;
            var extension = pkiFileFormat.DefaultExtension();
            // Formats with no default extension keep the caller's path unchanged. Otherwise the
            // extension is replaced, so "cert.txt" exported as a format with ".der" becomes
            // "cert.der".
            if (!string.IsNullOrEmpty(extension))
                filePath = PathUtilities.WeakChangeExtension(filePath, extension);

            // Export the certificate
            Exception exception = pkiCertificate.ExportToFile(filePath, pkiFileFormat, exportCertificateArguments.NewPrivateKeyPassword);
            if (exception is not null)
                throw UAException.Create(exception);
        }

        /// <summary>
        /// Exports the registered application to the specified file.
        /// The file will contain the details of the OPC UA application with the application id and
        /// other attributes that are specified by
        /// <see cref="EasyUAApplication.ApplicationInstance"/>.
        /// </summary>
        /// <param name="stream">The I/O stream to be written to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">Data not successfully exported.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportRegisteredApplication([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // An empty sub-id and a null type id ask for the default certificate when building the
            // record.
            RegisteredApplication registeredApplication = GetRegisteredApplication("", UANodeId.Null);

            Exception exception = new XmlSerializer(typeof(RegisteredApplication)).TrySerialize(stream, registeredApplication);
            if (exception is not null)
                throw UAException.Create(exception);
        }

        /// <summary>
        /// Exports the secured application to the specified file.
        /// The file will contain the details of the OPC UA application that are specified
        /// by <see cref="EasyUAApplication.ApplicationInstance"/>.
        /// </summary>
        /// <param name="stream">The I/O stream to be written to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">Data not successfully exported.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportSecuredApplication([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            SecuredApplication securedApplication = (SecuredApplication)GetSecuredApplication("", UANodeId.Null);

            Exception exception = new DataContractSerializer(typeof(SecuredApplication)).TryWriteXmlDocument(stream, securedApplication);
            if (exception is not null)
                throw UAException.Create(exception);
        }

        /// <summary>
        /// Finds all OPC UA applications registered with the OPC UA Global Discovery Server (GDS).
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <returns>The elements found.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="gdsEndpointDescriptor"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InternalFindGdsRegistrations(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Imports certificate (or certificate pack) of the OPC UA application from the
        /// specified file.
        /// </summary>
        /// <param name="importCertificateArguments">Details of the request. This parameter cannot be null.</param>
        /// <exception cref="ArgumentNullException"><paramref name="importCertificateArguments"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">The get operation failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ImportOwnCertificateOrCertificatePackFromFile([NotNull] UAImportCertificateArguments importCertificateArguments)
        {
            Always.RequiresNotNull(importCertificateArguments, nameof(importCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            UANodeId certificateTypeId = importCertificateArguments.CertificateTypeId;
            if (certificateTypeId is null)
            {
                // Not supported for certificate packs yet.
                throw UAException.Create((new NotImplementedException("Importing OPC UA certificate pack is not yet implemented.")).SetErrorId("BriviNex.{AC707546}"));
            }

            // Argument checks
            var filePath = importCertificateArguments.FilePath;
            if (!PathUtilities.IsValidPath(filePath))
            {
                throw UAException.Create((new CustomException("Invalid file path given for OPC UA certificate import: " + filePath +
                    ".")).SetErrorId("BriviNex.{1169483D}"));
            }

            // Retrieve the raw data from the file
            Exception exception;
            byte[] rawData;
            exception = FileUtilities.TryReadAllBytes(filePath, out rawData);
            if (exception is not null)
                throw UAException.Create(exception);
            // An empty file is rejected here, so certificate parsing never sees zero bytes.
            if (rawData.Length == 0)
            {
                throw UAException.Create((new CustomException("The raw certificate data read from \"" + filePath +
                    "\" are empty.")).SetErrorId("BriviNex.{5403E9F5}"));
            }

            // Turn the read raw data into a certificate

            string oldPrivateKeyPassword;
            IPkiCertificate pkiCertificate;

            var presentPrivateKeyPassword = importCertificateArguments.OldPrivateKeyPassword;

            // NOTE: The X509KeyStorageFlags.Exportable flag is used, so that a password change later (SetPrivateKeyPassword) will succeed.
            exception = IPkiCertificateUtilities.TryCreatePkiCertificate(rawData, presentPrivateKeyPassword, X509KeyStorageFlags.Exportable, out pkiCertificate);
            if (exception is not null)
            {
                // Is this an invalid password error?
                if (string.IsNullOrEmpty(presentPrivateKeyPassword) && exception is CryptographicException cryptographicException && cryptographicException.IsInvalidPasswordError())
                {
                    // Wrong password, let's try again with the correct one
                    presentPrivateKeyPassword = GetPrivateKeyPassword(importCertificateArguments.CertificateSubId);
                    // Without a stored password, the original wrong-password error is reported.
                    if (string.IsNullOrEmpty(presentPrivateKeyPassword))
                        throw UAException.Create(exception);

                    // If the retry also fails, the first exception is reported, not the retry's,
                    // so the message still points to the password.
                    if (IPkiCertificateUtilities.TryCreatePkiCertificate(rawData, presentPrivateKeyPassword, X509KeyStorageFlags.Exportable, out pkiCertificate) is not null)
                        throw UAException.Create(exception);
                }
                else
                {
                    // No, some other error
                    throw UAException.Create(exception);
                }
            }

            // The raw file bytes are passed on as private key data in PFX form, whatever the file
            // actually holds.
            var formatOfPkiCertificate = @"PFX";

            // Without SetNewPassword, the imported key is stored under the password already kept
            // for this sub-id, not the file's password.
            var newPrivateKeyPassword = importCertificateArguments.SetNewPassword ?
                importCertificateArguments.NewPrivateKeyPassword :
                GetPrivateKeyPassword(importCertificateArguments.CertificateSubId);

            // Store it
            oldPrivateKeyPassword = presentPrivateKeyPassword;

            SetOwnCertificate(importCertificateArguments.CertificateSubId, certificateTypeId,
                pkiCertificate, formatOfPkiCertificate, rawData, oldPrivateKeyPassword, newPrivateKeyPassword,
                importCertificateArguments.UpdateTrustedPeerCertificates, false);
        }

        /// <summary>
        /// Lists certificate type elements of available certificate group.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use, or
        /// null for none. It is required for <see cref="PkiApplicationStoreKind.ApplicationStoreKind"/>.</param>
        /// <param name="applicationStoreKind">Application store kind to list certificate types of.</param>
        /// <returns>Search result for certificate pack.</returns>
        /// <exception cref="ArgumentException"><paramref name="applicationStoreKind"/> is not among the allowed kinds.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [SuppressMessage("ReSharper", "UseVerbatimString")]
        public UACertificateTypeElementCollection ListCertificateTypeElements([CanBeNull] UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            UANodeId certificateGroupId;
            switch (applicationStoreKind)
            {
                case PkiApplicationStoreKind.ApplicationStoreKind:
                    certificateGroupId = UACertificateGroupIds.DefaultApplicationGroup;
                    break;
                case PkiApplicationStoreKind.HttpsStoreKind:
                    certificateGroupId = UACertificateGroupIds.DefaultHttpsGroup;
                    break;
                default:
                    throw (new ArgumentException("The PKI application store kind is not among the allowed kinds.", nameof(applicationStoreKind))).SetErrorId("BriviNex.{C8FE1286}");
            }

            // Without a GDS, the built-in list is used. With one, the server's certificate group
            // is browsed.
            if (gdsEndpointDescriptor is null) // Via built-in list
            {
                // Although this should not happen in normal cases, we cannot guarantee that the elements are not abstract. So we must filter them.
                return new UACertificateTypeElementCollection(GetBuiltInCertificateTypeElements(certificateGroupId).Where(element => !element.IsAbstract));
            }
            else // Via Global Discovery Server (GDS)
            {
                UACertificateGroupElement certificateGroupElement = CertificateManagementClient.GetCertificateGroupElement(gdsEndpointDescriptor, certificateGroupId);
                var resultElementCollection = new UACertificateTypeElementCollection();

                foreach (UANodeId certificateTypeId in certificateGroupElement.CertificateTypeIds)
                {
                    foreach (var position in CertificateManagementClient.BrowseCertificateTypeTree(gdsEndpointDescriptor, certificateTypeId).ToEnumerable())
                    {
                        Exception exception = position.BrowseException;
                        if (exception is not null)
                            throw UAException.Create(exception);
                        // The tree root is read directly, because its browse position does not
                        // carry the node's own attributes.
                        if (position.IsTreeRoot)
                        {
                            // For the root, we want the properties from the actual node (e.g. displayName)
                            // But we want to make sure that it is collected to the list.
                            var resultValue = Client.ReadNodeElement(gdsEndpointDescriptor, certificateTypeId);
                            exception = resultValue.Exception;
                            if (exception is not null)
                                throw UAException.Create(exception);
                            var nodeElement = resultValue.Value;
                            // The root is added as non-abstract with no parent. The batch read
                            // below overwrites IsAbstract with the server value.
                            resultElementCollection.Add(new UACertificateTypeElement(nodeElement.NodeId, null, nodeElement.BrowseName.Name, false, nodeElement.DisplayName));
                        }
                        else
                        {
                            resultElementCollection.Add(new UACertificateTypeElement(position));
                        }
                    }
                }

                // Gather IsAbstract Flags in a batch operation
                var arguments = resultElementCollection.Select(element => new UAReadArguments(gdsEndpointDescriptor,
                    element.CertificateTypeId, UAAttributeId.IsAbstract) { State = element.CertificateTypeId }).ToArray();
                foreach (var result in Client.ReadMultipleValues(arguments))
                {
                    Exception exception = result.Exception;
                    if (exception is not null)
                        throw UAException.Create(exception);

                    var value = result.Value;
                    // A missing or non-boolean attribute value counts as not abstract.
                    resultElementCollection[(UANodeId)result.State].IsAbstract = value is bool v && v;
                }

                return resultElementCollection;
            }
        }

        /// <summary>
        /// Retrieves the trust list from the OPC UA Global Discovery Server (GDS) and adds it to the
        /// certificate stores of the application.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <param name="updateGdsRegistration">True to update the GDS registration first.</param>
        /// <returns>The lists that were specified in the retrieved trust list.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="gdsEndpointDescriptor"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UATrustListMasks RefreshTrustLists([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            Gds.Internal.UATrustListDataType trustList;
            // The lock covers registration lookup and trust list download. AddTrustList works on
            // the local stores after the lock is released.
            var gdsDependentLock = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            using (gdsDependentLock)
            {
                UANodeId applicationId = updateGdsRegistration
                    ? UpdateGdsRegistration(gdsEndpointDescriptor)
                    : ApplicationState.GetApplicationId(gdsEndpointDescriptor.UrlString);
                // The null group id asks the CM for the trust list of its default group.
                UANodeId certificateGroupId = UANodeId.Null;
                UANodeId trustListId = CertificateManagementClient.GetTrustList(gdsEndpointDescriptor, applicationId, certificateGroupId);
                trustList = RetrieveTrustList(gdsEndpointDescriptor, trustListId);
            }

            AddTrustList(trustList);
            // The caller learns which lists the server actually filled in.
            return trustList.SpecifiedLists;
        }

        /// <summary>
        /// Registers preexisting OPC UA application with an OPC UA Global Discovery Server (GDS).
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <returns>Application name Id.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId RegisterToGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The application element is read before the connection lock, so the unregistration
            // and the new record use the same data.
            var applicationElement = this.GetApplicationElement();

            IDisposable disposable = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            using (disposable)
            {
                // Unregister
                {
                    // Failure to unregister is only traced, so RegisterToGds still registers when
                    // old entries cannot be removed. The cast assumes UAException derives from
                    // OperationException, which this code relies on for reaching InnerException.
                    Exception exception = null;
                    try
                    {
                        UnregisterFromGds(gdsEndpointDescriptor);
                    }
                    catch (UAException exception2)
                    {
                        exception = ((OperationException)exception2).InnerException;
                    }
                    TraceSource.TraceInformation("Unregistering from GDS {0} -> {1}", gdsEndpointDescriptor, exception);
                }

                // Register and return application Id
                var registrationRecord = new UAApplicationRecordDataType(applicationElement);
                // This call records the new id in ApplicationState and keeps the record as the
                // current one.
                return InternalRegisterToGds(gdsEndpointDescriptor, registrationRecord);
            }
        }

        /// <summary>
        /// Revokes own OPC UA certificates, or certificate packs, that match specified subject name pattern and
        /// are within the supported certificate group.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <param name="certificateSubIdPattern">Pattern for application certificate sub-ids.</param>
        /// <param name="certificateTypeId">Certificate type Id to revoke, or null for all supported certificate types.</param>
        /// <returns>Number of own certificates revoked.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="gdsEndpointDescriptor"/> or <paramref name="certificateSubIdPattern"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public int RevokeOwnCertificatesOrCertificatePack([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] string certificateSubIdPattern, UANodeId certificateTypeId)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(certificateSubIdPattern, nameof(certificateSubIdPattern));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            var ownCertificatesRevokedCount = 0;
            // A null type id expands to every type of the pack. A specific id gives a list with
            // that id only.
            var certificateTypeIdList = this.GetCertificateTypeIdList(certificateTypeId);
            // Sub-ids are resolved once and reused for every certificate type.
            var certificateSubIdList = ListCertificateSubIds(certificateSubIdPattern);
            var exceptionList = new List<Exception>();
            foreach (var certificateTypeIdElement in certificateTypeIdList)
            {
                Exception exception = RevokeOwnCertificates(gdsEndpointDescriptor, certificateTypeIdElement,
                    certificateSubIdList, false, out var partialOwnCertificatesRevokedCount);
                // Counts are added up across types and sub-ids, so revoking a pack of three types
                // under one sub-id can return 3.
                ownCertificatesRevokedCount += partialOwnCertificatesRevokedCount;
                if (exception is not null)
                    exceptionList.Add(exception);
            }

            {
                // All failures are reported together after every revocation has been attempted.
                // Revocations that succeeded are not rolled back.
                Exception exception = ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
                if (exception is not null)
                    throw UAException.Create(exception);
            }

            return ownCertificatesRevokedCount;
        }

        /// <summary>
        /// Unregisters the OPC UA application from an OPC UA Global Discovery Server (GDS).
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <exception cref="ArgumentNullException"><paramref name="gdsEndpointDescriptor"/> is a null reference.</exception>
        /// <exception cref="ObjectDisposedException">The instance has been disposed.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void UnregisterFromGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The current record is cleared first, so even a partly failed unregistration leaves
            // no cached record suggesting the registration is still valid.
            SetCurrentApplicationRecord(null);
            var applicationElement = this.GetApplicationElement();
            // Every registration with this application URI is removed, including ones made by
            // other instances that share the URI.
            UnregisterAllPreexisting(gdsEndpointDescriptor, applicationElement.ApplicationUriString);
        }

        /// <summary>
        /// Updates the OPC UA application's registration with an OPC UA Global Discovery Server (GDS).
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <returns>Application name Id.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        /// <remarks>
        /// If the application has not been registered before and no registration is christened by automatic
        /// detection, it will be registered.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId UpdateGdsRegistration([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            try
            {
                // The flag is thread-static, so it marks only this thread's call chain. Nested
                // code on this thread can test it. The finally clears it even on failure. A nested
                // UpdateGdsRegistration on the same thread would clear it early for the outer
                // call.
                InUpdateGdsRegistration = true;
                return UpdateGdsRegistrationCore(gdsEndpointDescriptor);
            }
            finally
            {
                InUpdateGdsRegistration = false;
            }
        }

        #endregion

        #region Methods that are specific to the COM API

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._EasyUAClientServerApplication.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        BriviNex.EasyOpc.UA.ComTypes._StringUANodeIdReadOnlyDictionary ComTypes._EasyUAClientServerApplication.ApplicationIdDictionary => ApplicationState.ApplicationIdDictionary;

        [ThrowsNothing]
        object ComTypes._EasyUAClientServerApplication.GetServiceByName(string serviceTypeName)
            => ((IServiceProvider)this).GetServiceByName(serviceTypeName ?? "");

        Type ComTypes._EasyUAClientServerApplication.GetType() => base.GetType();

        [Throws(typeof(Exception))]
        bool ComTypes._EasyUAClientServerApplication.AssureOwnCertificatePack()
        {
            try { return this.AssureOwnCertificatePack(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        bool ComTypes._EasyUAClientServerApplication.AssureOwnCertificateOrCertificatePack(object assureCertificateArguments)
        {
            Always.RequiresNotNull(assureCertificateArguments, nameof(assureCertificateArguments));
            try { return this.AssureOwnCertificateOrCertificatePack((UAAssureCertificateArguments)assureCertificateArguments); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.AssureOwnTrustedPeersCertificatePack()
        {
            try { this.AssureOwnTrustedPeersCertificatePack(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, [NotNull] object certificateTypeId)
        {
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            try { AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId ?? "", (UANodeId)certificateTypeId); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.CreateOwnCertificatePack()
        {
            try { this.CreateOwnCertificatePack(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.CreateOwnCertificateOrCertificatePack([NotNull] object createOwnCertificateArguments)
        {
            Always.RequiresNotNull(createOwnCertificateArguments, nameof(createOwnCertificateArguments));
            try { CreateOwnCertificateOrCertificatePack((UACreateCertificateArguments)createOwnCertificateArguments); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ExportApplicationConfigurationToFile(string filePath)
        {
            try { this.ExportApplicationConfigurationToFile(filePath ?? string.Empty); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ExportOwnCertificateOrCertificatePackToFile([NotNull] object exportOwnCertificateArguments)
        {
            Always.RequiresNotNull(exportOwnCertificateArguments, nameof(exportOwnCertificateArguments));
            try { ExportOwnCertificateOrCertificatePackToFile((UAExportCertificateArguments)exportOwnCertificateArguments); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ExportRegisteredApplicationToFile(string filePath)
        {
            try { this.ExportRegisteredApplicationToFile(filePath ?? string.Empty); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ExportSecuredApplicationToFile(string filePath)
        {
            try { this.ExportSecuredApplicationToFile(filePath ?? string.Empty); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        BriviNex.EasyOpc.UA.ComTypes._UANodeIdUAApplicationElementReadOnlyDictionary ComTypes._EasyUAClientServerApplication.FindGdsRegistrations([NotNull] object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { return InternalFindGdsRegistrations((UAEndpointDescriptor)gdsEndpointDescriptor); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes._PkiCertificate ComTypes._EasyUAClientServerApplication.FindOwnCertificate(string certificateSubId, [NotNull] object certificateTypeId)
        {
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            try { return (BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes._PkiCertificate)FindOwnCertificate(certificateSubId ?? "", (UANodeId)certificateTypeId); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        UAApplicationElement ComTypes._EasyUAClientServerApplication.GetApplicationElement()
        {
            try { return this.GetApplicationElement(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        UANodeId ComTypes._EasyUAClientServerApplication.GetApplicationId([NotNull] object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { return this.GetApplicationId((UAEndpointDescriptor)gdsEndpointDescriptor); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        string ComTypes._EasyUAClientServerApplication.GetCertificateSubjectName(string certificateSubId)
        {
            try { return GetCertificateSubjectName(certificateSubId ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        BriviNex.BaseLib.Collections.Specialized.ComTypes._StringStringDictionary ComTypes._EasyUAClientServerApplication.GetCertificateSubjectNameDictionary()
        {
            try { return new StringStringDictionary(this.GetCertificateSubjectNameDictionary()); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        UAApplicationManifest ComTypes._EasyUAClientServerApplication.GetEffectiveApplicationManifest()
        {
            try { return new UAApplicationManifest(GetEffectiveApplicationManifest()); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        StringCollection ComTypes._EasyUAClientServerApplication.GetEffectiveHostNames(object hostNames)
        {
            try { return GetEffectiveHostNames((StringCollection)hostNames); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        ComTypes._UANodeIdPkiCertificateReadOnlyDictionary ComTypes._EasyUAClientServerApplication.GetOwnCertificatePack(string certificateSubId, bool allowIncomplete)
        {
            try { return this.GetOwnCertificatePack(certificateSubId ?? "", allowIncomplete); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        float ComTypes._EasyUAClientServerApplication.GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            try { return GetPrivateKeyPasswordStrength(certificateSubId ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        bool ComTypes._EasyUAClientServerApplication.HasOwnCertificatePack()
        {
            try { return this.HasOwnCertificatePack(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        bool ComTypes._EasyUAClientServerApplication.HasOwnCertificateOrCertificatePack(string certificateSubId, [NotNull] object certificateTypeId)
        {
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            try { return this.HasOwnCertificateOrCertificatePack(certificateSubId ?? "", (UANodeId)certificateTypeId); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        bool ComTypes._EasyUAClientServerApplication.HasPrivateKeyPassword(string certificateSubId)
        {
            try { return this.HasPrivateKeyPassword(certificateSubId ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ImportOwnCertificateOrCertificatePackFromFile([NotNull] object importOwnCertificateArguments)
        {
            Always.RequiresNotNull(importOwnCertificateArguments, nameof(importOwnCertificateArguments));
            try { ImportOwnCertificateOrCertificatePackFromFile((UAImportCertificateArguments)importOwnCertificateArguments); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        StringSet ComTypes._EasyUAClientServerApplication.ListCertificateSubIds(string certificateSubIdPattern)
        {
            try { return ListCertificateSubIds(certificateSubIdPattern ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        UACertificateTypeElementCollection ComTypes._EasyUAClientServerApplication.ListCertificateTypeElements(
            object gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            try { return ListCertificateTypeElements((UAEndpointDescriptor)gdsEndpointDescriptor, applicationStoreKind); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        ComTypes._UANodeIdPkiCertificateReadOnlyDictionary ComTypes._EasyUAClientServerApplication.ObtainNewCertificateOrCertificatePack(object arguments)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));
            try { return this.ObtainNewCertificateOrCertificatePack((UAObtainCertificateArguments)arguments); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        ComTypes._UANodeIdPkiCertificateReadOnlyDictionary ComTypes._EasyUAClientServerApplication.ObtainNewCertificatePack(object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { return this.ObtainNewCertificatePack((UAEndpointDescriptor)gdsEndpointDescriptor); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        bool ComTypes._EasyUAClientServerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, object certificateTypeId, string newPrivateKeyPassword)
        {
            try { return ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId ?? "", (UANodeId)certificateTypeId, newPrivateKeyPassword ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ProtectOwnCertificatePack(string newPrivateKeyPassword)
        {
            try { this.ProtectOwnCertificatePack(newPrivateKeyPassword ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        UATrustListMasks ComTypes._EasyUAClientServerApplication.RefreshTrustLists(object gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { return RefreshTrustLists((UAEndpointDescriptor)gdsEndpointDescriptor, updateGdsRegistration); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        UANodeId ComTypes._EasyUAClientServerApplication.RegisterToGds([NotNull] object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { return RegisterToGds((UAEndpointDescriptor)gdsEndpointDescriptor); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.RemoveOwnCertificatePack()
        {
            try { this.RemoveOwnCertificatePack(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        int ComTypes._EasyUAClientServerApplication.RemoveOwnCertificatesOrCertificatePack(
            string certificateSubIdPattern, object certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
        {
            try { return RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern ?? "",
                (UANodeId)certificateTypeId, mustExist, updateTrustedPeerCertificates); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.RemovePrivateKeyPassword(string certificateSubId)
        {
            try { RemovePrivateKeyPassword(certificateSubId ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        int ComTypes._EasyUAClientServerApplication.RevokeOwnCertificatesOrCertificatePack(
            [NotNull] object gdsEndpointDescriptor, string certificateSubIdPattern, object certificateTypeId)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { return RevokeOwnCertificatesOrCertificatePack((UAEndpointDescriptor)gdsEndpointDescriptor, certificateSubIdPattern ?? "", (UANodeId)certificateTypeId); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            try { SetPrivateKeyPassword(certificateSubId ?? "", privateKeyPassword ?? ""); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.UnregisterFromGds([NotNull] object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { UnregisterFromGds((UAEndpointDescriptor)gdsEndpointDescriptor); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.UnprotectOwnCertificatePack()
        {
            try { this.UnprotectOwnCertificatePack(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        UANodeId ComTypes._EasyUAClientServerApplication.UpdateGdsRegistration([NotNull] object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try { return UpdateGdsRegistration((UAEndpointDescriptor)gdsEndpointDescriptor); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ValidateOwnCertificatePack()
        {
            try { this.ValidateOwnCertificatePack(); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        [Throws(typeof(Exception))]
        void ComTypes._EasyUAClientServerApplication.ValidateOwnCertificateOrCertificatePack(object certificateGenerationArguments)
        {
            Always.RequiresNotNull(certificateGenerationArguments, nameof(certificateGenerationArguments));
            try { ValidateOwnCertificateOrCertificatePack((UAValidateCertificateArguments)certificateGenerationArguments); }
            catch (OperationException exception) { throw exception.InnerException.GetBaseException(); }
        }

        #endregion

        #region Protected properties and methods

        /// <summary>
        /// Gets the application state.
        /// </summary>
        [NotNull]
        protected abstract UAApplicationState ApplicationState { [ThrowsNothing] get; }

        /// <summary>
        /// Determines whether the application supports creating certificate signing requests.
        /// </summary>
        protected abstract bool SupportsCreatingCsr { [ThrowsNothing] get; }

        /// <summary>
        /// Gets the client connection control.
        /// </summary>
        [CanBeNull]
        protected IEasyUAClientConnectionControl ClientConnectionControl => _clientConnectionControl;

        /// <summary>
        /// Gets OPC UA Certificate Management Client.
        /// </summary>
        [NotNull]
        protected IEasyUACertificateManagementClient CertificateManagementClient => _certificateManagementClient;

        /// <summary>
        /// Gets OPC UA client.
        /// </summary>
        [NotNull]
        protected IEasyUAClient Client => _client;

        /// <summary>
        /// Gets OPC UA Global Discovery Client.
        /// </summary>
        [NotNull]
        protected IEasyUAGlobalDiscoveryClient GlobalDiscoveryClient => _globalDiscoveryClient;

        /// <summary>
        /// Gets OPC UA File Transfer Client.
        /// </summary>
        [NotNull]
        protected IEasyUAFileTransferClient FileTransferClient => _fileTransferClient;

        /// <summary>
        /// Adds the certificates and CRLs from the given trust list to the certificate stores.
        /// </summary>
        /// <param name="trustList"></param>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(UAException))]
        protected abstract void AddTrustList([NotNull] Gds.Internal.UATrustListDataType trustList);

        /// <summary>
        /// Converts the serialized trust list to the class structure.
        /// </summary>
        /// <param name="stream">serialized trust list</param>
        /// <returns>The deserialized trust list object</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [CanBeNull, Throws(typeof(UAException))]
        protected abstract Gds.Internal.UATrustListDataType BinaryDecodeTrustList([NotNull] Stream stream);

        /// <summary>
        /// Creates the certificate signing request with given parameters.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <param name="privateKeyFileName">The private key file name.</param>
        /// <param name="filePrivateKeyPassword">The file private key password.</param>
        /// <param name="oldPrivateKeyPassword">The old apllication instance private key password.</param>
        /// <param name="domainNames">A collection of host names for the application instance.</param>
        /// <returns>
        /// Created certificate signing request.
        /// </returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull, Throws(typeof(UAException))]
        protected abstract byte[] CreateCsr([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
            [NotNull] string privateKeyFileName, [NotNull] string filePrivateKeyPassword, [NotNull] string oldPrivateKeyPassword,
            [NotNull] IEnumerable<string> domainNames);

        /// <summary>
        /// Finds private key of own OPC UA certificate.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <param name="privateKeyPassword">The private key password.</param>
        /// <returns>Found certificate, or null if none was found.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [CanBeNull, Throws(typeof(UAException))]
        protected abstract IPkiCertificate FindOwnCertificatePrivateKey([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [NotNull] string privateKeyPassword);

        /// <summary>
        /// Gets the client configuration.
        /// </summary>
        /// <returns>Client configuration object of appropriate type.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull, Throws(typeof(UAException))]
        protected abstract object GetApplicationConfiguration();

        /// <summary>
        /// Gets the client configuration Gds.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <returns>Gds client configuration object of appropriate type.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull, Throws(typeof(UAException))]
        [CLSCompliant(false)]
        protected abstract RegisteredApplication GetRegisteredApplication([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId);

        /// <summary>
        /// Gets the secured application.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <returns>Secured application object of appropriate type.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull, Throws(typeof(UAException))]
        protected abstract object GetSecuredApplication([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId);

        /// <summary>
        /// Sets the application certificate.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <param name="pkiCertificate">The certificate to be set.</param>
        /// <param name="privateKeyFormat">Private key format.</param>
        /// <param name="formattedPrivateKey">Formatted private key data.</param>
        /// <param name="oldPrivateKeyPassword">The old application instance private key password.</param>
        /// <param name="newPrivateKeyPassword">The new application instance private key password, or null to keep using old password.</param>
        /// <param name="updateTrustedPeerCertificates">Whether to update trusted peer certificates.</param>
        /// <param name="allowSubjectNameRemapping">Whether to allow subject name remapping.</param>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(UAException))]
        protected abstract void SetOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
            [NotNull] IPkiCertificate pkiCertificate, [NotNull] string privateKeyFormat, [CanBeNull] byte[] formattedPrivateKey,
            [NotNull] string oldPrivateKeyPassword, [NotNull] string newPrivateKeyPassword,
            bool updateTrustedPeerCertificates, bool allowSubjectNameRemapping);

        /// <summary>
        /// Obtains the private key password for own certificate with <paramref name="certificateSubId"/> (sub-id).
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <returns>Password or null if none available.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull, Throws(typeof(UAException))]
        protected internal abstract string GetPrivateKeyPassword([NotNull] string certificateSubId);

        #endregion

        #region Private properties and methods

        /// <summary>
        /// Gets the built-in certificate type elements for the given certificate group.
        /// </summary>
        /// <param name="certificateGroupId">The certificate group Id.</param>
        /// <returns>The built-in certificate type elements; empty for an unknown certificate group.</returns>
        [ItemNotNull, NotNull]
        [ThrowsNothing]
        private static UACertificateTypeElementCollection GetBuiltInCertificateTypeElements([NotNull] UANodeId certificateGroupId)
        {
            // Entries are in parent-before-child order. Only the root ApplicationCertificateType
            // is abstract, and ListCertificateTypeElements filters it out.
            if (certificateGroupId == UACertificateGroupIds.DefaultApplicationGroup)
            {
                return new UACertificateTypeElementCollection
                {
                    new UACertificateTypeElement(UACertificateTypeIds.ApplicationCertificateType, UACertificateTypeIds.CertificateType,
                        UABrowseNames.ApplicationCertificateType.Name, true, "Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.EccApplicationCertificateType, UACertificateTypeIds.ApplicationCertificateType,
                        UABrowseNames.EccApplicationCertificateType.Name, false, "ECC Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.EccBrainpoolP256r1ApplicationCertificateType, UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccBrainpoolP256r1ApplicationCertificateType.Name, false, "ECC BrainpoolP256r1 Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.EccBrainpoolP384r1ApplicationCertificateType, UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccBrainpoolP384r1ApplicationCertificateType.Name, false, "ECC BrainpoolP384r1 Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.EccCurve25519ApplicationCertificateType, UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccCurve25519ApplicationCertificateType.Name, false, "ECC Curve25519 Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.EccCurve448ApplicationCertificateType, UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccCurve448ApplicationCertificateType.Name, false, "ECC Curve448 Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.EccNistP256ApplicationCertificateType, UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccNistP256ApplicationCertificateType.Name, false, "ECC NistP256 Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.EccNistP384ApplicationCertificateType, UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccNistP384ApplicationCertificateType.Name, false, "ECC NistP384 Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.RsaMinApplicationCertificateType, UACertificateTypeIds.ApplicationCertificateType,
                        UABrowseNames.RsaMinApplicationCertificateType.Name, false, "RSA Minimum Application Certificate Type"),
                    new UACertificateTypeElement(UACertificateTypeIds.RsaSha256ApplicationCertificateType, UACertificateTypeIds.ApplicationCertificateType,
                        UABrowseNames.RsaSha256ApplicationCertificateType.Name, false, "RSA SHA256 Application Certificate Type"),
                };
            }

            if (certificateGroupId == UACertificateGroupIds.DefaultHttpsGroup)
            {
                return new UACertificateTypeElementCollection
                {
                    new UACertificateTypeElement(UACertificateTypeIds.HttpsCertificateType, UACertificateTypeIds.CertificateType,
                        UABrowseNames.HttpsCertificateType.Name, false, "HTTPS Certificate Type"),
                };
            }

            // An unknown group yields an empty list, not an error.
            return new UACertificateTypeElementCollection();
        }

        /// <summary>
        /// Gets whether a private key for our own certificate can be found without any additional action.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <param name="privateKeyPassword">The private key password.</param>
        /// <returns>True when the key can be found, false otherwise.</returns>
        [ThrowsNothing]
        private bool CanFindOwnCertificatePrivateKey([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [NotNull] string privateKeyPassword)
            => ValueResult.PerformOperation(() => FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, privateKeyPassword)) is var result
               && result.Succeeded && result.Value != null;

        /// <summary>
        /// Gets the background worker for obtaining of a new certificate.
        /// </summary>
        [NotNull]
        [Throws(typeof(InvalidOperationException))]
        private ObtainNewCertificateBackgroundWorker GetObtainNewCertificateBackgroundWorker([NotNull] IAsyncResult asyncResult)
        {
            // Only workers created by BeginObtainNewCertificateOrCertificatePack are accepted. An
            // IAsyncResult from any other source is rejected before any wait or cancel.
            if (asyncResult is not ObtainNewCertificateBackgroundWorker worker)
                throw (new InvalidOperationException("The IAsyncResult was not returned by the BeginObtainNewCertificateOrCertificatePack method of AbstractEasyUAClientServerApplication.")).SetErrorId("BriviNex.{012AC38B}");
            // A worker started by a different application instance is rejected too. This keeps End
            // and Cancel from acting on another instance's operation or its disposed state.
            if (worker.Application != this)
                throw (new InvalidOperationException("The IAsyncResult was not returned by this instance of AbstractEasyUAClientServerApplication.")).SetErrorId("BriviNex.{01842846}");
            return worker;
        }

        /// <summary>
        /// Retrieves the current application record.
        /// </summary>
        /// <returns>The current application record, or null if not known.</returns>
        [CanBeNull]
        [ThrowsNothing]
        private UAApplicationRecordDataType GetCurrentApplicationRecord() => _currentApplicationRecord;

        /// <summary>
        /// Gets the own certificate for a given certificate sub-id and certificate type Id.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The application certificate type Id.</param>
        /// <param name="withPrivateKey">True to get the private key in addition to the public certificate.</param>
        [NotNull]
        [Throws(typeof(UAException))]
        private IPkiCertificate GetOwnCertificate([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, bool withPrivateKey)
        {
            // The public certificate alone needs no password.
            if (!withPrivateKey)
                return this.GetOwnCertificate(certificateSubId, certificateTypeId);

            // Private key password handling
            return GetOwnCertificatePrivateKey(certificateSubId, certificateTypeId);
        }

        /// <summary>
        /// Gets the private key of own certificate with <paramref name="certificateSubId"/> (sub-id).
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <returns>Own certificate with private key.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull, Throws(typeof(UAException))]
        private IPkiCertificate GetOwnCertificatePrivateKey([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
        {
            // The stored password is used. The caller has no way to give a different one when
            // exporting.
            string privateKeyPassword = GetPrivateKeyPassword(certificateSubId);

            IPkiCertificate pkiCertificate = FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, privateKeyPassword);
            if (pkiCertificate is null)
            {
                throw UAException.Create((new CustomException("The OPC UA application has no own certificate with private key available for certificate sub-id \"" +
                    certificateSubId + "\".")).SetErrorId("BriviNex.{7B234207}"));
            }

            return pkiCertificate;
        }

        /// <summary>
        /// Finds all OPC UA applications registered with the OPC UA Global Discovery Server (GDS).
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <returns>The elements found.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(UAException))]
        [ElementsNotNull, NotNull]
        private UANodeIdUAApplicationElementDictionary InternalFindGdsRegistrations([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            var applicationElement = this.GetApplicationElement();
            UAApplicationRecordDataType[] applicationRecords =
                GlobalDiscoveryClient.FindApplications(gdsEndpointDescriptor, applicationElement.ApplicationUriString);
            var resultDictionary = new UANodeIdUAApplicationElementDictionary();
            foreach (var applicationRecord in applicationRecords)
                resultDictionary[applicationRecord.ApplicationId] = new UAApplicationElement(applicationRecord);
            return resultDictionary;
        }

        [ThrowsNothing]
        private bool GetSupportsGds()
        {
            IQueryTraits queryTraits = CertificateManagementClient.GetService<IQueryTraits>();
            // Without a trait provider, support is assumed. Support is reported as missing only
            // when a license trait is present.
            if (queryTraits is null)
                return true;

            return !queryTraits.HasTrait(typeof(LicenseException));
        }

        /// <summary>
        /// Registers the application in the Global Discovery Server (GDS),
        /// using the application registration record.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint descriptor.</param>
        /// <param name="applicationElement">Application element.</param>
        /// <returns>Application name Id.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId InternalRegisterToGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAApplicationElement applicationElement)
        {
            var registrationRecord = new UAApplicationRecordDataType(applicationElement);
            // The GDS assigns the id. The registration record initially carries none.
            var applicationId = GlobalDiscoveryClient.RegisterApplication(gdsEndpointDescriptor, registrationRecord);

            // The id is stored per GDS URL, so one application can hold different ids at different
            // GDS servers.
            ApplicationState.SetApplicationId(gdsEndpointDescriptor.UrlString, applicationId);

            // The record gets the assigned id before being cached, so it can compare equal to
            // records built from that id later.
            registrationRecord.ApplicationId = applicationId;
            // Remember it as the current good record.
            SetCurrentApplicationRecord(registrationRecord);

            return applicationId;
        }

        /// <summary>
        /// Ensures the application is registered in the Global Discovery Server (GDS),
        /// using the application registration record. Unregisters all preexisting registrations if needed.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint descriptor.</param>
        /// <param name="applicationElement">Application element.</param>
        /// <param name="oldApplicationId">Old application ID.</param>
        /// <param name="oldApplicationIdKnownGood">True when the old application ID is known to be present in the GDS.</param>
        /// <returns>Application name Id.</returns>
        /// <remarks>
        /// If the registration is not found, the application registers itself.
        /// If an existing registration is found, the application updates its own registration record.
        /// </remarks>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId InternalUpdateGdsRegistration([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAApplicationElement applicationElement, [NotNull] UANodeId oldApplicationId, bool oldApplicationIdKnownGood)
        {
            var gdsDependentLock = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            using (gdsDependentLock)
            {
                // In the current implementation we want to be deterministic and register only once from this instance.
                // So get rid of all the registrations first.
                string applicationUri = applicationElement.ApplicationUriString;
                {
                    Exception exception = null;
                    try
                    {
                        // Other registrations with this URI are removed, keeping the old id, so at
                        // most one entry for this instance remains. A failure to remove them is
                        // only traced, not thrown.
                        UnregisterAllPreexistingExcept(gdsEndpointDescriptor, applicationUri, oldApplicationId);
                    }
                    catch (UAException exception2)
                    {
                        exception = exception2.InnerException;
                    }
                    TraceSource.TraceInformation("Updating GDS registration {0}: application URI string {1}, except application ID {2} -> {3}", gdsEndpointDescriptor, applicationUri, oldApplicationId, exception);
                }

                var oldApplicationRecord = new UAApplicationRecordDataType(oldApplicationId, applicationElement);

                // Optimization: Determine whether we have reasonably good knowledge of the GDS contents.
                {
                    var currentApplicationRecord = GetCurrentApplicationRecord();
                    // The GDS call is skipped only when the id was found in the GDS during this
                    // call and the record equals the last one this instance wrote or registered.
                    // Without the known-good condition, a stale cache could hide a deleted
                    // registration.
                    if (oldApplicationIdKnownGood && oldApplicationRecord == currentApplicationRecord)
                        return oldApplicationId;
                }

                // Update
                var applicationId = UpdateInGds(gdsEndpointDescriptor, oldApplicationRecord, oldApplicationIdKnownGood);

                return applicationId;
            }
        }

        /// <summary>
        /// Ensures the application is registered in the Global Discovery Server (GDS),
        /// using the application registration record. Unregisters all preexisting registrations if needed.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint descriptor.</param>
        /// <returns>Application name Id.</returns>
        /// <remarks>
        /// The application searches for itself to see whether there is an active registration already.
        /// This is done by searching for the application URI.
        /// If it's not found then the application registers itself.
        /// If an existing application is found, the application updates its own registration record.
        /// </remarks>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId UpdateGdsRegistrationCore([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            var gdsDependentLock = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            using (gdsDependentLock)
            {
                var applicationElement = this.GetApplicationElement();

                // A known id is not trusted. False is passed because the GDS may have dropped that
                // entry.
                if (ApplicationState.TryGetApplicationId(gdsEndpointDescriptor.UrlString, out var applicationId))
                {
                    return InternalUpdateGdsRegistration(gdsEndpointDescriptor, applicationElement, applicationId, false);
                }

                TraceSource.TraceInformation("Updating GDS registration {0}: not found", gdsEndpointDescriptor);

                IReadOnlyDictionary<UANodeId, UAApplicationElement> elementDictionary = FindGdsRegistrations(gdsEndpointDescriptor);
                // Exactly one registration with this URI is adopted as ours and marked as known
                // good. None, or more than one, leads to a fresh registration below, which first
                // unregisters them all.
                if (elementDictionary.Count == 1)
                {
                    applicationId = elementDictionary.Keys.First();
                    UANodeId newApplicationId = InternalUpdateGdsRegistration(gdsEndpointDescriptor, applicationElement, applicationId, true);

                    // This records the adopted id, so later calls take the known-id path above.
                    ApplicationState.SetApplicationId(gdsEndpointDescriptor.UrlString, newApplicationId);

                    return newApplicationId;
                }

                // RegisterToGds takes the connection lock again while it is already held here.
                // This relies on the lock allowing re-entry by the same thread.
                return RegisterToGds(gdsEndpointDescriptor);
            }
        }

        /// <summary>
        /// Object invariant check.
        /// </summary>
        [UsedImplicitly, ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Sets the current application record.
        /// </summary>
        /// <param name="currentApplicationRecord">Current application record, or null if unknown.</param>
        [ThrowsNothing]
        private void SetCurrentApplicationRecord([CanBeNull] UAApplicationRecordDataType currentApplicationRecord) =>
            _currentApplicationRecord = currentApplicationRecord;

        /// <summary>
        /// Retrieves the trust list from the specified OPC UA endpoint.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint descriptor.</param>
        /// <param name="trustListDescriptor">Node descriptor to file with trust list.</param>
        /// <returns>Retrieved trust list.</returns>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull]
        [Throws(typeof(UAException))]
        private Gds.Internal.UATrustListDataType RetrieveTrustList([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeDescriptor trustListDescriptor)
        {
            Gds.Internal.UATrustListDataType trustList;
            try
            {
                // Only IOException is wrapped here. Decoding errors come from
                // BinaryDecodeTrustList as UAException already.
                using (Stream trustListStream = FileTransferClient.OpenStream(gdsEndpointDescriptor, trustListDescriptor))
                {
                    trustList = BinaryDecodeTrustList(trustListStream);
                }
            }
            catch (IOException exception)
            {
                throw UAException.Create(exception);
            }
            return trustList;
        }

        /// <summary>
        /// Revokes own OPC UA certificate.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <param name="certificateSubId">Certificate sub-id.</param>
        /// <param name="certificateTypeId">Application certificate type Id.</param>
        /// <param name="force">True to force revocation.</param>
        /// <param name="ownCertificatesRevokedCount">Receives number of revoked certificates. Normally 0 or 1, but the method
        /// does not enforce uniqueness because of possible GDS misuse by a malicious actor.</param>
        /// <returns>Exception, or null if none.</returns>
        [CanBeNull, ThrowsNothing]
        private Exception RevokeOwnCertificate([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, bool force, out int ownCertificatesRevokedCount)
        {
            IPkiCertificate pkiCertificate;

            ownCertificatesRevokedCount = 0;

            // Work
            string endpointUrlString = gdsEndpointDescriptor.UrlString;
            // Revocation needs the application id recorded for this GDS URL. Without a
            // registration, the error is returned, not thrown, so the caller can keep going with
            // the other sub-ids.
            if (!ApplicationIdDictionary.TryGetValue(endpointUrlString, out var applicationId))
            {
                return (new CustomException("The OPC UA application is not registered with Global Discovery Server URL \"" +
                    endpointUrlString + "\".")).SetErrorId("BriviNex.{D67CA484}");
            }

            try
            {
                pkiCertificate = this.GetOwnCertificate(certificateSubId, certificateTypeId);
            }
            catch (UAException exception)
            {
                // The inner exception is returned so the collected list holds underlying causes,
                // not UAException wrappers. The caller wraps it once, at the end.
                return exception.InnerException;
            }

            byte[] rawCertData = null;
            {
                // Reading the raw data can fail with cryptographic errors. This turns such a
                // failure into a returned exception, in keeping with this method's rule of never
                // throwing.
                Exception exception = CryptographyUtilities.TryCryptographicAction(() => { rawCertData = pkiCertificate.GetRawCertData(); });
                if (exception is not null)
                    return exception;
            }

            // If not forced, we check the status first by asking CM and also by checking our own knowledge about it.
            if (!force)
            {
                try
                {
                    this.CertificateManagementClient.CheckRevocationStatus(gdsEndpointDescriptor,
                        rawCertData, out UAStatusCode statusCode, out _);
                    // Only this exact status code counts as already revoked. Any other status
                    // falls through to an actual revocation request.
                    if ((int)statusCode.CodeBits == 0x801D)
                    {
                        // We say something was revoked, if we got a positive "revoked" answer. If the answer was unknown (probably ignore), then we leave the count as zero.
                        ownCertificatesRevokedCount = 1;
                        return null;
                    }
                }
                catch (UAException)
                {
                    // Well, we perhaps cannot determine, so we don't just return; we attempt to revoke.
                }
            }

            try
            {
                // In the non-forced path, revocation is reached when the status was not "revoked"
                // or could not be read.
                this.CertificateManagementClient.RevokeCertificate(gdsEndpointDescriptor, applicationId, rawCertData);
            }
            catch (UAException exception)
            {
                return exception.InnerException;
            }

            ownCertificatesRevokedCount = 1;
            return null;
        }

        /// <summary>
        /// Revokes own OPC UA certificates, or certificate packs, that match specified subject name pattern and
        /// are within the supported certificate group.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint to use.</param>
        /// <param name="certificateTypeId">Application certificate type Id.</param>
        /// <param name="certificateSubIdSet">Own certificate subject names to revoke.</param>
        /// <param name="force">True to force revocation.</param>
        /// <param name="ownCertificatesRevokedCount">Receives number of revoked certificates/packs. Normally 0 or 1, but the method
        /// does not enforce uniqueness because of possible GDS misuse by a malicious actor.</param>
        /// <returns>Exceptions.</returns>
        [CanBeNull, ThrowsNothing]
        private Exception RevokeOwnCertificates([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UANodeId certificateTypeId, [NotNull, ItemNotNull] StringSet certificateSubIdSet,
            bool force, out int ownCertificatesRevokedCount)
        {
            ownCertificatesRevokedCount = 0;
            var exceptionList = new List<Exception>();
            foreach (string certificateSubId in certificateSubIdSet)
            {
                Exception exception = RevokeOwnCertificate(gdsEndpointDescriptor, certificateSubId,
                    certificateTypeId, force, out var partialOwnCertificatesRevokedCount);
                ownCertificatesRevokedCount += partialOwnCertificatesRevokedCount;
                if (exception is not null)
                    exceptionList.Add(exception);
            }

            // Zero failures give null, one gives that exception, and several are combined into an
            // aggregate. A failed sub-id does not stop the others from being revoked.
            return ExceptionUtilities.NoneOrSingleOrAggregate(exceptionList);
        }

        /// <summary>
        /// Determines whether presence of own certificate, or certificate pack, should be assured before the request.
        /// </summary>
        /// <param name="arguments">Obtain new certificate arguments.</param>
        /// <returns>True if presence of own certificate, or certificate pack, should be assured, false otherwise.</returns>
        [ThrowsNothing]
        private bool ShouldAssureOwnCertificateOrCertificatePack([NotNull] UAObtainCertificateArguments arguments)
        {
            // Assuring makes sense only when the existing key may be reused and a CSR can be built
            // from it.
            if (!arguments.Parameters.TryReuseExistingPrivateKey)
                return false;
            if (!SupportsCreatingCsr)
                return false;
            return true;
        }

        /// <summary>
        /// Determines whether the request for new certificate should include generation of new key pair.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-id.</param>
        /// <param name="certificateTypeId">The certificate type Id.</param>
        /// <param name="parameters">Certificate request parameters.</param>
        /// <param name="oldPrivateKeyPassword">The old private key password.</param>
        /// <returns>True if a new key pair should be generated, false if existing key pair should be reused.</returns>
        [ThrowsNothing]
        private bool ShouldRequestNewKeyPair([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [NotNull] UACertificateRequestParameters parameters, [NotNull] string oldPrivateKeyPassword)
        {
            if (!parameters.TryReuseExistingPrivateKey)
                return true;
            if (!SupportsCreatingCsr)
                return true;

            // A new key pair is needed when there is no certificate to reuse.
            if (!this.CanFindOwnCertificate(certificateSubId, certificateTypeId))
                return true;

            // A private key file given by the caller replaces the stored key. The stored key is
            // then not required.
            if (string.IsNullOrEmpty(parameters.PrivateKeyFileName) && !CanFindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, oldPrivateKeyPassword))
                return true;

            return false;
        }

        /// <summary>
        /// Unregisters all preexisting registrations that match an application URI string.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint descriptor.</param>
        /// <param name="applicationUriString">Application URI string to unregister preexisting applications of.</param>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(UAException))]
        private void UnregisterAllPreexisting([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] string applicationUriString)
        {
            UnregisterAllPreexistingExcept(gdsEndpointDescriptor, applicationUriString, null);
        }

        /// <summary>
        /// Unregisters all preexisting registrations that match an application URI string.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint descriptor.</param>
        /// <param name="applicationUriString">Application URI string to unregister preexisting applications of.</param>
        /// <param name="exceptApplicationId">Optional application ID that should not be unregistered, or null if there is no such.</param>
        /// <exception cref="UAException">The operation failed.</exception>
        [Throws(typeof(UAException))]
        private void UnregisterAllPreexistingExcept([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] string applicationUriString, [CanBeNull] UANodeId exceptApplicationId)
        {
            List<Exception> exceptionList = null;
            var gdsDependentLock = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            using (gdsDependentLock)
            {
                // Distinct avoids unregistering the same id twice when the GDS returns duplicate
                // records. The id kept by exceptApplicationId is filtered out. When it is null,
                // nothing is filtered, because no record id is expected to be null.
                foreach (UANodeId applicationId in GlobalDiscoveryClient.FindApplications(gdsEndpointDescriptor, applicationUriString).Select(record => record.ApplicationId).Where(id => id != exceptApplicationId).Distinct())
                {
                    var operationResult = OperationResult.PerformOperation<UAException>(
                        () => { GlobalDiscoveryClient.UnregisterApplication(gdsEndpointDescriptor, applicationId); });
                    // Failures are collected so the remaining ids are still unregistered. They are
                    // thrown together after the loop.
                    if (!operationResult.Succeeded)
                    {
                        if (exceptionList is null)
                            exceptionList = new List<Exception>();
                        exceptionList.Add(operationResult.Exception);
                    }
                }
            }

            // Ensure application ID is removed if no longer valid. It is not if it is different from the one just to be excluded from unregistering.
            if (exceptApplicationId is null || (ApplicationState.TryGetApplicationId(gdsEndpointDescriptor.UrlString,
                out UANodeId currentApplicationId) && currentApplicationId != exceptApplicationId))
            {
                ApplicationState.RemoveApplicationId(gdsEndpointDescriptor.UrlString);
            }

            if (exceptionList != null)
            {
                throw UAException.Create(AggregateExceptionUtilities.Create(
                    exceptionList, "BriviNex.{03161BE2}"));
            }
        }

        /// <summary>
        /// Updates the application record in the OPC UA Global Discovery Server (GDS).
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Global Discovery Server (GDS) endpoint descriptor.</param>
        /// <param name="oldApplicationRecord">Old application registration record.</param>
        /// <param name="oldApplicationIdKnownGood">True when it is know that application name Id is still in the
        /// Global Discovery Server (GDS). False in case there is a risk that the name Id is not present.</param>
        /// <returns>Application name Id.</returns>
        /// <remarks>
        /// If the update fails because the registration is not found and the application name Id is not known
        /// to be good, the application registers itself.
        /// </remarks>
        /// <exception cref="UAException">The operation failed.</exception>
        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId UpdateInGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAApplicationRecordDataType oldApplicationRecord, bool oldApplicationIdKnownGood)
        {
            var gdsDependentLock = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            using (gdsDependentLock)
            {
                try
                {
                    // Always immediately try to update, without any GetApplication check first.
                    GlobalDiscoveryClient.UpdateApplication(gdsEndpointDescriptor, oldApplicationRecord);
                    // Remember it as the current good record.
                    SetCurrentApplicationRecord(oldApplicationRecord);
                    return oldApplicationRecord.ApplicationId;
                }
                catch (UAException exception)
                {
                    // Forget current application record.
                    SetCurrentApplicationRecord(null);

                    if (!oldApplicationIdKnownGood)
                    {
                        // Most likely, no entry like this in the GDS yet. So try to register.

                        // Determine which error occurred.
                        string errorId = exception.InnerException.GetErrorId();
                        // Only these two error ids lead to registering anew, and only when the old
                        // id was not known to be good. Any other error, or a failure for a
                        // known-good id, is rethrown.
                        if (errorId == "BriviNex.{B022C291}" || errorId == "BriviNex.{5216D401}")
                            return InternalRegisterToGds(gdsEndpointDescriptor, oldApplicationRecord);
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Determines whether <see cref="ApplicationIdDictionary"/> should be serialized.
        /// </summary>
        /// <returns>True when it should be serialized.</returns>
        [UsedImplicitly, ThrowsNothing] // Serialization
        private bool ShouldSerializeApplicationIdDictionary() => ApplicationIdDictionary.Count != 0;

        /// <summary>
        /// Background worker for obtaining of a new certificate.
        /// </summary>
        // Derives from BackgroundWorker so that we are freed from re-implementing the RunQorkerAsync/CancelAsync, probably not working properly,
        // as well as from having to use AsyncWaitHandle instead of our own WaitHandle.
        // Note that we limit the amount of BackgroundWorker members that are exposed to the users.
        private class ObtainNewCertificateBackgroundWorker : BackgroundWorker, IAsyncResult
        {
            /// <summary>
            /// The worker keeps a reference to its application, so End and Cancel can check
            /// ownership.
            /// </summary>
            [NotNull]
            private readonly AbstractEasyUAClientServerApplication _application;
            private ExceptionDispatchInfo _exceptionDispatchInfo;

            private UANodeIdPkiCertificateDictionary _pkiCertificateDictionary;

            private readonly object _asyncState;
            private bool _isCompleted;

            [CanBeNull]
            private readonly AsyncCallback _asyncCallback;

            [NotNull]
            private readonly ManualResetEvent _completedEvent = new ManualResetEvent(false);

            [NotNull]
            private readonly UAObtainCertificateArguments _arguments;

            [NotNull]
            private readonly ITiming _timing = SystemTiming.Instance;

            [CanBeNull]
            private readonly IProgress<string[]> _progress;

            /// <summary>
            /// Construction for the background worker.
            /// </summary>
            [ThrowsNothing]
            public ObtainNewCertificateBackgroundWorker([NotNull] AbstractEasyUAClientServerApplication application, [NotNull] UAObtainCertificateArguments arguments, [CanBeNull] AsyncCallback asyncCallback, [CanBeNull] object asyncState, [CanBeNull] IProgress<string[]> progress)
            {
                this._application = application;
                this._asyncCallback = asyncCallback;
                this._asyncState = asyncState;
                this._arguments = arguments;
                this._progress = progress;

                // Without this, CancelAsync would throw, and CancellationPending would never
                // become true.
                this.WorkerSupportsCancellation = true;

                // Handlers are attached in the constructor, before RunWorkerAsync can be called,
                // so no run can start without them.
                DoWork += OnDoWork;
                RunWorkerCompleted += OnRunWorkerCompleted;
            }

            /// <summary>
            /// Object invariant check.
            /// </summary>
            [UsedImplicitly, ThrowsNothing]
            private void ObjectInvariant()
            {
            }

            /// <summary>
            /// Processes the DoWork event.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="eventArgs"></param>
            [ThrowsNothing]
            private void OnDoWork([NotNull] object sender, [NotNull] DoWorkEventArgs eventArgs)
            {
                // Work around BackgroundWorker issue. If the Cancel flag is enabled in EventArgs now
                // (without being canceled), after the work concludes, the BackgroundWorker
                // gets a RunWorkerCompleted event with Cancelled flag set, despite not been cancelled.
                // It is avoided by initially setting the Cancel flag (while Result flag is not set).

                eventArgs.Cancel = true;
                // Result must be non-null so that the completed event carries an outcome. Cancel
                // starts as true and is cleared only at the end, after Work has either finished or
                // thrown. So the worker reports Cancelled only when Work returned false.
                eventArgs.Result = true; // Mandatory, so that the Single invocation result is propagated to EndObtainNewCertificateOrCertificatePack
                try
                {
                    var completed = Work();
                    // Returning here leaves Cancel set and PkiCertificateDictionary null. That
                    // null is how EndObtainNewCertificateOrCertificatePack recognises a
                    // cancellation.
                    if (!completed)
                        return;
                }
                catch (Exception exception)
                {
                    // Capturing instead of rethrowing keeps the original stack trace.
                    // EndObtainNewCertificateOrCertificatePack rethrows it on the caller's thread.
                    ExceptionDispatchInfo = ExceptionDispatchInfo.Capture(exception);
                }
                // This is reached both after a normal finish and after a caught exception. In both
                // cases the completion is not a cancellation. The exception, if any, travels
                // through ExceptionDispatchInfo, not through RunWorkerCompletedEventArgs.Error.
                eventArgs.Cancel = false; // Only in this case, we will emit RunWorkerCompleted without Cancelled flag set
            }

            /// <summary>
            /// Processes the RunWorkerCompleted event.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            [ThrowsNothing]
            private void OnRunWorkerCompleted([NotNull] object sender, [NotNull] RunWorkerCompletedEventArgs e)
            {
                // Note that RunWorkerCompletedEventArgs.Error is not processed on purpose (see above), to avoid errors when
                // the background thread ended up in an unhandled exception.

                IsCompleted = true;
                // The wait handle is set before the callback runs, so a callback that calls
                // EndObtainNewCertificateOrCertificatePack returns instead of waiting on itself.
                _completedEvent.Set();
                _asyncCallback?.Invoke(this);
            }

            /// <summary>
            /// Converts a distinguished name to the slash-separated form used for a new key pair request.
            /// </summary>
            /// <param name="distinguishedName">The distinguished name to convert.</param>
            /// <returns>Converted distinguished name.</returns>
            [NotNull]
            [ThrowsNothing]
            private static string ConvertDistinguishedNameToSlashSeparatedForStartNewKeyPairRequest([NotNull] string distinguishedName)
            {
                // These are the only keys supported by (current version of) the implementation.
                string[] allowedKeys = new[] {"CN", "O", "OU", "DC", "L", "S", "C"};
                // Reverse flips the parsed order before formatting with '/'. Example: "CN=App,
                // O=Org, C=US" becomes "C=US/O=Org/CN=App", if the parser returns pairs in written
                // order. Pairs with keys outside allowedKeys, or with a null key, are dropped
                // silently.
                string newDistinguishedName =
                    X500DistinguishedNameUtilities.FormatDistinguishedName(
                        X500DistinguishedNameUtilities.ParseDistinguishedName(distinguishedName)
                        .Where(pair => pair.Key is not null && allowedKeys.Contains(pair.Key)).Reverse(), '/', false);
                return newDistinguishedName;
            }

            /// <summary>
            /// The work. Will be performed in the BackgroundWorker.
            /// </summary>
            /// <returns>True when the work was finished, false when it was cancelled.</returns>
            /// <exception cref="UAException">The operation failed.</exception>
            [Throws(typeof(UAException))]
            private bool Work()
            {
                _progress?.Report("Gathering common parameters...");
                UACertificateRequestParameters requestParameters = this._arguments.Parameters;
                string certificateSubId = this._arguments.CertificateSubId;
                bool setNewPassword = this._arguments.SetNewPassword;
                // The same descriptor is used for every GDS call below, including the connection
                // lock. That lets the lock and the calls refer to one connection.
                UAEndpointDescriptor gdsEndpointDescriptor = requestParameters.GdsEndpointDescriptor.Differentiate();
                // The null domain id is passed to GetCertificateStatus and, as the certificate
                // group id, to the request calls. The CM then applies its own default group.
                UANodeId domainId = UANodeId.Null;
                UANodeId certificateTypeId = this._arguments.CertificateTypeId;
                string privateKeyFileName = requestParameters.PrivateKeyFileName;
                string filePrivateKeyPassword = requestParameters.FilePrivateKeyPassword;
                string privateKeyFormat = requestParameters.PrivateKeyFormat;
                bool updateTrustedPeerCertificates = this._arguments.UpdateTrustedPeerCertificates;
                // Read once before any certificate is replaced. The same old password is then used
                // for key reuse, CSR creation and SetOwnCertificate, for every type in the pack.
                string oldPrivateKeyPassword = _application.GetPrivateKeyPassword(certificateSubId);
                // The own certificate is assured only when an existing key may be reused and CSRs
                // can be created. Without it, ShouldRequestNewKeyPair would find no certificate
                // and always ask for a new key pair.
                bool isCert = _application.ShouldAssureOwnCertificateOrCertificatePack(this._arguments);
                StringCollection applicationDomainNames = this._arguments.HostNames;
                var clientConnectionControl = _application.ClientConnectionControl;
                // Without SetNewPassword, the new password equals the old one, so the stored key
                // keeps its protection.
                string newPrivateKeyPassword = setNewPassword ? this._arguments.NewPrivateKeyPassword : oldPrivateKeyPassword;
                // The delay sequence is created again for each certificate type, when getDelays is
                // called in the loop. Each type therefore gets its own fresh 500 ms start and its
                // own full timeout.
                Func<IEnumerable<int>> getDelays = GetDelays;
                bool forceUpdateCertificate = _arguments.ForceUpdateCertificate;

                if (isCert)
                {
                    if (certificateTypeId is null)
                    {
                        _progress?.Report("Assuring presence of instance certificate pack with sub-id \"", certificateSubId, "...");
                    }
                    else
                    {
                        _progress?.Report("Assuring presence of instance certificate with sub-id \"", certificateSubId
                            , "\" and certificate type Id ", certificateTypeId.ToString(), "...");
                    }
                    var arguments = new UAAssureCertificateArguments
                    {
                        CertificateSubId = certificateSubId,
                        CertificateTypeId = certificateTypeId,
                        Parameters = _application.CertificateGenerationParameters,
                        UpdateTrustedPeerCertificates = updateTrustedPeerCertificates,
                    };
                    // This call goes through the Safe... extension. Whether it swallows failures
                    // is decided there.
                    _application.SafeAssureOwnCertificateOrCertificatePack(arguments);
                }

                // Update the application registration in the GDS.
                UANodeId applicationId;
                HashSet<UANodeId> supportedCertificateTypeIdSet;
                {
                    // The GDS connection stays locked across the registration update and the type
                    // listing. Both then run against one session, and nested locks taken by the
                    // called methods use the same descriptor.
                    var disposable = clientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
                    using (disposable)
                    {
                        _progress?.Report("Updating application registration in the GDS...");
                        // Registration is updated before any certificate request, because the
                        // returned application id is needed for GetCertificateStatus and the
                        // request calls.
                        applicationId = _application.UpdateGdsRegistration(gdsEndpointDescriptor);
                        _progress?.Report("Retrieving available certificate types...");
                        var certificateTypeElements = _application.ListCertificateTypeElements(gdsEndpointDescriptor, PkiApplicationStoreKind.ApplicationStoreKind);
                        // Certificate types are taken from the GDS, not the built-in list, because
                        // a descriptor is passed. Only these types are requested below.
                        supportedCertificateTypeIdSet = new HashSet<UANodeId>(certificateTypeElements.Select(element => element.CertificateTypeId));
                    }
                }

                // Go though the certificate type ids for our certificate or certificate pack and decide how to obtain the new certificate.
                var certificateTypeIds = _application.GetCertificateTypeIdList(certificateTypeId);
                var pkiCertificateDictionary = new UANodeIdPkiCertificateDictionary();
                var formattedPrivateKeyDictionary = new Dictionary<UANodeId, byte[]>();
                foreach (var iterationCertificateTypeId in certificateTypeIds)
                {
                    // An unsupported type still gets a key with a null value, so the returned
                    // dictionary always holds one entry per type of the pack. The store step below
                    // skips such types, so a null value for them stays null.
                    if (!supportedCertificateTypeIdSet.Contains(iterationCertificateTypeId))
                    {
                        // Type not supported: keep the certificate Id in the list, but assign null to it
                        pkiCertificateDictionary.AddNew(iterationCertificateTypeId, null);
                        continue;
                    }
                    bool shouldRequestNewCertificate = true;
                    // With ForceUpdateCertificate, the CM status query is skipped and every
                    // supported type is requested.
                    if (!forceUpdateCertificate)
                    {
                        // We are not forced to request anyway. Check whether CM says we should
                        _progress?.Report("Getting certificate status from the CM for certificate type Id ", iterationCertificateTypeId.ToString(), "...");

                        shouldRequestNewCertificate = _application.CertificateManagementClient.GetCertificateStatus(gdsEndpointDescriptor,
                            applicationId, domainId, iterationCertificateTypeId);
                    }

                    if (shouldRequestNewCertificate)
                    {
                        // Somebody needs a new certificate

                        // Begin the request - possibly providing new parameters and/or reusing the old private key
                        bool requestNewKeyPair = _application.ShouldRequestNewKeyPair(certificateSubId, iterationCertificateTypeId, _arguments.Parameters, oldPrivateKeyPassword);
                        UANodeId requestId;
                        bool completed = WorkBeginRequest(gdsEndpointDescriptor, applicationId, domainId, iterationCertificateTypeId, certificateSubId,
                            requestNewKeyPair, applicationDomainNames, privateKeyFormat, privateKeyFileName, filePrivateKeyPassword, oldPrivateKeyPassword, newPrivateKeyPassword, out requestId);
                        if (!completed)
                            return false;

                        // Complete the request - possibly waiting until its completion
                        IPkiCertificate pkiCertificate;
                        byte[] formattedPrivateKey;
                        IPkiCertificate[] issuerPkiCertificateArray;
                        completed = WorkEndRequest(gdsEndpointDescriptor, requestId, applicationId,
                            iterationCertificateTypeId, getDelays(), requestNewKeyPair, privateKeyFormat, 1000 * 60 * 60, out pkiCertificate, out formattedPrivateKey,
                            out issuerPkiCertificateArray);
                        if (!completed)
                            return false;

                        // Store it in our local dictionary
                        pkiCertificateDictionary[iterationCertificateTypeId] = pkiCertificate;
                        formattedPrivateKeyDictionary[iterationCertificateTypeId] = formattedPrivateKey;

                        // Add all issuer certificates to the trusted issuers certificate store
                        _progress?.Report("Adding ", issuerPkiCertificateArray.Length.ToString(), " issuer certificate(s) to the trusted issuers certificate store...");
                        // Only the issuer list is marked as specified, so AddTrustList is told to
                        // handle issuer certificates only from this partial list.
                        var trustList = new Gds.Internal.UATrustListDataType { SpecifiedLists = UATrustListMasks.IssuerCertificates };
                        trustList.IssuerCertificates.AddRange(issuerPkiCertificateArray);
                        // Issuers are added as each certificate arrives, before any new
                        // certificate is stored. A later failure can therefore leave issuers added
                        // without the matching certificate.
                        _application.AddTrustList(trustList);
                    }
                    else
                    {
                        pkiCertificateDictionary.AddNew(iterationCertificateTypeId, null);
                    }
                }

                // Set everything, refresh trust lists and set the instance certificates in the store
                try
                {
                    // Events stay locked while the trust lists and all certificates of the pack
                    // are updated. Listeners then see the combined change after UnlockEvents, not
                    // one event per step.
                    _application.LockEvents();

                    _progress?.Report("Retrieving trust lists and refreshing the certificate stores...");
                    // False is passed because the registration was already updated above in this
                    // run.
                    _application.RefreshTrustLists(gdsEndpointDescriptor, false);
                    foreach (var iterationCertificateTypeId in certificateTypeIds)
                    {
                        if (supportedCertificateTypeIdSet.Contains(iterationCertificateTypeId))
                        {
                            // A null value here means the CM reported no update was needed for
                            // this type.
                            var iterationPkiCertificate = pkiCertificateDictionary[iterationCertificateTypeId];
                            if (iterationPkiCertificate is null)
                            {
                                // If another actor requested this specific type of certificates to be updated, get it here (not mandatory)
                                iterationPkiCertificate = this._application.GetOwnCertificate(certificateSubId, iterationCertificateTypeId, false);
                                pkiCertificateDictionary[iterationCertificateTypeId] = iterationPkiCertificate;
                            }
                            else
                            {
                                // Instance certificate, put all new stuff to the store
                                _progress?.Report("Setting application instance certificate with sub-id \"", certificateSubId
                                    , "\" and certificate type Id ", iterationCertificateTypeId.ToString(), " in the application certificate store...");

                                // The last argument, true, allows subject name remapping for
                                // certificates issued by the CM. An import from file passes false.
                                _application.SetOwnCertificate(certificateSubId, iterationCertificateTypeId, iterationPkiCertificate, privateKeyFormat, formattedPrivateKeyDictionary[iterationCertificateTypeId], oldPrivateKeyPassword,
                                    newPrivateKeyPassword, updateTrustedPeerCertificates, true);
                            }
                        }
                    }
                }
                finally
                {
                    // UnlockEvents can throw InvalidOperationException. From a finally block, that
                    // would replace any exception thrown inside the try.
                    _application.UnlockEvents();
                }

                if (certificateTypeId is null)
                {
                    _progress?.Report("Obtaining new certificate pack with sub-id \"", certificateSubId, "\" complete");
                }
                else
                {
                    _progress?.Report("Obtaining new certificate with sub-id \"", certificateSubId, "\" and certificate type Id "
                        , certificateTypeId.ToString(), " complete");
                }

                // This is assigned only after everything has succeeded. A failure anywhere above
                // leaves it null, with the exception captured by OnDoWork.
                PkiCertificateDictionary = pkiCertificateDictionary;
                return true;
            }

            /// <summary>
            /// The work that begins the request for new certificate.
            /// </summary>
            /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
            /// <param name="applicationId">Application name Id.</param>
            /// <param name="certificateGroupId">Certificate group Id.</param>
            /// <param name="certificateTypeId">Certificate type Id.</param>
            /// <param name="certificateSubId">Certificate sub-name.</param>
            /// <param name="requestNewKeyPair">True to request new key pair.</param>
            /// <param name="domainNames">The domain names applying to subject alternative name.</param>
            /// <param name="privateKeyFormat">Requested new private key format.</param>
            /// <param name="privateKeyFileName">The private key file name.</param>
            /// <param name="filePrivateKeyPassword">The file private key password.</param>
            /// <param name="oldPrivateKeyPassword">Old application instance private key password.</param>
            /// <param name="newPrivateKeyPassword"></param>
            /// <param name="requestId">Request id.</param>
            /// <exception cref="UAException">The operation failed with corresponding exception.</exception>
            /// <returns>True if the work was completed, false if it was cancelled.</returns>
            [Throws(typeof(UAException))]
            [SuppressMessage("ReSharper", "UnusedParameter.Local"), SuppressMessage("ReSharper", "UnusedVariable")]
            private bool WorkBeginRequest([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
                [NotNull] UANodeId certificateGroupId, [NotNull] UANodeId certificateTypeId, [NotNull] string certificateSubId,
                bool requestNewKeyPair, [NotNull] IEnumerable<string> domainNames,
                [NotNull] string privateKeyFormat, [NotNull] string privateKeyFileName, [NotNull] string filePrivateKeyPassword,
                [NotNull] string oldPrivateKeyPassword, [NotNull] string newPrivateKeyPassword, [CanBeNull] out UANodeId requestId)
            {
                if (requestNewKeyPair)
                {
                    _progress?.Report("Gathering parameters for new key pair request...");
                    string distinguishedName = this._application.GetCertificateSubjectName(certificateSubId);
                    // The CM receives the subject in slash-separated form with only the allowed
                    // keys. The progress message still shows the original distinguished name.
                    string c3SubjectName = ConvertDistinguishedNameToSlashSeparatedForStartNewKeyPairRequest(distinguishedName);
                    _progress?.Report("Starting a request for a new certificate with certificate type Id ", certificateTypeId.ToString(), ", subject name \"",
                        distinguishedName, "\" and private key in format \"", privateKeyFormat, "\"...");
                    requestId = this._application.CertificateManagementClient.StartNewKeyPairRequest(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId,
                        c3SubjectName, domainNames, privateKeyFormat, newPrivateKeyPassword);
                    // Even when the operation is cancellable, we now need to move forward and eat the result because our protocol with CM is now in the middle of the action
                    if (CancellationPending)
                        return false;
                }
                else
                {

                    if (string.IsNullOrEmpty(privateKeyFileName))
                    {
                        _progress?.Report("Creating certificate signing request for certificate type Id ", certificateTypeId.ToString(), " using an existing certificate...");
                    }
                    else
                    {
                        _progress?.Report("Creating certificate signing request for certificate type Id ", certificateTypeId.ToString(), " using private key file...");
                    }
                    byte[] csrData = _application.CreateCsr(certificateSubId, certificateTypeId,
                        privateKeyFileName, filePrivateKeyPassword, oldPrivateKeyPassword, domainNames);
                    _progress?.Report("Starting signing request with an existing private key for certificate type Id ", certificateTypeId.ToString(), "...");
                    requestId = this._application.CertificateManagementClient.StartSigningRequest(gdsEndpointDescriptor,
                        applicationId, certificateGroupId, certificateTypeId, csrData);
                    // Even when the operation is cancellable, we now need to move forward and eat the result because our protocol with CM is now in the middle of the action
                    if (CancellationPending)
                        return false;
                }
                return true;
            }

            /// <summary>
            /// The work that finishes a request for a new certificate previously started via WorkBeginRequest.
            /// </summary>
            /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
            /// <param name="requestId">Request id.</param>
            /// <param name="applicationId">Application name Id.</param>
            /// <param name="certificateTypeId">Certificate type Id.</param>
            /// <param name="delays">A sequence of time delay intervals specified in milliseconds, for the purpose of periodical polling with timeout.</param>
            /// <param name="requestNewKeyPair">True to request new key pair.</param>
            /// <param name="privateKeyFormat">Requested new private key format.</param>
            /// <param name="millisecondsTimeout">A number of milliseconds to wait for completion, or -1 to wait indefinitely.</param>
            /// <param name="pkiCertificate">PKI certificate or null if not present.</param>
            /// <param name="formattedPrivateKey">Formatted private key or null if not present.</param>
            /// <param name="issuerPkiCertificateArray">An array of PKI certificates of issuers, or null if not present.</param>
            [Throws(typeof(UAException))]
            private bool WorkEndRequest([NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
                [NotNull] UANodeId requestId, [NotNull] UANodeId applicationId, [NotNull] UANodeId certificateTypeId,
                [NotNull, InstantHandle] IEnumerable<int> delays,
                bool requestNewKeyPair, [NotNull] string privateKeyFormat, int millisecondsTimeout,
                [CanBeNull] out IPkiCertificate pkiCertificate,
                [CanBeNull] out byte[] formattedPrivateKey,
                [CanBeNull, ItemNotNull] out IPkiCertificate[] issuerPkiCertificateArray)
            {
                // EndAfter ends the delay sequence once millisecondsTimeout has elapsed on
                // _timing. When MoveNext then returns false, the loop below turns that into a
                // TimeoutException. With the one-hour timeout passed by Work, and delays of 500
                // then 2000 ms, there are roughly 1 + 1800 polls before the timeout.
                var delaysWithTimeout = delays.EndAfter(_timing, millisecondsTimeout);

                // This is the reference point for the elapsed time in the progress text. It is not
                // used for the timeout itself, which EndAfter enforces.
                long firstWaitStartTime = _timing.GetTickCount64();

                pkiCertificate = null;
                formattedPrivateKey = null;
                issuerPkiCertificateArray = null;
                using var delaysWithTimeoutEnumerator = delaysWithTimeout.GetEnumerator();
                {
                    int iteration = 0;
                    while (true)
                    {
                        var moveNextResult = delaysWithTimeoutEnumerator.MoveNext();
                        if (!moveNextResult)
                        {
                            // The delay sequence has run out, meaning millisecondsTimeout has
                            // elapsed without a finished request.
                            throw UAException.Create((new TimeoutException("The time alloted for obtaining a new OPC UA application certificate has expired.")).SetErrorId("BriviNex.{080FE02F}"));
                        }
                        iteration++;
                        long thisWaitStartTime = _timing.GetTickCount64();
                        int spinSleepTimeout = delaysWithTimeoutEnumerator.Current;
                        _progress?.Report("[", TimeSpan.FromMilliseconds(thisWaitStartTime - firstWaitStartTime).TruncateToSeconds().ToString(), "/",
                            TimeSpan.FromMilliseconds(millisecondsTimeout).ToString(), "] Waiting for next check (certificate type Id ", certificateTypeId.ToString(),
                            ", attempt ", iteration.ToString(), ")...");
                        // The sleep ends early when cancellation is requested. A false result
                        // means cancelled, and the request already started on the CM is then left
                        // unfinished.
                        var spinSleepResult = ThreadUtilities.SpinSleepUntil(() => CancellationPending, spinSleepTimeout);
                        if (!spinSleepResult)
                            return false;
                        long nextCheckTickCount64 = _timing.GetTickCount64();
                        _progress?.Report("[", TimeSpan.FromMilliseconds(nextCheckTickCount64 - firstWaitStartTime).TruncateToSeconds().ToString(), "/",
                            TimeSpan.FromMilliseconds(millisecondsTimeout).ToString(), "] Checking whether the certificate request is finished (certificate type Id ",
                            certificateTypeId.ToString(), ", attempt ", iteration.ToString(), ")...");
                        try
                        {
                            // A successful call fills all three out values, and the loop ends
                            // below. While polling, earlier failed attempts leave the out values
                            // as set above.
                            this._application.CertificateManagementClient.FinishRequest(gdsEndpointDescriptor, applicationId, requestId,
                                out pkiCertificate, out formattedPrivateKey, out issuerPkiCertificateArray);
                        }
                        catch (UAException exception)
                        {
                            Exception innerException = exception.InnerException;
                            if (innerException is UAServiceException serviceException)
                            {
                                // A BadNothingToDo result means the CM has not finished the
                                // request yet. This is the only service result that continues
                                // polling. Every other result is rethrown below.
                                if ((UACodeBits)serviceException.ServiceResult == UACodeBits.BadNothingToDo)
                                {
                                    // The request has not been processed yet, keep polling
                                    if (CancellationPending)
                                        return false;
                                    continue;
                                }
                                else if (innerException is UACallServiceException callServiceException)
                                {
                                    switch ((UACodeBits)callServiceException.ServiceResult)
                                    {
                                        case UACodeBits.BadConfigurationError:
                                            // The extra detail is added only when a new key pair
                                            // was asked for in a format outside the standard set.
                                            // For a signing request, the private key format plays
                                            // no part in the request.
                                            if (requestNewKeyPair && !UAApplicationUtilities.IsStandardPrivateKeyFormat(privateKeyFormat))
                                            {
                                                // Most likely the requested private key format is not supported
                                                callServiceException.AddDetail("The private key format specified (\"" + privateKeyFormat + "\") is not among the formats always supported by the standard (\"PEM\", \"PFX\").");
                                            }
                                            break;
                                        case UACodeBits.BadInvalidArgument:
                                            // Add the identifiers, to help diagnose the rejected request.
                                            callServiceException.AddDetail($"Application Id: {applicationId}, request Id: {requestId}.");
                                            break;
                                    }
                                }
                            }
                            // A bare throw keeps the original UAException and its stack. Details
                            // added above are already attached to its inner exception.
                            throw;
                        }

                        // With an existing key pair, only the certificate is new. Any private key
                        // bytes the CM returns are discarded, so SetOwnCertificate keeps the
                        // existing key.
                        if (!requestNewKeyPair)
                            formattedPrivateKey = null;
                        break;
                    }
                }
                return true;
            }

            [NotNull]
            public AbstractEasyUAClientServerApplication Application {[ThrowsNothing] get {return _application;}}
            [CanBeNull]
            public ExceptionDispatchInfo ExceptionDispatchInfo {[ThrowsNothing] get {return this._exceptionDispatchInfo;} [ThrowsNothing] private set {this._exceptionDispatchInfo = value;}}
            [CanBeNull, ElementsCanBeNull]
            public UANodeIdPkiCertificateDictionary PkiCertificateDictionary {[ThrowsNothing] get {return _pkiCertificateDictionary;} [ThrowsNothing] private set {_pkiCertificateDictionary = value;}}

            #region IAsyncResult members

            [CanBeNull]
            public object AsyncState {[ThrowsNothing] get {return _asyncState;}}

            /// <summary>
            /// Gets a value that indicates whether the asynchronous operation completed synchronously.
            /// </summary>
            [ThrowsNothing]
            public bool CompletedSynchronously => false;

            /// <summary>
            /// Gets a <see cref="WaitHandle"/> that is used to wait for an asynchronous operation to complete.
            /// </summary>
            [ThrowsNothing]
            public WaitHandle AsyncWaitHandle => _completedEvent;

            /// <summary>
            /// Gets a value that indicates whether the asynchronous operation has completed.
            /// </summary>
            public bool IsCompleted
            {
                [ThrowsNothing]
                get
                {
                    return _isCompleted;
                }
                [ThrowsNothing]
                private set
                {
                    _isCompleted = value;
                }
            }

            #endregion

            /// <summary>
            /// Gets a sequence of delays for the polls.
            /// </summary>
            [NotNull, ThrowsNothing]
            private IEnumerable<int> GetDelays()
            {
                // The first poll comes after 500 ms, then every 2000 ms without end. The end of
                // the sequence comes only from the timeout that WorkEndRequest applies.
                return BriviNex.BaseLib.Collections.Generic.Utilities.EnumerableUtilities.One(500)
                    .Concat(BriviNex.BaseLib.Collections.Generic.Utilities.EnumerableUtilities.RepeatForever(2000));
            }
        }

        #endregion
    }
}
