using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Gds.Implementation;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Gds;

/// <summary>
/// The core part of the EasyUACertificateManagementClient object.
/// </summary>
/// <seealso cref="EasyUACertificateManagementClient"/>
/// <seealso cref="IEasyUACertificateManagementClient"/>
[Serializable]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[DisplayName("AlleRo Certificate Management Client Core")]
[Description("The core part of the EasyUACertificateManagementClient object.")]
public class EasyUACertificateManagementClientCore : EasyUASpecializedClient, IEasyUACertificateManagementClient
{
    /// <summary>
    /// The name of the switch that controls tracing of certificate management objects created by the client.
    /// </summary>
    private const string CertificateManagementSwitchName = "BriviNex.EasyOpc.UA.EasyUACertificateManagementClientCore.CertificateManagement";

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClientCore"/> class.
    /// </summary>
    public EasyUACertificateManagementClientCore()
        : base(null, typeof(EasyUACertificateManagementClientCore), "EasyUACertificateManagementClient")
    {
            // There is no constructor body.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClientCore" />,
    /// copying configuration from another <see cref="EasyUACertificateManagementClientCore" /> object.
    /// </summary>
    /// <param name="certificateManagementClient">The certificate management client.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="certificateManagementClient" /> is <b>null</b>.
    /// </exception>
    public EasyUACertificateManagementClientCore([NotNull] EasyUACertificateManagementClientCore certificateManagementClient)
        : base(Always.PassThroughNonNull(certificateManagementClient, nameof(certificateManagementClient)))
    {
            // There is no constructor body.
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClientCore" /> with the specified original client.
    /// </summary>
    /// <param name="originalClient">The original client.</param>
    /// <exception cref="System.ArgumentNullException">originalClient</exception>
    public EasyUACertificateManagementClientCore([NotNull] IEasyUAClient originalClient)
        : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)), typeof(EasyUACertificateManagementClientCore), "EasyUACertificateManagementClient")
    {
            // There is no constructor body.
    }

    #region Serialization/deserialization

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUACertificateManagementClientCore" /> class.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" />.</param>
    /// <param name="context">The <see cref="StreamingContext" />.</param>
    protected EasyUACertificateManagementClientCore([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        #region Constructor template version 1.0
        // There is no constructor body.
        #endregion
    }

    /// <see cref="EasyUASpecializedClient.GetObjectData" />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The null check comes before the base call so that a missing info object fails with this
        // class's argument name rather than deeper in the base serializer.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
    }

    #endregion

    #region Component frame

    #region Construction and disposal

    /// <summary>
    /// Performs the functions of object construction.
    /// </summary>
    [ThrowsNothing]
    protected override void Construct()
    {
        base.Construct();

        // The inner object is created lazily because it needs LicensedClient, which is only usable
        // after base construction; the default Lazy mode is thread-safe, so concurrent first calls
        // still build just one inner object.
        _lazyInnerCertificateManagement = new(CreateInnerCertificateManagement);
    }

    #endregion

    #region Cloning

    /// <see cref="EasyUASpecializedClient.Clone" />
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so the clone gets its own Lazy and its own
        // inner certificate management object instead of sharing this one.
        return DeepClone();
    }

    #endregion

    #region Service Provider

    /// <see cref="EasyUASpecializedClient.GetService" />
    public override object GetService(Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // Services known to the base class take priority; only when the base returns null does
        // this class offer itself for its own interface.
        object serviceObject = base.GetService(serviceType);
        if (serviceObject != null)
        {
            return serviceObject;
        }

        if (serviceType == typeof(IEasyUACertificateManagementClient))
        {
            return this;
        }

        // Returning null for unknown service types follows the IServiceProvider convention instead
        // of throwing.
        return null;
    }
    #endregion

    #region Traits

    /// <see cref="EasyUASpecializedClient.HasTrait" />
    [Throws(typeof(ArgumentNullException))]
    public override bool HasTrait(object trait)
    {
        // The trait is validated here so a null trait is reported with this method's parameter
        // name before the base implementation runs.
        return base.HasTrait(Always.PassThroughNonNull(trait, nameof(trait)));
    }

    #endregion

    #endregion

    #region IEasyUACertificateManagementClient

    /// <summary>
    /// Browses the certificate groups available on the specified UA server.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor specifying the UA server endpoint to browse.</param>
    /// <returns>A collection of <see cref="UACertificateGroupElement"/> objects representing the certificate groups
    /// available on the specified UA server.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="gdsEndpointDescriptor"/> is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateGroupElementCollection BrowseCertificateGroups(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // Every public operation checks its arguments first, so a null argument throws
        // ArgumentNullException without creating the inner object or contacting the server.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

        // The first call to any operation triggers creation of the inner object through the lazy
        // field; later calls reuse it.
        return InnerCertificateManagement.BrowseCertificateGroups(gdsEndpointDescriptor);
    }

    /// <summary>
    /// Retrieves the certificate type tree starting from the specified certificate type.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor specifying the GDS service endpoint.</param>
    /// <param name="certificateTypeDescriptor">The descriptor specifying the certificate type.
    /// Typically identified as <c>s=&lt;NodeName&gt;</c> or <c>i=&lt;NodeNumber&gt;</c>.</param>
    /// <returns>A tree traversable containing information about the certificate type tree.</returns>
    /// <exception cref="ArgumentNullException">One of the parameters is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public ITreeTraversable<UANodeTreePosition> BrowseCertificateTypeTree(UAEndpointDescriptor gdsEndpointDescriptor, UANodeDescriptor certificateTypeDescriptor)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(certificateTypeDescriptor, nameof(certificateTypeDescriptor));

        return InnerCertificateManagement.BrowseCertificateTypeTree(gdsEndpointDescriptor, certificateTypeDescriptor);
    }

    /// <summary>
    /// Checks the revocation status of the specified certificate using the provided Global Discovery Server (GDS)
    /// endpoint descriptor.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS to check.</param>
    /// <param name="certificate">The certificate to check.</param>
    /// <param name="certificateStatus">When this method returns, contains the status code of the certificate revocation
    /// check.</param>
    /// <param name="validityTime">When this method returns, contains the time before which certificate status is not
    /// guaranteed to be valid.</param>
    /// <exception cref="ArgumentNullException">One of the parameters is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Description("Checks the revocation status of the specified certificate using the provided Global Discovery Server (GDS) endpoint descriptor.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CheckRevocationStatus(
        UAEndpointDescriptor gdsEndpointDescriptor,
        byte[] certificate,
        out UAStatusCode certificateStatus,
        out DateTime validityTime)
    {
        // Only the reference is checked; an empty certificate array passes here and is left to the
        // inner call and the server to reject.
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(certificate, nameof(certificate));

        // Both out values come straight from the inner object; if it throws, the caller receives
        // no status or validity time.
        InnerCertificateManagement.CheckRevocationStatus(gdsEndpointDescriptor, certificate, out certificateStatus, out validityTime);
    }

    /// <summary>
    /// Finishes the certificate request process by obtaining the certificate, private key, and issuer certificate array
    /// from the specified Global Discovery Server (GDS) endpoint descriptor.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS.</param>
    /// <param name="applicationId">The identifier of the client application.</param>
    /// <param name="requestId">The identifier of the certificate request.</param>
    /// <param name="certificate">When this method returns, contains the obtained certificate.</param>
    /// <param name="formattedPrivateKey">When this method returns, contains the private key formatted in the requested
    /// format.</param>
    /// <param name="issuerCertificateArray">When this method returns, contains the array of issuer certificates.</param>
    /// <exception cref="ArgumentNullException">One of the parameters is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void FinishRequest(
        UAEndpointDescriptor gdsEndpointDescriptor,
        UANodeId applicationId,
        UANodeId requestId,
        out byte[] certificate,
        out byte[] formattedPrivateKey,
        out byte[][] issuerCertificateArray)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(requestId, nameof(requestId));

        // The three out arrays are passed through unchanged from the inner call, with no copying
        // or validation here.
        InnerCertificateManagement.FinishRequest(gdsEndpointDescriptor, applicationId, requestId, out certificate, out formattedPrivateKey, out issuerCertificateArray);
    }

    /// <summary>
    /// Retrieves certificate group element identified by specified certificate group identifier from specified GDS (Global Discovery Service) endpoint.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">An <see cref="UAEndpointDescriptor"/> object specifying the GDS service endpoint.</param>
    /// <param name="certificateGroupId">The node of a certificate group.</param>
    /// <returns>An <see cref="UACertificateGroupElement"/>
    /// object representing the certificate group element.</returns>
    /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateGroupElement GetCertificateGroupElement(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId certificateGroupId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));

        return InnerCertificateManagement.GetCertificateGroupElement(gdsEndpointDescriptor, certificateGroupId);
    }

    /// <summary>
    /// Retrieves an array of <see cref="UANodeId" /> for the specified application.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS.</param>
    /// <param name="applicationId">The node of application.</param>
    /// <returns>An array of <see cref="UANodeId" />
    /// .</returns>
    /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId[] GetCertificateGroupIds(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));

        return InnerCertificateManagement.GetCertificateGroupIds(gdsEndpointDescriptor, applicationId);
    }

    /// <summary>
    /// Gets the certificate status for the specified application from the GDS.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS.</param>
    /// <param name="applicationId">The node of the application requesting the status.</param>
    /// <param name="certificateGroupId">The node of the certificate group.</param>
    /// <param name="certificateTypeId">The node of the certificate type node.</param>
    /// <returns>The boolean certificate status reported by the GDS.</returns>
    /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool GetCertificateStatus(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId certificateGroupId, UANodeId certificateTypeId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));

        return InnerCertificateManagement.GetCertificateStatus(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId);
    }

    /// <summary>
    /// Retrieves the trust list associated with the specified application and certificate group.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS.</param>
    /// <param name="applicationId">The node of application.</param>
    /// <param name="certificateGroupId">The node of certificate group.</param>
    /// <returns>A <see cref="UANodeId" /> identifying the retrieved trust list node.</returns>
    /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId GetTrustList(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId certificateGroupId)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));

        return InnerCertificateManagement.GetTrustList(gdsEndpointDescriptor, applicationId, certificateGroupId);
    }

    /// <summary>
    /// Revokes the specified certificate by the GDS.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS.</param>
    /// <param name="applicationId">The node of application to revoke the certificate from.</param>
    /// <param name="certificate">The certificate to be revoked.</param>
    /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void RevokeCertificate(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, byte[] certificate)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        // An empty certificate array is not rejected here, only null.
        Always.RequiresNotNull(certificate, nameof(certificate));

        InnerCertificateManagement.RevokeCertificate(gdsEndpointDescriptor, applicationId, certificate);
    }

    /// <summary>
    /// Starts a new key pair request for the specified parameters.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS.</param>
    /// <param name="applicationId">The node of application.</param>
    /// <param name="certificateGroupId">The node of certificate group.</param>
    /// <param name="certificateTypeId">The node of certificate type.</param>
    /// <param name="subjectName">The subject name to be used in the certificate.</param>
    /// <param name="domainNames">An enumerable collection of domain names to be included in the certificate.</param>
    /// <param name="privateKeyFormat">The format of the private key.</param>
    /// <param name="privateKeyPassword">The password for the private key.</param>
    /// <returns>A <see cref="UANodeId" /> encapsulating the request ID for the new certificate request.</returns>
    /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId StartNewKeyPairRequest(
        UAEndpointDescriptor gdsEndpointDescriptor,
        UANodeId applicationId,
        UANodeId certificateGroupId,
        UANodeId certificateTypeId,
        string subjectName,
        IEnumerable<string> domainNames,
        string privateKeyFormat,
        string privateKeyPassword)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        // This check repeats the one just above it; each parameter is therefore verified at least
        // once before the call.
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
        Always.RequiresNotNull(subjectName, nameof(subjectName));
        Always.RequiresNotNull(domainNames, nameof(domainNames));
        Always.RequiresNotNull(privateKeyFormat, nameof(privateKeyFormat));
        // All string arguments must be non-null, including the password; empty strings are not
        // rejected here and are passed through as they are.
        Always.RequiresNotNull(privateKeyPassword, nameof(privateKeyPassword));

        // The returned request identifier is what a later FinishRequest call must be given to
        // collect the certificate and key.
        return InnerCertificateManagement.StartNewKeyPairRequest(
            gdsEndpointDescriptor,
            applicationId,
            certificateGroupId,
            certificateTypeId,
            subjectName,
            domainNames,
            privateKeyFormat,
            privateKeyPassword);
    }

    /// <summary>
    /// Initiates a signing request for the specified GDS endpoint.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">The endpoint descriptor of GDS.</param>
    /// <param name="applicationId">The node of application.</param>
    /// <param name="certificateGroupId">The node of certificate group.</param>
    /// <param name="certificateTypeId">The node of certificate type.</param>
    /// <param name="certificateRequest">The certificate request to be signed.</param>
    /// <returns>A <see cref="UANodeId" /> representing the initiated request.</returns>
    /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
    /// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
    /// <exception cref="UAException">The operation failed.</exception>
    /// <remarks>
    /// <para>This is a direct wrapper for OPC UA defined GDS method.</para>
    /// <para><b>Thread safety considerations</b>: The object is safe for multi-threaded use. Multiple calls may be made at the same time; they will be executed concurrently.</para>
    /// <para><b>Exceptions are the preferred way</b> of reporting errors that occurred.</para>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId StartSigningRequest(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId certificateGroupId, UANodeId certificateTypeId,  byte[] certificateRequest)
    {
        Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
        Always.RequiresNotNull(applicationId, nameof(applicationId));
        Always.RequiresNotNull(certificateGroupId, nameof(certificateGroupId));
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));
        Always.RequiresNotNull(certificateRequest, nameof(certificateRequest));

        // As with key pair requests, the returned identifier is meant to be passed to
        // FinishRequest once the server has processed the request.
        return InnerCertificateManagement.StartSigningRequest(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, certificateRequest);
    }

    #endregion

    #region IUAEasyCertificateManagement

    /// <summary>
    /// The switch instance that controls tracing of certificate management objects created by the client.
    /// </summary>
    private static readonly BooleanSwitch _certificateManagementSwitch =
        SwitchManager.Instance.ProtectedGetBooleanSwitch(CertificateManagementSwitchName);

    /// <summary>
    /// A switch for testing/troubleshooting: whether certificate management objects created by the client will be traced.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [Switch(CertificateManagementSwitchName, typeof(BooleanSwitch), SwitchDescription = "Trace certificate management objects created by the client.")]
    [SwitchDefault(CertificateManagementSwitchName, "0")]
    private static BooleanSwitch CertificateManagementSwitch
    {
        // The switch value is read once during static initialisation, so changing its
        // configuration afterwards does not affect the field.
        [ThrowsNothing]
        get => _certificateManagementSwitch;
    }

    /// <summary>
    /// A lazily instantiated inner certificate management object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Lazy<IEasyUACertificateManagement> _lazyInnerCertificateManagement;

    /// <summary>
    /// Gets the inner certificate management object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ThrowsNothing]
    private IEasyUACertificateManagement InnerCertificateManagement
        => _lazyInnerCertificateManagement.Value;

    /// <summary>
    /// Creates the inner certificate management object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private IEasyUACertificateManagement CreateInnerCertificateManagement()
    {
        // The inner object is bound to LicensedClient, so every certificate operation runs under
        // the licensing and connection settings of the owning client.
        IEasyUACertificateManagement inner = new ClientEasyUACertificateManagement(LicensedClient);

        // The switch is checked only when the inner object is created; switching it later does not
        // wrap or unwrap an object that already exists.
        if (CertificateManagementSwitch.Enabled)
        {
            // Tracing wraps the inner object rather than altering it, so the traced and untraced
            // paths share the same implementation.
            inner = inner.Trace();
        }

        return inner;
    }

    /// <summary>
    /// Performs a deep (independent) clone of this object.
    /// </summary>
    /// <returns>
    /// The new object.
    /// </returns>
    [NotNull]
    private EasyUACertificateManagementClientCore DeepClone()
    {
        // The copy constructor copies configuration through the base class and then runs Construct
        // again, which gives the clone a fresh, not yet created inner object.
        return new(this);
    }

    #endregion

    #region Object invariant

    /// <summary>
    /// Defines the object invariant.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    #endregion
}
