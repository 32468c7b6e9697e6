using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{

/// <summary>
/// Extensions for <see cref="PublicKey"/>.
/// </summary>
[ComVisible(false)]
public static class PublicKeyExtension
{
  /// <summary>
  /// Returns the name of the parameters referred to by the public key.
  /// </summary>
  /// <returns>The name of the parameters referred to by the public key, or an empty string if the public key is not an ECDSA public key and hence does not refer to any parameters.</returns>
  [NotNull, Throws(typeof(ArgumentNullException)), Throws(typeof(CryptographicException))]
  public static string GetParametersName([NotNull] this PublicKey publicKey)
  {
    Always.RequiresNotNull(publicKey, "publicKey");
    byte[] encodedParameters = publicKey.EncodedParameters?.RawData;

    // The encoded parameters are compared as dash-separated hex, the form BitConverter.ToString
    // produces. Keys without parameters, or with parameters not listed, give "".
    switch (encodedParameters == null ? null : BitConverter.ToString(encodedParameters))
    {
      case "06-05-2B-81-04-00-22":
        return "NistP384";
      case "06-08-2A-86-48-CE-3D-03-01-07":
        return "NistP256";
      case "06-09-2B-24-03-03-02-08-01-01-07":
        return "BrainpoolP256r1";
      case "06-09-2B-24-03-03-02-08-01-01-0B":
        return "BrainpoolP384r1";
      default:
        return "";
	  }
  }

  /// <summary>
  /// Gets an instance of the <see cref="System.Security.Cryptography.AsymmetricAlgorithm"/> that represents the public key.
  /// </summary>
  [CanBeNull]
  public static AsymmetricAlgorithm SafeGetKey([NotNull] this PublicKey publicKey)
  {
    Always.RequiresNotNull(publicKey, "publicKey");

    // Failures while building the key yield null instead of an exception.
    return CryptographyUtilities.SafeCryptographicFunction(() => publicKey.Key);
  }
} // class PublicKeyExtension

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
