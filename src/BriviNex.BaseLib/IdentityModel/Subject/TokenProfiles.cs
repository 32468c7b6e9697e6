using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.IdentityModel.Subject
{
#region Documentation

/// <exclude/>
#endregion
[ComVisible(false)]
public static class TokenProfiles
{

//
// PUBLIC
//

    /// <exclude/>
    public const string Anonymous = "";

    /// <exclude/>
    public const string Kerberos = "http://docs.oasis-open.org/wss/oasis-wss-kerberos-token-profile-1.1";

    /// <exclude/>
    public const string UserName = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0";

    /// <exclude/>
    public const string X509Certificate = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0";

} // TokenProfiles

} // BriviNex.BaseLib.IdentityModel.Subject
