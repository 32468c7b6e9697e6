// Stand-in for the OPC UA .NET stack (not the real library): user identities and the identity tokens they produce.
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Opc.Ua
{
public interface IUserIdentity
{
    string DisplayName { get; }
    string PolicyId { get; }
    UserTokenType TokenType { get; }
    XmlQualifiedNameLike IssuedTokenType { get; }
    bool SupportsSignatures { get; }
    UserIdentityToken GetIdentityToken();
}

/// <summary>Name and namespace of an issued token type (XmlQualifiedName in the stack's API).</summary>
public class XmlQualifiedNameLike : System.Xml.XmlQualifiedName
{
    public XmlQualifiedNameLike(string name, string ns) : base(name, ns) { }
}

public class UserIdentity : IUserIdentity
{
    private readonly UserIdentityToken m_token;
    public UserIdentity() : this(new AnonymousIdentityToken()) { }
    public UserIdentity(string username, string password) : this(username, Encoding.UTF8.GetBytes(password ?? string.Empty)) { }
    public UserIdentity(string username, byte[] password)
        : this(new UserNameIdentityToken { UserName = username, Password = password, DecryptedPassword = password }) { }
    public UserIdentity(X509Certificate2 certificate) : this(new X509IdentityToken { CertificateData = certificate?.RawData, Certificate = certificate }) { }
    public UserIdentity(UserIdentityToken token)
    {
        m_token = token ?? new AnonymousIdentityToken();
        switch (m_token)
        {
            case UserNameIdentityToken u: TokenType = UserTokenType.UserName; DisplayName = u.UserName; break;
            case X509IdentityToken x: TokenType = UserTokenType.Certificate; DisplayName = x.Certificate?.Subject ?? "Certificate"; break;
            case IssuedIdentityToken _: TokenType = UserTokenType.IssuedToken; DisplayName = "Issued token"; break;
            default: TokenType = UserTokenType.Anonymous; DisplayName = "Anonymous"; break;
        }
    }
    public UserIdentity(IUserIdentity identity) : this(identity?.GetIdentityToken()) { }
    public string DisplayName { get; }
    public string PolicyId => m_token.PolicyId;
    public UserTokenType TokenType { get; }
    public XmlQualifiedNameLike IssuedTokenType => null;
    public bool SupportsSignatures => TokenType == UserTokenType.Certificate;
    public UserIdentityToken GetIdentityToken() => m_token;
    public override string ToString() => DisplayName;
}

public partial class UserNameIdentityToken
{
    public byte[] DecryptedPassword { get; set; }
}

public partial class X509IdentityToken
{
    public X509Certificate2 Certificate { get; set; }
}
}
