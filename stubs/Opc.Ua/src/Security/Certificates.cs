// Stand-in for the OPC UA .NET stack (not the real library): certificate identifiers and server security policies.
using System;

namespace Opc.Ua
{
public class CertificateIdentifier
{
    public string StoreType { get; set; }
    public string StorePath { get; set; }
    public string SubjectName { get; set; }
    public string Thumbprint { get; set; }
    public byte[] RawData { get; set; }
    public NodeId CertificateType { get; set; }
    public override string ToString() => SubjectName ?? Thumbprint ?? string.Empty;
}

public class ServerSecurityPolicy
{
    public MessageSecurityMode SecurityMode { get; set; } = MessageSecurityMode.None;
    public string SecurityPolicyUri { get; set; } = SecurityPolicies.None;
    public byte SecurityLevel { get; set; }
}

public static class SecurityPolicies
{
    public const string BaseUri = "http://opcfoundation.org/UA/SecurityPolicy#";
    public const string None = BaseUri + "None";
    public const string Basic256Sha256 = BaseUri + "Basic256Sha256";
}
}
