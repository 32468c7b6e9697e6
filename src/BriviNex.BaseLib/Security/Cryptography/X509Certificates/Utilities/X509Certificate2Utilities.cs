using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
{

/// <summary>
/// A utility class that operates on <see cref="System.Security.Cryptography.X509Certificates.X509Certificate2"/>.
/// </summary>
[ComVisible(false), ExceptionContractAnnotation(true), ExceptionContractVerification(true)]
public static class X509Certificate2Utilities
{
#region Creation using the 'try' pattern

/// <summary>
/// Attempts to create an instance from the file with given name, and returns such an instance.
/// </summary>
/// <param name="path">File name of PKI certificate file.</param>
/// <param name="pkiFileFormat">Format of PKI certificate file.</param>
/// <param name="password">Password, if needed for the PKI certificate file stored in PFX format; otherwise <c>null</c>.</param>
/// <param name="x509Certificate2">On successful return, an instance of <see cref="System.Security.Cryptography.X509Certificates.X509Certificate2"/> or <c>null</c>.</param>
/// <returns>An exception of type <see cref="Exception"/>, or <c>null</c> when no exception occurred.</returns>
/// <remarks>
/// <para>
/// This method does not throw any exception if an error occurs.
/// </para>
/// </remarks>
[CanBeNull, Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException))]
public static Exception ImportFromFile([NotNull] string path, PkiFileFormat pkiFileFormat, [CanBeNull] string password,
      [CanBeNull] out X509Certificate2 x509Certificate2)
{
  Always.RequiresNotNull(path, "path");
  // The password may be null when the certificate file is not stored in PFX format.

  // The out value is set before validation, so callers always get null when an error is returned.
  x509Certificate2 = null;
  // An invalid path comes back as a returned exception instead of a thrown one, keeping with the
  // no-throw contract.
  if(!PathUtilities.IsValidPath(path))
    return new ArgumentException("The file name for X509 certificate import is invalid: \"" + path + "\".").SetErrorId("BriviNex.{68B623C6}");

  // The key is imported as exportable, so the private key of a PFX can be exported again later.
  return TryNew(path, password, X509KeyStorageFlags.Exportable, out x509Certificate2);
}

/// <summary>
/// Attempts to create an instance.
/// </summary>
/// <returns>An exception of type <see cref="Exception"/>, or <c>null</c> when no exception occurred.</returns>
[CanBeNull, ThrowsNothing]
public static Exception TryNew([CanBeNull] byte[] rawData, [CanBeNull] out X509Certificate2 x509Certificate2)
{
  X509Certificate2 tempX509Certificate2 = null;
  // The action's failures are returned as the result instead of thrown. On failure the certificate
  // stays null.
  Exception result = CryptographyUtilities.TryCryptographicAction(() =>
  {

    tempX509Certificate2 = new X509Certificate2(rawData);

  }
      );

  // The out parameter cannot be assigned inside the lambda, so the value is copied from a local
  // afterwards.
  x509Certificate2 = tempX509Certificate2;
  return result;
}

/// <summary>
/// Attempts to create an instance.
/// </summary>
/// <returns>An exception of type <see cref="Exception"/>, or <c>null</c> when no exception occurred.</returns>
[CanBeNull, Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException))]
public static Exception TryNew([NotNull] byte[] rawData, [CanBeNull] string password, X509KeyStorageFlags keyStorageFlags,
      [CanBeNull] out X509Certificate2 x509Certificate2)
{
  Always.RequiresNotNull(rawData, "rawData");
  // An empty array is rejected up front as an argument error instead of being handed to the
  // constructor.
  Always.Requires(rawData.Length != 0, "rawData");

  X509Certificate2 tempX509Certificate2 = null;
  Exception result = CryptographyUtilities.TryCryptographicAction(() =>
  {

    tempX509Certificate2 = new X509Certificate2(rawData, password, keyStorageFlags);

  }
      );

  x509Certificate2 = tempX509Certificate2;
  return result;
}

/// <summary>
/// Attempts to create an instance from the file with given name, and returns such an instance.
/// </summary>
/// <returns>An exception of type <see cref="Exception"/>, or <c>null</c> when no exception occurred.</returns>
[CanBeNull, Throws(typeof(ArgumentNullException))]
public static Exception TryNew([NotNull] string fileName, [CanBeNull] string password, X509KeyStorageFlags keyStorageFlags,
      [CanBeNull] out X509Certificate2 x509Certificate2)
{
  Always.RequiresNotNull(fileName, "fileName");

  X509Certificate2 tempX509Certificate2 = null;
  Exception result = CryptographyUtilities.TryCryptographicAction(() =>
  {

    // The file is read by the X509Certificate2 constructor, so a missing file shows up as the
    // returned exception.
    tempX509Certificate2 = new X509Certificate2(fileName, password, keyStorageFlags);

  }
      );

  x509Certificate2 = tempX509Certificate2;
  return result;
}

/// <summary>
/// Attempts to create an instance.
/// </summary>
/// <returns>An exception of type <see cref="Exception"/>, or <c>null</c> when no exception occurred.</returns>
[CanBeNull, Throws(typeof(ArgumentNullException))]
public static Exception TryNew([NotNull] X509Certificate certificate, [CanBeNull] out X509Certificate2 x509Certificate2)
{
  Always.RequiresNotNull(certificate, "certificate");

  X509Certificate2 tempX509Certificate2 = null;
  Exception result = CryptographyUtilities.TryCryptographicAction(() =>
  {

    tempX509Certificate2 = new X509Certificate2(certificate);

  }
      );

  x509Certificate2 = tempX509Certificate2;
  return result;
}
#endregion

}

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
