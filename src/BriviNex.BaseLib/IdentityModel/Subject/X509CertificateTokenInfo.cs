using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// A token info represented by an X.509 certificate. The certificate is supplied by a certificate query.
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_X509CertificateTokenInfo))]
[Guid("A7E57CE6-5E9A-43B0-92C6-59E579D247CC")]
[Description("A token info represented by an X.509 certificate.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public sealed class X509CertificateTokenInfo : TokenInfo, _X509CertificateTokenInfo
{
	#region Construction

	/// <summary>
	/// Creates an X.509 certificate token info that is not configured.
	/// </summary>
	public X509CertificateTokenInfo()
		: this(new CertificateQuery())
	{
	}

	/// <summary>
	/// Creates an X.509 certificate token info with the given certificate query.
	/// </summary>
	/// <param name="certificateQuery">The criteria for supplying the certificate.</param>
	public X509CertificateTokenInfo([NotNull] CertificateQuery certificateQuery)
	{
		Always.RequiresNotNull(certificateQuery, nameof(certificateQuery));

		_certificateQuery = certificateQuery;
	}

	/// <summary>
	/// Creates an X.509 certificate token info by copying another one.
	/// </summary>
	public X509CertificateTokenInfo([NotNull] X509CertificateTokenInfo x509CertificateTokenInfo)
		: base(Always.PassThroughNonNull(x509CertificateTokenInfo, nameof(x509CertificateTokenInfo)))
	{
		_certificateQuery = new CertificateQuery(x509CertificateTokenInfo._certificateQuery);
	}

	private X509CertificateTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		_certificateQuery = info.GetObjectNotNull<CertificateQuery>("CertificateQuery");
	}

	#endregion

	/// <summary>
	/// An X.509 certificate token info that is not configured. A new instance is returned on every access.
	/// </summary>
	[NotNull]
	public static X509CertificateTokenInfo NotConfigured => new();

	/// <summary>
	/// Determines whether two X.509 certificate token infos are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] X509CertificateTokenInfo left, [CanBeNull] X509CertificateTokenInfo right) =>
		Equals(left, right);

	/// <summary>
	/// Determines whether two X.509 certificate token infos are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] X509CertificateTokenInfo left, [CanBeNull] X509CertificateTokenInfo right) =>
		!Equals(left, right);

	#region Properties

	/// <summary>
	/// The criteria for supplying the certificate.
	/// </summary>
	[Description("The criteria for supplying the certificate.")]
	[DisplayName("Certificate Query")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public CertificateQuery CertificateQuery
	{
		get => _certificateQuery;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (ReferenceEquals(value, _certificateQuery))
				return;
			_certificateQuery = value;
			OnPropertyChanged(nameof(CertificateQuery));
		}
	}

	/// <summary>
	/// The X.509 certificate token info is configured when its certificate query has a certificate source.
	/// </summary>
	public override bool IsConfigured => _certificateQuery.SourceTypes != CertificateSourceTypes.None;

	/// <summary>
	/// Determines whether the token info is a null token info (its certificate query has no certificate source).
	/// </summary>
	[Browsable(false)]
	public bool IsNull => !IsConfigured;

	/// <summary>
	/// The X.509 certificate token profile.
	/// </summary>
	public override string TokenProfileUriString => TokenProfiles.X509Certificate;

	#endregion

	#region Methods

	/// <summary>
	/// Obtains the X.509 certificate from the information configured in the token info.
	/// </summary>
	/// <returns>
	/// A successful result with the certificate (a <see cref="System.Security.Cryptography.X509Certificates.X509Certificate2"/>),
	/// or a failed result with the exception that tells why the certificate could not be obtained.
	/// </returns>
	[NotNull]
	public ValueResult LoadCertificate() => CertificateQuery.GetCertificate(_certificateQuery);

	/// <summary>
	/// Deconfigures the token info, by replacing its certificate query with one that has no certificate source.
	/// </summary>
	public override void Deconfigure()
	{
		CertificateQuery = new CertificateQuery();
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return base.Equals((Parameters)obj) && _certificateQuery.Equals(((X509CertificateTokenInfo)obj)._certificateQuery);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode() => (base.GetHashCode() * 397) ^ _certificateQuery.GetHashCode();

	/// <summary>
	/// Returns a string that represents the token info.
	/// </summary>
	public override string ToString() =>
		"X509Certificate(" + (IsConfigured ? _certificateQuery.ToString() : "NotConfigured") + ")";

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new X509CertificateTokenInfo(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("CertificateQuery", _certificateQuery);
	}

	#endregion

	#region XML serialization

	/// <summary>
	/// Reads the XML elements of this class.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		CertificateQuery = reader.DeserializeWithDefault("CertificateQuery", XmlNs, new CertificateQuery());
	}

	/// <summary>
	/// Writes the XML elements of this class.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.SerializeWithDefault("CertificateQuery", XmlNs, CertificateQuery, new CertificateQuery());
	}

	#endregion

	#region _X509CertificateTokenInfo implementation

	string _X509CertificateTokenInfo.DisplayString => ToString();

	string _X509CertificateTokenInfo.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	bool _X509CertificateTokenInfo.IsApplicable(object tokenInfoPolicy)
	{
		Always.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));
		return IsApplicable((TokenInfoPolicy)tokenInfoPolicy);
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private CertificateQuery _certificateQuery;
}
