#nullable enable

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates;

/// <summary>
/// Represents a X.509 certificate revocation list (CRL).
/// </summary>
[Designable(true)]
[ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[DisplayName("X509 CRL")]
[System.ComponentModel.Description("Represents a X.509 certificate revocation list (CRL).")]
[CLSCompliant(true)]
public class X509Crl
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="rawData">Byte array containing X.509 certificate revocation list.</param>
	public X509Crl([NotNull] byte[] rawData)
	{
		Always.RequiresNotNull(rawData);

		// The caller's array is kept, not copied, so later changes to it show through RawData.
		RawData = rawData;
	}

	/// <summary>
	/// Allocates a new instance and returns whether the operation was successful.
	/// </summary>
	/// <param name="rawData">Byte array containing X.509 certificate revocation list.</param>
	/// <param name="x509Crl">The resulting X509 CRL.</param>
	/// <returns>The exception if the operation failed, or <c>null</c> if it was successful.</returns>
	[CanBeNull]
	public static Exception? TryNew([CanBeNull] byte[]? rawData, [CanBeNull] out X509Crl? x509Crl)
	{
		// Null becomes an empty array, so this path never fails and always returns null.
		x509Crl = new X509Crl(rawData ?? []);
		return null;
	}

	/// <summary>
	/// Gets the raw data of a certificate revocation list (CRL).
	/// </summary>
	[System.ComponentModel.Description("Gets the raw data of a certificate revocation list (CRL).")]
	[DisplayName("Raw Data")]
	[NotNull]
	public byte[] RawData { get; }

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#region Description-Aiding Methods

	/// <summary>
	/// ComponentModel designers find this by name; empty raw data is left out of serialization.
	/// </summary>
	private bool ShouldSerializeRawData()
	{
		return RawData.Length != 0;
	}

	#endregion
}
