// Stand-in for the OPC UA .NET stack (not the real library): convenience constructors of filter operands and ranges,
// and the user identity token operations (signing and, in-process, the token encryption step).
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Opc.Ua
{
public partial class ElementOperand { public ElementOperand(uint index) : this() { Index = index; } }
public partial class LiteralOperand { public LiteralOperand(object value) : this() { Value = new Variant(value); } }
public partial class SimpleAttributeOperand
{
    public SimpleAttributeOperand(NodeId typeDefinitionId, IList<QualifiedName> browsePath) : this()
    {
        TypeDefinitionId = typeDefinitionId ?? ObjectTypeIds.BaseEventType;
        BrowsePath = new QualifiedNameCollection(browsePath ?? Array.Empty<QualifiedName>());
        AttributeId = Attributes.Value;
    }
    public SimpleAttributeOperand(NodeId typeDefinitionId, QualifiedName browseName) : this(typeDefinitionId, new[] { browseName }) { }
}
public partial class Range { public Range(double high, double low) : this() { High = high; Low = low; } }

public partial class UserIdentityToken
{
    /// <summary>Signs data with the token (only certificate tokens carry a key; others give an empty signature).</summary>
    public virtual SignatureData Sign(byte[] dataToSign, string securityPolicyUri, ITelemetryContext telemetry = null) => new SignatureData();

    /// <summary>Prepares the token for sending. The in-process channel carries the secret as it is, so nothing is encrypted.</summary>
    public virtual void Encrypt(X509Certificate2 receiverCertificate, byte[] receiverNonce, string securityPolicyUri, IServiceMessageContext context,
        Nonce receiverEphemeralKey = null, X509Certificate2 senderCertificate = null, X509Certificate2Collection senderIssuerCertificates = null,
        bool doNotEncodeSenderCertificate = false) { }

    public virtual void Decrypt(X509Certificate2 certificate, Nonce receiverNonce, string securityPolicyUri, IServiceMessageContext context) { }
}

public partial class X509IdentityToken
{
    public override SignatureData Sign(byte[] dataToSign, string securityPolicyUri, ITelemetryContext telemetry = null)
        => Certificate == null ? new SignatureData() : SecurityPolicies.Sign(Certificate, securityPolicyUri, dataToSign);
}
}
