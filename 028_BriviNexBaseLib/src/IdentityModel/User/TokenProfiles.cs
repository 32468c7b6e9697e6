namespace BriviNex.BaseLib.IdentityModel.User;

/// <summary>
///    Constants for supported OASIS token profiles.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class TokenProfiles
{
    /// <summary>
    ///    Anonymous.
    /// </summary>
    public const string Anonymous = "";

    /// <summary>
    ///    Kerberos (issued) token.
    /// </summary>
    public const string Kerberos = "http://docs.oasis-open.org/wss/oasis-wss-kerberos-token-profile-1.1";

    /// <summary>
    ///    Username token.
    /// </summary>
    public const string UserName = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0";

    /// <summary>
    ///    X509 certificate token.
    /// </summary>
    public const string X509Certificate = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0";
}
