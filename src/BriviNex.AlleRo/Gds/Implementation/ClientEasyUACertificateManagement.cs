/*
 * Wraps a general OPC UA client to run Global Discovery Server certificate management: it browses
 * and reads the certificate groups under the Directory, browses the certificate type hierarchy,
 * and calls Directory methods to start and finish certificate requests, check or revoke
 * certificates and query trust lists and group membership. Each operation is one round of browse,
 * read or CallMethod through the stored client, followed by checks on the returned values that
 * turn a missing or mistyped output into a UAException carrying the method id, the output index
 * and an error id. A request is meant to be started with StartSigningRequest or
 * StartNewKeyPairRequest and completed with FinishRequest, which takes the returned request id.
 * The class holds no state beyond the client, so calls do not depend on each other.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Implementation;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds.Implementation;

/// <summary>
/// The object that allows for Global Discovery Server certificate management using UA services.
/// </summary>
[Designable(false)]
internal class ClientEasyUACertificateManagement : DisposableObject, IEasyUACertificateManagement
{
    /// <summary>
    /// The client.
    /// </summary>
    [NotNull]
    private readonly IEasyUAClient _client;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="client">The base client object.</param>
    public ClientEasyUACertificateManagement([NotNull] IEasyUAClient client)
    {
        // Every browse, read and method call in this class goes through this client.
        _client = client;
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateGroupElementCollection BrowseCertificateGroups(UAEndpointDescriptor gdsEndpointDescriptor)
    {
        // Groups are browsed twice, once per reference type, because HasComponent children count
        // as built-in and Organizes children do not; both browses keep only Object nodes.
        var hasComponentNodeElementCollection = _client.Browse(
            gdsEndpointDescriptor,
            UAGdsObjectIds.Directory_CertificateGroups,
            new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.HasComponent));
        var organizesNodeElementCollection = _client.Browse(
            gdsEndpointDescriptor,
            UAGdsObjectIds.Directory_CertificateGroups,
            new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.Organizes));
        // HasComponent elements come first in this array, which is what lets the index comparison
        // below tell built-in groups apart.
        var nodeElements = hasComponentNodeElementCollection.Concat(organizesNodeElementCollection).ToArray();

        // Each read targets the CertificateTypes child of a group, formed from the group's node id
        // and that browse name, so the read array lines up index for index with nodeElements.
        var readArgumentsArray =
            nodeElements
                .Select(element => element.NodeId + UABrowseNames.CertificateTypes)
                .Select(path => new UAReadArguments(gdsEndpointDescriptor, new UANodeDescriptor(path)))
                .ToArray();
        // All CertificateTypes values are read in a single batched call rather than one read per
        // group.
        var valueResults = _client.ReadMultipleValues(readArgumentsArray);

        // Indexing with Enumerable.Range keeps each node element paired with the read result at
        // the same position.
        return new UACertificateGroupElementCollection(
            Enumerable.Range(0, nodeElements.Length)
                .Select(i =>
                {
                    var nodeElement = nodeElements[i];
                    // A null value gives the group an empty list of certificate types instead of a
                    // null one.
                    var certificateTypeIds = UAUtilities.RetrieveResultValue<UANodeId[]>(valueResults[i]) ?? Array.Empty<UANodeId>();
                    // IsBuiltIn is decided by position: with 2 HasComponent and 3 Organizes
                    // elements, indices 0 and 1 are built-in and 2 to 4 are not.
                    var element = new UACertificateGroupElement
                    {
                        CertificateGroupId = nodeElement.NodeId,
                        IsBuiltIn = i < hasComponentNodeElementCollection.Count,
                        Name = nodeElement.BrowseName.Name,
                    };
                    // CertificateTypeIds is filled after the initializer by adding to the
                    // element's existing collection.
                    element.CertificateTypeIds.AddRange(certificateTypeIds);
                    return element;
                }));
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public ITreeTraversable<UANodeTreePosition> BrowseCertificateTypeTree(UAEndpointDescriptor gdsEndpointDescriptor,
        UANodeDescriptor certificateTypeDescriptor)
    {
        // A null descriptor makes the browse start at the root CertificateType, so the whole
        // certificate type tree is returned.
        if (certificateTypeDescriptor.IsNull)
            certificateTypeDescriptor = (UANodeDescriptor) UACertificateTypeIds.CertificateType;

        // Only object-type nodes are followed, so the traversal walks the certificate type
        // hierarchy.
        return _client.BrowseTree(gdsEndpointDescriptor, certificateTypeDescriptor, UABrowseParameters.ObjectTypes);
    }

    /// <summary>
    /// Sends the certificate to the GDS and returns the status code and validity time it reports,
    /// both read as required non-null outputs 0 and 1.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void CheckRevocationStatus(UAEndpointDescriptor gdsEndpointDescriptor, byte[] certificate, out UAStatusCode certificateStatus, out DateTime validityTime)
    {
        // Input arguments
        UANodeId directoryId = UAGdsObjectIds.Directory;
        // The method id belongs to CertificateDirectoryType, but the call is made on the Directory
        // object instance.
        UANodeId checkRevocationStatus = UAGdsMethodIds.CertificateDirectoryType_CheckRevocationStatus;
        object[] inputArguments = {certificate};

        // Call method
        object[] outputArguments = _client.CallMethod(gdsEndpointDescriptor, directoryId, checkRevocationStatus, inputArguments);

        // Process output arguments
        UAStatusCode tmpCertificateStatus = UAUtilities.RetrieveMethodOutputNonNull<UAStatusCode>(checkRevocationStatus, outputArguments, 0);
        DateTime tmpValidityTime = UAUtilities.RetrieveMethodOutputNonNull<DateTime>(checkRevocationStatus, outputArguments, 1);
        // The out parameters are set only once both outputs have been retrieved and checked.
        certificateStatus = tmpCertificateStatus;
        validityTime = tmpValidityTime;
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void FinishRequest(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId requestId,
        out byte[] certificate, out byte[] formattedPrivateKey, out byte[][] issuerCertificateArray)
    {
        // Input arguments
        UANodeId directoryId = UAGdsObjectIds.Directory;
        // Collects the result of a request started earlier, identified by the application id and
        // the request id.
        UANodeId finishRequest = UAGdsMethodIds.Directory_FinishRequest;
        object[] inputArguments = {applicationId, requestId};

        // Call method
        object[] outputArguments = _client.CallMethod(gdsEndpointDescriptor, directoryId, finishRequest, inputArguments);

        // Process output arguments
        byte[] tmpCertificate = UAUtilities.RetrieveMethodOutputNonNull<byte[]>(finishRequest, outputArguments, 0);
        // The private key output is the only one allowed to be null; the certificate and the
        // issuer array must be present.
        byte[] tmpFormattedPrivateKey = UAUtilities.RetrieveMethodOutput<byte[]>(finishRequest, outputArguments, 1, canBeNull: true);
        byte[][] tmpIssuerCertificateArray = UAUtilities.RetrieveMethodOutputNonNull<byte[][]>(finishRequest, outputArguments, 2);
        // Each issuer certificate is checked for null, since only the array itself was checked
        // above; for an array {cert, null} this throws naming output 2 and array index 1.
        for (int i = 0; i < tmpIssuerCertificateArray.Length; i++)
        {
            if (tmpIssuerCertificateArray[i] is null)
                throw UAException.Create(new UAMethodOutputException(finishRequest, 2,
                    $"The 'issuerCertificates' output argument of the GDS Directory.FinishRequest method contains null at array index {i}.").SetErrorId("BriviNex.{AA2590FB}"));
        }
        certificate = tmpCertificate;
        formattedPrivateKey = tmpFormattedPrivateKey;
        issuerCertificateArray = tmpIssuerCertificateArray;
    }


    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UACertificateGroupElement GetCertificateGroupElement(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId certificateGroupId)
    {
        // Built-in groups are the ones reached through HasComponent, matching the rule used in
        // BrowseCertificateGroups. The query is deferred and runs only when Contains is evaluated
        // below.
        var builtInCertificateGroupIds = _client.Browse(
            gdsEndpointDescriptor,
            UAGdsObjectIds.Directory_CertificateGroups,
            new UABrowseParameters(UANodeClass.Object, UAReferenceTypeIds.HasComponent))
                .Select(element => element.NodeId);

        // Two values are read in one call: the BrowseName attribute of the group node and the
        // value of its CertificateTypes child, in that order.
        var readArgumentsArray = new[]
        {
            new UAReadArguments(gdsEndpointDescriptor, certificateGroupId, UAAttributeId.BrowseName),
            new UAReadArguments(gdsEndpointDescriptor, certificateGroupId + UABrowseNames.CertificateTypes),
        };
        var valueResults = _client.ReadMultipleValues(readArgumentsArray);
        // A null browse name throws; the lambda gives the failing read arguments for the error and
        // is only evaluated if needed.
        var browseName = UAUtilities.RetrieveResultValueNonNull<UAQualifiedName>(valueResults[0], "Read", () => readArgumentsArray[0]);
        // A null CertificateTypes value becomes an empty array, matching BrowseCertificateGroups.
        var certificateTypeIds = UAUtilities.RetrieveResultValue<UANodeId[]>(valueResults[1]) ?? Array.Empty<UANodeId>();

        // Contains runs the deferred browse here and compares with a normalizing comparer, so
        // differently written ids of the same node still match.
        var element = new UACertificateGroupElement
        {
            CertificateGroupId = certificateGroupId,
            IsBuiltIn = builtInCertificateGroupIds.Contains(certificateGroupId, UANormalizedNodeIdEqualityComparer.Default),
            Name = browseName.Name,
        };
        element.CertificateTypeIds.AddRange(certificateTypeIds);

        return element;
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId[] GetCertificateGroupIds(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId)
    {
        // Input arguments
        UANodeId directoryId = UAGdsObjectIds.Directory;
        // Asks the GDS which certificate groups the given application belongs to.
        UANodeId getCertificateGroups = UAGdsMethodIds.Directory_GetCertificateGroups;
        object[] inputArguments = {applicationId};

        // Call method
        object[] outputArguments = _client.CallMethod(gdsEndpointDescriptor, directoryId, getCertificateGroups, inputArguments);

        // Process output arguments
        UANodeId[] certificateGroupIds = outputArguments[0] as UANodeId[];
        // The as cast yields null both for a null output and for one of another type, and both
        // cases throw for output 0.
        if (certificateGroupIds is null)
        {
            throw UAException.Create(new UAMethodOutputException(getCertificateGroups, 0).SetErrorId("BriviNex.{C013F7F8}"));
        }

        return certificateGroupIds;
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public bool GetCertificateStatus(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId,
        UANodeId certificateGroupId, UANodeId certificateTypeId)
    {
        // Input arguments
        UANodeId directoryId = UAGdsObjectIds.Directory;
        // The three ids pick out one certificate of one application; the boolean result is taken
        // from output 0.
        UANodeId getCertificateStatus = UAGdsMethodIds.Directory_GetCertificateStatus;
        object[] inputArguments = {applicationId, certificateGroupId, certificateTypeId};

        // Call method
        bool result;
        object[] outputArguments = _client.CallMethod(gdsEndpointDescriptor, directoryId, getCertificateStatus, inputArguments);
        object outputArgument = outputArguments[0];
        // The pattern match rejects a null output as well as a non-boolean one.
        if (outputArgument is bool b)
        {
            result = b;
        }
        else
        {
            throw UAException.Create(new UAMethodOutputException(getCertificateStatus, 0).SetErrorId("BriviNex.{B0C654E6}"));
        }
        return result;
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId GetTrustList(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, UANodeId certificateGroupId)
    {
        // Returns the node id of the trust list for the application's certificate group; a null
        // output throws.
        var directoryId = UAGdsObjectIds.Directory;
        var getTrustList = UAGdsMethodIds.Directory_GetTrustList;
        object[] inputArguments = {applicationId, certificateGroupId};
        object[] outputArguments = _client.CallMethod(gdsEndpointDescriptor, directoryId, getTrustList, inputArguments);
        return UAUtilities.RetrieveMethodOutputNonNull<UANodeId>(getTrustList, outputArguments, 0);
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public void RevokeCertificate(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId, byte[] certificate)
    {
        // Input arguments
        UANodeId directoryId = UAGdsObjectIds.Directory;
        // Revocation returns no outputs, so only failures raised by the call itself reach the
        // caller.
        UANodeId revokeCertificate = UAGdsMethodIds.CertificateDirectoryType_RevokeCertificate;
        object[] inputArguments = {applicationId, certificate};

        // Call method
        _client.CallMethod(gdsEndpointDescriptor, directoryId, revokeCertificate, inputArguments);
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId StartNewKeyPairRequest(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId,
        UANodeId certificateGroupId, UANodeId certificateTypeId, string subjectName,
        System.Collections.Generic.IEnumerable<string> domainNames,
        string privateKeyFormat, string privateKeyPassword)
    {
        // Input arguments
        UANodeId directoryId = UAGdsObjectIds.Directory;
        // Starts a request in which the GDS creates the key pair, signs the certificate and
        // returns the private key in FinishRequest in the requested format.
        UANodeId startNewKeyPairRequest = UAGdsMethodIds.Directory_StartNewKeyPairRequest;
        // The argument order must match the method's input arguments; domainNames is enumerated
        // once into an array here.
        object[] inputArguments = {
            applicationId, certificateGroupId,
            certificateTypeId, subjectName, domainNames.ToArray(),
            privateKeyFormat, privateKeyPassword
        };

        // Call method
        UANodeId result;
        object[] outputArguments = _client.CallMethod(gdsEndpointDescriptor, directoryId, startNewKeyPairRequest, inputArguments);
        // The returned request id is what FinishRequest takes as its requestId; a null or
        // non-node-id output throws for output 0.
        UANodeId tmpRequestId = outputArguments[0] as UANodeId;
        if (tmpRequestId is null)
        {
            throw UAException.Create(new UAMethodOutputException(startNewKeyPairRequest, 0).SetErrorId("BriviNex.{2CE2C7DA}"));
        }
        result = tmpRequestId;
        return result;
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ObjectDisposedException))]
    [Throws(typeof(UAException))]
    public UANodeId StartSigningRequest(UAEndpointDescriptor gdsEndpointDescriptor, UANodeId applicationId,
        UANodeId certificateGroupId, UANodeId certificateTypeId, byte[] certificateRequest)
    {
        // Input arguments
        UANodeId directoryId = UAGdsObjectIds.Directory;
        // Starts a request in which the caller sends its own certificate signing request for the
        // GDS to sign.
        UANodeId startSigningRequest = UAGdsMethodIds.Directory_StartSigningRequest;
        object[] inputArguments = {
            applicationId, certificateGroupId,
            certificateTypeId, certificateRequest
        };

        // Call method
        UANodeId result;
        // Like StartNewKeyPairRequest, output 0 must be a node id, and it is the request id later
        // passed to FinishRequest.
        object[] outputArguments = _client.CallMethod(gdsEndpointDescriptor, directoryId, startSigningRequest, inputArguments);
        UANodeId tmpRequestId = outputArguments[0] as UANodeId;
        if (tmpRequestId is null)
        {
            throw UAException.Create(new UAMethodOutputException(startSigningRequest, 0).SetErrorId("BriviNex.{3E30F578}"));
        }
        result = tmpRequestId;
        return result;
    }

}
