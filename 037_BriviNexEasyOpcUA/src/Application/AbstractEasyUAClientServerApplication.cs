/*
 * Provides the platform-independent core of an OPC UA client/server application object that
 * manages its own certificates and its registration with a Global Discovery Server (GDS). The
 * constructor takes one IEasyUAClient and derives certificate-management, connection-control,
 * file-transfer and GDS clients from it. The GDS methods work through those clients, keep each
 * endpoint's application ID in ApplicationState, and keep the last record sent to a GDS in
 * _currentApplicationRecord. Certificate storage, trust-list decoding and CSR creation are
 * abstract, so platform subclasses supply them. Explicit _EasyUAClientServerApplication members
 * adapt the API for COM callers, and a nested BackgroundWorker runs the cancellable
 * request-and-poll flow that obtains new certificates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using Opc.Ua.Gds.Client;
using Opc.Ua.Security;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Serialization.Extensions;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Application.ComTypes;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.Gds.Implementation;
using BriviNex.EasyOpc.UA.Gds.Internal;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.IO.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Abstract implementation of OPC UA client/server application.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Concrete implementations are platform specific.
    /// </para>
    /// <para>
    /// Works with a client object that implements <see cref="IEasyUAClient"/>.
    /// </para>
    /// </remarks>
    /// <seealso cref="EasyUAClientServerApplication"/>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(_EasyUAClientServerApplication))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("0CABA38D-0D77-40FE-BCDE-FDD8981B96AA")]
    [CLSCompliant(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [Description("An abstract implementation of OPC UA client/server application.")]
    public abstract class AbstractEasyUAClientServerApplication :
        BriviNex.BaseLib.DisposableObject,
        _EasyUAClientServerApplication, IEasyUAClientServerApplication
    {
        /// <summary>
        /// Name under which the trace source is fetched; the same constant is repeated in the
        /// Switch, SwitchDefault and TraceSource attributes on the TraceSource property, so all of
        /// them refer to one source.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.AbstractEasyUAClientServerApplication";

        /// <summary>
        /// Fetched once for the type from the shared trace-source manager. The GDS registration
        /// methods write their information messages through it, including the exception that
        /// unregistering produced, if any.
        /// </summary>
        private static readonly TraceSource _traceSource =
            BaseLib.Diagnostics.Managed.TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>
        /// True on a thread only while that thread is inside UpdateGdsRegistration; the finally
        /// block there resets it even when the update throws. ThreadStatic gives every thread its
        /// own copy, starting as false, so an update running on one thread does not mark calls made
        /// on other threads.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThreadStatic]
        internal static bool InUpdateGdsRegistration;

        #region Private Fields

        /// <summary>
        /// Taken from the constructor's client and never reassigned; it serves certificate groups,
        /// type browsing, trust-list lookup and the start and finish of certificate requests.
        /// </summary>
        private readonly IEasyUACertificateManagementClient _certificateManagementClient;

        /// <summary>
        /// The wrapped client itself; GetService forwards to it, and ListCertificateTypeElements
        /// reads node attributes through it.
        /// </summary>
        private readonly IEasyUAClient _client;

        /// <summary>
        /// Null when the client offers no IEasyUAClientConnectionControl service. Every use goes
        /// through ?. inside a using, and C# allows a using on a null resource, so the GDS methods
        /// lock a connection only when the service exists and otherwise run unlocked.
        /// </summary>
        private readonly IEasyUAClientConnectionControl _clientConnectionControl;

        /// <summary>
        /// Used only by RetrieveTrustList, to open the trust list on the GDS as a readable stream.
        /// </summary>
        private readonly IEasyUAFileTransferClient _fileTransferClient;

        /// <summary>
        /// Carries the find, register, update and unregister calls that the GDS registration
        /// methods make.
        /// </summary>
        private readonly IEasyUAGlobalDiscoveryClient _globalDiscoveryClient;

        /// <summary>
        /// Last record this object registered or updated in a GDS, with its application ID filled
        /// in, or null after an unregister or a failed update. InternalUpdateGdsRegistration
        /// compares a freshly built record with it to skip a redundant update. It holds one record
        /// for the object as a whole, not one per GDS endpoint.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAApplicationRecordDataType _currentApplicationRecord;

        /// <summary>
        /// Holds GetSupportsGds as its value source; SupportsGds returns its Value instead of
        /// calling the method directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<bool> _initializeSupportsGds;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractEasyUAClientServerApplication"/> class.
        /// </summary>
        /// <param name="client">Client object to use.</param>
        /// <remarks>
        /// <para>
        /// The instance must be disposed of when it is no longer needed.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="client"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</exception>
        [Throws(typeof(ArgumentNullException))]
        protected AbstractEasyUAClientServerApplication([NotNull] IEasyUAClient client)
        {
            // The null check runs before any helper client is derived, so a null client fails with
            // ArgumentNullException instead of failing inside one of the As… or GetService calls.
            Always.RequiresNotNull(client, nameof(client));
            // All helper clients are views of the same client, obtained here once; every later GDS
            // and certificate operation uses these stored references, never the client again.
            _certificateManagementClient = client.AsCertificateManagementClient();
            _client = client;
            // The only helper that may come back null; see ClientConnectionControl, whose
            // annotation reflects that.
            _clientConnectionControl = client.GetService<IEasyUAClientConnectionControl>();
            _fileTransferClient = client.AsFileTransferClient();
            _globalDiscoveryClient = client.AsGlobalDiscoveryClient();
            // GetSupportsGds is handed to Initialize<bool> instead of being called here, so the
            // constructor itself makes no query on the certificate-management client.
            _initializeSupportsGds =
                new Initialize<bool>(GetSupportsGds);
        }

        #endregion

        #region Internal and Private Methods

        #region Object Invariant

        /// <summary>
        /// Defines the object invariant.
        /// </summary>
        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Creates a new instance of the <see cref="X509Crl"/> class from raw data,
        /// or returns <c>null</c> if the CRL cannot be created.
        /// </summary>
        /// <param name="rawData">The CRL to copy information from, or <c>null</c> (<c>Nothing</c> in Visual Basic).</param>
        /// <returns>New instance of the <see cref="X509Crl"/> class, or <c>null</c> (<c>Nothing</c> in Visual Basic).</returns>
        [CanBeNull]
        [ThrowsNothing]
        internal static X509Crl SafeCreateCrl([CanBeNull] byte[] rawData)
        {
            // TryNew reports failure by returning an exception instead of throwing. A null result
            // means success and the out value is returned; a non-null result is discarded together
            // with its exception and null is returned, which keeps the ThrowsNothing promise.
            return X509Crl.TryNew(rawData, out var x509Crl) == null ? x509Crl : null;
        }

        /// <summary>
        /// Lazily creates instances of the <see cref="X509Crl"/> class from a sequence of raw data,
        /// skipping over those that cannot be created.
        /// </summary>
        /// <param name="rawDataSequence">A sequence of CRLs to copy information from.</param>
        /// <returns>A sequence of non-null new instances of the <see cref="X509Crl"/> class.</returns>
        [NotNull]
        [ThrowsNothing]
        internal static IEnumerable<X509Crl> SafeCreateCrls([NotNull] IEnumerable<byte[]> rawDataSequence)
        {
            // Select and Where are deferred, so nothing is parsed until the sequence is
            // enumerated, and every enumeration parses the data again. Items that fail to parse
            // are dropped: three inputs with one unparsable yield two CRLs.
            return rawDataSequence
                .Select(SafeCreateCrl)
                .Where(crl => crl != null);
        }

        #region TraceSource

        /// <summary>
        /// Static accessor carrying the switch and trace-source metadata; it returns the instance
        /// fetched into _traceSource.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Abstract implementation of OPC UA client/server application.")]
        [SwitchDefault(TraceSourceName, nameof(SourceLevels.Error))]
        [TraceSource(TraceSourceName)]
        private static TraceSource TraceSource
        {
            [ThrowsNothing]
            get => _traceSource;
        }

        #endregion

        /// <summary>
        /// Offline catalogue of certificate types, used by ListCertificateTypeElements when no GDS
        /// endpoint is given. Every call builds a fresh collection, so callers can filter or change
        /// the result without affecting later calls.
        /// </summary>
        [ItemNotNull, NotNull]
        [ThrowsNothing]
        private static UACertificateTypeElementCollection GetBuiltInCertificateTypeElements(
            [NotNull] UANodeId certificateGroupId)
        {
            // Group node IDs are compared with ==. A group other than the default application
            // group or the default HTTPS group falls through to an empty collection rather than an
            // error.
            if (certificateGroupId == UACertificateGroupIds.DefaultApplicationGroup)
            {
                // Each element gets the type ID, its parent type ID, the browse name, a Boolean
                // and a display name. The parent IDs form a tree: ApplicationCertificateType under
                // CertificateType, the ECC and RSA types under it, and the curve-specific ECC
                // types under EccApplicationCertificateType. The Boolean is true only for
                // ApplicationCertificateType.
                var builtInCertificateTypeElements = new UACertificateTypeElementCollection();
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.ApplicationCertificateType,
                        UACertificateTypeIds.CertificateType,
                        UABrowseNames.ApplicationCertificateType.Name,
                        true,
                        "Application Certificate Type"));
                // Every curve-specific ECC element added next names EccApplicationCertificateType
                // as its parent, not ApplicationCertificateType.
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.EccApplicationCertificateType,
                        UACertificateTypeIds.ApplicationCertificateType,
                        UABrowseNames.EccApplicationCertificateType.Name,
                        false,
                        "ECC Application Certificate Type"));
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.EccBrainpoolP256r1ApplicationCertificateType,
                        UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccBrainpoolP256r1ApplicationCertificateType.Name,
                        false,
                        "ECC BrainpoolP256r1 Application Certificate Type"));
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.EccBrainpoolP384r1ApplicationCertificateType,
                        UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccBrainpoolP384r1ApplicationCertificateType.Name,
                        false,
                        "ECC BrainpoolP384r1 Application Certificate Type"));
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.EccCurve25519ApplicationCertificateType,
                        UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccCurve25519ApplicationCertificateType.Name,
                        false,
                        "ECC Curve25519 Application Certificate Type"));
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.EccCurve448ApplicationCertificateType,
                        UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccCurve448ApplicationCertificateType.Name,
                        false,
                        "ECC Curve448 Application Certificate Type"));
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.EccNistP256ApplicationCertificateType,
                        UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccNistP256ApplicationCertificateType.Name,
                        false,
                        "ECC NistP256 Application Certificate Type"));
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.EccNistP384ApplicationCertificateType,
                        UACertificateTypeIds.EccApplicationCertificateType,
                        UABrowseNames.EccNistP384ApplicationCertificateType.Name,
                        false,
                        "ECC NistP384 Application Certificate Type"));
                // The two RSA types hang directly under ApplicationCertificateType; this catalogue
                // has no intermediate RSA base type between them.
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.RsaMinApplicationCertificateType,
                        UACertificateTypeIds.ApplicationCertificateType,
                        UABrowseNames.RsaMinApplicationCertificateType.Name,
                        false,
                        "RSA Minimum Application Certificate Type"));
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.RsaSha256ApplicationCertificateType,
                        UACertificateTypeIds.ApplicationCertificateType,
                        UABrowseNames.RsaSha256ApplicationCertificateType.Name,
                        false,
                        "RSA SHA256 Application Certificate Type"));
                // Ten elements in all for the default application group.
                return builtInCertificateTypeElements;
            }

            // The HTTPS group has a single type whose parent is CertificateType, making it a
            // sibling of ApplicationCertificateType rather than a descendant.
            if (certificateGroupId == UACertificateGroupIds.DefaultHttpsGroup)
            {
                var builtInCertificateTypeElements = new UACertificateTypeElementCollection();
                builtInCertificateTypeElements.Add(
                    new UACertificateTypeElement(
                        UACertificateTypeIds.HttpsCertificateType,
                        UACertificateTypeIds.CertificateType,
                        UABrowseNames.HttpsCertificateType.Name,
                        false,
                        "HTTPS Certificate Type"));
                return builtInCertificateTypeElements;
            }

            // An unknown group yields an empty collection, never null, matching the NotNull
            // annotation.
            return new UACertificateTypeElementCollection();
        }

        /// <summary>
        /// Returns an object that implements the specified service.
        /// </summary>
        /// <param name="serviceType">The type of the service object to get.</param>
        /// <returns>An object of a type that implements the specified service,
        /// or <c>null</c> (<c>Nothing</c> in Visual Basic) if no such service is available.</returns>
        [Throws(typeof(ArgumentNullException))]
        public virtual object GetService(
            [NotNull] Type serviceType)
        {
            // Virtual, so subclasses can add services of their own; the base adds none and just
            // forwards the request.
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            // The application therefore answers with exactly the services of the client it wraps,
            // including the ones the constructor already fetched.
            return Client.GetService(serviceType);
        }

        #region Implementation of _EasyUAClientServerApplication

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _EasyUAClientServerApplication.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        _StringUANodeIdReadOnlyDictionary _EasyUAClientServerApplication.ApplicationIdDictionary => ApplicationState.ApplicationIdDictionary;

        /// <summary>
        /// Exposes the runtime type to COM, where Object.GetType is not reachable.
        /// </summary>
        Type _EasyUAClientServerApplication.GetType() => GetType();

        [ThrowsNothing]
        object _EasyUAClientServerApplication.GetServiceByName(string serviceTypeName)
        {
            // COM may pass a null string; it becomes an empty string so the call receives a
            // non-null value. The same null-to-empty substitution appears in every string
            // parameter of these adapters.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        [Throws(typeof(Exception))]
        bool _EasyUAClientServerApplication.AssureOwnCertificatePack()
        {
            // Pattern shared by the adapters below: the call is made through the extension method
            // of the same name, and its failures, which arrive wrapped in OperationException, are
            // unwrapped so a COM caller sees the original error type and message instead of the
            // wrapper.
            try
            {
                return this.AssureOwnCertificatePack();
            }
            catch (OperationException exception)
            {
                // GetBaseException walks down the InnerException chain to the innermost exception.
                // For example, an OperationException wrapping a UAException that wraps an
                // IOException surfaces the IOException. Because the exception is thrown anew, the
                // trace begins at this adapter.
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        bool _EasyUAClientServerApplication.AssureOwnCertificateOrCertificatePack(object assureCertificateArguments)
        {
            // Object parameters are null-checked before the cast. A value of the wrong runtime
            // type fails the cast with InvalidCastException; the catch handles only
            // OperationException, so that error propagates unchanged.
            Always.RequiresNotNull(assureCertificateArguments, nameof(assureCertificateArguments));
            try
            {
                // The object parameter exists for COM; the cast restores the concrete arguments
                // type the extension expects.
                return this.AssureOwnCertificateOrCertificatePack((UAAssureCertificateArguments) assureCertificateArguments);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.AssureOwnTrustedPeersCertificatePack()
        {
            try
            {
                this.AssureOwnTrustedPeersCertificatePack();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(string certificateSubId, object certificateTypeId)
        {
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            try
            {
                // A null sub-Id becomes empty, while a null type ID is rejected by the check above
                // before the cast is reached.
                this.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId ?? "", (UANodeId) certificateTypeId);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.CreateOwnCertificatePack()
        {
            try
            {
                this.CreateOwnCertificatePack();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.CreateOwnCertificateOrCertificatePack(object createOwnCertificateArguments)
        {
            Always.RequiresNotNull(createOwnCertificateArguments, nameof(createOwnCertificateArguments));
            try
            {
                // The arguments object decides whether a single certificate or a whole pack is
                // created.
                this.CreateOwnCertificateOrCertificatePack((UACreateCertificateArguments) createOwnCertificateArguments);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ExportApplicationConfigurationToFile(string filePath)
        {
            try
            {
                // A null path becomes an empty string; whether that path is acceptable is left to
                // the export method.
                this.ExportApplicationConfigurationToFile(filePath ?? string.Empty);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ExportOwnCertificateOrCertificatePackToFile(object exportOwnCertificateArguments)
        {
            Always.RequiresNotNull(exportOwnCertificateArguments, nameof(exportOwnCertificateArguments));
            try
            {
                this.ExportOwnCertificateOrCertificatePackToFile((UAExportCertificateArguments) exportOwnCertificateArguments);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ExportRegisteredApplicationToFile(string filePath)
        {
            try
            {
                this.ExportRegisteredApplicationToFile(filePath ?? string.Empty);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ExportSecuredApplicationToFile(string filePath)
        {
            try
            {
                this.ExportSecuredApplicationToFile(filePath ?? string.Empty);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        _UANodeIdUAApplicationElementReadOnlyDictionary _EasyUAClientServerApplication.FindGdsRegistrations(object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try
            {
                // Calls the private finder directly instead of the public FindGdsRegistrations,
                // whose return type is the read-only dictionary interface, not the concrete
                // dictionary returned here.
                return this.InternalFindGdsRegistrations((UAEndpointDescriptor)gdsEndpointDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        _PkiCertificate _EasyUAClientServerApplication.FindOwnCertificate(string certificateSubId, object certificateTypeId)
        {
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            try
            {
                // The found certificate is cast to the COM interface _PkiCertificate; a null
                // result passes through the cast as null.
                return (_PkiCertificate) this.FindOwnCertificate(certificateSubId ?? "", (UANodeId) certificateTypeId);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        UAApplicationElement _EasyUAClientServerApplication.GetApplicationElement()
        {
            try
            {
                return this.GetApplicationElement();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        UANodeId _EasyUAClientServerApplication.GetApplicationId(object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try
            {
                return this.GetApplicationId((UAEndpointDescriptor)gdsEndpointDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        string _EasyUAClientServerApplication.GetCertificateSubjectName(string certificateSubId)
        {
            try
            {
                return GetCertificateSubjectName(certificateSubId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        _StringStringDictionary _EasyUAClientServerApplication.GetCertificateSubjectNameDictionary()
        {
            try
            {
                // The read-only dictionary from the extension is wrapped in a new
                // StringStringDictionary, the type the COM interface declares.
                return new StringStringDictionary(this.GetCertificateSubjectNameDictionary());
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        UAApplicationManifest _EasyUAClientServerApplication.GetEffectiveApplicationManifest()
        {
            try
            {
                // The read-only manifest interface is turned into a concrete UAApplicationManifest
                // instance for COM.
                return new UAApplicationManifest(GetEffectiveApplicationManifest());
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        StringCollection _EasyUAClientServerApplication.GetEffectiveHostNames(object hostNames)
        {
            try
            {
                // There is no null check here; a null object casts to a null StringCollection, and
                // the abstract method documents ArgumentNullException for that case.
                return GetEffectiveHostNames((StringCollection)hostNames);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary _EasyUAClientServerApplication.GetOwnCertificatePack(string certificateSubId, bool allowIncomplete)
        {
            try
            {
                return this.GetOwnCertificatePack(certificateSubId ?? "", allowIncomplete);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        float _EasyUAClientServerApplication.GetPrivateKeyPasswordStrength(string certificateSubId)
        {
            try
            {
                return GetPrivateKeyPasswordStrength(certificateSubId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        bool _EasyUAClientServerApplication.HasOwnCertificatePack()
        {
            try
            {
                return this.HasOwnCertificatePack();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        bool _EasyUAClientServerApplication.HasOwnCertificateOrCertificatePack(string certificateSubId, object certificateTypeId)
        {
            Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
            try
            {
                return this.HasOwnCertificateOrCertificatePack(certificateSubId ?? "", (UANodeId)certificateTypeId);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        bool _EasyUAClientServerApplication.HasPrivateKeyPassword(string certificateSubId)
        {
            try
            {
                return this.HasPrivateKeyPassword(certificateSubId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ImportOwnCertificateOrCertificatePackFromFile(object importOwnCertificateArguments)
        {
            Always.RequiresNotNull(importOwnCertificateArguments, nameof(importOwnCertificateArguments));
            try
            {
                this.ImportOwnCertificateOrCertificatePackFromFile((UAImportCertificateArguments) importOwnCertificateArguments);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        StringSet _EasyUAClientServerApplication.ListCertificateSubIds()
        {
            try
            {
                return this.ListCertificateSubIds();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        UACertificateTypeElementCollection _EasyUAClientServerApplication.ListCertificateTypeElements(object gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            try
            {
                // There is no null check here: a null descriptor is valid and selects the built-in
                // catalogue instead of a GDS query.
                return this.ListCertificateTypeElements((UAEndpointDescriptor) gdsEndpointDescriptor, applicationStoreKind);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary _EasyUAClientServerApplication.ObtainNewCertificateOrCertificatePack(object arguments)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));
            try
            {
                return this.ObtainNewCertificateOrCertificatePack((UAObtainCertificateArguments) arguments);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary _EasyUAClientServerApplication.ObtainNewCertificatePack(object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try
            {
                return this.ObtainNewCertificatePack((UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        bool _EasyUAClientServerApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(string certificateSubId, object certificateTypeId, string newPrivateKeyPassword)
        {
            try
            {
                return this.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId ?? "", (UANodeId)certificateTypeId, newPrivateKeyPassword ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ProtectOwnCertificatePack(string newPrivateKeyPassword)
        {
            try
            {
                this.ProtectOwnCertificatePack(newPrivateKeyPassword ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        UATrustListMasks _EasyUAClientServerApplication.RefreshTrustLists(object gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try
            {
                return this.RefreshTrustLists((UAEndpointDescriptor) gdsEndpointDescriptor, updateGdsRegistration);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        UANodeId _EasyUAClientServerApplication.RegisterToGds(object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try
            {
                return this.RegisterToGds((UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.RemoveOwnCertificatePack()
        {
            try
            {
                this.RemoveOwnCertificatePack();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        int _EasyUAClientServerApplication.RemoveOwnCertificatesOrCertificatePack(string certificateSubIdPattern, object certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
        {
            try
            {
                // A null type ID is meaningful here, since the abstract method documents it as
                // removing every certificate type, so the cast is not preceded by a null check.
                return this.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern ?? "", (UANodeId)certificateTypeId, mustExist, updateTrustedPeerCertificates);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.RemovePrivateKeyPassword(string certificateSubId)
        {
            try
            {
                this.RemovePrivateKeyPassword(certificateSubId ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.SetPrivateKeyPassword(string certificateSubId, string privateKeyPassword)
        {
            try
            {
                this.SetPrivateKeyPassword(certificateSubId ?? "", privateKeyPassword ?? "");
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.UnregisterFromGds(object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try
            {
                this.UnregisterFromGds((UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.UnprotectOwnCertificatePack()
        {
            try
            {
                this.UnprotectOwnCertificatePack();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        UANodeId _EasyUAClientServerApplication.UpdateGdsRegistration(object gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            try
            {
                return this.UpdateGdsRegistration((UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ValidateOwnCertificatePack()
        {
            try
            {
                this.ValidateOwnCertificatePack();
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        [Throws(typeof(Exception))]
        void _EasyUAClientServerApplication.ValidateOwnCertificateOrCertificatePack(object certificateGenerationArguments)
        {
            Always.RequiresNotNull(certificateGenerationArguments, nameof(certificateGenerationArguments));
            try
            {
                this.ValidateOwnCertificateOrCertificatePack((UAValidateCertificateArguments)certificateGenerationArguments);
            }
            catch (OperationException exception)
            {
                throw exception.InnerException.GetBaseException();
            }
        }

        #endregion

        #endregion

        #region Public and Protected Methods

        /// <summary>
        /// Dictionary of the application ID of every GDS endpoint the application is registered with,
        /// as known to the application.
        /// </summary>
        [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
        [DisplayName("Application ID Dictionary")]
        [ThrowsNothing]
        public IReadOnlyDictionary<string, UANodeId> ApplicationIdDictionary => ApplicationState.ApplicationIdDictionary;

        /// <summary>
        /// Determines whether GDS and CM operations are supported.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether GDS and CM operations are supported.")]
        [DisplayName("Supports GDS")]
        [ThrowsNothing]
        public bool SupportsGds => _initializeSupportsGds.Value;

        /// <summary>
        /// Are events locked?
        /// </summary>
        /// <returns><c>true</c> if the events are locked currently; <c>false</c> otherwise.</returns>
        /// <seealso cref="LockEvents"/>
        /// <seealso cref="UnlockEvents"/>
        [DefaultValue(false)]
        [Description("Determines whether events are currently locked.")]
        [DisplayName("Are Events Locked")]
        [ThrowsNothing]
        public abstract bool AreEventsLocked { get; }

        /// <summary>
        /// Lock all events from application operation.
        /// </summary>
        [ThrowsNothing]
        public abstract void LockEvents();

        /// <summary>
        /// Unlock locked application events.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        public abstract void UnlockEvents();

        /// <summary>
        /// The PKI store group used by the OPC UA application.
        /// </summary>
        [Description("The PKI store group used by the OPC UA application.")]
        [DisplayName("Application Store Group")]
        public abstract IPkiApplicationStoreGroup ApplicationStoreGroup
        {
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// The certificate generation parameters used by the application if no other parameters are specified.
        /// </summary>
        [Description("The certificate generation parameters used by the application if no other parameters are specified.")]
        [DisplayName("Certificate Generation Parameters")]
        public abstract CertificateGenerationParameters CertificateGenerationParameters
        {
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// The certificate request parameters used by the application if no other parameters are specified.
        /// </summary>
        [Description("The certificate request parameters used by the application if no other parameters are specified.")]
        [DisplayName("Certificate Request Parameters")]
        public abstract UACertificateRequestParameters CertificateRequestParameters
        {
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// The certificate type Id of the default certificate type used by the application.
        /// </summary>
        [Description("The certificate type Id of the default certificate type used by the application.")]
        [DisplayName("Default Certificate Type Id")]
        [ThrowsNothing]
        public abstract UANodeId DefaultCertificateTypeId { get; }

        /// <summary>
        /// A collection of host names for the application instance.
        /// </summary>
        [Description("A collection of host names for the application instance.")]
        [DisplayName("Host Names")]
        [ThrowsNothing]
        public abstract StringCollection HostNames { get; }

        /// <summary>
        /// The certificate type Ids of the certificates in the application certificate pack.
        /// </summary>
        [Description("The certificate type Ids of the certificates in the application certificate pack.")]
        [DisplayName("Pack Certificate Type Ids")]
        [ThrowsNothing]
        public abstract UANodeIdCollection PackCertificateTypeIds { get; }

        /// <summary>
        /// Assures that the own certificate or certificate pack is present among the trusted peers certificates.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void AssureOwnTrustedPeersCertificateOrCertificatePack(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId);

        /// <summary>
        /// Creates a new certificate or certificate pack,
        /// using the specified parameters, as an own certificate or own certificate pack to the application.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void CreateOwnCertificateOrCertificatePack(
            [NotNull] UACreateCertificateArguments createCertificateArguments);

        /// <summary>
        /// Finds an own certificate that has the specified certificate sub-Id and certificate type Id.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract IPkiCertificate FindOwnCertificate(
            [NotNull] string certificateSubId,
            [NotNull] UANodeId certificateTypeId);

        /// <summary>
        /// Gets the effective application manifest, that is, by applying all defaults,
        /// if applicable. This manifest retains all information on how the application instance was created
        /// or opened, but its contents are read-only and cannot be directly applied.
        /// </summary>
        /// <returns>The effective application manifest.</returns>
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest();

        /// <summary>
        /// Gets the effective host names for the application instance.
        /// </summary>
        /// <returns>The effective host names.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract StringCollection GetEffectiveHostNames([NotNull] StringCollection hostNames);

        /// <summary>
        /// Gets the certificate subject name that corresponds to the specified certificate subject Id.
        /// </summary>
        /// <param name="certificateSubId">The certificate sub-Id defined in the application manifest.</param>
        /// <exception cref="ArgumentNullException"><paramref name="certificateSubId"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="ObjectDisposedException"><see cref="DisposableObject.IsDisposed"/> is <c>true</c>.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        /// <remarks>
        /// <para>
        /// Remark for <c>ComVisible</c> types: This method is exposed because it is virtual, not because it is public.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract string GetCertificateSubjectName([NotNull] string certificateSubId);

        /// <summary>
        /// Gets the strength of the specified private key password,
        /// that is, the value that estimates how well the password protects the private key.
        /// </summary>
        /// <returns>
        /// Units are bits. Larger is better.
        /// <c>-1</c> means no password protection is used for the private key.
        /// <c>0</c> means the password is considered to give no protection to the private key.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract float GetPrivateKeyPasswordStrength([NotNull] string certificateSubId);

        /// <summary>
        /// Lists the available certificate sub-ids.
        /// </summary>
        /// <returns>A collection of certificate sub-ids.</returns>
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract StringSet ListCertificateSubIds();

        /// <summary>
        /// Protects or unprotects the specified own OPC UA certificate or certificate pack.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract bool ProtectOrUnprotectOwnCertificateOrCertificatePack(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [NotNull] string newPrivateKeyPassword);

        /// <summary>
        /// Removes the own certificate or certificate pack that has the specified certificate sub-Id
        /// and certificate type Id from the application and deletes it from certificate stores.
        /// </summary>
        /// <param name="certificateSubIdPattern">The certificate sub-id or certificate sub-id pattern
        /// to select the certificates or certificate packs to be removed.</param>
        /// <param name="certificateTypeId">
        /// The certificate type Id of the certificate or certificate pack to be removed.
        /// If <c>null</c> or <c>Nothing</c> is specified, all certificate types are removed.
        /// </param>
        /// <param name="mustExist">
        /// If <c>true</c>, the certificate must be present before removing; otherwise the operation might be skipped.
        /// </param>
        /// <param name="updateTrustedPeerCertificates">
        /// If <c>true</c>, the trusted peers certificate store is updated after removal.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="certificateSubIdPattern"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="ObjectDisposedException"><see cref="DisposableObject.IsDisposed"/> is <c>true</c>.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        /// <remarks>
        /// <para>
        /// Remark for <c>ComVisible</c> types: This method is exposed because it is virtual, not because it is public.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract int RemoveOwnCertificatesOrCertificatePack(
            [NotNull] string certificateSubIdPattern, [CanBeNull] UANodeId certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates);

        /// <summary>
        /// Removes the password for the private key of the specified certificate sub-Id
        /// from the sub-Id password table.
        /// </summary>
        /// <param name="certificateSubId">
        /// The certificate Id of the certificate to remove the password protection from.
        /// The certificate must have an entry in the table with the password,
        /// but it is all right for the password to be empty.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="certificateSubId"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="ObjectDisposedException"><see cref="DisposableObject.IsDisposed"/> is <c>true</c>.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        /// <remarks>
        /// <para>
        /// Remark for <c>ComVisible</c> types: This method is exposed because it is virtual, not because it is public.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void RemovePrivateKeyPassword([NotNull] string certificateSubId);

        /// <summary>
        /// Sets a new password for the specified certificate private key in the sub-Id password table.
        /// </summary>
        /// <param name="certificateSubId">
        /// The certificate sub-Id of the certificate whose private key password is set.
        /// </param>
        /// <param name="privateKeyPassword">The password to set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="certificateSubId"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="ObjectDisposedException"><see cref="DisposableObject.IsDisposed"/> is <c>true</c>.</exception>
        /// <exception cref="UAException">The operation failed.</exception>
        /// <remarks>
        /// <para>
        /// Remark for <c>ComVisible</c> types: This method is exposed because it is virtual, not because it is public.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public abstract void SetPrivateKeyPassword([NotNull] string certificateSubId, [NotNull] string privateKeyPassword);

        /// <summary>
        /// Validates the specified OPC UA certificate or certificate pack.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        // ReSharper disable once UnusedMemberInSuper.Global
        public abstract void ValidateOwnCertificateOrCertificatePack(
            [NotNull] UAValidateCertificateArguments validateCertificateArguments);

        /// <summary>
        /// Begins an asynchronous operation that obtains a new certificate or certificate pack from the GDS.
        /// </summary>
        /// <param name="arguments">Arguments of the operation.</param>
        /// <param name="asyncCallback">Callback invoked when the operation completes, or <c>null</c>.</param>
        /// <param name="state">User-defined state object, or <c>null</c>.</param>
        /// <param name="progress">Receiver of progress messages, or <c>null</c>.</param>
        /// <returns>The object representing the asynchronous operation.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public System.IAsyncResult BeginObtainNewCertificateOrCertificatePack(
            [NotNull] UAObtainCertificateArguments arguments,
            [CanBeNull] System.AsyncCallback asyncCallback,
            [CanBeNull] object state,
            [CanBeNull] System.IProgress<string[]> progress)
        {
            // The argument and disposal checks run on the calling thread, so those errors come out
            // of Begin itself. Errors inside the request are captured by the worker and surface
            // only from End.
            Always.RequiresNotNull(arguments, nameof(arguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // The worker is itself the IAsyncResult handed back; Cancel and End recover it by a
            // type test and an owner check.
            var backgroundWorker = new ObtainNewCertificateBackgroundWorker(this, arguments, asyncCallback, state, progress);
            // Clearing the current synchronization context makes the worker capture a default
            // context, so RunWorkerCompleted, and with it the completion signal and the callback,
            // runs on a thread-pool thread rather than being posted back to the caller's context.
            // A caller blocking in End therefore does not wait on its own thread to deliver
            // completion.
            AsyncOperationManager.SynchronizationContext = null;
            // RunWorkerAsync queues OnDoWork on a thread-pool thread and returns at once; Begin
            // never waits for the GDS.
            backgroundWorker.RunWorkerAsync();
            return backgroundWorker;
        }

        /// <summary>
        /// Requests cancellation of an asynchronous operation that obtains a new certificate or certificate pack.
        /// </summary>
        /// <param name="asyncResult">The object returned by <see cref="BeginObtainNewCertificateOrCertificatePack"/>.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        public void CancelObtainNewCertificateOrCertificatePack([NotNull] System.IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // CancelAsync only sets CancellationPending. Work checks it after each request start
            // and while waiting between polls, so cancellation takes effect at the next check, and
            // End then throws OperationCanceledException.
            GetObtainNewCertificateBackgroundWorker(asyncResult).CancelAsync();
        }

        /// <summary>
        /// Waits for the end of an asynchronous operation that obtains a new certificate or certificate pack,
        /// and returns its result.
        /// </summary>
        /// <param name="asyncResult">The object returned by <see cref="BeginObtainNewCertificateOrCertificatePack"/>.</param>
        /// <returns>The obtained certificates, by their certificate type Ids.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OperationCanceledException))]
        [Throws(typeof(UAException))]
        public UANodeIdPkiCertificateDictionary EndObtainNewCertificateOrCertificatePack([NotNull] System.IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // The handle must come from Begin on this instance, or InvalidOperationException is
            // thrown before any waiting.
            ObtainNewCertificateBackgroundWorker backgroundWorker = GetObtainNewCertificateBackgroundWorker(asyncResult);
            // Blocks until OnRunWorkerCompleted has set the event. That happens before the async
            // callback runs, so End may also be called from inside the callback.
            backgroundWorker.AsyncWaitHandle.WaitOne();
            // A captured exception is rethrown with its original stack trace. It is checked before
            // the cancellation case because a failed run also leaves PkiCertificateDictionary
            // null.
            backgroundWorker.ExceptionDispatchInfo?.Throw();
            UANodeIdPkiCertificateDictionary pkiCertificateDictionary = backgroundWorker.PkiCertificateDictionary;
            // Work sets the dictionary only as its final step after success, so null without a
            // captured exception means Work returned false after seeing cancellation. The event
            // stays signalled, so calling End again gives the same outcome.
            if (pkiCertificateDictionary == null)
            {
                throw new OperationCanceledException("Obtaining of a new OPC UA application certificate or certificate pack has been cancelled.")
                    .SetErrorId("BriviNex.{B17439DD}");
            }
            return pkiCertificateDictionary;
        }

        /// <summary>
        /// Exports the application configuration to the specified stream.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportApplicationConfiguration([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // The cast requires the subclass to return an Opc.Ua.ApplicationConfiguration; any
            // other type fails with InvalidCastException, which is not wrapped as UAException.
            var applicationConfiguration = (Opc.Ua.ApplicationConfiguration)GetApplicationConfiguration();
            // TryWriteXmlDocument returns a failure instead of throwing it; a non-null result is
            // rewrapped as UAException. The stream is written to but not closed here, so the
            // caller keeps ownership of it.
            Exception exception = new DataContractSerializer(typeof(Opc.Ua.ApplicationConfiguration))
                .TryWriteXmlDocument(stream, applicationConfiguration);
            if (exception != null)
            {
                throw UAException.Create(exception);
            }
        }

        /// <summary>
        /// Exports the own certificate to a file.
        /// </summary>
        /// <param name="exportCertificateArguments">Arguments of the export.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportOwnCertificateOrCertificatePackToFile([NotNull] UAExportCertificateArguments exportCertificateArguments)
        {
            Always.RequiresNotNull(exportCertificateArguments, nameof(exportCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // A null type ID would mean the whole pack, which this method does not export, so that
            // case fails before any certificate is fetched or any file is touched.
            if (exportCertificateArguments.CertificateTypeId == null)
            {
                throw UAException.Create(
                    new NotImplementedException("Exporting OPC UA application certificate pack to file is not implemented.")
                        .SetErrorId("BriviNex.{44C6D329}"));
            }
            bool withPrivateKey = exportCertificateArguments.WithPrivateKey;
            PkiFileFormat pkiFileFormat = exportCertificateArguments.PkiFileFormat;
            // Checked before the certificate is fetched: a request with WithPrivateKey true and a
            // format whose SupportsPrivateKey is false fails here, without reading the stored
            // private key password.
            if (withPrivateKey && !pkiFileFormat.SupportsPrivateKey())
            {
                throw UAException.Create(
                    new CustomException($"Cannot export own OPC UA certificate to file format '{pkiFileFormat}' with private key, because this PKI file format does not support private keys.")
                        .SetErrorId("BriviNex.{132D1D98}"));
            }
            // With a private key, the certificate comes from GetOwnCertificatePrivateKey, which
            // uses the sub-Id's stored password and throws when no key is found; without one, the
            // public certificate is enough.
            IPkiCertificate pkiCertificate = GetOwnCertificate(
                exportCertificateArguments.CertificateSubId, exportCertificateArguments.CertificateTypeId, withPrivateKey);
            string filePath = exportCertificateArguments.FilePath;
            // Formats that report a default extension have it applied to the path through
            // WeakChangeExtension; a format with an empty default extension leaves the path as the
            // caller gave it.
            string defaultExtension = pkiFileFormat.DefaultExtension();
            if (!string.IsNullOrEmpty(defaultExtension))
            {
                filePath = PathUtilities.WeakChangeExtension(filePath, defaultExtension);
            }
            // NewPrivateKeyPassword is the password for the exported file; an export failure comes
            // back as an exception object and is rewrapped as UAException.
            Exception exception = pkiCertificate.ExportToFile(filePath, pkiFileFormat, exportCertificateArguments.NewPrivateKeyPassword);
            if (exception != null)
            {
                throw UAException.Create(exception);
            }
        }

        /// <summary>
        /// Exports the registered application to the specified stream.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportRegisteredApplication([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Requested for an empty sub-Id and UANodeId.Null rather than one specific
            // certificate; the abstract override decides what these values select.
            RegisteredApplication registeredApplication = GetRegisteredApplication("", UANodeId.Null);
            // RegisteredApplication is written with XmlSerializer, while the configuration and
            // secured-application exports use DataContractSerializer, so each file has to be read
            // back with the matching serializer.
            Exception exception = new XmlSerializer(typeof(RegisteredApplication)).TrySerialize(stream, registeredApplication);
            if (exception != null)
            {
                throw UAException.Create(exception);
            }
        }

        /// <summary>
        /// Exports the secured application to the specified stream.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ExportSecuredApplication([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Same cast requirement as for the configuration export: the override must return a
            // SecuredApplication.
            var securedApplication = (SecuredApplication)GetSecuredApplication("", UANodeId.Null);
            Exception exception = new DataContractSerializer(typeof(SecuredApplication))
                .TryWriteXmlDocument(stream, securedApplication);
            if (exception != null)
            {
                throw UAException.Create(exception);
            }
        }

        /// <summary>
        /// Finds the registrations of this application in the specified GDS.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
        /// <returns>The registered application elements, by their application IDs.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // Public entry point: adds the argument and disposal checks, then uses the shared
            // finder.
            return InternalFindGdsRegistrations(gdsEndpointDescriptor);
        }

        /// <summary>
        /// Imports an own certificate from a file.
        /// </summary>
        /// <param name="importCertificateArguments">Arguments of the import.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void ImportOwnCertificateOrCertificatePackFromFile([NotNull] UAImportCertificateArguments importCertificateArguments)
        {
            Always.RequiresNotNull(importCertificateArguments, nameof(importCertificateArguments));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            UANodeId certificateTypeId = importCertificateArguments.CertificateTypeId;
            // A null type ID would mean a pack, which import does not handle, so it fails before
            // the file is read.
            if (certificateTypeId == null)
            {
                throw UAException.Create(
                    new NotImplementedException("Importing OPC UA certificate pack is not yet implemented.")
                        .SetErrorId("BriviNex.{AC707546}"));
            }
            string filePath = importCertificateArguments.FilePath;
            // The path is validated before any file access, so a malformed path gets its own error
            // message that includes the path.
            if (!PathUtilities.IsValidPath(filePath))
            {
                throw UAException.Create(
                    new CustomException("Invalid file path given for OPC UA certificate import: " + filePath + ".")
                        .SetErrorId("BriviNex.{1169483D}"));
            }
            // Read failures come back as an exception object and are rewrapped as UAException.
            Exception exception = FileUtilities.TryReadAllBytes(filePath, out byte[] rawData);
            if (exception != null)
            {
                throw UAException.Create(exception);
            }
            // An empty file is rejected with the file path in the message, before parsing is
            // attempted.
            if (rawData.Length == 0)
            {
                throw UAException.Create(
                    new CustomException("The raw certificate data read from \"" + filePath + "\" are empty.")
                        .SetErrorId("BriviNex.{5403E9F5}"));
            }

            string oldPrivateKeyPassword = importCertificateArguments.OldPrivateKeyPassword;
            // First attempt uses the password the caller supplied. Exportable keeps the private
            // key exportable from the created certificate, so it can be written out again later.
            exception = IPkiCertificateUtilities.TryCreatePkiCertificate(rawData, oldPrivateKeyPassword,
                System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.Exportable, out IPkiCertificate pkiCertificate);
            if (exception != null)
            {
                // Without a password given, retry with the password stored for the certificate sub-Id.
                if (!string.IsNullOrEmpty(oldPrivateKeyPassword) ||
                    !(exception is CryptographicException cryptographicException) ||
                    !cryptographicException.IsInvalidPasswordError())
                {
                    // A retry happens only when the caller gave no password and the failure is a
                    // CryptographicException identified as an invalid-password error; any other
                    // failure is rethrown at once.
                    throw UAException.Create(exception);
                }
                // Falls back to the password stored for the sub-Id; when none is stored, the
                // original error is reported.
                oldPrivateKeyPassword = GetPrivateKeyPassword(importCertificateArguments.CertificateSubId);
                if (string.IsNullOrEmpty(oldPrivateKeyPassword))
                {
                    throw UAException.Create(exception);
                }
                // On a second failure the first exception is reported, not the retry's. On
                // success, pkiCertificate holds the certificate and oldPrivateKeyPassword now
                // holds the stored password, which SetOwnCertificate receives.
                if (IPkiCertificateUtilities.TryCreatePkiCertificate(rawData, oldPrivateKeyPassword,
                        System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.Exportable, out pkiCertificate) != null)
                {
                    throw UAException.Create(exception);
                }
            }

            // The raw file bytes are handed on as the formatted private key, labelled with the
            // fixed format name PFX.
            string privateKeyFormat = "PFX";
            // Without SetNewPassword, the key keeps the sub-Id's stored password. For example, a
            // caller password "a", a stored password "b" and SetNewPassword false decrypt with "a"
            // and store the key under "b".
            string newPrivateKeyPassword = importCertificateArguments.SetNewPassword
                ? importCertificateArguments.NewPrivateKeyPassword
                : GetPrivateKeyPassword(importCertificateArguments.CertificateSubId);
            // The final false forbids subject-name remapping for imports; the GDS obtain flow
            // passes true in the same position.
            SetOwnCertificate(importCertificateArguments.CertificateSubId, certificateTypeId, pkiCertificate, privateKeyFormat,
                rawData, oldPrivateKeyPassword, newPrivateKeyPassword,
                importCertificateArguments.UpdateTrustedPeerCertificates, false);
        }

        /// <summary>
        /// Lists the certificate type elements available for the specified kind of application store.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS, or <c>null</c> (<c>Nothing</c> in Visual Basic)
        /// to list the built-in certificate types.</param>
        /// <param name="applicationStoreKind">The kind of the application store.</param>
        /// <returns>A collection of certificate type elements.</returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UACertificateTypeElementCollection ListCertificateTypeElements(
            [CanBeNull] UAEndpointDescriptor gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            UANodeId certificateGroupId;
            // Only the Application and Https store kinds map to a group. Any other value,
            // including an undefined enum value, throws ArgumentException; the disposal check
            // above still runs first.
            switch (applicationStoreKind)
            {
                case PkiApplicationStoreKind.Application:
                    certificateGroupId = UACertificateGroupIds.DefaultApplicationGroup;
                    break;
                case PkiApplicationStoreKind.Https:
                    certificateGroupId = UACertificateGroupIds.DefaultHttpsGroup;
                    break;
                default:
                    throw new ArgumentException("The PKI application store kind is not among the allowed kinds.", nameof(applicationStoreKind))
                        .SetErrorId("BriviNex.{C8FE1286}");
            }

            // Offline answer: the built-in catalogue for the group, minus elements whose
            // IsAbstract is set, returned in a new collection.
            if (gdsEndpointDescriptor == null)
            {
                return new UACertificateTypeElementCollection(
                    GetBuiltInCertificateTypeElements(certificateGroupId).Where(element => !element.IsAbstract));
            }

            // With a GDS, the group's type IDs come from the server, and each one is browsed with
            // BrowseCertificateTypeTree; every position of that tree becomes an element.
            UACertificateGroupElement certificateGroupElement =
                CertificateManagementClient.GetCertificateGroupElement(gdsEndpointDescriptor, certificateGroupId);
            var certificateTypeElements = new UACertificateTypeElementCollection();
            foreach (UANodeId certificateTypeId in certificateGroupElement.CertificateTypeIds)
            {
                foreach (UANodeTreePosition treePosition in CertificateManagementClient
                             .BrowseCertificateTypeTree(gdsEndpointDescriptor, (UANodeDescriptor)certificateTypeId)
                             .ToEnumerable<UANodeTreePosition>())
                {
                    // A browse error at any position aborts the whole listing as UAException;
                    // partial results are not returned.
                    Exception browseException = treePosition.BrowseException;
                    if (browseException != null)
                    {
                        throw UAException.Create(browseException);
                    }
                    // The root position is the group's own type, so its node is read separately
                    // and the element gets a null parent; every other position goes through the
                    // constructor that takes a tree position.
                    if (treePosition.IsTreeRoot)
                    {
                        ValueResult<UANodeElement> nodeElementResult =
                            Client.ReadNodeElement(gdsEndpointDescriptor, (UANodeDescriptor)certificateTypeId);
                        if (nodeElementResult.Exception != null)
                        {
                            throw UAException.Create(nodeElementResult.Exception);
                        }
                        UANodeElement nodeElement = nodeElementResult.Value;
                        // IsAbstract starts as false here; the batch read below sets the real
                        // value for every element.
                        certificateTypeElements.Add(new UACertificateTypeElement(
                            nodeElement.NodeId, (UANodeId)null, nodeElement.BrowseName.Name, false, nodeElement.DisplayName));
                    }
                    else
                    {
                        certificateTypeElements.Add(new UACertificateTypeElement(treePosition));
                    }
                }
            }

            // Determine which of the certificate types are abstract.
            UAReadArguments[] readArgumentsArray = certificateTypeElements
                .Select(element => new UAReadArguments(gdsEndpointDescriptor, (UANodeDescriptor)element.CertificateTypeId, UAAttributeId.IsAbstract)
                {
                    State = element.CertificateTypeId
                })
                .ToArray();
            // One ReadMultipleValues call reads the IsAbstract attribute of every element. Each
            // read carries its type ID in State, so results are matched back by ID rather than by
            // position. Any failed read aborts the listing.
            foreach (ValueResult valueResult in Client.ReadMultipleValues(readArgumentsArray))
            {
                if (valueResult.Exception != null)
                {
                    throw UAException.Create(valueResult.Exception);
                }
                // The collection is indexed by certificate type ID here.
                UACertificateTypeElement certificateTypeElement = certificateTypeElements[(UANodeId)valueResult.State];
                // Only a Boolean true marks an element abstract; a null or non-Boolean value
                // leaves it not abstract.
                certificateTypeElement.IsAbstract = valueResult.Value is bool isAbstract && isAbstract;
            }
            return certificateTypeElements;
        }

        /// <summary>
        /// Retrieves the trust lists from the GDS and adds them to the application certificate stores.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
        /// <param name="updateGdsRegistration">Whether the GDS registration should be updated first.</param>
        /// <returns>The trust lists that were specified.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UATrustListMasks RefreshTrustLists([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            UATrustListDataType trustList;
            // The GDS connection stays locked across the ID lookup, the trust-list lookup and the
            // download, and is released before AddTrustList changes the local stores.
            using (ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor))
            {
                // With updateGdsRegistration true, the ID comes from a registration update, which
                // registers the application when needed; otherwise it comes from ApplicationState,
                // keyed by the endpoint URL string.
                UANodeId applicationId = updateGdsRegistration
                    ? UpdateGdsRegistration(gdsEndpointDescriptor)
                    : ApplicationState.GetApplicationId(gdsEndpointDescriptor.UrlString);
                // A null certificate group ID is passed to GetTrustList; Work uses the same null
                // group when requesting certificates.
                UANodeId certificateGroupId = UANodeId.Null;
                UANodeId trustListId = CertificateManagementClient.GetTrustList(gdsEndpointDescriptor, applicationId, certificateGroupId);
                // The trust list is downloaded as a file and decoded by the platform's
                // BinaryDecodeTrustList.
                trustList = RetrieveTrustList(gdsEndpointDescriptor, (UANodeDescriptor)trustListId);
            }
            AddTrustList(trustList);
            // Returns the lists the decoded trust list declares; a list carrying only issuer
            // certificates, for example, reports IssuerCertificates.
            return trustList.SpecifiedLists;
        }

        /// <summary>
        /// Registers the application to the GDS, replacing any previous registrations.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
        /// <returns>The application ID assigned by the GDS.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId RegisterToGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // The application element is built before the connection is locked and before anything
            // is unregistered.
            UAApplicationElement applicationElement = this.GetApplicationElement();
            using (ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor))
            {
                Exception exception = null;
                // Every existing record with this application URI is removed first, so the new
                // registration replaces them. Failures are kept only for the trace message, so
                // registration goes ahead even when some old records could not be removed.
                try
                {
                    UnregisterFromGds(gdsEndpointDescriptor);
                }
                catch (UAException uaException)
                {
                    // Only the inner exception is kept, for the trace message.
                    exception = uaException.InnerException;
                }
                TraceSource.TraceInformation("Unregistering from GDS {0} -> {1}", gdsEndpointDescriptor, exception);
                var applicationRecord = new UAApplicationRecordDataType(applicationElement);
                // On success, the new ID is stored in ApplicationState for this endpoint and the
                // record becomes the current record.
                return InternalRegisterToGds(gdsEndpointDescriptor, applicationRecord);
            }
        }

        /// <summary>
        /// Unregisters the application from the GDS.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void UnregisterFromGds([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            // The current record is cleared before any GDS call, so it stays cleared even if
            // unregistering fails.
            SetCurrentApplicationRecord(null);
            UAApplicationElement applicationElement = this.GetApplicationElement();
            // Passing no excepted ID removes every record with this application URI and forgets
            // the endpoint's stored ID.
            UnregisterAllPreexisting(gdsEndpointDescriptor, applicationElement.ApplicationUriString);
        }

        /// <summary>
        /// Updates the application registration in the GDS, or registers the application if it is not registered.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
        /// <returns>The application ID.</returns>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId UpdateGdsRegistration([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            try
            {
                // Set before the core update and cleared in the finally block, so it is false
                // again on this thread whether the update returns or throws.
                InUpdateGdsRegistration = true;
                return UpdateGdsRegistrationCore(gdsEndpointDescriptor);
            }
            finally
            {
                InUpdateGdsRegistration = false;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the application certificate environment has changed.
        /// </summary>
        [Description("Raised when the application certificate environment has changed.")]
        [DisplayName("Certificates Changed")]
        public abstract event UACertificatesChangedEventHandler CertificatesChanged;

        #endregion

        #region Protected Properties

        /// <summary>
        /// The CM client object.
        /// </summary>
        [NotNull]
        protected IEasyUACertificateManagementClient CertificateManagementClient
        {
            [ThrowsNothing]
            get => _certificateManagementClient;
        }

        /// <summary>
        /// The wrapped client; subclasses read nodes and services through it.
        /// </summary>
        [NotNull]
        protected IEasyUAClient Client
        {
            [ThrowsNothing]
            get => _client;
        }

        /// <summary>
        /// Null when the client has no connection-control service; callers must use ?. as this
        /// class does.
        /// </summary>
        [CanBeNull]
        protected IEasyUAClientConnectionControl ClientConnectionControl
        {
            [ThrowsNothing]
            get => _clientConnectionControl;
        }

        /// <summary>
        /// The file transfer client object.
        /// </summary>
        [NotNull]
        protected IEasyUAFileTransferClient FileTransferClient
        {
            // Opens GDS-side files as streams; used here for trust lists.
            [ThrowsNothing]
            get => _fileTransferClient;
        }

        /// <summary>
        /// The GDS client object.
        /// </summary>
        [NotNull]
        protected IEasyUAGlobalDiscoveryClient GlobalDiscoveryClient
        {
            // GDS registration calls go through this client.
            [ThrowsNothing]
            get => _globalDiscoveryClient;
        }

        /// <summary>
        /// An internal state of the application object.
        /// </summary>
        [NotNull]
        protected abstract UAApplicationState ApplicationState
        {
            // Holds the per-endpoint application IDs, keyed by endpoint URL string, which the
            // registration methods read, set and remove.
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// Whether the implementation can create certificate signing requests.
        /// </summary>
        protected abstract bool SupportsCreatingCsr
        {
            // When false, reuse of an existing key is impossible, so the key-decision methods
            // always choose a new key pair.
            [ThrowsNothing]
            get;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called by RefreshTrustLists with a full downloaded list and by Work with a list holding
        /// only issuer certificates.
        /// </summary>
        [Throws(typeof(UAException))]
        protected abstract void AddTrustList([NotNull] UATrustListDataType trustList);

        /// <summary>
        /// Decodes the binary trust-list file opened by RetrieveTrustList, which owns and disposes
        /// the stream.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(UAException))]
        protected abstract UATrustListDataType BinaryDecodeTrustList([NotNull] Stream stream);

        /// <summary>
        /// Used only when an existing key is reused. The caller reports an empty privateKeyFileName
        /// as using an existing certificate, and a non-empty one as using the key file protected by
        /// filePrivateKeyPassword.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        protected abstract byte[] CreateCsr(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
            [NotNull] string privateKeyFileName, [NotNull] string filePrivateKeyPassword,
            [NotNull] string oldPrivateKeyPassword, [NotNull] IEnumerable<string> domainNames);

        /// <summary>
        /// Returns null when no matching certificate with a key is found;
        /// GetOwnCertificatePrivateKey turns that into an error, and
        /// CanFindOwnCertificatePrivateKey turns it into false.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(UAException))]
        protected abstract IPkiCertificate FindOwnCertificatePrivateKey(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [NotNull] string privateKeyPassword);

        /// <summary>
        /// The export casts the result to Opc.Ua.ApplicationConfiguration, so overrides must return
        /// that type.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        protected abstract object GetApplicationConfiguration();

        /// <summary>
        /// The registered-application export calls this with an empty sub-Id and UANodeId.Null.
        /// </summary>
        [CLSCompliant(false)]
        [NotNull]
        [Throws(typeof(UAException))]
        protected abstract RegisteredApplication GetRegisteredApplication(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId);

        /// <summary>
        /// The export casts the result to SecuredApplication.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        protected abstract object GetSecuredApplication(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId);

        /// <summary>
        /// Final step of both the file import and the GDS obtain flow. Import passes the raw file
        /// bytes, PFX and no remapping; the obtain flow passes the GDS-formatted key, or null when
        /// only signing took place, and allows remapping.
        /// </summary>
        [Throws(typeof(UAException))]
        protected abstract void SetOwnCertificate(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
            [NotNull] IPkiCertificate pkiCertificate, [NotNull] string privateKeyFormat,
            [CanBeNull] byte[] formattedPrivateKey,
            [NotNull] string oldPrivateKeyPassword, [NotNull] string newPrivateKeyPassword,
            bool updateTrustedPeerCertificates, bool allowSubjectNameRemapping);

        /// <summary>
        /// An empty string means no password is stored; the import retry treats it that way.
        /// </summary>
        [NotNull]
        [Throws(typeof(UAException))]
        protected internal abstract string GetPrivateKeyPassword([NotNull] string certificateSubId);

        #endregion

        #region Internal and Private Methods

        /// <summary>
        /// PerformOperation turns any exception into a failed result, so a store error counts the
        /// same as a missing key: false.
        /// </summary>
        [ThrowsNothing]
        private bool CanFindOwnCertificatePrivateKey([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [NotNull] string privateKeyPassword)
            => ValueResult.PerformOperation(() => FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, privateKeyPassword)) is var result
               && result.Succeeded && result.Value != null;

        /// <summary>
        /// The GDS application record that corresponds to this application, as known and updated by the application.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        private UAApplicationRecordDataType GetCurrentApplicationRecord()
        {
            return _currentApplicationRecord;
        }

        [NotNull]
        [Throws(typeof(InvalidOperationException))]
        private ObtainNewCertificateBackgroundWorker GetObtainNewCertificateBackgroundWorker(
            [NotNull] System.IAsyncResult asyncResult)
        {
            // The handle must be a worker created by Begin, and it must belong to this instance,
            // so a handle from another application object is rejected instead of being waited on
            // or cancelled.
            if (!(asyncResult is ObtainNewCertificateBackgroundWorker))
            {
                throw new InvalidOperationException("The IAsyncResult was not returned by " +
                    "the BeginObtainNewCertificateOrCertificatePack method of AbstractEasyUAClientServerApplication.").SetErrorId("BriviNex.{012AC38B}");
            }
            var result = (ObtainNewCertificateBackgroundWorker)asyncResult;
            if (result.Application != this)
            {
                throw new InvalidOperationException("The IAsyncResult was not returned by this instance of AbstractEasyUAClientServerApplication.").SetErrorId("BriviNex.{01842846}");
            }
            return result;
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private IPkiCertificate GetOwnCertificate(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, bool withPrivateKey)
        {
            // The branch without a key calls the two-argument extension method of the same name;
            // this three-argument overload does not apply there.
            return withPrivateKey ?
                this.GetOwnCertificatePrivateKey(certificateSubId, certificateTypeId) :
                this.GetOwnCertificate(certificateSubId, certificateTypeId);
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private IPkiCertificate GetOwnCertificatePrivateKey([NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId)
        {
            // The password comes from the sub-Id table, not from the caller.
            var privateKeyPassword = GetPrivateKeyPassword(certificateSubId);
            IPkiCertificate certificate = this.FindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, privateKeyPassword);
            // A missing key is reported as UAException naming the sub-Id.
            if (certificate == null)
            {
                throw UAException.Create(
                    new CustomException(
                        "The OPC UA application has no own certificate with private key available for certificate sub-id \"" +
                        certificateSubId + "\".").SetErrorId("BriviNex.{7B234207}"));
            }
            return certificate;
        }

        [ElementsNotNull, NotNull]
        [Throws(typeof(UAException))]
        private UANodeIdUAApplicationElementDictionary InternalFindGdsRegistrations([NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Matching is by application URI only, so every GDS record with the same URI is
            // returned.
            var applicationElement = this.GetApplicationElement();
            UAApplicationRecordDataType[] applicationRecords =
                GlobalDiscoveryClient.FindApplications(gdsEndpointDescriptor, applicationElement.ApplicationUriString);
            var result = new UANodeIdUAApplicationElementDictionary();
            foreach (var applicationRecord in applicationRecords)
            {
                // Keyed by the GDS application ID through the indexer, so a repeated ID in the
                // reply overwrites the earlier entry instead of throwing.
                result[applicationRecord.ApplicationId] = new UAApplicationElement(applicationRecord);
            }
            return result;
        }

        [ThrowsNothing]
        private bool GetSupportsGds()
        {
            // Traits are asked of the certificate-management client; a client without the traits
            // service is treated as supporting GDS.
            IQueryTraits queryTraits = CertificateManagementClient.GetService<IQueryTraits>();
            if (queryTraits == null)
            {
                // This implementation does not support traits.
                return true;
            }
            // Support is denied only when the client reports a LicenseException trait.
            return !queryTraits.HasTrait(typeof(LicenseException));
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId InternalRegisterToGds(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] UAApplicationElement applicationElement)
        {
            // The record is built from the element without an ID. After registration, the returned
            // ID is stored under the endpoint URL and copied into the record, which becomes the
            // current record so that an identical later update can be skipped.
            var registrationRecord = new UAApplicationRecordDataType(applicationElement);
            UANodeId result = GlobalDiscoveryClient.RegisterApplication(gdsEndpointDescriptor, registrationRecord);
            // Keyed by the URL string, so two descriptors with the same URL share one stored ID.
            ApplicationState.SetApplicationId(gdsEndpointDescriptor.UrlString, result);
            registrationRecord.ApplicationId = result;
            SetCurrentApplicationRecord(registrationRecord);
            return result;
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId InternalUpdateGdsRegistration(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAApplicationElement applicationElement,
            [NotNull] UANodeId oldApplicationId, bool oldApplicationIdKnownGood)
        {
            // Removes every other record with this URI while keeping oldApplicationId, tolerating
            // failures just as RegisterToGds does, then builds the record the GDS should hold
            // under that ID.
            using var lockConnection = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            string applicationUriString = applicationElement.ApplicationUriString;
            Exception exception = null;
            try
            {
                // Passing oldApplicationId also drops a different ID stored in ApplicationState
                // for the endpoint.
                UnregisterAllPreexistingExcept(gdsEndpointDescriptor, applicationUriString, oldApplicationId);
            }
            catch (UAException uaException)
            {
                exception = uaException.InnerException;
            }
            TraceSource.TraceInformation("Updating GDS registration {0}: application URI string {1}, except application ID {2} -> {3}",
                gdsEndpointDescriptor, applicationUriString, oldApplicationId, exception);
            var newApplicationRecord = new UAApplicationRecordDataType(oldApplicationId, applicationElement);
            // The skip applies only when the ID came from the GDS itself and the new record equals
            // the current one by ==. An ID taken from ApplicationState always goes on to
            // UpdateInGds, which can fall back to registering again.
            if (oldApplicationIdKnownGood && newApplicationRecord == GetCurrentApplicationRecord())
            {
                return oldApplicationId;
            }
            // The known-good flag is passed on, because it decides whether a failed update may
            // turn into a new registration.
            return UpdateInGds(gdsEndpointDescriptor, newApplicationRecord, oldApplicationIdKnownGood);
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId UpdateGdsRegistrationCore(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The connection stays locked for the whole decision and for whichever path is taken.
            using var lockConnection = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);

            UAApplicationElement applicationElement = this.GetApplicationElement();

            // The ID stored for the endpoint is treated as unconfirmed (false), so if the GDS
            // rejects it with one of the recognised errors, UpdateInGds registers the application
            // again.
            if (ApplicationState.TryGetApplicationId(gdsEndpointDescriptor.UrlString,
                out UANodeId oldApplicationId))
            {
                // Found in the state.
                UANodeId result = InternalUpdateGdsRegistration(gdsEndpointDescriptor, applicationElement,
                    oldApplicationId, false);
                return result;
            }

            // Not found in the state; try to find it in GDS.
            TraceSource.TraceInformation("Updating GDS registration {0}: not found", gdsEndpointDescriptor);
            IReadOnlyDictionary<UANodeId, UAApplicationElement> applicationDictionary =
                FindGdsRegistrations(gdsEndpointDescriptor);
            // Exactly one record with this URI is updated in place under its ID. With zero or
            // several records, RegisterToGds runs instead: for two records, both are removed and
            // one new registration is made.
            if (applicationDictionary.Count == 1)
            {
                // A single registration with the same application URI exists in the GDS; update it.
                oldApplicationId = applicationDictionary.Keys.First();
                UANodeId result = InternalUpdateGdsRegistration(gdsEndpointDescriptor, applicationElement,
                    oldApplicationId, true);
                // Stores the ID found in the GDS, so the next call takes the ApplicationState
                // path.
                ApplicationState.SetApplicationId(gdsEndpointDescriptor.UrlString, result);
                return result;
            }
            // RegisterToGds starts by unregistering every record with this URI.
            return RegisterToGds(gdsEndpointDescriptor);
        }

        [ThrowsNothing]
        private void SetCurrentApplicationRecord([CanBeNull] UAApplicationRecordDataType currentApplicationRecord)
        {
            _currentApplicationRecord = currentApplicationRecord;
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private UATrustListDataType RetrieveTrustList(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeDescriptor trustListDescriptor)
        {
            try
            {
                // The stream is disposed when decoding ends, whether or not decoding succeeds.
                using var stream = FileTransferClient.OpenStream(gdsEndpointDescriptor, trustListDescriptor);
                return BinaryDecodeTrustList(stream);
            }
            catch (IOException exception)
            {
                // Only IOException is rewrapped as UAException; other exceptions from opening or
                // decoding pass through unchanged.
                throw UAException.Create(exception);
            }
        }

        [ThrowsNothing]
        private bool ShouldAssureOwnCertificateOrCertificatePack(
            [NotNull] UAObtainCertificateArguments arguments)
        {
            // The local certificate is assured first only when an existing key is to be reused and
            // CSRs can be created, since only then does the request depend on a local key.
            if (!arguments.Parameters.TryReuseExistingPrivateKey)
            {
                return false;
            }
            // Without CSR support the request path ignores local keys, so assuring one would not
            // be used.
            if (!SupportsCreatingCsr)
            {
                return false;
            }
            return true;
        }

        [ThrowsNothing]
        private bool ShouldRequestNewKeyPair(
            [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId,
            [NotNull] UACertificateRequestParameters parameters, [NotNull] string oldPrivateKeyPassword)
        {
            // The checks run in order, and the first one that applies decides. For example, with
            // reuse requested, CSR support, the certificate present, no key file, and the stored
            // key not loadable with the old password, the result is true and a new key pair is
            // requested.
            if (!parameters.TryReuseExistingPrivateKey)
            {
                return true;
            }
            if (!SupportsCreatingCsr)
            {
                // The CSR implementation is needed to create a new certificate.
                return true;
            }
            // Extension method; a renamed or absent certificate forces a new key pair.
            if (!this.CanFindOwnCertificate(certificateSubId, certificateTypeId))
            {
                // Name has changed, or doesn't exist.
                return true;
            }
            // A key file can stand in for the stored key, so the stored key is only checked when
            // no file name is given.
            if (string.IsNullOrEmpty(parameters.PrivateKeyFileName) &&
                !CanFindOwnCertificatePrivateKey(certificateSubId, certificateTypeId, oldPrivateKeyPassword))
            {
                // We cannot find the own certificate private key in certificate stores,
                // nor was the private key file specified.
                return true;
            }
            return false;
        }

        [Throws(typeof(UAException))]
        private void UnregisterAllPreexisting(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] string applicationUriString)
        {
            // With no excepted ID, every record is removed and the endpoint's stored ID is always
            // forgotten.
            UnregisterAllPreexistingExcept(gdsEndpointDescriptor, applicationUriString, null);
        }

        /// <summary>
        /// Unregister all applicationRecords from GDS server that match ApplicationUriString.
        /// </summary>
        /// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
        /// <param name="applicationUriString">The application URI string to match.</param>
        /// <param name="exceptApplicationId">Optional application ID to exclude from unregistration,
        /// or <c>null</c> or <c>Nothing</c> in Visual Basic to not exclude any registrations.</param>
        [Throws(typeof(UAException))]
        private void UnregisterAllPreexistingExcept(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] string applicationUriString,
            [CanBeNull] UANodeId exceptApplicationId)
        {
            // Failures are collected instead of stopping at the first one, so every removable
            // record is removed; all failures are reported together at the end.
            List<Exception> caughtExceptions = null;
            using (ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor))
            {
                // Distinct keeps the same ID from being unregistered twice if the GDS lists it
                // twice; with a null excepted ID the filter lets every ID through.
                foreach (var applicationId in GlobalDiscoveryClient.FindApplications(
                    gdsEndpointDescriptor, applicationUriString).Select(record => record.ApplicationId)
                    .Where(id => id != exceptApplicationId).Distinct())
                {
                    // Each unregistration's failure is captured as a result rather than thrown, so
                    // the loop goes on.
                    var opResult = OperationResult.PerformOperation<UAException>(
                        () => GlobalDiscoveryClient.UnregisterApplication(gdsEndpointDescriptor, applicationId));
                    if (!opResult.Succeeded)
                    {
                        if (caughtExceptions == null)
                        {
                            caughtExceptions = new List<Exception>();
                        }
                        caughtExceptions.Add(opResult.Exception);
                    }
                }
            }

            // If other ID is stored in the state than the one that was excepted, forget it
            if (exceptApplicationId == null || (ApplicationState.TryGetApplicationId(gdsEndpointDescriptor.UrlString, out var oldId)
                && oldId != exceptApplicationId))
            {
                // Runs before the collected failures are thrown, so the state is updated even when
                // some unregistrations failed. With excepted ID X, a stored Y is removed, while a
                // stored X or no stored ID is left as is; with no excepted ID the entry is always
                // removed.
                ApplicationState.RemoveApplicationId(gdsEndpointDescriptor.UrlString);
            }

            if (caughtExceptions != null)
            {
                // All failures are thrown together as one UAException wrapping an aggregate
                // exception.
                throw UAException.Create(AggregateExceptionUtilities.Create(caughtExceptions, "BriviNex.{03161BE2}"));
            }
        }

        [NotNull]
        [Throws(typeof(UAException))]
        private UANodeId UpdateInGds(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAApplicationRecordDataType oldApplicationRecord,
            bool oldApplicationIdKnownGood)
        {
            // Locks the connection again; UpdateInGds is reached with the lock already taken by
            // its callers, and this using releases its own lock on exit.
            using var lockConnection = ClientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor);
            try
            {
                // On success the record sent becomes the current record, and its ID is returned.
                GlobalDiscoveryClient.UpdateApplication(gdsEndpointDescriptor, oldApplicationRecord);
                SetCurrentApplicationRecord(oldApplicationRecord);
                return oldApplicationRecord.ApplicationId;
            }
            catch (UAException applicationException)
            {
                // Any update failure clears the current record, so the next update is not skipped
                // by a stale comparison.
                SetCurrentApplicationRecord(null);
                // Registering again is allowed only for an ID taken from ApplicationState and only
                // for the two specific error IDs checked on the inner exception; the
                // re-registration returns a new ID.
                if (!oldApplicationIdKnownGood &&
                    ( applicationException.InnerException.GetErrorId() == "BriviNex.{B022C291}"
                    || applicationException.InnerException.GetErrorId() == "BriviNex.{5216D401}") )
                {
                    // Probably a previously registered application whose ID we didn't know.
                    // -> try to re-register.
                    return InternalRegisterToGds(gdsEndpointDescriptor, oldApplicationRecord);
                }
                // Rethrows with the original stack trace.
                throw;
            }
        }

        [ThrowsNothing]
        private bool ShouldSerializeApplicationIdDictionary()
        {
            // Follows the ShouldSerialize<Property> convention that designers use to decide
            // whether a property value is persisted; an empty dictionary counts as the default.
            return ApplicationIdDictionary.Count > 0;
        }

        #endregion

        #region Private Types

        /// <summary>
        /// Runs the flow of BeginObtainNewCertificateOrCertificatePack on a worker thread and also
        /// serves as the IAsyncResult. Work sets PkiCertificateDictionary only on success, OnDoWork
        /// captures any exception, and OnRunWorkerCompleted marks completion, signals the wait
        /// handle and invokes the callback.
        /// </summary>
        private class ObtainNewCertificateBackgroundWorker : System.ComponentModel.BackgroundWorker, System.IAsyncResult
        {
            [ThrowsNothing]
            public ObtainNewCertificateBackgroundWorker(
                [NotNull] AbstractEasyUAClientServerApplication application,
                [NotNull] UAObtainCertificateArguments arguments,
                [CanBeNull] System.AsyncCallback asyncCallback,
                [CanBeNull] object asyncState,
                [CanBeNull] System.IProgress<string[]> progress)
            {
                this.Application = application;
                this._asyncCallback = asyncCallback;
                this.AsyncState = asyncState;
                this._arguments = arguments;
                this._progress = progress;
                // Without this setting, CancelAsync would throw InvalidOperationException.
                WorkerSupportsCancellation = true;
                // Set up events
                DoWork += OnDoWork;
                // Both handlers are attached in the constructor, and Begin starts the worker only
                // afterwards, so no event can fire before they are in place.
                RunWorkerCompleted += OnRunWorkerCompleted;
            }

            #region Private Methods

            #region Object Invariant

            /// <summary>
            /// Defines the object invariant.
            /// </summary>
            [UsedImplicitly]
            [ThrowsNothing]
            private void ObjectInvariant()
            {
            }

            #endregion

            [NotNull]
            [ThrowsNothing]
            private static string ConvertDistinguishedNameToSlashSeparatedForStartNewKeyPairRequest(
                [NotNull] string distinguishedName)
            {
                // Only these attribute keys survive; pairs with other keys, such as E or ST, and
                // pairs with a null key are dropped.
                string[] allowedKeys = {"CN", "O", "OU", "DC", "L", "S", "C"};
                // The kept components are reversed and joined with '/'. For example, if the name
                // parses as CN=App, O=Org, C=DE, the output lists C=DE, O=Org, CN=App in that
                // order.
                return X500DistinguishedNameUtilities.FormatDistinguishedName(
                    X500DistinguishedNameUtilities.ParseDistinguishedName(distinguishedName)
                        .Where
                            (
                                pair => pair.Key != null && allowedKeys.Contains(pair.Key)
                            )
                        .Reverse(),
                    '/', false);
            }

            [NotNull]
            [ThrowsNothing]
            private IEnumerable<int> GetDelays()
            {
                // The first wait is 500 ms, then 2000 ms with no end; WorkEndRequest bounds the
                // sequence by its timeout. Over one hour this allows roughly 1,800 checks, fewer
                // when the checks themselves take time.
                return EnumerableUtilities.One(500).Concat(EnumerableUtilities.RepeatForever(2000));
            }

            /// <summary>
            /// Cancel starts true and becomes false only when Work returns true or throws. The
            /// exception is captured here instead of being left to BackgroundWorker, so that End
            /// can rethrow it with its original stack trace.
            /// </summary>
            [ThrowsNothing]
            private void OnDoWork([NotNull] object sender, [NotNull] DoWorkEventArgs eventArgs)
            {
                // Assume cancellation in case we exit through a "return" statement.
                eventArgs.Cancel = true;

                // Initialize the result in case we exit through a "return" statement.
                eventArgs.Result = true;
                try
                {
                    // False means cancellation was seen; returning keeps Cancel true and
                    // PkiCertificateDictionary null.
                    if (!Work())
                    {
                        return;
                    }
                }
                catch (Exception exception)
                {
                    // After capture, Cancel is cleared below, so the run counts as finished with
                    // an error, and End rethrows it.
                    ExceptionDispatchInfo = ExceptionDispatchInfo.Capture(exception);
                }
                eventArgs.Cancel = false;
            }

            /// <summary>
            /// Completion order matters. IsCompleted is set before the callback runs, so a callback
            /// that calls End sees a finished operation. The wait handle is signalled before the
            /// callback runs, so End's WaitOne returns even when called from the callback.
            /// </summary>
            [ThrowsNothing]
            private void OnRunWorkerCompleted([NotNull] object sender, [NotNull] RunWorkerCompletedEventArgs e)
            {
                IsCompleted = true;
                _completedEvent.Set();
                // The callback may be null when the caller only waits or polls IsCompleted.
                _asyncCallback?.Invoke(this);
            }

            /// <summary>
            /// Phases: read the arguments, optionally assure the local certificate, update the GDS
            /// registration and list supported types under one lock, then request and poll a
            /// certificate for each type. Finally, with events locked, it refreshes trust lists and
            /// installs each certificate. It returns false wherever cancellation is seen; errors
            /// propagate as exceptions.
            /// </summary>
            [Throws(typeof(UAException))]
            private bool Work()
            {
                //  Initialization
                System.IProgress<string[]> progress = _progress;
                //* Basic names and parameters of the process
                progress?.Report("Gathering common parameters...");
                UACertificateRequestParameters parameters = _arguments.Parameters;
                string certificateSubId = _arguments.CertificateSubId;
                bool setNewPassword = _arguments.SetNewPassword;
                // The differentiated descriptor is used for every GDS call of this run.
                var gdsEndpointDescriptor = parameters.GdsEndpointDescriptor.Differentiate();
                // A null group ID is passed to every request start.
                UANodeId certificateGroupId = UANodeId.Null;
                UANodeId requestedCertificateTypeId = _arguments.CertificateTypeId;
                var privateKeyFileName = parameters.PrivateKeyFileName;
                var filePrivateKeyPassword = parameters.FilePrivateKeyPassword;
                var privateKeyFormat = _arguments.Parameters.PrivateKeyFormat;
                var updateTrustedPeerCertificates = _arguments.UpdateTrustedPeerCertificates;
                // Read once: it unlocks the existing key when a CSR is built and, unless a new
                // password is set, also protects the new key.
                var oldPrivateKeyPassword = Application.GetPrivateKeyPassword(certificateSubId);
                var shouldAssureOwnCertificateOrCertificatePack =
                    Application.ShouldAssureOwnCertificateOrCertificatePack(_arguments);
                var hostNames = _arguments.HostNames;
                var clientConnectionControl = Application.ClientConnectionControl;
                // With SetNewPassword false, the new key gets the stored password: a stored "p"
                // yields "p" for both.
                var newPrivateKeyPassword = setNewPassword ? _arguments.NewPrivateKeyPassword : oldPrivateKeyPassword;
                // A factory rather than a sequence, so every certificate type's polling starts
                // again with the 500 ms first delay.
                var getDelays = (Func<IEnumerable<int>>)GetDelays;
                UANodeId applicationId;
                HashSet<UANodeId> availableCertificateTypeIds;
                //* Let us start.
                if (shouldAssureOwnCertificateOrCertificatePack)
                {
                    //* Make sure the local application certificate exists, and update trust lists.
                    if (requestedCertificateTypeId == null)
                    {
                        progress?.Report("Assuring presence of instance certificate pack with sub-id \"",
                            certificateSubId, "...");
                    }
                    else
                    {
                        progress?.Report("Assuring presence of instance certificate with sub-id \"",
                            certificateSubId, "\" and certificate type Id ", requestedCertificateTypeId.ToString(), "...");
                    }
                    // Uses the application's generation parameters, not the request parameters; a
                    // null type ID asks for the whole pack.
                    var assureArguments = new UAAssureCertificateArguments
                    {
                        CertificateSubId = certificateSubId,
                        CertificateTypeId = requestedCertificateTypeId,
                        Parameters = Application.CertificateGenerationParameters,
                        UpdateTrustedPeerCertificates = updateTrustedPeerCertificates
                    };
                    // Runs before any GDS call, so a local certificate and key exist for the CSR
                    // path.
                    Application.SafeAssureOwnCertificateOrCertificatePack(assureArguments);
                }

                // Registration and type listing share one locked connection; the lock is released
                // before the per-type requests start.
                using (clientConnectionControl?.DisposableLockConnection(gdsEndpointDescriptor))
                {
                    //* Update the application registration at the GDS if it already exists;
                    //* this is done to get the application ID.
                    progress?.Report("Updating application registration in the GDS...");
                    // UpdateGdsRegistration registers the application when no registration is
                    // found, so an application ID is available from here on, or an exception has
                    // been thrown.
                    applicationId = Application.UpdateGdsRegistration(gdsEndpointDescriptor);

                    //* Get certificate types available at the GDS server, and filter them.
                    progress?.Report("Retrieving available certificate types...");
                    // Supported types are all elements the GDS lists for the application group,
                    // including browsed subtypes and abstract types.
                    availableCertificateTypeIds = new HashSet<UANodeId>(
                        Application.ListCertificateTypeElements(gdsEndpointDescriptor, PkiApplicationStoreKind.Application)
                            .Select(element => element.CertificateTypeId));
                }

                var specifiedCertificateTypeIds = Application.GetCertificateTypeIdList(requestedCertificateTypeId);
                var pkiCertificateDictionary = new UANodeIdPkiCertificateDictionary();
                // Holds, per certificate type, the formatted private key returned by
                // FinishRequest, which is null when an existing key was signed; the install loop
                // passes it to SetOwnCertificate.
                var issuerCertificateRawDataListsByCertificateTypeIds =
                    new Dictionary<UANodeId, byte[]>();
                foreach (var certificateTypeId in specifiedCertificateTypeIds)
                {
                    // Work on every explicitly-mentioned certificate type (or every type, if no type was specified),
                    // but limit to the ones the server supports (to avoid error messages).
                    if (!availableCertificateTypeIds.Contains(certificateTypeId))
                    {
                        // Unsupported types still get a null entry, so the result has one key per
                        // specified type: specified {A, B} with only A supported yields A mapped
                        // to a certificate and B mapped to null.
                        pkiCertificateDictionary.AddNew(certificateTypeId, null);
                        continue;
                    }

                    //* Request a new certificate.

                    bool requestNewKeyPair = Application.ShouldRequestNewKeyPair(
                        certificateSubId, certificateTypeId, _arguments.Parameters, oldPrivateKeyPassword);

                    //* Actually do the request, in background,
                    //  so that this routine is cooperative with cancellation, etc.
                    if (!WorkBeginRequest(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, certificateSubId,
                        requestNewKeyPair, hostNames, privateKeyFormat, privateKeyFileName, filePrivateKeyPassword,
                        oldPrivateKeyPassword, newPrivateKeyPassword, out var requestId))
                    {
                        // Cancellation seen after a request was started. No own certificate has
                        // been installed yet, though issuer certificates added for earlier types
                        // remain in the store.
                        return false;
                    }
                    // 60 * 60 * 1000 = 3,600,000 ms, so each certificate type gets up to one hour
                    // of polling.
                    if (!WorkEndRequest(
                            gdsEndpointDescriptor, requestId, applicationId, certificateTypeId, getDelays(), requestNewKeyPair, privateKeyFormat,
                            60 * 60 * 1000,
                            out IPkiCertificate pkiCertificate, out var formattedPrivateKey, out IPkiCertificate[] issuerPkiCertificateArray))
                    {
                        return false;
                    }

                    //* Process newly obtained information.
                    pkiCertificateDictionary[certificateTypeId] = pkiCertificate;
                    // Kept until the install loop, which runs only after every type has been
                    // requested.
                    issuerCertificateRawDataListsByCertificateTypeIds[certificateTypeId] = formattedPrivateKey;

                    progress?.Report("Adding issuer certificates to the trusted issuers certificate store...");
                    // Issuer certificates are added right away for each type, before any own
                    // certificate is installed.
                    var trustList = new UATrustListDataType
                    {
                        SpecifiedLists = UATrustListMasks.IssuerCertificates
                    };
                    trustList.IssuerCertificates.AddRange(issuerPkiCertificateArray);
                    Application.AddTrustList(trustList);
                }
                // Make new certificate active: trust lists...
                try
                {
                    // Events stay locked while trust lists are refreshed and every new certificate
                    // is installed; the finally block unlocks them whether or not these steps
                    // succeed.
                    Application.LockEvents();
                    progress?.Report("Retrieving trust lists and refreshing the certificate stores...");
                    // false because the registration was already updated earlier in this run.
                    Application.RefreshTrustLists(gdsEndpointDescriptor, false);

                    foreach (var certificateTypeId in specifiedCertificateTypeIds)
                    {
                        // ...and own certificates.
                        if (!availableCertificateTypeIds.Contains(certificateTypeId))
                        {
                            continue;
                        }
                        progress?.Report("Setting application instance certificate with sub-id \"", certificateSubId,
                            "\" and certificate type Id ", certificateTypeId.ToString(),
                            " in the application certificate store...");
                        // true allows subject-name remapping here, unlike the file import.
                        Application.SetOwnCertificate(certificateSubId, certificateTypeId,
                            pkiCertificateDictionary[certificateTypeId], privateKeyFormat,
                            issuerCertificateRawDataListsByCertificateTypeIds[certificateTypeId],
                            oldPrivateKeyPassword, newPrivateKeyPassword,
                            updateTrustedPeerCertificates,
                            true);
                    }
                }
                finally
                {
                    Application.UnlockEvents();
                }

                if (requestedCertificateTypeId == null)
                {
                    progress?.Report("Obtaining new certificate pack with sub-id \"", certificateSubId, "\" complete");
                }
                else
                {
                    progress?.Report("Obtaining new certificate with sub-id \"", certificateSubId, "\" and certificate type Id ", requestedCertificateTypeId.ToString(), " complete");
                }
                // Set only here, as the final step of a successful run; End treats null as
                // cancellation.
                PkiCertificateDictionary = pkiCertificateDictionary;
                return true;
            }

            [Throws(typeof(UAException))]
            private bool WorkBeginRequest(
                [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId,
                [NotNull] UANodeId certificateGroupId, [NotNull] UANodeId certificateTypeId, [NotNull] string certificateSubId,
                bool requestNewKeyPair, [NotNull] IEnumerable<string> domainNames,
                [NotNull] string privateKeyFormat,
                [NotNull] string privateKeyFileName, [NotNull] string filePrivateKeyPassword, [NotNull] string oldPrivateKeyPassword,
                [NotNull] string newPrivateKeyPassword,
                [CanBeNull] out UANodeId requestId)
            {
                // Two modes: the GDS generates a new key pair, or a CSR built from an existing key
                // is sent for signing.
                if (requestNewKeyPair)
                {
                    //  Start request using private CM
                    _progress?.Report("Gathering parameters for new key pair request...");
                    // The subject name comes from the sub-Id mapping and is converted to the
                    // slash-separated form used in the request.
                    var subjectName = Application.GetCertificateSubjectName(certificateSubId);
                    var subjectNameSlashSeparated =
                        ConvertDistinguishedNameToSlashSeparatedForStartNewKeyPairRequest(subjectName);
                    _progress?.Report("Starting a request for a new certificate with certificate type Id ",
                        certificateTypeId.ToString(), ", subject name \"", subjectName,
                        "\" and private key in format \"", privateKeyFormat, "\"...");
                    // The host names are passed as the domain names, and the new key is requested
                    // in privateKeyFormat, protected with newPrivateKeyPassword.
                    requestId = Application.CertificateManagementClient.StartNewKeyPairRequest(gdsEndpointDescriptor,
                        applicationId, certificateGroupId, certificateTypeId,
                        subjectNameSlashSeparated, domainNames, privateKeyFormat, newPrivateKeyPassword);
                    // Cancellation is checked only after the start call returns; nothing here
                    // finishes the started request at the GDS.
                    if (CancellationPending)
                    {
                        return false;
                    }
                }
                else
                {
                    // Start request for private key signing, using private CM

                    // Create CSR
                    if (string.IsNullOrEmpty(privateKeyFileName))
                    {
                        _progress?.Report("Creating certificate signing request for certificate type Id ", certificateTypeId.ToString(), " using an existing certificate...");
                    }
                    else
                    {
                        _progress?.Report("Creating certificate signing request for certificate type Id ", certificateTypeId.ToString(), " using private key file...");
                    }

                    // The CSR is built by the platform from the key file or the existing
                    // certificate, depending on privateKeyFileName.
                    var certificateSigningRequest = Application.CreateCsr(certificateSubId, certificateTypeId, privateKeyFileName,
                        filePrivateKeyPassword, oldPrivateKeyPassword, domainNames);

                    // Sign CSR
                    _progress?.Report("Starting signing request with an existing private key for certificate type Id ", certificateTypeId.ToString(), "...");
                    // Returns the request ID that FinishRequest polls.
                    requestId = Application.CertificateManagementClient.StartSigningRequest(gdsEndpointDescriptor,
                        applicationId, certificateGroupId, certificateTypeId, certificateSigningRequest);

                    if (CancellationPending)
                    {
                        return false;
                    }
                }

                return true;
            }

            [Throws(typeof(UAException))]
            private bool WorkEndRequest(
                [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId requestId, [NotNull] UANodeId applicationId,
                [NotNull] UANodeId certificateTypeId, [NotNull] IEnumerable<int> delays, bool requestNewKeyPair,
                [NotNull] string privateKeyFormat, int millisecondsTimeout,
                [CanBeNull] out IPkiCertificate pkiCertificate, [CanBeNull] out byte[] formattedPrivateKey,
                [CanBeNull, ItemNotNull] out IPkiCertificate[] issuerPkiCertificateArray)
            {
                // The delay sequence ends once millisecondsTimeout has passed on _timing, and an
                // exhausted sequence becomes the timeout error below.
                var sequence = delays.EndAfter(_timing, millisecondsTimeout);
                // Start time, used only for the elapsed times in the progress messages.
                long sinceTickCount64 = _timing.GetTickCount64();

                // The outs start as null, so a cancelled return leaves them null.
                pkiCertificate = null;
                formattedPrivateKey = null;
                issuerPkiCertificateArray = null;

                using var enumerator = sequence.GetEnumerator();
                int attempt = 0;
                while (true)
                {
                    // The time budget is used up: TimeoutException wrapped as UAException.
                    if (!enumerator.MoveNext())
                    {
                        throw UAException.Create(
                            new TimeoutException("The time alloted for obtaining a new OPC UA application certificate has expired.")
                                .SetErrorId("BriviNex.{080FE02F}"));
                    }
                    // Counts checks from 1 for the progress messages.
                    attempt++;

                    long midTickCount64 = _timing.GetTickCount64();
                    int delay = enumerator.Current;
                    // Elapsed time is truncated to whole seconds and shown against the total: for
                    // example "[00:00:02/01:00:00]" on the second attempt.
                    _progress?.Report("[", TimeSpan.FromMilliseconds(midTickCount64 - sinceTickCount64).TruncateToSeconds().ToString(), "/",
                        TimeSpan.FromMilliseconds(millisecondsTimeout).ToString(), "] Waiting for next check (certificate type Id ", certificateTypeId.ToString(), ", attempt ", attempt.ToString(), ")...");
                    // Sleeps for the delay while watching CancellationPending; a false return
                    // means cancellation arrived during the wait.
                    if (!ThreadUtilities.SpinSleepUntil(() => CancellationPending, delay))
                    {
                        // The request was cancelled.
                        return false;
                    }

                    long endTickCount64 = _timing.GetTickCount64();
                    _progress?.Report("[", TimeSpan.FromMilliseconds(endTickCount64 - sinceTickCount64).TruncateToSeconds().ToString(), "/",
                        TimeSpan.FromMilliseconds(millisecondsTimeout).ToString(), "] Checking whether the certificate request is finished (certificate type Id ", certificateTypeId.ToString(), ", attempt ", attempt.ToString(), ")...");
                    try
                    {
                        // A successful call fills all three outs and ends the loop.
                        Application.CertificateManagementClient.FinishRequest(
                            gdsEndpointDescriptor, applicationId, requestId,
                            out pkiCertificate, out formattedPrivateKey, out issuerPkiCertificateArray);
                    }
                    catch (UAException exception)
                    {
                        Exception inner = exception.InnerException;
                        if (inner is UAServiceException serviceException)
                        {
                            // BadNothingToDo means the request is still pending, so polling
                            // continues with the next delay unless cancellation is pending.
                            if ((UACodeBits) serviceException.ServiceResult == UACodeBits.BadNothingToDo)
                            {
                                // The request is not finished yet; keep waiting unless cancelled.
                                if (CancellationPending)
                                {
                                    // The request was cancelled.
                                    return false;
                                }
                                continue;
                            }
                            if (inner is UACallServiceException callServiceException)
                            {
                                // Known failure codes get extra detail before the exception is
                                // rethrown.
                                switch ((UACodeBits) callServiceException.ServiceResult)
                                {
                                    case UACodeBits.BadConfigurationError:
                                        // A configuration error on a new-key request with a
                                        // nonstandard key format names the format in the detail.
                                        if (requestNewKeyPair && !UACertificateRequestParameters.IsStandardPrivateKeyFormat(privateKeyFormat))
                                        {
                                            callServiceException.AddDetail("The private key format specified (\"" + privateKeyFormat + "\") is not among the formats always supported by the standard (\"PEM\", \"PFX\").");
                                        }
                                        break;
                                    case UACodeBits.BadInvalidArgument:
                                        // An invalid-argument error gets both IDs attached, to
                                        // trace which request failed.
                                        callServiceException.AddDetail($"Application Id: {applicationId}, request Id: {requestId}.");
                                        break;
                                }
                            }
                        }
                        // Rethrows with the original stack trace, including any detail just added.
                        throw;
                    }

                    if (!requestNewKeyPair)
                    {
                        // If only signed, we don't need the newly created private key. If created, we need it.
                        formattedPrivateKey = null;
                    }
                    // Leaves the loop after the first successful finish.
                    break;
                }
                return true;
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// The application object.
            /// </summary>
            [NotNull]
            public AbstractEasyUAClientServerApplication Application
            {
                // Owner of this operation; GetObtainNewCertificateBackgroundWorker compares it
                // with the instance it is called on.
                [ThrowsNothing]
                get;
            }

            /// <summary>
            /// The exception thrown by the operation, or <c>null</c> (<c>Nothing</c> in Visual Basic) if no exception was thrown.
            /// </summary>
            [CanBeNull]
            public ExceptionDispatchInfo ExceptionDispatchInfo
            {
                // Set only by OnDoWork when Work throws; End rethrows it.
                [ThrowsNothing]
                get;
                [ThrowsNothing]
                private set;
            }

            /// <summary>
            /// Null until Work succeeds; values are null for types the GDS does not support.
            /// </summary>
            [CanBeNull, ElementsCanBeNull]
            public UANodeIdPkiCertificateDictionary PkiCertificateDictionary
            {
                [ThrowsNothing]
                get;
                [ThrowsNothing]
                private set;
            }

            #endregion

            #region Implementation of IAsyncResult

            [CanBeNull]
            public object AsyncState
            {
                [ThrowsNothing]
                get;
            }

            /// <summary>
            /// A ManualResetEvent that is set once and never reset, so every wait after completion
            /// returns immediately.
            /// </summary>
            [ThrowsNothing]
            public System.Threading.WaitHandle AsyncWaitHandle => _completedEvent;

            /// <summary>
            /// Always false: the work runs on a worker thread, never inside Begin.
            /// </summary>
            [ThrowsNothing]
            public bool CompletedSynchronously => false;

            /// <summary>
            /// Set to true just before the wait handle is signalled.
            /// </summary>
            public bool IsCompleted { [ThrowsNothing] get; [ThrowsNothing] private set; }

            #endregion

            #region Private Fields

            /// <summary>
            /// Invoked once on completion, with this worker as its argument.
            /// </summary>
            [CanBeNull]
            private readonly System.AsyncCallback _asyncCallback;

            [NotNull]
            private readonly UAObtainCertificateArguments _arguments;

            [CanBeNull]
            private readonly System.IProgress<string[]> _progress;

            /// <summary>
            /// Starts unsignalled; OnRunWorkerCompleted sets it.
            /// </summary>
            [NotNull]
            private readonly System.Threading.ManualResetEvent _completedEvent = new System.Threading.ManualResetEvent(false);

            /// <summary>
            /// Supplies both the elapsed times in the progress messages and the clock that EndAfter
            /// measures the timeout against.
            /// </summary>
            [NotNull]
            private readonly BriviNex.BaseLib.Timing.ITiming _timing = BriviNex.BaseLib.Timing.SystemTiming.Instance;

            #endregion
        }

        #endregion
    }
}
