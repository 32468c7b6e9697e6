/*
 * Declares the COM-visible, IUnknown-based member set of a PKI certificate object. Through it, COM
 * and scripting clients read certificate fields, export or import its bytes and run chain
 * validation. Every member carries a Description attribute that holds its short help text. Byte
 * data crosses this boundary as object[] rather than byte[], and the date properties return
 * DateTime values described as local time.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;

/// <summary>
/// Represents a PKI certificate.
/// </summary>
[ComVisible(true)]
[Guid("8FAC7537-4531-465B-A382-BAD55E3F728E")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[Description("Represents a PKI certificate.")]
public interface _PkiCertificate
{
#pragma warning disable 1591

    /// <summary>
    /// Re-declaring the Object members puts them into this COM interface. An IUnknown-based
    /// interface exposes only the members it declares itself, so they would otherwise be missing
    /// for COM clients.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "ToString")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Marked ThrowsNothing but CanBeNull, so a caller needs no exception handling here but must
    /// still handle a null result.
    /// </summary>
    [ThrowsNothing]
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    Type GetType();

    /// <summary>
    /// DispId 0 marks this as the default value member. The ImplementedThrough attribute names
    /// object.ToString as its source, yet it is annotated CanBeNull while ToString is NotNull.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    // PkiCertificate
    // ==============

    // -------- Properties --------------------------------------------

    bool Archived { [Description("Gets or sets a value indicating that a PKI certificate is archived.")] get; set; }

    /// <summary>
    /// The only string property with a setter. It may be read or assigned as null.
    /// </summary>
    [CanBeNull]
    string FriendlyName { [Description("Gets or sets the associated alias for a certificate.")] get; set; }

    /// <summary>
    /// Reports only whether a private key is present. The key object itself comes from PrivateKey.
    /// </summary>
    bool HasPrivateKey { [Description("Gets a value that indicates whether an X509Certificate2 object contains a private key.")] get; }

    [NotNull]
    string Issuer { [Description("Gets the name of the certificate authority that issued the X.509v3 certificate.")] get; }

    /// <summary>
    /// NotBefore and NotAfter give the validity window as DateTime values. GetEffectiveDateString
    /// and GetExpirationDateString give the same dates as text.
    /// </summary>
    DateTime NotAfter { [Description("Gets the date in local time after which a certificate is no longer valid.")] get; }

    DateTime NotBefore { [Description("Gets the date in local time on which a certificate becomes valid.")] get; }

    /// <summary>
    /// Both the getter and the setter allow null.
    /// </summary>
    [CanBeNull]
    AsymmetricAlgorithm PrivateKey { [Description("Gets or sets the AsymmetricAlgorithm object that represents the private key associated with a certificate.")] get; set; }

    /// <summary>
    /// ItemNotNull promises that no element is null. For example, a three-byte encoding arrives as
    /// a three-element object[].
    /// </summary>
    [NotNull, ItemNotNull]
    object[] RawData { [Description("Gets the raw data of a certificate.")] get; }

    /// <summary>
    /// Big-endian hex. For example, serial bytes 01 02 0A read here as "01020A", while
    /// GetSerialNumberString gives "0A0201".
    /// </summary>
    [NotNull]
    string SerialNumber { [Description("Gets the serial number of a certificate as a big-endian hexadecimal string.")] get; }

    [NotNull]
    string Subject { [Description("Gets the subject distinguished name from the certificate.")] get; }

    /// <summary>
    /// Unlike Subject and Issuer, this string may be null.
    /// </summary>
    [CanBeNull]
    string Thumbprint { [Description("Gets the thumbprint of a certificate.")] get; }

    int Version { [Description("Gets the PKI format version of a certificate.")] get; }

    // -------- Methods -----------------------------------------------

    [Description("Exports an X509Certificate2 object.")]
    [NotNull, ItemNotNull]
    object[] Export(X509ContentType contentType, [CanBeNull]string password);

    /// <summary>
    /// GetCertHash and GetCertHashString return the same hash, as an object[] of bytes and as a hex
    /// string.
    /// </summary>
    [Description("Returns the hash value for a PkiCertificate object.")]
    [NotNull, ItemNotNull]
    object[] GetCertHash();

    [Description("Returns a hexadecimal string that contains the hash value for the X.509v3 certificate.")]
    [NotNull]
    string GetCertHashString();

    [Description("Returns the effective date of this X.509v3 certificate.")]
    [NotNull]
    string GetEffectiveDateString();

    [Description("Returns the expiration date of this X.509v3 certificate.")]
    [NotNull]
    string GetExpirationDateString();

    [Description("Returns the name of the format of this X.509v3 certificate.")]
    [NotNull]
    string GetFormat();

    /// <summary>
    /// Obsolete: calls produce a compiler warning, and Issuer returns the same name.
    /// </summary>
    [Description("Returns the name of the certification authority that issued the X.509v3 certificate.")]
    [NotNull]
    [Obsolete("This method has been deprecated.  Please use the Issuer property instead.  http://go.microsoft.com/fwlink/?linkid=14202")]
    string GetIssuerName();

    [Description("Returns the key algorithm information for this X.509v3 certificate as a string.")]
    [NotNull]
    string GetKeyAlgorithm();

    /// <summary>
    /// This method and GetKeyAlgorithmParametersString return the same parameters in byte form and
    /// in hex form.
    /// </summary>
    [Description("Returns the key algorithm parameters for the X.509v3 certificate as an array of bytes.")]
    [NotNull, ItemNotNull]
    object[] GetKeyAlgorithmParameters();

    [Description("Returns the key algorithm parameters for the X.509v3 certificate as a hexadecimal string.")]
    [NotNull]
    string GetKeyAlgorithmParametersString();

    /// <summary>
    /// Obsolete: calls produce a compiler warning, and Subject returns the same name.
    /// </summary>
    [Description("Returns the name of the principal to which the certificate was issued.")]
    [NotNull]
    [Obsolete("This method has been deprecated.  Please use the Subject property instead.  http://go.microsoft.com/fwlink/?linkid=14202")]
    string GetName();

    /// <summary>
    /// This method and GetPublicKeyString return one key in two forms, bytes and hex.
    /// </summary>
    [Description("Returns the public key for the X.509v3 certificate as an array of bytes.")]
    [NotNull, ItemNotNull]
    object[] GetPublicKey();

    [Description("Returns the public key for the X.509v3 certificate as a hexadecimal string.")]
    [NotNull]
    string GetPublicKeyString();

    /// <summary>
    /// Returns the same bytes as RawData. GetRawCertDataString gives them as hex.
    /// </summary>
    [Description("Returns the raw data for the entire X.509v3 certificate as an array of bytes.")]
    [NotNull, ItemNotNull]
    object[] GetRawCertData();

    [Description("Returns the raw data for the entire X.509v3 certificate as a hexadecimal string.")]
    [NotNull]
    string GetRawCertDataString();

    /// <summary>
    /// Little-endian order, the reverse of SerialNumber. For example, bytes 01 02 0A come back here
    /// as 0A 02 01.
    /// </summary>
    [Description("Returns the serial number of the X.509v3 certificate as an array of bytes in little-endian order.")]
    [NotNull, ItemNotNull]
    object[] GetSerialNumberByteArray();

    [Description("Returns the serial number of the X.509v3 certificate as a little-endian hexadecimal string.")]
    [NotNull]
    string GetSerialNumberString();

    /// <summary>
    /// rawData is passed by ref and must not be null. password may be null, and keyStorageFlags
    /// decides how the private key is stored on import.
    /// </summary>
    [Description("Populates an X509Certificate2 object using data from a byte array, a password, and flags for determining how to import the private key.")]
    void Import([NotNull] ref object rawData, [CanBeNull] string password, X509KeyStorageFlags keyStorageFlags);

    [Description("Resets the state of an X509Certificate2 object.")]
    void Reset();

    /// <summary>
    /// Returns only a bool, with no reason given for a failed validation.
    /// </summary>
    [Description("Performs a PKI chain validation using basic validation policy.")]
    bool Verify();

#pragma warning restore 1591
}
