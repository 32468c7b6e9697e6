/*
 * Wraps an IPkiCertificate and exposes its data as read-only properties, whose component-model
 * attributes set the category, label, order and column hints used by designers and grids. The
 * constructor stores the certificate once. Most properties call a Safe-prefixed extension on it at
 * every read, so nothing is cached, while the twelve issuer and subject name forms are computed on
 * first read through Lazy fields and then kept. Subject name elements are parsed out of the
 * Subject string, and the array properties turn a missing result into an empty array. Equality,
 * hashing and cloning all rest on the wrapped certificate plus the base Info state.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Contains information about a PKI certificate.
/// </summary>
[CLSCompliant(true)]
[Description("Contains information about a PKI certificate.")]
[Designer("BriviNex.BaseLib.Forms.Design.PkiCertificateInfoDesigner, BriviNex.BaseLibForms")]
[DisplayName("PKI Certificate Info")]
public class PkiCertificateInfo : Info, IPkiCertificateInfo
{
	/// <summary>
	/// Lazy holders for the six issuer name forms. Each delegate is built in the constructor and
	/// runs at most once, on the first read of its property; after that the stored result, null
	/// included, is returned. A Lazy created from only a delegate uses the ExecutionAndPublication
	/// mode, so concurrent first reads still run the lookup a single time.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazyIssuerDnsFromAlternativeName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazyIssuerDnsName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazyIssuerEmailName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazyIssuerSimpleName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazyIssuerUpnName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazyIssuerUrlName;

	/// <summary>
	/// Subject counterparts of the issuer fields above, built the same way but with forIssuer:
	/// false so the name comes from the subject side.
	/// </summary>
	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazySubjectDnsFromAlternativeName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazySubjectDnsName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazySubjectEmailName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazySubjectSimpleName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazySubjectUpnName;

	[JetBrains.Annotations.NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Lazy<string?> _lazySubjectUrlName;

	/// <summary>
	/// Initializes a new instance of the <see cref="PkiCertificateInfo" /> class.
	/// </summary>
	/// <param name="pkiCertificate">PKI certificate.</param>
	public PkiCertificateInfo([JetBrains.Annotations.NotNull] IPkiCertificate pkiCertificate)
	{
		// The argument is checked before it is stored, so a null certificate is rejected here
		// rather than surfacing later when a property or lazy delegate first dereferences
		// Certificate.
		Always.RequiresNotNull(pkiCertificate, nameof(pkiCertificate));
		// Certificate is get-only, so this is its only assignment. The lazy delegates below read
		// it through this when they run, long after this line, so they always see the stored
		// value.
		Certificate = pkiCertificate;
		// Each delegate only captures this; nothing is read from the certificate until the
		// matching property is first accessed. The forIssuer flag, as in
		// X509Certificate2.GetNameInfo, picks the issuer's name rather than the subject's.
		_lazyIssuerDnsFromAlternativeName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.DnsFromAlternativeName, forIssuer: true));
		_lazyIssuerDnsName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.DnsName, forIssuer: true));
		_lazyIssuerEmailName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.EmailName, forIssuer: true));
		_lazyIssuerSimpleName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.SimpleName, forIssuer: true));
		_lazyIssuerUpnName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.UpnName, forIssuer: true));
		_lazyIssuerUrlName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.UrlName, forIssuer: true));

		_lazySubjectDnsFromAlternativeName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.DnsFromAlternativeName, forIssuer: false));
		_lazySubjectDnsName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.DnsName, forIssuer: false));
		_lazySubjectEmailName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.EmailName, forIssuer: false));
		_lazySubjectSimpleName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.SimpleName, forIssuer: false));
		_lazySubjectUpnName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.UpnName, forIssuer: false));
		_lazySubjectUrlName = new(() =>
			Certificate.SafeGetNameInfo(X509NameType.UrlName, forIssuer: false));
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PkiCertificateInfo" /> class that is a clone
	/// of an existing instance.
	/// </summary>
	/// <param name="pkiCertificateInfo">Original instance to clone.</param>
	public PkiCertificateInfo([JetBrains.Annotations.NotNull] IPkiCertificateInfo pkiCertificateInfo)
		: this(Always.PassThroughNonNull(pkiCertificateInfo, nameof(pkiCertificateInfo)).Certificate)
	{
	}

	/// <summary>
	/// Calls the static object.Equals. It returns true for the same reference or two nulls, false
	/// when only one side is null, and otherwise calls left.Equals(right), which is the override
	/// below.
	/// </summary>
	public static bool operator ==([JetBrains.Annotations.CanBeNull] PkiCertificateInfo? left,
		[JetBrains.Annotations.CanBeNull] PkiCertificateInfo? right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// Negates the same comparison, so == and != can never both be true for one pair.
	/// </summary>
	public static bool operator !=([JetBrains.Annotations.CanBeNull] PkiCertificateInfo? left,
		[JetBrains.Annotations.CanBeNull] PkiCertificateInfo? right)
	{
		return !Equals(left, right);
	}

	public override bool Equals(object? obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// An exact runtime type match is required. An instance of a derived class therefore never
		// equals a plain PkiCertificateInfo, even with the same certificate, and the comparison
		// stays symmetric.
		if (obj.GetType() != GetType())
			return false;
		// The cast cannot fail after the type check and binds to the protected overload, which
		// compares base state and certificate.
		return Equals((PkiCertificateInfo) obj);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			// unchecked lets the multiplication wrap instead of throwing when overflow checking is
			// on. For example, a base hash of 10 and a certificate hash of 3 give 10 * 397 = 3970,
			// and 3970 XOR 3 = 3969. It uses the same two inputs as Equals.
			return (base.GetHashCode() * 397) ^ Certificate.GetHashCode();
		}
	}

	public override string ToString()
	{
		// The text after the prefix is whatever the wrapped certificate's ToString returns.
		return "Info = " + Certificate;
	}

	public override object Clone()
	{
		// The new instance gets fresh, not-yet-evaluated Lazy fields but holds the same
		// certificate object; the certificate itself is not copied.
		return DeepClone();
	}

	[Category("[Advanced]")]
	[DefaultValue(false)]
	[Description("A value indicating that an X.509 certificate is archived.")]
	[DisplayName("Archived")]
	[Display(AutoGenerateField = false, ShortName = "Archived")]
	public bool Archived => Certificate.SafeGetArchived();

	[Browsable(false)]
	[DisplayName("Certificate")]
	[Description("Represents a PKI certificate.")]
	[Display(AutoGenerateField = false, Order = 1, ShortName = "Certificate")]
	public IPkiCertificate Certificate { get; }

	[Category("[Extensions]")]
	[Description("A value indicating whether a certificate is a certificate authority (CA) certificate.")]
	[DefaultValue(null)]
	[DisplayName("Certificate Authority")]
	[Display(AutoGenerateField = false, Order = 70, ShortName = "CA")]
	[ColumnDisplay(MaximumWidth = 5, RefinementRank = 1)]
	public bool? CertificateAuthority
	{
		get
		{
			// If the extensions come back null, the null-conditional makes the whole chain null.
			// The property then returns null, just as when no basic constraints extension is
			// present.
			var extensions = Certificate.SafeGetExtensions();
			var basicConstraintsExtensions =
				extensions
					?.Cast<X509Extension>()
					.FirstOrDefault(@extension => @extension is X509BasicConstraintsExtension);
			// When the extension exists this is true or false, so null means there was no basic
			// constraints extension or no readable extension list.
			return (basicConstraintsExtensions as X509BasicConstraintsExtension)?.CertificateAuthority;
		}
	}

	/// <summary>
	/// Subject is fetched from the certificate twice per read, once for the null test and once for
	/// parsing. A null subject yields null without any parsing. DomainComponent, Locality,
	/// Organization, OrganizationalUnit and State follow the same pattern.
	/// </summary>
	[Category("[Subject Name Elements]")]
	[Description("Subject: The two-letter code of the country or region.")]
	[DefaultValue(null)]
	[DisplayName("Country")]
	[Display(AutoGenerateField = false, Order = 207, ShortName = "Country")]
	public string? Country =>
		Subject is not null ? X500DistinguishedNameUtilities.FindCountry(Subject) : null;

	/// <summary>
	/// Order values group the properties: 1xx for basic identity and dates, 2xx for subject name
	/// elements, 3xx for subject alternative names, 4xx for key usage extensions. A null result
	/// from the extension becomes an empty array, so readers never see null.
	/// </summary>
	[Category("[Subject Alternative Name Elements]")]
	[Description("Subject: Alternative names in DNS name form.")]
	[DisplayName("DNS Names")]
	[Display(AutoGenerateField = false, Order = 301, ShortName = "DNS Names")]
	[Editor("BriviNex.BaseLib.Forms.Design.CollectionEditor2, BriviNex.BaseLibForms", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[TypeConverter(typeof(StringArrayConverter))]
	public string[] DnsNames => Certificate.SafeGetDnsNames()?.ToArray() ?? Array.Empty<string>();

	[Category("[Subject Name Elements]")]
	[Description("Subject: DNS domain name naming a host.")]
	[DefaultValue(null)]
	[DisplayName("Domain Component")]
	[Display(AutoGenerateField = false, Order = 201, ShortName = "Domain Component")]
	public string? DomainComponent =>
		Subject is not null ? X500DistinguishedNameUtilities.FindDomainComponent(Subject) : null;

	/// <summary>
	/// Maps each enhanced key usage OID to one display string, in the same order as
	/// EnhancedKeyUsages. Both properties rebuild their array on every read.
	/// </summary>
	[Category("[Extensions]")]
	[Description("Display strings of the enhanced key usages (applications that use the key).")]
	[DisplayName("Enhanced Key Usage Display Strings")]
	[Display(AutoGenerateField = false, Order = 402, ShortName = "Enhanced Key Usage Display Strings")]
	[Editor("BriviNex.BaseLib.Forms.Design.CollectionEditor2, BriviNex.BaseLibForms", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[TypeConverter(typeof(StringArrayConverter))]
	public string[] EnhancedKeyUsageDisplayStrings => Certificate.GetEnhancedKeyUsages().Cast<Oid>()
		.Select(oid => oid.GetDisplayString()).ToArray();

	/// <summary>
	/// Browsable(false) hides the raw OID array from the property grid, which shows
	/// EnhancedKeyUsageDisplayStrings instead.
	/// </summary>
	[Browsable(false)]
	[Category("[Extensions]")]
	[Description("The collection of object identifiers (OIDs) that indicate the applications that use the key.")]
	[DisplayName("Enhanced Key Usages")]
	[Display(AutoGenerateField = false, Order = 401, ShortName = "Enhanced Key Usages")]
	public Oid[] EnhancedKeyUsages => Certificate.GetEnhancedKeyUsages().Cast<Oid>().ToArray();

	[Category("[Advanced]")]
	[Description("The associated alias for a certificate.")]
	[DefaultValue("")]
	[DisplayName("Friendly Name")]
	[Display(AutoGenerateField = false, ShortName = "Friendly Name")]
	public string FriendlyName => Certificate.SafeGetFriendlyName();

	/// <summary>
	/// AutoGenerateField = true marks this property for automatic generation in data-annotation
	/// driven UIs. The simple names, UTC dates, serial number, thumbprint and public key type
	/// string do the same; every other property sets it to false.
	/// </summary>
	[Category("[Advanced]")]
	[Description("A value that indicates whether an X509Certificate2 object contains a private key.")]
	[DefaultValue(false)]
	[DisplayName("Has Private Key")]
	[Display(AutoGenerateField = true, Order = 170, ShortName = "Has Private Key")]
	[ColumnDisplay(MaximumWidth = 7)]
	public bool HasPrivateKey => Certificate.SafeGetHasPrivateKey();

	/// <summary>
	/// As with DnsNames, a null result becomes an empty array.
	/// </summary>
	[Category("[Subject Alternative Name Elements]")]
	[Description("Subject: Alternative names in IP address form.")]
	[DisplayName("IP Addresses")]
	[Display(AutoGenerateField = false, Order = 302, ShortName = "IP Addresses")]
	[Editor("BriviNex.BaseLib.Forms.Design.CollectionEditor2, BriviNex.BaseLibForms", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[TypeConverter(typeof(StringArrayConverter))]
	public string[] IPAddresses => Certificate.SafeGetIPAddresses()?.ToArray() ?? Array.Empty<string>();

	/// <summary>
	/// The leading tab sorts before '[' and letters in ordinal order, which places tab-prefixed
	/// categories ahead of the bracketed ones when categories are sorted by name.
	/// </summary>
	[Category("\tBasic")]
	[Description("The name of the certificate authority that issued the X.509v3 certificate.")]
	[DefaultValue("")]
	[DisplayName("Issuer")]
	[Display(AutoGenerateField = false, Order = 120, ShortName = "Issuer")]
	public string? Issuer => Certificate.SafeGetIssuer();

	/// <summary>
	/// Returns the cached Lazy value. The first read runs the name lookup set up in the
	/// constructor, and later reads return the stored string without touching the certificate.
	/// </summary>
	[Category("[Advanced]")]
	[Description("The DNS name associated with the alternative name of the issuer of an X.509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Issuer DNS From Alternative Name")]
	[Display(AutoGenerateField = false, Order = 125, ShortName = "Issuer DNS From Alternative Name")]
	public string? IssuerDnsFromAlternativeName => _lazyIssuerDnsFromAlternativeName.Value;

	[Category("[Advanced]")]
	[Description("The DNS name associated with the (alternative) name of the issuer of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Issuer DNS Name")]
	[Display(AutoGenerateField = false, Order = 124, ShortName = "Issuer DNS Name")]
	public string IssuerDnsName => _lazyIssuerDnsName.Value;

	[Category("[Advanced]")]
	[Description("The email address of the issuer of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Issuer Email Name")]
	[Display(AutoGenerateField = false, Order = 122, ShortName = "Issuer Email Name")]
	public string IssuerEmailName => _lazyIssuerEmailName.Value;

	/// <summary>
	/// The newline in ShortName splits the short label over two lines.
	/// </summary>
	[Category("[Advanced]")]
	[Description("The simple name of an issuer of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Issuer Simple Name")]
	[Display(AutoGenerateField = true, Order = 121, ShortName = "Issuer\nSimple Name")]
	public string? IssuerSimpleName => _lazyIssuerSimpleName.Value;

	[Category("[Advanced]")]
	[Description("The UPN name of the issuer of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Issuer UPN name")]
	[Display(AutoGenerateField = false, Order = 123, ShortName = "Issuer UPN name")]
	public string? IssuerUpnName => _lazyIssuerUpnName.Value;

	[Category("[Advanced]")]
	[Description("The URL address associated with the alternative name of the issuer of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Issuer URL Name")]
	[Display(AutoGenerateField = false, Order = 127, ShortName = "Issuer URL Name")]
	public string? IssuerUrlName => _lazyIssuerUrlName.Value;

	/// <summary>
	/// Recomputed from the certificate at each read. A certificate with no key usage flags yields
	/// None, which matches the declared default.
	/// </summary>
	[Category("[Extensions]")]
	[Description("The key usage flags associated with the certificate.")]
	[DefaultValue(X509KeyUsageFlags.None)]
	[DisplayName("Key Usages")]
	[Display(AutoGenerateField = false, Order = 400, ShortName = "Key Usages")]
	public X509KeyUsageFlags KeyUsages => Certificate.GetKeyUsages();

	[Category("[Subject Name Elements]")]
	[Description("Subject: The locality name.")]
	[DefaultValue(null)]
	[DisplayName("Locality")]
	[Display(AutoGenerateField = false, Order = 204, ShortName = "Locality")]
	public string? Locality =>
		Subject is not null ? X500DistinguishedNameUtilities.FindLocality(Subject) : null;

	[Category("\tValidity Dates")]
	[Description("The date in local time after which a certificate is no longer valid.")]
	[DisplayName("Not After")]
	[DisplayFormat(DataFormatString = "{0:d}\n{0:T}")]
	[Display(AutoGenerateField = false, Order = 150, ShortName = "Not After")]
	public DateTime NotAfter => Certificate.SafeGetNotAfter();

	/// <summary>
	/// ToUniversalTime treats a Local or Unspecified value as local time and leaves a Utc value
	/// unchanged. For example, 12:00 local time in a UTC+2 zone becomes 10:00 UTC.
	/// </summary>
	[Category("[Advanced]")]
	[Description("The date after which a certificate is no longer valid. In UTC.")]
	[DisplayName("Not After UTC")]
	[DisplayFormat(DataFormatString = "{0:d}\n{0:T}")]
	[Display(AutoGenerateField = true, Order = 151, ShortName = "Not After UTC")]
	public DateTime NotAfterUtc => NotAfter.ToUniversalTime();

	[Category("\tValidity Dates")]
	[Description("The date in local time on which a certificate becomes valid.")]
	[DisplayName("Not Before")]
	[DisplayFormat(DataFormatString = "{0:d}\n{0:T}")]
	[Display(AutoGenerateField = false, Order = 140, ShortName = "Not Before")]
	public DateTime NotBefore => Certificate.SafeGetNotBefore();

	/// <summary>
	/// Same conversion as NotAfterUtc, applied to NotBefore.
	/// </summary>
	[Category("[Advanced]")]
	[Description("The date on which a certificate becomes valid. In UTC.")]
	[DisplayName("Not Before UTC")]
	[DisplayFormat(DataFormatString = "{0:d}\n{0:T}")]
	[Display(AutoGenerateField = true, Order = 141, ShortName = "Not Before UTC")]
	public DateTime NotBeforeUtc => NotBefore.ToUniversalTime();

	[Category("[Subject Name Elements]")]
	[Description("Subject: The organization name.")]
	[DefaultValue(null)]
	[DisplayName("Organization")]
	[Display(AutoGenerateField = false, Order = 202, ShortName = "Organization")]
	public string? Organization =>
		Subject is not null ? X500DistinguishedNameUtilities.FindOrganization(Subject) : null;

	[Category("[Subject Name Elements]")]
	[Description("Subject: The organizational unit name.")]
	[DefaultValue(null)]
	[DisplayName("Organizational Unit")]
	[Display(AutoGenerateField = false, Order = 203, ShortName = "Organizational Unit")]
	public string? OrganizationalUnit =>
		Subject is not null ? X500DistinguishedNameUtilities.FindOrganizationalUnit(Subject) : null;

	/// <summary>
	/// Each null-conditional step stops on a missing public key or key object, and the result then
	/// falls back to 0, matching DefaultValue(0).
	/// </summary>
	[Category("\tParameters")]
	[Description("The size, in bits, of the public key.")]
	[DefaultValue(0)]
	[DisplayName("Public Key Size")]
	[Display(AutoGenerateField = false, Order = 60, ShortName = "Public Key Size")]
	[ColumnDisplay(MaximumWidth = 6, RefinementRank = 1)]
	public int PublicKeySize => Certificate.SafeGetPublicKey()?.SafeGetKey()?.KeySize ?? 0;

	[Category("\tParameters")]
	[Description("The string representing the type of the public key.")]
	[DefaultValue("")]
	[DisplayName("Public Key Type String")]
	[Display(AutoGenerateField = true, Order = 61, ShortName = "Public Key\nType String")]
	[ColumnDisplay(Categorized = true, MaximumWidth = 17)]
	public string PublicKeyTypeString => Certificate.SafeGetPublicKeyTypeString();

	[Category("[Advanced]")]
	[Description("The raw data string of a certificate.")]
	[DefaultValue("")]
	[DisplayName("Raw Data String")]
	[Display(AutoGenerateField = false, ShortName = "Raw Data String")]
	public string RawDataString
	{
		get
		{
			// BitConverter.ToString renders the bytes as uppercase hex pairs joined by hyphens, so
			// bytes 0x30 and 0x82 give "30-82". An empty array also gives an empty string, the
			// same as the null case.
			var byteArray = Certificate.SafeGetRawData();
			if (byteArray != null)
				return BitConverter.ToString(byteArray);
			return "";
		}
	}

	[Category("\tBasic")]
	[Description("The serial number of a certificate as a big-endian hexadecimal string.")]
	[DefaultValue("")]
	[DisplayName("Serial Number")]
	[Display(AutoGenerateField = true, Order = 130, ShortName = "Serial Number")]
	[ColumnDisplay(MaximumWidth = 17)]
	public string SerialNumber => Certificate.SafeGetSerialNumber();

	/// <summary>
	/// This property and SignatureAlgorithmOid each call SafeGetSignatureAlgorithm separately; a
	/// null algorithm yields null for both.
	/// </summary>
	[Category("\tParameters")]
	[Description("Friendly name of the algorithm used to create the signature of a certificate.")]
	[DefaultValue("")]
	[DisplayName("Signature Algorithm Name")]
	[Display(AutoGenerateField = false, Order = 50, ShortName = "Signature Algorithm Name")]
	[ColumnDisplay(Categorized = true, MaximumWidth = 11)]
	public string? SignatureAlgorithmName => Certificate.SafeGetSignatureAlgorithm()?.FriendlyName;

	[Category("[Advanced]")]
	[Description("Object identifier (OID) of the algorithm used to create the signature of a certificate.")]
	[DefaultValue("")]
	[DisplayName("Signature Algorithm OID")]
	[Display(AutoGenerateField = false, ShortName = "Signature Algorithm OID")]
	[ColumnDisplay(Categorized = true, RefinementRank = 1)]
	public string? SignatureAlgorithmOid => Certificate.SafeGetSignatureAlgorithm()?.Value;

	[Category("[Subject Name Elements]")]
	[Description("Subject: The state or province name.")]
	[DefaultValue(null)]
	[DisplayName("State")]
	[Display(AutoGenerateField = false, Order = 205, ShortName = "State")]
	public string? State =>
		Subject is not null ? X500DistinguishedNameUtilities.FindState(Subject) : null;

	/// <summary>
	/// Feeds Country, DomainComponent, Locality, Organization, OrganizationalUnit and State, each
	/// of which parses this string again on its own read.
	/// </summary>
	[Category("\tBasic")]
	[Description("The subject distinguished name from the certificate.")]
	[DefaultValue("")]
	[DisplayName("Subject")]
	[Display(AutoGenerateField = false, Order = 110, ShortName = "Subject")]
	public string? Subject => Certificate.SafeGetSubject();

	/// <summary>
	/// Subject-side name properties read their Lazy fields, which were created with forIssuer:
	/// false; only the first read of each does any lookup.
	/// </summary>
	[Category("[Advanced]")]
	[Description("The DNS name associated with the alternative name of the subject of an X.509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Subject DNS From Alternative Name")]
	[Display(AutoGenerateField = false, Order = 115, ShortName = "Subject DNS From Alternative Name")]
	public string? SubjectDnsFromAlternativeName => _lazySubjectDnsFromAlternativeName.Value;

	[Category("\tBasic")]
	[Description("The DNS name associated with the (alternative) name of the subject of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Subject DNS Name")]
	[Display(AutoGenerateField = false, Order = 114, ShortName = "Subject DNS Name")]
	public string SubjectDnsName => _lazySubjectDnsName.Value;

	[Category("[Advanced]")]
	[Description("The email address of the issuer subject of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Subject Email Name")]
	[Display(AutoGenerateField = false, Order = 112, ShortName = "Subject Email Name")]
	public string SubjectEmailName => _lazySubjectEmailName.Value;

	[Category("\tBasic")]
	[Description("The simple name of a subject of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Subject Simple Name")]
	[Display(AutoGenerateField = true, Order = 111, ShortName = "Subject\nSimple Name")]
	public string? SubjectSimpleName => _lazySubjectSimpleName.Value;

	[Category("[Advanced]")]
	[Description("The UPN name of the subject of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Subject UPN Name")]
	[Display(AutoGenerateField = false, Order = 113, ShortName = "Subject UPN Name")]
	public string? SubjectUpnName => _lazySubjectUpnName.Value;

	[Category("\tBasic")]
	[Description("The URL address associated with the alternative name of the subject of an X509 certificate.")]
	[DefaultValue("")]
	[DisplayName("Subject URL Name")]
	[Display(AutoGenerateField = false, Order = 116, ShortName = "Subject URL Name")]
	public string? SubjectUrlName => _lazySubjectUrlName.Value;

	[Category("\tIdentification")]
	[Description("The thumbprint of a certificate.")]
	[DefaultValue("")]
	[DisplayName("Thumbprint")]
	[Display(AutoGenerateField = true, Order = 160, ShortName = "Thumbprint")]
	[ColumnDisplay(MaximumWidth = 20)]
	public string Thumbprint => Certificate.SafeGetThumbprint();

	/// <summary>
	/// Null becomes an empty array, as with DnsNames and IPAddresses.
	/// </summary>
	[Category("[Subject Alternative Name Elements]")]
	[Description("Subject: Alternative names in uniform resource identifier form.")]
	[DisplayName("Uniform Resource Identifiers")]
	[Display(AutoGenerateField = false, Order = 303, ShortName = "Uniform Resource Identifiers")]
	[Editor("BriviNex.BaseLib.Forms.Design.CollectionEditor2, BriviNex.BaseLibForms", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[TypeConverter(typeof(StringArrayConverter))]
	public string[] UniformResourceIdentifiers => Certificate.SafeGetUniformResourceIdentifiers()?.ToArray() ?? Array.Empty<string>();

	protected bool Equals([JetBrains.Annotations.NotNull] PkiCertificateInfo other)
	{
		Always.RequiresNotNull(other, nameof(other));
		// Both the base Info state and the certificate must match. Reached from Equals(object)
		// after the exact type check, or directly from subclasses.
		return base.Equals(other)
			   && Certificate.Equals(other.Certificate);
	}

	[JetBrains.Annotations.NotNull]
	private PkiCertificateInfo DeepClone()
	{
		// The cast binds the call to the cloning constructor that takes IPkiCertificateInfo, which
		// passes on only the Certificate reference.
		return new PkiCertificateInfo((IPkiCertificateInfo)this);
	}

	/// <summary>
	/// Found by name through the ComponentModel ShouldSerialize convention for DnsNames. Returning
	/// false for an empty array marks the property as holding its default, so designers do not
	/// serialize it. Each call rebuilds the array.
	/// </summary>
	private bool ShouldSerializeDnsNames()
	{
		return DnsNames.Length != 0;
	}

	/// <summary>
	/// Same convention for EnhancedKeyUsageDisplayStrings; an empty array counts as default.
	/// </summary>
	private bool ShouldSerializeEnhancedKeyUsageDisplayStrings()
	{
		return EnhancedKeyUsageDisplayStrings.Length != 0;
	}

	/// <summary>
	/// Same convention for EnhancedKeyUsages, rebuilt from the certificate on each call.
	/// </summary>
	private bool ShouldSerializeEnhancedKeyUsages()
	{
		return EnhancedKeyUsages.Length != 0;
	}

	/// <summary>
	/// Same convention for IPAddresses; an empty array counts as default.
	/// </summary>
	private bool ShouldSerializeIPAddresses()
	{
		return IPAddresses.Length != 0;
	}

	/// <summary>
	/// Same convention for UniformResourceIdentifiers; an empty array counts as default.
	/// </summary>
	private bool ShouldSerializeUniformResourceIdentifiers()
	{
		return UniformResourceIdentifiers.Length != 0;
	}
}
