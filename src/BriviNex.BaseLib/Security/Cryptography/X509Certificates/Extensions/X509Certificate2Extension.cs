using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{

/// <summary>
/// Extensions for <see cref="X509Certificate2"/>.
/// </summary>
[ComVisible(false)]
public static class X509Certificate2Extension
{

//--------------------------------------------------------------------------
/// <summary>
/// Constructs a new <see cref="System.Security.Cryptography.X509Certificates.X509Certificate2"/>
/// object which includes the private key from
/// the certificate owner.
/// </summary>
//--------------------------------------------------------------------------
[CanBeNull]
public static Exception TryCopyWithPrivateKey(
      [NotNull] this X509Certificate2 certificate, [NotNull] RSA privateKey, [CanBeNull] out X509Certificate2 result)
{
  Always.RequiresNotNull(certificate, "certificate");
  Always.RequiresNotNull(privateKey, "privateKey");
  result = null;

  try
  {
    // Only ArgumentException and InvalidOperationException are turned into return values; any
    // other exception still propagates.
    result = RSACertificateExtensions.CopyWithPrivateKey(certificate, privateKey);
  }
  catch(ArgumentException exception)
  {
    return exception;
  }
  catch(InvalidOperationException exception)
  {
    return exception;
  }
  return null;

}

} // class X509Certificate2Extension

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
