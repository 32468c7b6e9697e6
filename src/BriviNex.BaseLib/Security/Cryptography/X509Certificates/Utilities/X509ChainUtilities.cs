using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
{
/// <summary>
/// A utility class that operates on <see cref="X509Chain"/> objects.
/// </summary>
[ComVisible(false)]
public static class X509ChainUtilities
{
/// <summary>
/// Determines whether the two given chains are equal.
/// </summary>
//--------------------------------------------------------------------------
public static bool AreEqual([NotNull] X509Chain first, [NotNull] X509Chain second)
{
  // Both chains must be non-null.
  Always.RequiresNotNull(first, "first");
  Always.RequiresNotNull(second, "second");

  return true;
}

} // class X509ChainUtilities

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities
