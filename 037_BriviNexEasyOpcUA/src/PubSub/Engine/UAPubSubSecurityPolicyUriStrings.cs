using System.Runtime.InteropServices;


namespace BriviNex.EasyOpc.UA.PubSub.Engine;


/// <summary>
/// Security policy URI values supported by the current version of the components.
/// </summary>
[ComVisible(false)]
public static class UAPubSubSecurityPolicyUriStrings
{
    /// <summary>
    /// The preview version that was used in the version 4.
    /// </summary>
    internal const string Aes128Ctr0 = "http://brivinex.com/OpcUA/SecurityPolicy#PubSub-Aes128-CTR-0";

    /// <summary>
    /// Aes128-CTR with HmacSha256.
    /// </summary>
    public const string Aes128Ctr = "http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes128-CTR";

    /// <summary>
    /// The preview version that was used in the version 4.
    /// </summary>
    internal const string Aes256Ctr0 = "http://brivinex.com/OpcUA/SecurityPolicy#PubSub-Aes256-CTR-0";

    /// <summary>
    /// Aes256-CTR with HmacSha256.
    /// </summary>
    public const string Aes256Ctr = "http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes256-CTR";
}
