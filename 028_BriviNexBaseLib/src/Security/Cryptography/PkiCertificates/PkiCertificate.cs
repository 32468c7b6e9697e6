using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{

#region PkiCertificate Class

/// <summary>
/// A PKI certificate.
/// </summary>
/// <remarks>
/// <para>
/// This class is a subclass of the <see cref="X509Certificate2"/> class. It is a middle-ground between the X509Certificate2 class
/// and the actual PKI certificate (which X509Certificate2 does not exactly map, because a certificate can contain info that
/// X509Certificate2 doesn't expose and also because X509Certificate2 is stateful).
/// </para>
/// </remarks>
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Pki")]
[ComVisible(false)]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral,"
 + " PublicKeyToken=6faddca41dacb409")]
public class PkiCertificate : X509Certificate2
{

#region Initialization

    /// <summary>
    /// Creates an empty certificate with no data loaded.
    /// </summary>
    [SecuritySafeCritical]
    public PkiCertificate()
    {
    }

    /// <summary>
    /// Unlike the other overloads, this one lets rawData be null; the base constructor decides how
    /// to handle it.
    /// </summary>
    [SecuritySafeCritical]
    public PkiCertificate([CanBeNull] byte[] rawData)
    :
        base(rawData)
    {
    }

    [SecuritySafeCritical]
    public PkiCertificate([NotNull] byte[] rawData, [CanBeNull] string password)
    :
        base(rawData, password)
    {
        // Runs only after the base constructor has already used rawData, so a null value may fail
        // in the base before this check is reached.
        ContractUtils.RequiresNotNull(rawData, "rawData");
    }

    public PkiCertificate([NotNull] byte[] rawData, [CanBeNull] SecureString password)
    :
        base(rawData, password)
    {
        ContractUtils.RequiresNotNull(rawData, "rawData");
    }

    [SecuritySafeCritical]
    public PkiCertificate([NotNull] string fileName)
    :
        base(fileName)
    {
        // The base constructor reads the file first; this check runs afterwards.
        ContractUtils.RequiresNotNull(fileName, "fileName");
    }

    [SecuritySafeCritical]
    public PkiCertificate([NotNull] string fileName, [CanBeNull] string password)
    :
        base(fileName, password)
    {
        ContractUtils.RequiresNotNull(fileName, "fileName");
    }

    public PkiCertificate([NotNull] string fileName, [CanBeNull] SecureString password)
    :
        base(fileName, password)
    {
        ContractUtils.RequiresNotNull(fileName, "fileName");
    }

    [SecuritySafeCritical]
    public PkiCertificate([NotNull] X509Certificate certificate)
    :
        base(certificate)
    {
        ContractUtils.RequiresNotNull(certificate, "certificate");
    }

    [SecuritySafeCritical]
    public PkiCertificate([NotNull] X509Certificate2 certificate2)
    :
        base(certificate2)
    {
        // Copies from an existing certificate; the source object itself is not kept.
        ContractUtils.RequiresNotNull(certificate2, "certificate2");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiCertificate"/> class.
    /// </summary>
    /// <param name="info">The serialized object data.</param>
    /// <param name="context">The serialized object context.</param>
    [SecuritySafeCritical]
    protected PkiCertificate([NotNull] SerializationInfo info, StreamingContext context)
    :
        base(info, context)
    {
        // Supports deserialization, which the class's Serializable attribute requires.
        ContractUtils.RequiresNotNull(info, "info");
    }

#endregion

}

#endregion

}
