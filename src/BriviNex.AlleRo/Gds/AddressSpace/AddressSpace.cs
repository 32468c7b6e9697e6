using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using System;
using System.Runtime.InteropServices;
namespace BriviNex.EasyOpc.UA.Gds.AddressSpace
{
internal class NamespaceDoc
{
}
#region UACertificateGroupIds
/// <summary>
/// Class UACertificateGroupIds.
/// </summary>
[ComVisible(false)]
public static class UACertificateGroupIds
{
    /// <summary>
    /// Gets the default application group.
    /// </summary>
    /// <value>The default application group.</value>
    [NotNull]
    public static UANodeId DefaultApplicationGroup => UAGdsObjectIds.Directory_CertificateGroups_DefaultApplicationGroup;

    /// <summary>
    /// Gets the default HTTPS group.
    /// </summary>
    /// <value>The default HTTPS group.</value>
    [NotNull]
    public static UANodeId DefaultHttpsGroup => UAGdsObjectIds.Directory_CertificateGroups_DefaultHttpsGroup;

    /// <summary>
    /// Gets the default user token group.
    /// </summary>
    /// <value>The default user token group.</value>
    [NotNull]
    public static UANodeId DefaultUserTokenGroup => UAGdsObjectIds.Directory_CertificateGroups_DefaultUserTokenGroup;
}
#endregion
#region UACertificateTypeIds
/// <summary>
/// Class UACertificateTypeIds.
/// </summary>
[ComVisible(false)]
public static class UACertificateTypeIds
{
    /// <summary>
    /// Gets the application certificate type.
    /// </summary>
    /// <value>The application certificate type.</value>
    [NotNull]
    public static UANodeId ApplicationCertificateType => UAObjectTypeIds.ApplicationCertificateType;

    /// <summary>
    /// Gets the certificate type.
    /// </summary>
    /// <value>The certificate type.</value>
    [NotNull]
    public static UANodeId CertificateType => UAObjectTypeIds.CertificateType;

    /// <summary>
    /// Gets the ECC application certificate type.
    /// </summary>
    /// <value>The ECC application certificate type.</value>
    [NotNull]
    public static UANodeId EccApplicationCertificateType => UAObjectTypeIds.EccApplicationCertificateType;

    /// <summary>
    /// Gets the ECC brainpool p256r1 application certificate type.
    /// </summary>
    /// <value>The ECC brainpool p256r1 application certificate type.</value>
    [NotNull]
    public static UANodeId EccBrainpoolP256r1ApplicationCertificateType => UAObjectTypeIds.EccBrainpoolP256r1ApplicationCertificateType;

    /// <summary>
    /// Gets the ECC brainpool p384r1 application certificate type.
    /// </summary>
    /// <value>The ECC brainpool p384r1 application certificate type.</value>
    [NotNull]
    public static UANodeId EccBrainpoolP384r1ApplicationCertificateType => UAObjectTypeIds.EccBrainpoolP384r1ApplicationCertificateType;

    /// <summary>
    /// Gets the ECC curve25519 application certificate type.
    /// </summary>
    /// <value>The ECC curve25519 application certificate type.</value>
    [NotNull]
    public static UANodeId EccCurve25519ApplicationCertificateType => UAObjectTypeIds.EccCurve25519ApplicationCertificateType;

    /// <summary>
    /// Gets the ECC curve448 application certificate type.
    /// </summary>
    /// <value>The ECC curve448 application certificate type.</value>
    [NotNull]
    public static UANodeId EccCurve448ApplicationCertificateType => UAObjectTypeIds.EccCurve448ApplicationCertificateType;

    /// <summary>
    /// Gets the ECC nist p256 application certificate type.
    /// </summary>
    /// <value>The ECC nist p256 application certificate type.</value>
    [NotNull]
    public static UANodeId EccNistP256ApplicationCertificateType => UAObjectTypeIds.EccNistP256ApplicationCertificateType;

    /// <summary>
    /// Gets the ECC nist p384 application certificate type.
    /// </summary>
    /// <value>The ECC nist p384 application certificate type.</value>
    [NotNull]
    public static UANodeId EccNistP384ApplicationCertificateType => UAObjectTypeIds.EccNistP384ApplicationCertificateType;

    /// <summary>
    /// Gets the HTTPS certificate type.
    /// </summary>
    /// <value>The HTTPS certificate type.</value>
    [NotNull]
    public static UANodeId HttpsCertificateType => UAObjectTypeIds.HttpsCertificateType;

    /// <summary>
    /// Gets the RSA minimum application certificate type.
    /// </summary>
    /// <value>The RSA minimum application certificate type.</value>
    [NotNull]
    public static UANodeId RsaMinApplicationCertificateType => UAObjectTypeIds.RsaMinApplicationCertificateType;

    /// <summary>
    /// Gets the RSA sha256 application certificate type.
    /// </summary>
    /// <value>The RSA sha256 application certificate type.</value>
    [NotNull]
    public static UANodeId RsaSha256ApplicationCertificateType => UAObjectTypeIds.RsaSha256ApplicationCertificateType;

    /// <summary>
    /// Gets the TLS certificate type.
    /// </summary>
    /// <value>The TLS certificate type.</value>
    [NotNull]
    public static UANodeId TlsCertificateType => UAObjectTypeIds.TlsCertificateType;

    /// <summary>
    /// Gets the TLS client certificate type.
    /// </summary>
    /// <value>The TLS client certificate type.</value>
    [NotNull]
    public static UANodeId TlsClientCertificateType => UAObjectTypeIds.TlsClientCertificateType;

    /// <summary>
    /// Gets the TLS server certificate type.
    /// </summary>
    /// <value>The TLS server certificate type.</value>
    [NotNull]
    public static UANodeId TlsServerCertificateType => UAObjectTypeIds.TlsServerCertificateType;

    /// <summary>
    /// Gets the user certificate type.
    /// </summary>
    /// <value>The user certificate type.</value>
    [NotNull]
    public static UANodeId UserCertificateType => UAObjectTypeIds.UserCertificateType;

    /// <summary>
    /// Known types map to fixed titles; any other name has a known suffix removed, e.g.
    /// "FooApplicationCertificateType" becomes "Foo".
    /// </summary>
    [NotNull]
    public static string GetTitle([NotNull] UANodeId certificateTypeId, [CanBeNull] string name)
    {
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));

        // Handle the most frequent ones by fixed string,
        if (certificateTypeId == ApplicationCertificateType)
            return "Application";
        // The general certificate type gets the title "Any".
        if (certificateTypeId == CertificateType)
            return "Any";
        if (certificateTypeId == EccApplicationCertificateType)
            return "ECC";
        if (certificateTypeId == EccBrainpoolP256r1ApplicationCertificateType)
            return "ECC BrainpoolP256r1";
        if (certificateTypeId == EccBrainpoolP384r1ApplicationCertificateType)
            return "ECC BrainpoolP384r1";
        if (certificateTypeId == EccCurve25519ApplicationCertificateType)
            return "ECC Curve25519";
        if (certificateTypeId == EccCurve448ApplicationCertificateType)
            return "ECC Curve448";
        if (certificateTypeId == EccNistP256ApplicationCertificateType)
            return "ECC NistP256";
        if (certificateTypeId == EccNistP384ApplicationCertificateType)
            return "ECC NistP384";
        if (certificateTypeId == HttpsCertificateType)
            return "HTTPS";
        if (certificateTypeId == RsaMinApplicationCertificateType)
            return "RSA Minimum";
        if (certificateTypeId == RsaSha256ApplicationCertificateType)
            return "RSA SHA256";

        // ...or process the BrowseName.
        name ??= certificateTypeId.StandardName;
        // The suffixes are tested longest first, because the shorter "CertificateType" would also
        // match and strip too little.
        if (name.EndsWith(nameof(ApplicationCertificateType), StringComparison.Ordinal))
            return name.LeftExcept(nameof(ApplicationCertificateType).Length);

        if (name.EndsWith("HttpsCertificateType", StringComparison.Ordinal))
            return name.LeftExcept("HttpsCertificateType".Length);

        if (name.EndsWith("UserTokenCertificateType", StringComparison.Ordinal))
            return name.LeftExcept("UserTokenCertificateType".Length);

        // Last suffix tried, because every longer suffix above also ends with it.
        if (name.EndsWith(nameof(CertificateType), StringComparison.Ordinal))
            return name.LeftExcept(nameof(CertificateType).Length);

        // A name with none of the known suffixes is returned unchanged.
        return name;
    }

    /// <summary>
    /// True only for the seven ECC identifiers listed; any other identifier, including an unknown
    /// ECC type, returns false.
    /// </summary>
    public static bool IsEcc([NotNull] UANodeId certificateTypeId)
    {
        Always.RequiresNotNull(certificateTypeId, nameof(certificateTypeId));

        return (certificateTypeId == EccApplicationCertificateType)
            || (certificateTypeId == EccBrainpoolP256r1ApplicationCertificateType)
            || (certificateTypeId == EccBrainpoolP384r1ApplicationCertificateType)
            || (certificateTypeId == EccCurve25519ApplicationCertificateType)
            || (certificateTypeId == EccCurve448ApplicationCertificateType)
            || (certificateTypeId == EccNistP256ApplicationCertificateType)
            || (certificateTypeId == EccNistP384ApplicationCertificateType);
    }
}
#endregion
}
