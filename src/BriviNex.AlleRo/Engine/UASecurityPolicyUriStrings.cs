using System;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Engine;

#region Static Class UASecurityPolicyUriStrings
/// <summary>
/// Contains the URI strings of the OPC-UA security policies.
/// </summary>
[ComVisible(false)]
public static class UASecurityPolicyUriStrings
{
    #region Public Constants
    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep
    /// </summary>
    public const string Aes128_Sha256_RsaOaep = "http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#Aes256_Sha256_RsaPss
    /// </summary>
    public const string Aes256_Sha256_RsaPss = "http://opcfoundation.org/UA/SecurityPolicy#Aes256_Sha256_RsaPss";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15
    /// </summary>
#pragma warning disable 618
    [Obsolete("The Basic128Rsa15 security policy is obsolete.")]
    public const string Basic128Rsa15 = "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15";
#pragma warning restore 618

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#Basic256
    /// </summary>
#pragma warning disable 618
    [Obsolete("The Basic256 security policy is obsolete.")]
    public const string Basic256 = "http://opcfoundation.org/UA/SecurityPolicy#Basic256";
#pragma warning restore 618

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256
    /// </summary>
    public const string Basic256Sha256 = "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP256
    /// </summary>
    public const string ECC_nistP256 = "http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP256";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP384
    /// </summary>
    public const string ECC_nistP384 = "http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP384";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#ECC_brainpoolP256r1
    /// </summary>
    public const string ECC_brainpoolP256r1 = "http://opcfoundation.org/UA/SecurityPolicy#ECC_brainpoolP256r1";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#ECC_brainpoolP384r1
    /// </summary>
    public const string ECC_brainpoolP384r1 = "http://opcfoundation.org/UA/SecurityPolicy#ECC_brainpoolP384r1";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#ECC_curve25519
    /// </summary>
    public const string ECC_curve25519 = "http://opcfoundation.org/UA/SecurityPolicy#ECC_curve25519";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#ECC_curve448
    /// </summary>
    public const string ECC_curve448 = "http://opcfoundation.org/UA/SecurityPolicy#ECC_curve448";

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#Https
    /// </summary>
#pragma warning disable 618
    [Obsolete("The Https security policy is obsolete.")]
    public const string Https = "http://opcfoundation.org/UA/SecurityPolicy#Https";
#pragma warning restore 618

    /// <summary>
    /// http://opcfoundation.org/UA/SecurityPolicy#None
    /// </summary>
    public const string None = "http://opcfoundation.org/UA/SecurityPolicy#None";
    #endregion
}
#endregion
