using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{

/// <summary>
/// Static class that provides extension methods on <see cref="X509Certificate2Collection"/> objects.
/// </summary>
[ComVisible(false)]
public static class X509Certificate2CollectionExtension
{
#region Hash and comparisons
//--------------------------------------------------------------------------
/// <summary>
/// Combines the hash codes of the elements.
/// </summary>
//--------------------------------------------------------------------------
public static int HashCodeOfElements([ItemNotNull, NotNull] this X509Certificate2Collection x509Certificate2Collection)
{
  // Throws when the collection or any of its certificates is null.
  Always.RequiresAllNotNull(x509Certificate2Collection, "x509Certificate2Collection");

  return x509Certificate2Collection.Cast<X509Certificate2>().HashCodeOfElements();
}

//-----------------------------------------------------------------------
/// <summary>
/// Determines whether two sequences are equal.
/// </summary>
/// <returns>
/// <c>true</c> if the two source sequences are of equal length and their corresponding elements are equal; otherwise, <c>false</c>.
/// </returns>
//-----------------------------------------------------------------------
public static bool SequenceEqual([ItemNotNull, NotNull] this X509Certificate2Collection x509Certificate2Collection,
      [ItemNotNull, NotNull] X509Certificate2Collection other)
{
  Always.RequiresAllNotNull(x509Certificate2Collection, "x509Certificate2Collection");
  Always.RequiresAllNotNull(other, "other");

  IEnumerable<X509Certificate2> first = x509Certificate2Collection.Cast<X509Certificate2>();
  IEnumerable<X509Certificate2> second = other.Cast<X509Certificate2>();
  // Order matters: the same certificates in a different order are not equal.
  return first.SequenceEqual(second);
}
#endregion

//--------------------------------------------------------------------------
/// <summary>
/// Attempts to call <see cref="X509Certificate2Collection.Find"/> and returns the resulting new
/// collection.
/// </summary>
/// <param name="x509Certificate2Collection">X509Certificate2Collection.</param>
/// <param name="findType">One of the <see cref="X509FindType"/> values that specifies the type of value to search for.</param>
/// <param name="findValue">Search value to use with the <paramref name="findType"/> parameter to find the certificate that matches the specified value.</param>
/// <param name="validOnly">
/// <c>true</c> to validate the certificates found in the collection; <c>false</c> to not validate the certificates found in the collection.
/// </param>
/// <param name="collection">Output parameter that takes the value of the returned collection on success.</param>
[CanBeNull]
public static Exception TryFind([ItemNotNull, NotNull] this X509Certificate2Collection x509Certificate2Collection,
      X509FindType findType, [NotNull] object findValue, bool validOnly, [CanBeNull, ItemNotNull] out X509Certificate2Collection collection)
{
  Always.RequiresAllNotNull(x509Certificate2Collection, "x509Certificate2Collection");
  Always.RequiresNotNull(findValue, "findValue");

  X509Certificate2Collection tempCollection = null;
  // Find failures come back as the returned exception, and the out collection is then null.
  Exception result = CryptographyUtilities.TryCryptographicAction(() =>
  {

    tempCollection = x509Certificate2Collection.Find(findType, findValue, validOnly);

  }
  );

  collection = tempCollection;
  return result;
}

} // class X509Certificate2CollectionExtension

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
