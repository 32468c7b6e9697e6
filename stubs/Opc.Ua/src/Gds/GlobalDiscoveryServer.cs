// Stand-in for a Global Discovery Server (not the real library): an in-process StandardServer (registered under its
// endpoint URL, as the stand-in's servers are) with the GDS Directory object (its Directory and CertificateDirectory
// methods over the applications registered, with a certificate authority of its own and the trust lists of its
// certificate groups as FileType objects) and a host directory served as the file system.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Opc.Ua.Server;

namespace Opc.Ua.Gds.Server
{
public class GlobalDiscoveryServer : StandardServer
{
    /// <summary>The namespace of the GDS information model.</summary>
    public const string NamespaceUri = "http://opcfoundation.org/UA/GDS/";

    /// <summary>The namespace of the file system's nodes.</summary>
    public const string FileSystemNamespaceUri = "urn:BriviNex:GlobalDiscoveryServer:FileSystem";

    public GlobalDiscoveryServer(string fileSystemRoot)
    {
        AddNodeManager(new Factory(NamespaceUri, (server, configuration) => new DirectoryNodeManager(server, configuration)));
        AddNodeManager(new Factory(FileSystemNamespaceUri,
            (server, configuration) => new FileSystemNodeManager(server, configuration, FileSystemNamespaceUri, fileSystemRoot)));
    }

    /// <summary>Starts a GDS listening under the endpoint URL, serving the files of a host directory.</summary>
    public static GlobalDiscoveryServer Start(string endpointUrl, string fileSystemRoot)
    {
        var server = new GlobalDiscoveryServer(fileSystemRoot);
        server.Start(new ApplicationConfiguration
        {
            ApplicationName = "BriviNex Global Discovery Server", ApplicationUri = "urn:localhost:BriviNex:GlobalDiscoveryServer",
            ApplicationType = ApplicationType.DiscoveryServer,
            ServerConfiguration = new ServerConfiguration { BaseAddresses = new StringCollection { endpointUrl } },
        });
        return server;
    }

    private sealed class Factory : INodeManagerFactory
    {
        private readonly Func<IServerInternal, ApplicationConfiguration, INodeManager> m_create;

        public Factory(string namespaceUri, Func<IServerInternal, ApplicationConfiguration, INodeManager> create)
        {
            NamespacesUris = new StringCollection { namespaceUri };
            m_create = create;
        }

        public StringCollection NamespacesUris { get; }

        public INodeManager Create(IServerInternal server, ApplicationConfiguration configuration) => m_create(server, configuration);
    }
}

/// <summary>The GDS Directory object (its NodeIds those of the GDS information model) and the state behind its methods.</summary>
public class DirectoryNodeManager : CustomNodeManager2
{
    private const uint TrustedCertificates = 1, TrustedCrls = 2, IssuerCertificates = 4, IssuerCrls = 8;
    private readonly List<(uint RecordId, ApplicationRecordDataType Record)> m_applications = new List<(uint, ApplicationRecordDataType)>();
    private readonly Dictionary<NodeId, (NodeId ApplicationId, NodeId GroupId, NodeId TypeId, X509Certificate2 Certificate, byte[] PrivateKey)> m_requests
        = new Dictionary<NodeId, (NodeId, NodeId, NodeId, X509Certificate2, byte[])>();
    private readonly List<(NodeId ApplicationId, NodeId GroupId, NodeId TypeId, X509Certificate2 Certificate)> m_issued
        = new List<(NodeId, NodeId, NodeId, X509Certificate2)>();
    private readonly Dictionary<NodeId, (NodeId[] CertificateTypes, NodeId TrustListId)> m_groups = new Dictionary<NodeId, (NodeId[], NodeId)>();
    private readonly DateTime m_lastCounterResetTime = DateTime.UtcNow;
    private CertificateAuthority m_certificateAuthority;
    private uint m_lastRecordId;

    public DirectoryNodeManager(IServerInternal server, ApplicationConfiguration configuration)
        : base(server, configuration, GlobalDiscoveryServer.NamespaceUri)
    {
    }

    public override void CreateAddressSpace(IDictionary<NodeId, IList<IReference>> externalReferences)
    {
        lock (Lock)
        {
            m_certificateAuthority = new CertificateAuthority("CN=BriviNex GDS CA, O=BriviNex");
            var directory = new FolderState(null)
            {
                NodeId = Id(141), BrowseName = new QualifiedName("Directory", NamespaceIndex), DisplayName = new LocalizedText("Directory"),
            };
            directory.AddReference(ReferenceTypeIds.Organizes, true, ObjectIds.ObjectsFolder);
            AddExternalReference(ObjectIds.ObjectsFolder, ReferenceTypeIds.Organizes, false, directory.NodeId, externalReferences);
            var groups = new FolderState(directory)
            {
                NodeId = Id(614), BrowseName = new QualifiedName("CertificateGroups", NamespaceIndex), DisplayName = new LocalizedText("CertificateGroups"),
                ReferenceTypeId = ReferenceTypeIds.HasComponent,
            };
            directory.AddChild(groups);
            AddCertificateGroup(groups, "DefaultApplicationGroup", 615, 616, ObjectTypeIds.RsaSha256ApplicationCertificateType);
            AddCertificateGroup(groups, "DefaultHttpsGroup", 649, 650, new NodeId(12558u));      // HttpsCertificateType
            AddDirectoryMethods(directory);
            AddCertificateDirectoryMethods(directory);
            AddPredefinedNode(SystemContext, directory);
        }
    }

    public override void DeleteAddressSpace()
    {
        lock (Lock)
        {
            foreach (var file in PredefinedNodes.Values.OfType<FileState>()) file.CloseAll();
            m_certificateAuthority?.Dispose();
        }
        base.DeleteAddressSpace();
    }

    private NodeId Id(uint identifier) => new NodeId(identifier, NamespaceIndex);

    private Argument Record(string name) => MethodStates.Argument(name, Id(1)); // ApplicationRecordDataType

    private void AddCertificateGroup(FolderState groups, string name, uint groupId, uint trustListId, NodeId certificateType)
    {
        var group = new BaseObjectState(groups)
        {
            NodeId = Id(groupId), BrowseName = new QualifiedName(name, NamespaceIndex), DisplayName = new LocalizedText(name),
            TypeDefinitionId = new NodeId(12555u), ReferenceTypeId = ReferenceTypeIds.HasComponent, // CertificateGroupType
        };
        group.AddChild(new PropertyState<NodeId[]>(group)
        {
            NodeId = new NodeId(groupId + "#CertificateTypes", NamespaceIndex), BrowseName = new QualifiedName("CertificateTypes"),
            DisplayName = new LocalizedText("CertificateTypes"), Value = new[] { certificateType },
        });
        group.AddChild(new FileState(group, Id(trustListId), new QualifiedName("TrustList"), false, () => TrustList().Length,
            write => new MemoryStream(TrustList(), false)));
        groups.AddChild(group);
        m_groups[group.NodeId] = (new[] { certificateType }, Id(trustListId));
    }

    /// <summary>The trust list of the groups, binary encoded: the CA certificate and its revocation list.</summary>
    private byte[] TrustList()
    {
        var trustList = new TrustListDataType { SpecifiedLists = TrustedCertificates | TrustedCrls | IssuerCertificates | IssuerCrls };
        trustList.TrustedCertificates.Add(m_certificateAuthority.Certificate.RawData);
        trustList.TrustedCrls.Add(m_certificateAuthority.RevocationList());
        using (var encoder = new BinaryEncoder(Server.MessageContext))
        {
            trustList.Encode(encoder);
            return encoder.CloseAndReturnBuffer();
        }
    }

    private void AddDirectoryMethods(FolderState directory)
    {
        var applicationId = MethodStates.Argument("ApplicationId", DataTypeIds.NodeId);
        var uri = MethodStates.Argument("ApplicationUri", DataTypeIds.String);
        MethodStates.Add(directory, "FindApplications", Id(15), new[] { uri }, new[] { MethodStates.Argument("Applications", Id(1), ValueRanks.OneDimension) },
            (inputs, outputs) =>
        {
            outputs[0] = m_applications.Where(a => a.Record.ApplicationUri == (string)inputs[0]).Select(a => (ApplicationRecordDataType)a.Record.Clone()).ToArray();
            return ServiceResult.Good;
        });
        MethodStates.Add(directory, "GetApplication", Id(210), new[] { applicationId }, new[] { Record("Application") }, (inputs, outputs) =>
        {
            var record = Application((NodeId)inputs[0]);
            if (record == null) return StatusCodes.BadNotFound;
            outputs[0] = record.Clone();
            return ServiceResult.Good;
        });
        MethodStates.Add(directory, "RegisterApplication", null, new[] { Record("Application") }, new[] { applicationId }, (inputs, outputs) =>
        {
            var record = RecordOf(inputs[0]);
            if (record == null) return StatusCodes.BadInvalidArgument;
            record.ApplicationId = new NodeId(Guid.NewGuid(), NamespaceIndex);
            m_applications.Add((++m_lastRecordId, record));
            outputs[0] = record.ApplicationId;
            return ServiceResult.Good;
        }, Id(146));
        MethodStates.Add(directory, "UpdateApplication", null, new[] { Record("Application") }, new Argument[0], (inputs, outputs) =>
        {
            var record = RecordOf(inputs[0]);
            if (record == null) return StatusCodes.BadInvalidArgument;
            int index = m_applications.FindIndex(a => a.Record.ApplicationId == record.ApplicationId);
            if (index < 0) return StatusCodes.BadNotFound;
            m_applications[index] = (m_applications[index].RecordId, record);
            return ServiceResult.Good;
        }, Id(200));
        MethodStates.Add(directory, "UnregisterApplication", null, new[] { applicationId }, new Argument[0], (inputs, outputs) =>
        {
            var id = (NodeId)inputs[0];
            if (m_applications.RemoveAll(a => a.Record.ApplicationId == id) == 0) return StatusCodes.BadNotFound;
            foreach (var issued in m_issued.Where(i => i.ApplicationId == id)) m_certificateAuthority.Revoke(issued.Certificate.RawData);
            m_issued.RemoveAll(i => i.ApplicationId == id);
            return ServiceResult.Good;
        }, Id(149));
        var startingRecordId = MethodStates.Argument("StartingRecordId", DataTypeIds.UInt32);
        var maxRecordsToReturn = MethodStates.Argument("MaxRecordsToReturn", DataTypeIds.UInt32);
        var name = MethodStates.Argument("ApplicationName", DataTypeIds.String);
        var productUri = MethodStates.Argument("ProductUri", DataTypeIds.String);
        var capabilities = MethodStates.Argument("ServerCapabilities", DataTypeIds.String, ValueRanks.OneDimension);
        var lastCounterResetTime = MethodStates.Argument("LastCounterResetTime", DataTypeIds.UtcTime);
        MethodStates.Add(directory, "QueryApplications", null,
            new[] { startingRecordId, maxRecordsToReturn, name, uri, MethodStates.Argument("ApplicationType", DataTypeIds.UInt32), productUri, capabilities },
            new[] { lastCounterResetTime, MethodStates.Argument("NextRecordId", DataTypeIds.UInt32),
                MethodStates.Argument("Applications", new NodeId(308u), ValueRanks.OneDimension) }, (inputs, outputs) =>
        {
            var typeMask = (uint)inputs[4];
            var matching = Query(inputs[0], inputs[2], inputs[3], inputs[5], inputs[6]).Where(a => typeMask == 0
                || ((typeMask & 1) != 0 && a.Record.ApplicationType != ApplicationType.Client)
                || ((typeMask & 2) != 0 && (a.Record.ApplicationType == ApplicationType.Client || a.Record.ApplicationType == ApplicationType.ClientAndServer))).ToList();
            int count = (uint)inputs[1] == 0 ? matching.Count : (int)Math.Min((uint)inputs[1], (uint)matching.Count);
            outputs[0] = m_lastCounterResetTime;
            outputs[1] = count < matching.Count ? matching[count].RecordId : 0u;
            outputs[2] = matching.Take(count).Select(a => new ApplicationDescription
            {
                ApplicationUri = a.Record.ApplicationUri, ProductUri = a.Record.ProductUri, ApplicationName = a.Record.ApplicationNames.FirstOrDefault(),
                ApplicationType = a.Record.ApplicationType, DiscoveryUrls = new StringCollection(a.Record.DiscoveryUrls),
            }).ToArray();
            return ServiceResult.Good;
        }, Id(992));
        MethodStates.Add(directory, "QueryServers", null, new[] { startingRecordId, maxRecordsToReturn, name, uri, productUri, capabilities },
            new[] { lastCounterResetTime, MethodStates.Argument("Servers", new NodeId(12189u), ValueRanks.OneDimension) }, (inputs, outputs) =>
        {
            var servers = Query(inputs[0], inputs[2], inputs[3], inputs[4], inputs[5]).Where(a => a.Record.ApplicationType != ApplicationType.Client)
                .SelectMany(a => a.Record.DiscoveryUrls.Select(url => new ServerOnNetwork
                {
                    RecordId = a.RecordId, ServerName = a.Record.ApplicationNames.FirstOrDefault()?.Text, DiscoveryUrl = url,
                    ServerCapabilities = new StringCollection(a.Record.ServerCapabilities),
                }));
            outputs[0] = m_lastCounterResetTime;
            outputs[1] = ((uint)inputs[1] == 0 ? servers : servers.Take((int)Math.Min((uint)inputs[1], int.MaxValue))).ToArray();
            return ServiceResult.Good;
        }, Id(151));
    }

    /// <summary>The applications from a record id on, whose name, URI, product URI and capabilities match those given (empty ones match all).</summary>
    private IEnumerable<(uint RecordId, ApplicationRecordDataType Record)> Query(object startingRecordId, object name, object uri, object productUri, object capabilities)
        => m_applications.Where(a => a.RecordId >= (uint)startingRecordId
            && (string.IsNullOrEmpty((string)name) || a.Record.ApplicationNames.Any(n => string.Equals(n.Text, (string)name, StringComparison.OrdinalIgnoreCase)))
            && (string.IsNullOrEmpty((string)uri) || a.Record.ApplicationUri == (string)uri)
            && (string.IsNullOrEmpty((string)productUri) || a.Record.ProductUri == (string)productUri)
            && ((string[])capabilities ?? new string[0]).All(c => a.Record.ServerCapabilities.Contains(c)));

    private ApplicationRecordDataType Application(NodeId applicationId)
        => m_applications.Select(a => a.Record).FirstOrDefault(r => r.ApplicationId == applicationId);

    /// <summary>A copy of the record given in a call, when it names the application (URI and a name).</summary>
    private static ApplicationRecordDataType RecordOf(object argument)
    {
        var record = ((argument as ExtensionObject)?.Body ?? argument) as ApplicationRecordDataType;
        if (record == null || string.IsNullOrEmpty(record.ApplicationUri) || record.ApplicationNames == null || record.ApplicationNames.Count == 0) return null;
        return (ApplicationRecordDataType)record.Clone();
    }

    private void AddCertificateDirectoryMethods(FolderState directory)
    {
        var applicationId = MethodStates.Argument("ApplicationId", DataTypeIds.NodeId);
        var groupId = MethodStates.Argument("CertificateGroupId", DataTypeIds.NodeId);
        var typeId = MethodStates.Argument("CertificateTypeId", DataTypeIds.NodeId);
        var certificate = MethodStates.Argument("Certificate", DataTypeIds.ByteString);
        var requestId = MethodStates.Argument("RequestId", DataTypeIds.NodeId);
        MethodStates.Add(directory, "GetCertificateGroups", null, new[] { applicationId },
            new[] { MethodStates.Argument("CertificateGroupIds", DataTypeIds.NodeId, ValueRanks.OneDimension) }, (inputs, outputs) =>
        {
            if (Application((NodeId)inputs[0]) == null) return StatusCodes.BadNotFound;
            outputs[0] = m_groups.Keys.ToArray();
            return ServiceResult.Good;
        }, Id(508));
        MethodStates.Add(directory, "GetTrustList", null, new[] { applicationId, groupId }, new[] { MethodStates.Argument("TrustListId", DataTypeIds.NodeId) },
            (inputs, outputs) =>
        {
            var result = CheckRequest(inputs[0], inputs[1], null, out _, out var group, out _);
            outputs[0] = ServiceResult.IsGood(result) ? m_groups[group].TrustListId : null;
            return result;
        }, Id(204));
        MethodStates.Add(directory, "GetCertificateStatus", null, new[] { applicationId, groupId, typeId },
            new[] { MethodStates.Argument("UpdateRequired", DataTypeIds.Boolean) }, (inputs, outputs) =>
        {
            var result = CheckRequest(inputs[0], inputs[1], inputs[2], out _, out var group, out var type);
            outputs[0] = !m_issued.Any(i => i.ApplicationId == (NodeId)inputs[0] && i.GroupId == group && (NodeId.IsNull((NodeId)inputs[2]) || i.TypeId == type)
                && !m_certificateAuthority.IsRevoked(i.Certificate.RawData) && i.Certificate.NotAfter.ToUniversalTime() > DateTime.UtcNow.AddDays(30));
            return result;
        }, Id(225));
        MethodStates.Add(directory, "StartSigningRequest", null, new[] { applicationId, groupId, typeId, MethodStates.Argument("CertificateRequest", DataTypeIds.ByteString) },
            new[] { requestId }, (inputs, outputs) =>
        {
            var result = CheckRequest(inputs[0], inputs[1], inputs[2], out var record, out var group, out var type);
            if (ServiceResult.IsBad(result)) return result;
            X509Certificate2 signed;
            try { signed = m_certificateAuthority.SignRequest((byte[])inputs[3], record.ApplicationUri, HostNames(record)); }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is CryptographicException || e is NullReferenceException)
            {
                return new ServiceResult(StatusCodes.BadInvalidArgument, "The certificate signing request cannot be read.");
            }
            outputs[0] = AddRequest(record.ApplicationId, group, type, signed, null);
            return ServiceResult.Good;
        }, Id(157));
        MethodStates.Add(directory, "StartNewKeyPairRequest", null, new[] { applicationId, groupId, typeId, MethodStates.Argument("SubjectName", DataTypeIds.String),
            MethodStates.Argument("DomainNames", DataTypeIds.String, ValueRanks.OneDimension), MethodStates.Argument("PrivateKeyFormat", DataTypeIds.String),
            MethodStates.Argument("PrivateKeyPassword", DataTypeIds.String) }, new[] { requestId }, (inputs, outputs) =>
        {
            var result = CheckRequest(inputs[0], inputs[1], inputs[2], out var record, out var group, out var type);
            if (ServiceResult.IsBad(result)) return result;
            // The private key is handed out as PKCS#12 (PFX), the one format this GDS supports. It is built by hand: a PFX from
            // X509Certificate2.Export under Mono loses its key on import for about one key in a hundred.
            if ((string)inputs[5] != "PFX") return new ServiceResult(StatusCodes.BadInvalidArgument, "The private key format must be PFX.");
            var subjectName = string.IsNullOrEmpty((string)inputs[3]) ? "CN=" + record.ApplicationNames[0].Text : (string)inputs[3];
            var issued = m_certificateAuthority.IssueWithNewKeyPair(subjectName, record.ApplicationUri, (string[])inputs[4] ?? new string[0], out var privateKey);
            byte[] pfx;
            using (privateKey) pfx = CertificateFactory.BuildPfx(issued.RawData, privateKey.ExportParameters(true), (string)inputs[6] ?? string.Empty);
            outputs[0] = AddRequest(record.ApplicationId, group, type, issued, pfx);
            return ServiceResult.Good;
        }, Id(154));
        MethodStates.Add(directory, "FinishRequest", null, new[] { applicationId, requestId }, new[] { certificate,
            MethodStates.Argument("PrivateKey", DataTypeIds.ByteString), MethodStates.Argument("IssuerCertificates", DataTypeIds.ByteString, ValueRanks.OneDimension) },
            (inputs, outputs) =>
        {
            if (!m_requests.TryGetValue((NodeId)inputs[1], out var request)) return StatusCodes.BadNotFound;
            if (request.ApplicationId != (NodeId)inputs[0]) return StatusCodes.BadInvalidArgument;
            m_requests.Remove((NodeId)inputs[1]);
            m_issued.Add((request.ApplicationId, request.GroupId, request.TypeId, request.Certificate));
            outputs[0] = request.Certificate.RawData;
            outputs[1] = request.PrivateKey;
            outputs[2] = new[] { m_certificateAuthority.Certificate.RawData };
            return ServiceResult.Good;
        }, Id(163));
        MethodStates.Add(directory, "RevokeCertificate", Id(15003), new[] { applicationId, certificate }, new Argument[0], (inputs, outputs) =>
        {
            if (Application((NodeId)inputs[0]) == null) return StatusCodes.BadNotFound;
            var raw = (byte[])inputs[1];
            if (raw == null || !m_certificateAuthority.HasIssued(raw)) return StatusCodes.BadCertificateInvalid;
            if (!m_issued.Any(i => i.ApplicationId == (NodeId)inputs[0] && i.Certificate.RawData.SequenceEqual(raw))) return StatusCodes.BadInvalidArgument;
            m_certificateAuthority.Revoke(raw);
            return ServiceResult.Good;
        });
        MethodStates.Add(directory, "CheckRevocationStatus", Id(126), new[] { certificate },
            new[] { MethodStates.Argument("CertificateStatus", DataTypeIds.StatusCode), MethodStates.Argument("ValidityTime", DataTypeIds.UtcTime) }, (inputs, outputs) =>
        {
            var raw = (byte[])inputs[0];
            outputs[0] = (StatusCode)(raw == null || !m_certificateAuthority.HasIssued(raw) ? StatusCodes.BadCertificateUntrusted
                : m_certificateAuthority.IsRevoked(raw) ? StatusCodes.BadCertificateRevoked : StatusCodes.Good);
            outputs[1] = DateTime.UtcNow;
            return ServiceResult.Good;
        });
    }

    /// <summary>Checks the application (handing back its record) and the certificate group and type of a request (null ones: the
    /// default group, any of its types).</summary>
    private ServiceResult CheckRequest(object applicationId, object groupId, object typeId, out ApplicationRecordDataType record, out NodeId group, out NodeId type)
    {
        group = NodeId.IsNull((NodeId)groupId) ? Id(615) : (NodeId)groupId;
        type = (NodeId)typeId;
        record = Application((NodeId)applicationId);
        if (record == null) return StatusCodes.BadNotFound;
        if (!m_groups.TryGetValue(group, out var known)) return new ServiceResult(StatusCodes.BadInvalidArgument, "Unknown certificate group.");
        if (NodeId.IsNull(type)) type = known.CertificateTypes[0];
        return known.CertificateTypes.Contains(type) ? ServiceResult.Good : new ServiceResult(StatusCodes.BadInvalidArgument, "The group has no such certificate type.");
    }

    private NodeId AddRequest(NodeId applicationId, NodeId group, NodeId type, X509Certificate2 certificate, byte[] privateKey)
    {
        var id = new NodeId(Guid.NewGuid(), NamespaceIndex);
        m_requests[id] = (applicationId, group, type, certificate, privateKey);
        return id;
    }

    /// <summary>The host names of an application's discovery URLs, for its certificates.</summary>
    private static IList<string> HostNames(ApplicationRecordDataType record)
        => record.DiscoveryUrls.Select(url => Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : null).Where(h => !string.IsNullOrEmpty(h)).ToList();
}
}
