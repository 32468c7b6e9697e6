/*
 * Declares the COM-visible, read-only view of one entry in a certificate revocation list. An entry
 * gives the issuer name, the revocation date and the serial number of the revoked certificate.
 * Apart from the Object members and the display string, every property has only a getter.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;

/// <summary>
/// An entry in the PKI certificate revocation list.
/// </summary>
[ComVisible(true)]
[Guid("080CAAFC-5482-4EFC-BBF6-D414859BBEEC")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[Description("An entry in the PKI certificate revocation list.")]
public interface _PkiCrlEntry
{
#pragma warning disable 1591

    /// <summary>
    /// The Object members are re-declared so that they appear in this IUnknown-based COM interface.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "ToString")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [ThrowsNothing]
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    Type GetType();

    /// <summary>
    /// DispId 0 marks the default value member, sourced from object.ToString according to
    /// ImplementedThrough.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    [NotNull]
    string CertificateIssuer { [Description("The name of the certificate issuer for the certificate referred to by this CRL entry.")] get; }

    /// <summary>
    /// A DateTime described as local time, like NotBefore and NotAfter on _PkiCertificate.
    /// </summary>
    DateTime RevocationDate { [Description("The date in local time when the certificate was revoked.")] get; }

    /// <summary>
    /// Big-endian hex, the same form as SerialNumber on _PkiCertificate. For example, bytes 01 02
    /// 0A read as "01020A" in both places.
    /// </summary>
    [NotNull]
    string SerialNumber { [Description("The serial number of the revoked certificate as a big-endian hexadecimal string.")] get; }

#pragma warning restore 1591
}
