/*
 * Wraps another IEasyUACertificateManagement and forwards every call to it unchanged, writing
 * trace lines before and after each call to one static TraceSource. Each method takes a number
 * from GroupingCounter and puts it at the front of all its lines. This lets the entry line, an
 * error line and the result lines of one call be matched even when calls interleave. Arguments are
 * written at Verbose on entry; after the inner call come either result lines, or an Error line for
 * a caught UAException followed by a rethrow. Passwords and private keys are replaced by a fixed
 * mask, and byte arrays are shown by length on the Information lines. Disposing the wrapper
 * disposes the inner object, so the wrapper owns it.
 */
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.Gds.Implementation;

#pragma warning disable CA1852 // Seal internal types

/// <summary>
/// Also implements ITraceable, so a further wrapper built around this one picks up the same
/// TracingLineage through the constructor's type check.
/// </summary>
internal class TracingEasyUACertificateManagement : IEasyUACertificateManagement, System.IDisposable, BriviNex.BaseLib.Instrumentation.Internal.ITraceable
{
    /// <summary>
    /// Used as both the trace source name and the switch name in the attributes on TraceSource, so
    /// changing it changes which switch setting controls these lines.
    /// </summary>
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.IEasyUACertificateManagement";

    /// <summary>
    /// Target of every forwarded call; it is set once in the constructor and never replaced.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private readonly IEasyUACertificateManagement _innerCertificateManagement;

    public TracingEasyUACertificateManagement([JetBrains.Annotations.NotNull] IEasyUACertificateManagement innerCertificateManagement)
    {
        _innerCertificateManagement = innerCertificateManagement;
        // Reuses the inner object's lineage when it is ITraceable, so stacked wrappers log under
        // one lineage; otherwise a fresh Luid is created.
        TracingLineage =
            (innerCertificateManagement as BriviNex.BaseLib.Instrumentation.Internal.ITraceable)?.TracingLineage ??
            BriviNex.BaseLib.Identification.Luid.NewLuid();
        // Must come after TracingLineage is set, because the counter is built from that value.
        GroupingCounter = new BriviNex.BaseLib.Identification.LongObjectCounter<BriviNex.BaseLib.Identification.Luid>(TracingLineage);
    }

    /// <summary>
    /// Disposal is passed straight to the inner object. The wrapper has no resources of its own and
    /// no disposed flag, so ObjectDisposedException comes from the inner implementation.
    /// </summary>
    public void Dispose()
    {
        _innerCertificateManagement.Dispose();
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public BriviNex.EasyOpc.UA.Gds.UACertificateGroupElementCollection BrowseCertificateGroups(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // One counter value per call; every line this call writes uses it as the {0} argument.
        var counterValue = GroupingCounter.Next();
        // Written before the inner call, so the attempt is recorded even when that call fails.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}", counterValue, "BrowseCertificateGroups", "gdsEndpointDescriptor", gdsEndpointDescriptor);

        BriviNex.EasyOpc.UA.Gds.UACertificateGroupElementCollection result;
        // Only UAException is caught and traced; ArgumentNullException, ObjectDisposedException
        // and any other failure pass through with only the entry line logged.
        try
        {
            result = _innerCertificateManagement.BrowseCertificateGroups(gdsEndpointDescriptor);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            // The Error line records e.InnerException rather than e, and the bare throw then
            // rethrows the original exception with its stack trace intact.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3} -> *** {4}", counterValue, "BrowseCertificateGroups", "gdsEndpointDescriptor", gdsEndpointDescriptor, e.InnerException);
            throw;
        }
        // The bracketed value is the element count; for example, three groups give "-> [3]",
        // followed by three lines from the loop, one per element.
        TraceSource.TraceInformation("{0} {1}: {2} {3} -> [{4}]", counterValue, "BrowseCertificateGroups", "gdsEndpointDescriptor", gdsEndpointDescriptor, result.Count);
        for (var index = 0; index < result.Count; index++)
        {
            var element = result[index];
            TraceSource.TraceInformation("{0} {1} -> {2}", counterValue, "BrowseCertificateGroups", element);
        }
        return result;
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public BriviNex.BaseLib.Graphs.ITreeTraversable<BriviNex.EasyOpc.UA.Graphs.UANodeTreePosition> BrowseCertificateTypeTree(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.UANodeDescriptor certificateTypeDescriptor)
    {
        // Same pattern as the other methods: a counter value, a Verbose entry line, the forwarded
        // call, then either an Error line and rethrow or an Information result line.
        var counterValue = GroupingCounter.Next();
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}", counterValue, "BrowseCertificateTypeTree", "gdsEndpointDescriptor", gdsEndpointDescriptor, "certificateTypeDescriptor", certificateTypeDescriptor);

        BriviNex.BaseLib.Graphs.ITreeTraversable<BriviNex.EasyOpc.UA.Graphs.UANodeTreePosition> result;
        try
        {
            // The inner call's result is returned as is; the wrapper neither copies nor wraps the
            // tree.
            result = _innerCertificateManagement.BrowseCertificateTypeTree(gdsEndpointDescriptor, certificateTypeDescriptor);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5} -> *** {6}", counterValue, "BrowseCertificateTypeTree", "gdsEndpointDescriptor", gdsEndpointDescriptor, "certificateTypeDescriptor", certificateTypeDescriptor, e.InnerException);
            throw;
        }
        // The tree is logged as a single value through its string form. This wrapper does not walk
        // its nodes, so tracing adds no traversal of its own.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5} -> {6}", counterValue, "BrowseCertificateTypeTree", "gdsEndpointDescriptor", gdsEndpointDescriptor, "certificateTypeDescriptor", certificateTypeDescriptor, result);
        return result;
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public void FinishRequest(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId applicationId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId requestId, out byte[] certificate, out byte[] formattedPrivateKey, out byte[][] issuerCertificateArray)
    {
        // The counter value is taken before anything else, so the entry, error and result lines
        // below share one prefix.
        var counterValue = GroupingCounter.Next();
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}", counterValue, "FinishRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "requestId", requestId);

        try
        {
            // The out parameters are assigned only by this inner call. If it throws, the rethrow
            // leaves them unassigned, which C# allows on an exception path.
            _innerCertificateManagement.FinishRequest(gdsEndpointDescriptor, applicationId, requestId, out certificate, out formattedPrivateKey, out issuerCertificateArray);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            // Only the three inputs are logged on failure; no out values exist at this point.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7} -> *** {8}", counterValue, "FinishRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "requestId", requestId, e.InnerException);
            throw;
        }
        // Array contents are reduced to lengths here. All lengths are read with a
        // null-conditional, so an absent array logs an empty length instead of throwing.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5}, {6} {7} -> {8} [{9}], {10} [{11}], {12} [{13}]", counterValue, "FinishRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "requestId", requestId, "certificate", certificate?.Length, "formattedPrivateKey", formattedPrivateKey?.Length, "issuerCertificateArray", issuerCertificateArray?.Length);
        // Full certificate contents are written only at Verbose, so they appear only when the
        // switch is raised above its Error default. The private key appears only as a fixed mask.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1} -> {2} {3}", counterValue, "FinishRequest", "certificate", certificate);
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1} -> {2} {3}", counterValue, "FinishRequest", "formattedPrivateKey", formattedPrivateKey is null ? null : "********");
        // A null issuer array gives an upper bound of zero through "?? 0", so the indexing inside
        // the loop runs only when the array exists.
        for (var index = 0; index < (issuerCertificateArray?.Length ?? 0); index++)
        {
            var element = issuerCertificateArray[index];
            // Each issuer certificate gets its own Verbose line labelled issuerCertificate, all
            // carrying the same counter prefix.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1} -> {2} {3}", counterValue, "FinishRequest", "issuerCertificate", element);
        }
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public BriviNex.EasyOpc.UA.Gds.UACertificateGroupElement GetCertificateGroupElement(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateGroupId)
    {
        var counterValue = GroupingCounter.Next();
        // Two-argument entry line; both descriptors are written through their string forms.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}", counterValue, "GetCertificateGroupElement", "gdsEndpointDescriptor", gdsEndpointDescriptor, "certificateGroupId", certificateGroupId);

        BriviNex.EasyOpc.UA.Gds.UACertificateGroupElement result;
        try
        {
            // Result is forwarded unchanged from the inner implementation.
            result = _innerCertificateManagement.GetCertificateGroupElement(gdsEndpointDescriptor, certificateGroupId);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            // As in the other methods, only the inner exception is written and the caught
            // exception is rethrown.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5} -> *** {6}", counterValue, "GetCertificateGroupElement", "gdsEndpointDescriptor", gdsEndpointDescriptor, "certificateGroupId", certificateGroupId, e.InnerException);
            throw;
        }
        // The single element is written at Information through its string form, with no per-field
        // breakdown.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5} -> {6}", counterValue, "GetCertificateGroupElement", "gdsEndpointDescriptor", gdsEndpointDescriptor, "certificateGroupId", certificateGroupId, result);
        return result;
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public BriviNex.EasyOpc.UA.AddressSpace.UANodeId[] GetCertificateGroupIds(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId applicationId)
    {
        var counterValue = GroupingCounter.Next();
        // Entry line with the endpoint and the application ID whose groups are requested.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}", counterValue, "GetCertificateGroupIds", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId);

        BriviNex.EasyOpc.UA.AddressSpace.UANodeId[] result;
        try
        {
            // The returned array is passed back unchanged; the wrapper does not copy it.
            result = _innerCertificateManagement.GetCertificateGroupIds(gdsEndpointDescriptor, applicationId);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5} -> *** {6}", counterValue, "GetCertificateGroupIds", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, e.InnerException);
            throw;
        }
        // The bracketed value is the array length; each group ID then gets its own Information
        // line labelled certificateGroupId.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5} -> [{6}]", counterValue, "GetCertificateGroupIds", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, result.Length);
        for (var index = 0; index < result.Length; index++)
        {
            var element = result[index];
            TraceSource.TraceInformation("{0} {1} -> {2} {3}", counterValue, "GetCertificateGroupIds", "certificateGroupId", element);
        }
        return result;
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public bool GetCertificateStatus(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId applicationId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateGroupId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateTypeId)
    {
        var counterValue = GroupingCounter.Next();
        // All four identifying arguments go into the entry line at Verbose.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9}", counterValue, "GetCertificateStatus", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId);

        bool result;
        try
        {
            // The boolean comes straight from the inner call; the wrapper adds no interpretation.
            result = _innerCertificateManagement.GetCertificateStatus(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9} -> *** {10}", counterValue, "GetCertificateStatus", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId, e.InnerException);
            throw;
        }
        // The boolean result is written as is at Information, after all four arguments.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9} -> {10}", counterValue, "GetCertificateStatus", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId, result);
        return result;
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public BriviNex.EasyOpc.UA.AddressSpace.UANodeId GetTrustList(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId applicationId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateGroupId)
    {
        var counterValue = GroupingCounter.Next();
        // Entry line with endpoint, application and group; the trust list node ID is only known
        // after the call.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}", counterValue, "GetTrustList", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId);

        BriviNex.EasyOpc.UA.AddressSpace.UANodeId result;
        try
        {
            // The inner call returns a node ID, not the trust list contents, so only that ID is
            // traced.
            result = _innerCertificateManagement.GetTrustList(gdsEndpointDescriptor, applicationId, certificateGroupId);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7} -> *** {8}", counterValue, "GetTrustList", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, e.InnerException);
            throw;
        }
        // The returned node ID is written at Information through its string form.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5}, {6} {7} -> {8}", counterValue, "GetTrustList", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, result);
        return result;
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public BriviNex.EasyOpc.UA.AddressSpace.UANodeId StartNewKeyPairRequest(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId applicationId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateGroupId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateTypeId, string subjectName, System.Collections.Generic.IEnumerable<string> domainNames, string privateKeyFormat, string privateKeyPassword)
    {
        // domainNames is used several times below: counted in up to two log lines, enumerated in
        // the loop and passed to the inner call. All of these use the value from MemoizeAll
        // instead of the caller's sequence.
        var domainNames_Enumerable = domainNames.MemoizeAll();
        // The masked form is computed once and used in every log line of this call; a null
        // password logs as an empty value, and any other value logs as the fixed mask.
        var tracedPrivateKeyPassword = privateKeyPassword is null ? null : "********";
        var counterValue = GroupingCounter.Next();
        // Domain names appear only as a bracketed count here; for example, two names give
        // "domainNames [2]", and the names follow one per Verbose line.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} {11}, {12} [{13}], {14} {15}, {16} {17}", counterValue, "StartNewKeyPairRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId, "subjectName", subjectName, "domainNames", domainNames_Enumerable.Count(), "privateKeyFormat", privateKeyFormat, "privateKeyPassword", tracedPrivateKeyPassword);
        foreach (var elementItem in domainNames_Enumerable)
        {
            // Each name is labelled domainName and carries the same counter prefix as the entry
            // line.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}", counterValue, "StartNewKeyPairRequest", "domainName", elementItem);
        }

        BriviNex.EasyOpc.UA.AddressSpace.UANodeId result;
        try
        {
            // The inner call receives the real password and the same domainNames_Enumerable that
            // the log lines enumerated.
            result = _innerCertificateManagement.StartNewKeyPairRequest(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, subjectName, domainNames_Enumerable, privateKeyFormat, privateKeyPassword);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            // The Error line repeats the full argument list, again with the masked password and
            // the domain count, followed by the inner exception.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} {11}, {12} [{13}], {14} {15}, {16} {17} -> *** {18}", counterValue, "StartNewKeyPairRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId, "subjectName", subjectName, "domainNames", domainNames_Enumerable.Count(), "privateKeyFormat", privateKeyFormat, "privateKeyPassword", tracedPrivateKeyPassword, e.InnerException);
            throw;
        }
        // The returned request ID is the last placeholder, after the masked password.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} {11}, {12} [{13}], {14} {15}, {16} {17} -> {18}", counterValue, "StartNewKeyPairRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId, "subjectName", subjectName, "domainNames", domainNames_Enumerable.Count(), "privateKeyFormat", privateKeyFormat, "privateKeyPassword", tracedPrivateKeyPassword, result);
        return result;
    }

    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
    public BriviNex.EasyOpc.UA.AddressSpace.UANodeId StartSigningRequest(BriviNex.EasyOpc.UA.UAEndpointDescriptor gdsEndpointDescriptor, BriviNex.EasyOpc.UA.AddressSpace.UANodeId applicationId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateGroupId, BriviNex.EasyOpc.UA.AddressSpace.UANodeId certificateTypeId, byte[] certificateRequest)
    {
        var counterValue = GroupingCounter.Next();
        // The first entry line leaves out the request bytes, which are written on their own line
        // next.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9}", counterValue, "StartSigningRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId);
        // The raw request bytes are written only on this separate Verbose line; the Error and
        // Information lines show just the length in brackets.
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "{0} {1}: {2} {3}", counterValue, "StartSigningRequest", "certificateRequest", certificateRequest);

        BriviNex.EasyOpc.UA.AddressSpace.UANodeId result;
        try
        {
            // The request bytes go to the inner call unchanged.
            result = _innerCertificateManagement.StartSigningRequest(gdsEndpointDescriptor, applicationId, certificateGroupId, certificateTypeId, certificateRequest);
        }
        catch (BriviNex.EasyOpc.UA.OperationModel.UAException e)
        {
            // The bracketed value is the request length in bytes.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} [{11}] -> *** {12}", counterValue, "StartSigningRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId, "certificateRequest", certificateRequest.Length, e.InnerException);
            throw;
        }
        // The returned request ID is the final value, after the bracketed request length.
        TraceSource.TraceInformation("{0} {1}: {2} {3}, {4} {5}, {6} {7}, {8} {9}, {10} [{11}] -> {12}", counterValue, "StartSigningRequest", "gdsEndpointDescriptor", gdsEndpointDescriptor, "applicationId", applicationId, "certificateGroupId", certificateGroupId, "certificateTypeId", certificateTypeId, "certificateRequest", certificateRequest?.Length, result);
        return result;
    }

    /// <summary>
    /// May be the inner object's lineage rather than one created for this instance (see
    /// constructor), so it can identify a chain of wrappers.
    /// </summary>
    public BriviNex.BaseLib.Identification.Luid TracingLineage { get; }

    [JetBrains.Annotations.NotNull]
    protected BriviNex.BaseLib.Identification.LongObjectCounter<BriviNex.BaseLib.Identification.Luid> GroupingCounter { get; }

  /// <summary>
  /// Static, so all instances write to one trace source. The attributes register a SourceSwitch
  /// under TraceSourceName with Error as its declared default, which filters out every Verbose and
  /// Information line in this class until the switch is raised; only the lines written in the catch
  /// blocks pass at that level.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  [System.Diagnostics.SwitchAttribute(TraceSourceName, typeof(System.Diagnostics.SourceSwitch), SwitchDescription = "OPC UA certificate management calls.")]
  [BriviNex.BaseLib.Diagnostics.Managed.SwitchDefaultAttribute(TraceSourceName, "Error")]
  [BriviNex.BaseLib.Diagnostics.Managed.TraceSource(TraceSourceName)]
  private static System.Diagnostics.TraceSource TraceSource { get; } =
    BriviNex.BaseLib.Diagnostics.Managed.TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);
}
