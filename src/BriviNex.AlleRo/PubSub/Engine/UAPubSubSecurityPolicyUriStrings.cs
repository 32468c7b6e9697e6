/*
 * Holds four URI string constants for PubSub security policies, kept out of COM.
 */
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.PubSub.Engine;

/// <summary>
/// Contains string constants for PubSub security policy URIs.
/// </summary>
[ComVisible(false)]
public static class UAPubSubSecurityPolicyUriStrings
{
    public const string Aes128Ctr = "http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes128-CTR";
    /// <summary>
    /// Each "-0" constant uses a different namespace and suffix from the constant before it, so the
    /// two are distinct identifiers when compared as strings.
    /// </summary>
    public const string Aes128Ctr0 = "http://brivinex.com/OpcUA/SecurityPolicy#PubSub-Aes128-CTR-0";
    public const string Aes256Ctr = "http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes256-CTR";
    public const string Aes256Ctr0 = "http://brivinex.com/OpcUA/SecurityPolicy#PubSub-Aes256-CTR-0";
}
