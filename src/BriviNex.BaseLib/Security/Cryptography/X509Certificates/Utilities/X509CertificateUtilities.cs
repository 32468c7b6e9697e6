using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
{

/// <summary>
/// A utility class that operates on <see cref="X509Certificate"/> objects.
/// </summary>
[ComVisible(false)]
public static class X509CertificateUtilities
{
/// <summary>
/// Improper characters in the Common Name.
/// </summary>
public const string CommonNameImproperCharacters = "\0#";

/// <summary>
/// The longest common name accepted by IsValidCommonName and produced by MakeCommonNameValid.
/// </summary>
private const int UbCommonName = 64;

#region Other public methods

//--------------------------------------------------------------------------
/// <summary>
/// Returns <c>true</c> when the specified common name is proper for use in X509 certificates.
/// </summary>
//--------------------------------------------------------------------------
[MustUseReturnValue, Pure]
public static bool IsProperCommonName([NotNull] string commonName)
{
  Always.RequiresNotNull(commonName, "commonName");

  // An empty name counts as proper, but a whitespace-only name does not.
  if (String.IsNullOrEmpty(commonName))
    return true;
  else if (String.IsNullOrWhiteSpace(commonName))
    return false;
  else if (commonName.ContainsAny(CommonNameImproperCharacters.ToCharArray()))
    return false;
  else
    return true;
}

//--------------------------------------------------------------------------
/// <summary>
/// Returns <c>true</c> when the specified string is a valid Common Name.
/// </summary>
//--------------------------------------------------------------------------
[MustUseReturnValue, Pure]
public static bool IsValidCommonName([NotNull] string value)
{
  Always.RequiresNotNull(value, "value");

  // Checks only the length (1 to 64 characters), not the characters themselves.
  return !String.IsNullOrEmpty(value) && value.Length <= UbCommonName;
}

//--------------------------------------------------------------------------
/// <summary>
/// Makes the specified common name proper for use in X509 certificates.
/// </summary>
//--------------------------------------------------------------------------
[MustUseReturnValue, Pure]
[NotNull]
public static string MakeCommonNameProper([NotNull] string commonName)
{
  Always.RequiresNotNull(commonName, "commonName");

  return InternalMakeCommonNameProper(commonName);
}

//--------------------------------------------------------------------------
/// <summary>
/// Converts the specified string to a valid Common Name.
/// </summary>
//--------------------------------------------------------------------------
[MustUseReturnValue, Pure]
[NotNull]
public static string MakeCommonNameValid([NotNull] string value)
{
  Always.RequiresNotNull(value, "value");

  if (String.IsNullOrEmpty(value))
  {
    // An empty value becomes "#", which IsProperCommonName would itself reject as improper.
    value = "#";
  }
  else if (value.Length > UbCommonName)
  {
    // Keeps 49 leading and 12 trailing characters around "...", so a 100-character value becomes
    // exactly 64.
    value = value.Left(UbCommonName - 15) + "..." + value.Right(12);
  }
  return value;
}

#endregion

#region Other methods
//--------------------------------------------------------------------------
/// <summary>
/// Attempts to create a certificate from the specified certificate file.
/// </summary>
//--------------------------------------------------------------------------
[CanBeNull, MustUseReturnValue, Pure]
public static Exception TryCreateFromCertFile([NotNull] string fileName, [CanBeNull] out X509Certificate x509Certificate)
{
  Always.RequiresNotNull(fileName, "fileName");

  x509Certificate = null;
  // Any exception is returned instead of thrown; on failure the out value stays null.
  try
  {
    x509Certificate = X509Certificate.CreateFromCertFile(fileName);
  }
  catch(Exception exception)
  {
    return exception;
  }
  return null;
}

//--------------------------------------------------------------------------
/// <summary>
/// Makes the specified common name proper, without checking the argument.
/// </summary>
//--------------------------------------------------------------------------
[NotNull, MustUseReturnValue, Pure]
private static string InternalMakeCommonNameProper([NotNull] string commonName)
{
  if (String.IsNullOrEmpty(commonName))
    return "";
  else if (String.IsNullOrWhiteSpace(commonName))
    return new string('.', commonName.Length);
  else
    return commonName.ReplaceAny(CommonNameImproperCharacters, '.');
}
#endregion

} // class X509CertificateUtilities

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
