#nullable enable

using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates;

/// <summary>
/// Represents a comparer of <see cref="X509Certificate2"/> objects, each of them being treated as having security risk, disposing properly.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
[ImmutableObject(true)]
public class SecureX509Certificate2EqualityComparer : IEqualityComparer<X509Certificate2>
{
	/// <summary>
	/// Gets the default <see cref="SecureX509Certificate2EqualityComparer"/> instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly SecureX509Certificate2EqualityComparer Default = new SecureX509Certificate2EqualityComparer();

	/// <summary>
	/// Constructor.
	/// </summary>
	protected SecureX509Certificate2EqualityComparer()
	{
	}

	/// <summary>
	/// Determines whether the specified certificates are equal.
	/// </summary>
	[MustUseReturnValue]
	public bool Equals(X509Certificate2? x, X509Certificate2? y)
	{
		// Two nulls are equal; a null and a certificate never are.
		if (x is null || y is null)
			return ReferenceEquals(x, y);

		// All three strings must match, compared ordinally.
		return ((x.Issuer == y.Issuer) && (x.SerialNumber == y.SerialNumber) && (x.Thumbprint == y.Thumbprint));
	}
 
	/// <summary>
	/// Returns a hash code for the specified certificate.
	/// </summary>
	[MustUseReturnValue]
	public int GetHashCode(X509Certificate2 obj)
	{
		Always.RequiresNotNull(obj);
		// Only the serial number is hashed, which stays consistent with Equals because equal
		// certificates share it. A null serial hashes to 0.
		return obj.SerialNumber?.GetHashCode() ?? 0;
	}
}
