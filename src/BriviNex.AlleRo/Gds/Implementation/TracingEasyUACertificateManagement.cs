using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds.Implementation;

/// <summary>
/// A trace-enabled UA certificate management.
/// </summary>
internal class TracingEasyUACertificateManagement : IEasyUACertificateManagement, ITraceable
{
    #region Construction and destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerCertificateManagement">
    /// Inner certificate management.
    /// </param>
    public TracingEasyUACertificateManagement([NotNull] IEasyUACertificateManagement innerCertificateManagement)
    {
        _innerCertificateManagement = innerCertificateManagement;
        // Adopting the inner client's lineage when it is traceable lets this layer's messages
        // share one lineage with the inner layer, so a call can be followed through both. A client
        // that is not traceable gets a fresh lineage of its own.
        TracingLineage = (innerCertificateManagement as ITraceable)?.TracingLineage ?? Luid.NewLuid();
        // The counter is seeded with the lineage so group IDs issued here stay apart from those of
        // other instances. Every method takes one ID per call and stamps it on all of that call's
        // trace lines.
        GroupingCounter = new LongObjectCounter<Luid>(TracingLineage);
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // Disposing the wrapper disposes the inner client it was given, so the wrapper owns that
        // client's lifetime.
        _innerCertificateManagement.Dispose();
    }

    #endregion
    #region IEasyUACertificateManagement interface implementation

    /// <summary>
    /// Browses the GDS for certificate group references and their properties.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <returns>
    /// A collection of certificate group references and their properties.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateGroupElementCollection BrowseCertificateGroups(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // Each call draws its grouping ID before anything is traced. The entry, result or error,
        // and per-element lines all carry the same ID so they can be matched in a trace where
        // calls interleave.
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}",
            groupingId, @"BrowseCertificateGroups", gdsEndpointDescriptor);
        UACertificateGroupElementCollection result;
        try
        {
            result = _innerCertificateManagement.BrowseCertificateGroups(gdsEndpointDescriptor);
        }
        catch (UAException exception)
        {
            // Only UAException is traced and rethrown. Any other exception, such as
            // ArgumentNullException or ObjectDisposedException, passes through with no error line.
            // The trace shows the inner exception, not the wrapper.
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2} -> *** {3}",
                groupingId, @"BrowseCertificateGroups", gdsEndpointDescriptor, exception.InnerException);
            // A bare throw keeps the original stack trace, so callers see the inner client's
            // failure unchanged.
            throw;
        }
        // The summary line gives only the element count in brackets. Each element then gets its
        // own line, so a result of zero elements leaves just the summary.
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2} -> [{3}]", groupingId,
            @"BrowseCertificateGroups", gdsEndpointDescriptor, result.Count);
        foreach (UACertificateGroupElement element in result)
            TraceSource.TraceInformation("{0} {1} -> {2}", groupingId, @"BrowseCertificateGroups", element);
        return result;
    }

    /// <summary>
    /// Shows possible server certificate types and their subtypes.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="certificateTypeDescriptor">
    /// A descriptor of certificate type subtypes should be retrieved. A descriptor can contain 0 (NamespaceIndex=0,
    /// NodeId=0) value, which stands as a placeholder for "any certificate type" (= browse from the root of all
    /// certificate types), and returns all known server certificate types in a hierarchical form. In this case a result
    /// contains one object of the type UATreeNode. Only NodeId property is used: ReferenceTypeId = UANodeId.Null,
    /// Target.TypeDefinitionId = UANodeId.Null, Target.TargetId = UANodeId.Null.
    /// </param>
    /// <returns>
    /// A representation of the certificate type tree.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public ITreeTraversable<UANodeTreePosition> BrowseCertificateTypeTree(UAEndpointDescriptor gdsEndpointDescriptor,
        UANodeDescriptor certificateTypeDescriptor)
    {
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificateTypeDescriptor {3}",
            groupingId, @"BrowseCertificateTypeTree", gdsEndpointDescriptor, certificateTypeDescriptor);
        ITreeTraversable<UANodeTreePosition> result;
        try
        {
            result = _innerCertificateManagement.BrowseCertificateTypeTree(gdsEndpointDescriptor, certificateTypeDescriptor);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificateTypeDescriptor {3} -> *** {4}",
                groupingId, @"BrowseCertificateTypeTree", gdsEndpointDescriptor, certificateTypeDescriptor, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, certificateTypeDescriptor {3} -> {4}", groupingId,
            @"BrowseCertificateTypeTree", gdsEndpointDescriptor, certificateTypeDescriptor, result);
        return result;
    }

    /// <summary>
    /// Returns the status of a certificate.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="certificate">Certificate.</param>
    /// <param name="certificateStatus">The resultant certificate status.</param>
    /// <param name="validityTime">The validity time.</param>
    /// <remarks>>
    /// <para>
    /// The operation checks the validity of the certificate. Validity time is the last time when this certificate was
    /// valid or invalid. The method also returns the certificate status, which has the following possible values:
    /// <list type="bullet">
    /// <item>
    ///   <term><see cref="BriviNex.EasyOpc.UA.UAStatusCode.Good"/></term>
    ///   <description>The certificate is valid.</description>
    /// </item>
    /// <item>
    ///   <term><see cref="BriviNex.EasyOpc.UA.UAStatusCode.GoodCertificateNotExpired"/></term>
    ///   <description>The certificate is valid. The service does not check for certificate revocation status.</description>
    /// </item>
    /// <item>
    ///   <term><see cref="BriviNex.EasyOpc.UA.UAStatusCode.BadCertificateRevoked"/></term>
    ///   <description>The certificate is no longer valid, because it has been revoked.</description>
    /// </item>
    /// <item>
    ///   <term><see cref="BriviNex.EasyOpc.UA.UAStatusCode.BadCertificateTimeInvalid"/></term>
    ///   <description>The certificate is no longer valid, because it has expired.</description>
    /// </item>
    /// </list>
    /// </para>
    /// </remarks>
    [Throws(typeof(ObjectDisposedException))]
    public void CheckRevocationStatus(UAEndpointDescriptor gdsEndpointDescriptor, byte[] certificate,
        out UAStatusCode certificateStatus, out DateTime validityTime)
    {
        // The certificate array is handed to the formatter as an object, so what the trace shows
        // for it depends on how the trace listener formats a byte array.
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificate {3}",
            groupingId, nameof(CheckRevocationStatus), gdsEndpointDescriptor, certificate);
        try
        {
            // Both out parameters are assigned by the inner call. The result line after the try
            // block only runs once that call returns normally.
            _innerCertificateManagement.CheckRevocationStatus(gdsEndpointDescriptor, certificate,
                out certificateStatus, out validityTime);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificate {3} -> *** {4}",
                groupingId, nameof(CheckRevocationStatus), gdsEndpointDescriptor, certificate, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, certificate {3} -> certificateStatus [{4}], validityTime [{5}]", groupingId,
            nameof(CheckRevocationStatus), gdsEndpointDescriptor, certificate, certificateStatus, validityTime);
    }

    /// <summary>
    /// Finishes a new certificate request and return the issued certificate.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="applicationId">ID of the application the certificate issued for.</param>
    /// <param name="requestId">ID of the request processed.</param>
    /// <param name="certificate">Resulting certificate data.</param>
    /// <param name="formattedPrivateKey">
    /// Resultant private key in the format requested in the call to <see cref="StartNewKeyPairRequest"/>,
    /// or <c>null</c> if none was requested.
    /// </param>
    /// <param name="issuerCertificateArray">Resulting certificates of the issuing certificate authority.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void FinishRequest(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId requestId,
        out byte[] certificate, out byte[]? formattedPrivateKey, out byte[][] issuerCertificateArray)
    {
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, requestId {4}",
            groupingId, nameof(FinishRequest), gdsEndpointDescriptor, applicationId, requestId);
        try
        {
            _innerCertificateManagement.FinishRequest(gdsEndpointDescriptor, applicationId, requestId, out certificate,
                out formattedPrivateKey, out issuerCertificateArray);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, requestId {4} -> *** {5}",
                groupingId, nameof(FinishRequest), gdsEndpointDescriptor, applicationId, requestId, exception.InnerException);
            throw;
        }
        // Only array lengths go into this Information line. formattedPrivateKey?.Length is null
        // when no key was requested, so the slot is left blank rather than failing. The byte
        // contents follow at Verbose level.
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, requestId {4} -> certificate [{5}], formattedPrivateKey [{6}], issuerCertificateArray [{7}]", groupingId,
            nameof(FinishRequest), gdsEndpointDescriptor, applicationId, requestId, certificate.Length, formattedPrivateKey?.Length,
            issuerCertificateArray.Length);
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1} -> certificate {2}", groupingId, nameof(FinishRequest),
            certificate);
        // The private key bytes are never traced; only whether one came back is shown. The line
        // with the key length above is written at Information level, while this one is Verbose.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1} -> formattedPrivateKey {2}", groupingId, nameof(FinishRequest),
            formattedPrivateKey is null ? null : "***");
        // Each issuer certificate gets its own Verbose line with the same grouping ID. An empty
        // issuer array adds no lines.
        foreach (byte[] issuerCertificate in issuerCertificateArray)
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1} -> issuerCertificate {2}", groupingId, nameof(FinishRequest),
                issuerCertificate);
    }

    /// <summary>
    /// Gets information about certificate groups.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="certificateGroupId">
    /// A node ID of a certificate group. If this paramater is <see cref="UANodeId.Null"/> or ns=0;i=1, the service reads
    /// the properties of all server certificate groups.
    /// </param>
    /// <returns>
    /// One or more certificate groups.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateGroupElement GetCertificateGroupElement(UAEndpointDescriptor gdsEndpointDescriptor,
        UANodeId certificateGroupId)
    {
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificateGroupId {3}",
            groupingId, @"GetCertificateGroupElement", gdsEndpointDescriptor, certificateGroupId);
        UACertificateGroupElement result;
        try
        {
            result = _innerCertificateManagement.GetCertificateGroupElement(gdsEndpointDescriptor, certificateGroupId);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, certificateGroupId {3} -> *** {4}",
                groupingId, @"GetCertificateGroupElement", gdsEndpointDescriptor, certificateGroupId, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, certificateGroupId {3} -> {4}", groupingId,
            @"GetCertificateGroupElement", gdsEndpointDescriptor, certificateGroupId, result);
        return result;
    }

    /// <summary>
    /// Gets the node ids of all certificate groups for a specified application.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="applicationId">Application NodeId.</param>
    /// <returns>
    /// One or more certificate group ids.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId[] GetCertificateGroupIds(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId)
    {
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}",
            groupingId, @"GetCertificateGroupIds", gdsEndpointDescriptor, applicationId);
        UANodeId[] result;
        try
        {
            result = _innerCertificateManagement.GetCertificateGroupIds(gdsEndpointDescriptor, applicationId);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3} -> *** {4}",
                groupingId, @"GetCertificateGroupIds", gdsEndpointDescriptor, applicationId, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationId {3} -> [{4}]", groupingId,
            @"GetCertificateGroupIds", gdsEndpointDescriptor, applicationId, result.Length);
        // Every returned group ID is traced on its own line after the count line, in the order the
        // inner client returned them.
        foreach (UANodeId element in result)
            TraceSource.TraceInformation("{0} {1} -> certificateGroupId {2}", groupingId, @"GetCertificateGroupIds", element);
        return result;
    }
            
    /// <summary>
    /// Gets the current status of a certificate.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="certificateGroupId">ID of the certificate group.</param>
    /// <param name="certificateTypeId">ID of the certificate type.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool GetCertificateStatus(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId certificateGroupId, UANodeId certificateTypeId)
    {
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5}",
            groupingId, @"GetCertificateStatus", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId);
        bool result;
        try
        {
            result = _innerCertificateManagement.GetCertificateStatus(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5} -> *** {6}",
                groupingId, @"GetCertificateStatus", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5} -> {6}", groupingId,
            @"GetCertificateStatus", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, result);
        return result;
    }

    /// <summary>
    /// Gets a TrustList for the specified application and certificate group.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="certificateGroupId">ID of the certificate group.</param>
    /// <returns>
    /// Node ID of the TrustList.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId GetTrustList(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId,
        UANodeId certificateGroupId)
    {
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}",
            groupingId, @"GetTrustList", gdsEndpointDescriptor, applicationId, certificateGroupId);
        UANodeId result;
        try
        {
            result = _innerCertificateManagement.GetTrustList(gdsEndpointDescriptor, applicationId, certificateGroupId);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4} -> *** {5}",
                groupingId, @"GetTrustList", gdsEndpointDescriptor, applicationId, certificateGroupId, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4} -> {5}", groupingId,
            @"GetTrustList", gdsEndpointDescriptor, applicationId, certificateGroupId, result);
        return result;
    }

    /// <summary>
    /// Revokes a certificate.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="certificate">The DER-encoded application certificate.</param>
    [Throws(typeof(ObjectDisposedException))]
    public void RevokeCertificate(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, byte[] certificate)
    {
        // Unlike the other operations, this one writes no Verbose entry line. Its arguments appear
        // only on the success or error line after the call.
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        try
        {
            _innerCertificateManagement.RevokeCertificate(gdsEndpointDescriptor, applicationId, certificate);
        }
        catch (UAException exception)
        {
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificate {4} -> *** {5}",
                groupingId, nameof(RevokeCertificate), gdsEndpointDescriptor, applicationId, certificate, exception.InnerException);
            throw;
        }
        // The operation returns nothing, so the text after the arrow is left empty to mark a
        // normal finish.
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificate {4} -> ", groupingId,
            nameof(RevokeCertificate), gdsEndpointDescriptor, applicationId, certificate);
    }

    /// <summary>
    /// Starts a new key pair request.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="certificateGroupId">ID of the certificate group.</param>
    /// <param name="certificateTypeId">ID of the certificate type.</param>
    /// <param name="subjectName">Requested subject name for the certificate.</param>
    /// <param name="domainNames">Requested domain names for the certificate.</param>
    /// <param name="privateKeyFormat">Specifies the format of the private key (PEM or PFX).</param>
    /// <param name="privateKeyPassword">The password for the private key encryption.</param>
    /// <returns>
    /// Node ID of the certificate request.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId StartNewKeyPairRequest(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId,
        UANodeId certificateGroupId, UANodeId certificateTypeId, string subjectName,
        IEnumerable<string> domainNames, string privateKeyFormat, string privateKeyPassword)
    {
        // The domain names are enumerated up to three times for counting, per-item tracing and the
        // inner call; memoizing keeps a lazy or one-shot sequence from being evaluated again or
        // yielding different items each time. Passing the memoized sequence inward means the inner
        // client sees the same items that were traced.
        IEnumerable<string> domainNamesAsMemoized = domainNames.MemoizeAll();
        // Only whether a password was given is traced, as "***" or null, so the password never
        // reaches the trace. This masked value is reused by every trace call in this method, so
        // any new trace line must use it and not the parameter.
        string privateKeyPasswordForTrace = privateKeyPassword is null ? null : "***";
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        // domainNames is logged as a count here, and each name follows on its own Verbose line.
        // Count() walks the memoized sequence, not the caller's enumerable.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5}, subjectName {6}, domainNames [{7}], privateKeyFormat {8}, privateKeyPassword {9}",
            groupingId, @"StartNewKeyPairRequest", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, subjectName, domainNamesAsMemoized.Count(), privateKeyFormat, privateKeyPasswordForTrace);
        foreach (string domainName in domainNamesAsMemoized)
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: domainName {2}",
                groupingId, @"StartNewKeyPairRequest", domainName);
        UANodeId result;
        try
        {
            result = _innerCertificateManagement.StartNewKeyPairRequest(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, subjectName, domainNamesAsMemoized, privateKeyFormat, privateKeyPassword);
        }
        catch (UAException exception)
        {
            // The masked password is used here as well, because the failure line is written at
            // Error level, which the switch lets through by default.
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5}, subjectName {6}, domainNames [{7}], privateKeyFormat {8}, privateKeyPassword {9} -> *** {10}",
                groupingId, @"StartNewKeyPairRequest", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, subjectName, domainNamesAsMemoized.Count(), privateKeyFormat, privateKeyPasswordForTrace, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5}, subjectName {6}, domainNames [{7}], privateKeyFormat {8}, privateKeyPassword {9} -> {10}", groupingId,
            @"StartNewKeyPairRequest", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, subjectName, domainNamesAsMemoized.Count(), privateKeyFormat, privateKeyPasswordForTrace, result);
        return result;
    }

    /// <summary>
    /// Starts a new signing request.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">GDS endpoint descriptor.</param>
    /// <param name="applicationId">ID of the application.</param>
    /// <param name="certificateGroupId">ID of the certificate group.</param>
    /// <param name="certificateTypeId">ID of the certificate type.</param>
    /// <param name="certificateRequest">The DER encoded PKCS#10 CSR.</param>
    /// <returns>
    /// Node ID of the certificate request.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId StartSigningRequest(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId certificateGroupId, UANodeId certificateTypeId, byte[] certificateRequest)
    {
        LongObjectId<Luid> groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5}",
            groupingId, @"StartSigningRequest", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId);
        // The CSR goes on its own Verbose line so the entry line stays readable. The failure line
        // below gives only its length.
        TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: certificateRequest {2}",
            groupingId, @"StartSigningRequest", certificateRequest);
        UANodeId result;
        try
        {
            result = _innerCertificateManagement.StartSigningRequest(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, certificateRequest);
        }
        catch (UAException exception)
        {
            // certificateRequest.Length assumes the request is not null. If it were null, this
            // line would itself throw and replace the UAException being traced.
            TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5}, certificateRequest [{6}] -> *** {7}",
                groupingId, @"StartSigningRequest", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, certificateRequest.Length, exception.InnerException);
            throw;
        }
        TraceSource.TraceInformation("{0} {1}: gdsEndpointDescriptor {2}, applicationId {3}, certificateGroupId {4}, certificateTypeId {5}, certificateRequest [{6}] -> {7}", groupingId,
            @"StartSigningRequest", gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, certificateRequest, result);
        return result;
    }

    #endregion
    #region ITraceable interface implementation

    /// <summary>
    /// Identifier of this instance used for grouping of items in a trace.
    /// </summary>
    public Luid TracingLineage { get; }

    #endregion
    #region Internal properties

    /// <summary>
    /// Generator of group IDs to be used for logical grouping of trace messages.
    /// </summary>
    [NotNull]
    // ReSharper disable once MemberCanBePrivate.Global
    protected LongObjectCounter<Luid> GroupingCounter { get; }

    /// <summary>
    /// Trace source.
    /// </summary>
    [NotNull]
    [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = @"OPC UA certificate management calls.")]
    [SwitchDefault(TraceSourceName, "Error")]
    // ReSharper disable once MemberCanBePrivate.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Local
    [TraceSource(TraceSourceName)]
    private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(
        TraceSourceName);

    #endregion
    #region Private constants

    /// <summary>
    /// This name identifies both the trace source and its switch in configuration. Changing it
    /// detaches any existing listener or switch settings.
    /// </summary>
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.IEasyUACertificateManagement";

    #endregion
    #region Private instance fields

    /// <summary>
    /// Inner certificate management.
    /// </summary>
    [JetBrains.Annotations.NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IEasyUACertificateManagement _innerCertificateManagement;

    #endregion
}
