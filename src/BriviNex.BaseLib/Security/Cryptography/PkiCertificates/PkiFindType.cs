using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Specifies the type of value that is searched for in the certificate collection.
/// </summary>
/// <remarks>
/// Mirrors relevant part of Microsoft's <c>X509FindType</c> enumeration.
/// </remarks>
[Guid("18ABD040-2774-4F5E-AAAA-5C0D6BFE51ED")]
[ComVisible(true)]
[Description("Specifies the type of value that is searched for in the certificate collection.")]
public enum PkiFindType
{
    /// <summary>
    /// Find a string representing the thumbprint of the certificate.
    /// </summary>
    [Description("Find a string representing the thumbprint of the certificate.")]
    [DisplayName2("Find By Thumbprint")]
    FindByThumbprint,

    /// <summary>
    /// Find a string representing the subject name of the certificate.
    /// </summary>
    [Description("Find a string representing the subject name of the certificate.")]
    [DisplayName2("Find By Subject Name")]
    FindBySubjectName,

    /// <summary>
    /// Find a string representing the subject distinguished name of the certificate.
    /// </summary>
    [Description("Find a string representing the subject distinguished name of the certificate.")]
    [DisplayName2("Find By Subject Distinguished Name")]
    FindBySubjectDistinguishedName,

    /// <summary>
    /// Find a string representing the issuer name of the certificate.
    /// </summary>
    [Description("Find a string representing the issuer name of the certificate.")]
    [DisplayName2("Find By Issuer Name")]
    FindByIssuerName,

    /// <summary>
    /// Find a string representing the issuer distinguished name of the certificate.
    /// </summary>
    [Description("Find a string representing the issuer distinguished name of the certificate.")]
    [DisplayName2("Find By Issuer Distinguished Name")]
    FindByIssuerDistinguishedName,

    /// <summary>
    /// Find a string that represents the serial number of the certificate.
    /// </summary>
    [Description("Find a string that represents the serial number of the certificate.")]
    [DisplayName2("Find By Serial Number")]
    FindBySerialNumber,

    /// <summary>
    /// Find by a valid DateTime value in local time.
    /// </summary>
    [Description("Find by a valid DateTime value in local time.")]
    [DisplayName2("Find By Time Valid")]
    FindByTimeValid,

    /// <summary>
    /// Find by a not-yet-valid DateTime value in local time.
    /// </summary>
    [Description("Find by a not-yet-valid DateTime value in local time.")]
    [DisplayName2("Find By Time Not Yet Valid")]
    FindByTimeNotYetValid,

    /// <summary>
    /// Find by an expired DateTime value in local time.
    /// </summary>
    [Description("Find by an expired DateTime value in local time.")]
    [DisplayName2("Find By Time Expired")]
    FindByTimeExpired,

    /// <summary>
    /// Find a string representing the template name of the certificate.
    /// </summary>
    [Description("Find a string representing the template name of the certificate.")]
    [DisplayName2("Find By Template Name")]
    FindByTemplateName,

    /// <summary>
    /// Find a string representing either the application policy friendly name or the object identifier (OID, or Oid) of the certificate.
    /// </summary>
    [Description("Find a string representing either the application policy friendly name or the object identifier (OID, or Oid) of the certificate.")]
    [DisplayName2("Find By Application Policy")]
    FindByApplicationPolicy,

    /// <summary>
    /// Find a string representing either the friendly name or the object identifier (OID, or Oid) of the certificate policy.
    /// </summary>
    [Description("Find a string representing either the friendly name or the object identifier (OID, or Oid) of the certificate policy.")]
    [DisplayName2("Find By Certificate Policy")]
    FindByCertificatePolicy,

    /// <summary>
    /// Find a string describing the extension to find.
    /// </summary>
    [Description("Find a string describing the extension to find.")]
    [DisplayName2("Find By Extension")]
    FindByExtension,

    /// <summary>
    /// Find a string representing the key usage or an integer representing a bit mask containing all the requested key usages.
    /// </summary>
    [Description("Find a string representing the key usage or an integer representing a bit mask containing all the requested key usages.")]
    [DisplayName2("Find By Key Usage")]
    FindByKeyUsage,

    /// <summary>
    /// Find a string representing the subject key identifier in hexadecimal.
    /// </summary>
    [Description("Find a string representing the subject key identifier in hexadecimal.")]
    [DisplayName2("Find By Subject Key Identifier")]
    FindBySubjectKeyIdentifier
}
