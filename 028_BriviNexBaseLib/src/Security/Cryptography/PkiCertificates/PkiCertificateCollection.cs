using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{
#region PkiCertificateCollection Class

/// <summary>
/// A collection of <see cref="PkiCertificate"/> objects.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Pki")]
[CLSCompliant(true)]
[ComVisible(false)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral,"
 + " PublicKeyToken=6faddca41dacb409")]
public class PkiCertificateCollection : System.Collections.ObjectModel.Collection<PkiCertificate>
{

}

#endregion

}
