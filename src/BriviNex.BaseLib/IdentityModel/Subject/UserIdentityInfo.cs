using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// Specifies user's identity info, using one or more token infos, such as anonymous, username, Kerberos, or X.509
/// certificate. The identity info can also be aliased: it then stands for the identity info configured under the
/// <see cref="AliasName"/>.
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UserIdentityInfo))]
[Guid("5F52846F-7425-4F89-A5C4-37DE5756CA7D")]
[Description("Specifies user's identity info, using one or more token infos, such as anonymous, username, Kerberos, or X.509 certificate.")]
[DisplayName("User Identity Info")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
[KnownType(typeof(AnonymousTokenInfo))]
[KnownType(typeof(KerberosTokenInfo))]
[KnownType(typeof(UserNameTokenInfo))]
[KnownType(typeof(X509CertificateTokenInfo))]
public class UserIdentityInfo : Parameters, _UserIdentityInfo, INotifyPropertyChanged
{
	#region Construction

	/// <summary>
	/// Creates a user identity info with an enabled anonymous token info, and the other token infos not configured.
	/// </summary>
	public UserIdentityInfo()
		: this(new AnonymousTokenInfo(), new KerberosTokenInfo(), new UserNameTokenInfo(), new X509CertificateTokenInfo())
	{
	}

	/// <summary>
	/// Creates a user identity info with the given token infos.
	/// </summary>
	public UserIdentityInfo(
		[NotNull] AnonymousTokenInfo anonymousTokenInfo,
		[NotNull] KerberosTokenInfo kerberosTokenInfo,
		[NotNull] UserNameTokenInfo userNameTokenInfo,
		[NotNull] X509CertificateTokenInfo x509CertificateTokenInfo)
	{
		Always.RequiresNotNull(anonymousTokenInfo, nameof(anonymousTokenInfo));
		Always.RequiresNotNull(kerberosTokenInfo, nameof(kerberosTokenInfo));
		Always.RequiresNotNull(userNameTokenInfo, nameof(userNameTokenInfo));
		Always.RequiresNotNull(x509CertificateTokenInfo, nameof(x509CertificateTokenInfo));

		_anonymousTokenInfo = anonymousTokenInfo;
		_kerberosTokenInfo = kerberosTokenInfo;
		_userNameTokenInfo = userNameTokenInfo;
		_x509CertificateTokenInfo = x509CertificateTokenInfo;
	}

	/// <summary>
	/// Creates a user identity info by deep-copying another one.
	/// </summary>
	public UserIdentityInfo([NotNull] UserIdentityInfo userIdentityInfo)
		: base(Always.PassThroughNonNull(userIdentityInfo, nameof(userIdentityInfo)))
	{
		_aliasName = userIdentityInfo._aliasName;
		_anonymousTokenInfo = new AnonymousTokenInfo(userIdentityInfo._anonymousTokenInfo);
		_kerberosTokenInfo = new KerberosTokenInfo(userIdentityInfo._kerberosTokenInfo);
		_userNameTokenInfo = new UserNameTokenInfo(userIdentityInfo._userNameTokenInfo);
		_x509CertificateTokenInfo = new X509CertificateTokenInfo(userIdentityInfo._x509CertificateTokenInfo);
	}

	/// <summary>
	/// Creates a user identity info from serialized data.
	/// </summary>
	protected UserIdentityInfo([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		_aliasName = info.GetStringNotNull("AliasName");
		_anonymousTokenInfo = info.GetObjectNotNull<AnonymousTokenInfo>("AnonymousTokenInfo");
		_kerberosTokenInfo = info.GetObjectNotNull<KerberosTokenInfo>("KerberosTokenInfo");
		_userNameTokenInfo = info.GetObjectNotNull<UserNameTokenInfo>("UserNameTokenInfo");
		_x509CertificateTokenInfo = info.GetObjectNotNull<X509CertificateTokenInfo>("X509CertificateTokenInfo");
	}

	#endregion

	#region Standard values

	/// <summary>
	/// The default user identity info: the anonymous token info is enabled, and the other token infos are not
	/// configured. A new instance is returned on every access.
	/// </summary>
	[NotNull]
	public static UserIdentityInfo Default => new();

	/// <summary>
	/// The empty user identity info: no token info is configured. A new instance is returned on every access.
	/// </summary>
	[NotNull]
	public static UserIdentityInfo Empty =>
		new(AnonymousTokenInfo.NotConfigured, KerberosTokenInfo.NotConfigured, UserNameTokenInfo.NotConfigured,
			X509CertificateTokenInfo.NotConfigured);

	#endregion

	#region Operators

	/// <summary>
	/// Determines whether two user identity infos are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] UserIdentityInfo left, [CanBeNull] UserIdentityInfo right) => Equals(left, right);

	/// <summary>
	/// Determines whether two user identity infos are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] UserIdentityInfo left, [CanBeNull] UserIdentityInfo right) => !Equals(left, right);

	#endregion

	#region Aliasing

	/// <summary>
	/// Name of the alias to be used in place of this object. Empty string if the object is not aliased.
	/// </summary>
	[DefaultValue("")]
	[DisplayName("Alias Name")]
	[Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string AliasName
	{
		get => _aliasName;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (value == _aliasName)
				return;
			_aliasName = value;
			OnPropertyChanged(nameof(AliasName));
		}
	}

	/// <summary>
	/// Determines whether this object is aliased.
	/// </summary>
	[Browsable(false)]
	public bool IsAliased => _aliasName.Length != 0;

	#endregion

	#region Token infos

	/// <summary>
	/// An anonymous token info.
	/// </summary>
	[Description("An anonymous token info.")]
	[DisplayName("Anonymous Token Info")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public AnonymousTokenInfo AnonymousTokenInfo
	{
		get => _anonymousTokenInfo;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (ReferenceEquals(value, _anonymousTokenInfo))
				return;
			_anonymousTokenInfo = value;
			OnPropertyChanged(nameof(AnonymousTokenInfo));
		}
	}

	/// <summary>
	/// A Kerberos (issued) token info.
	/// </summary>
	[Description("A Kerberos (issued) token info.")]
	[DisplayName("Kerberos Token Info")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public KerberosTokenInfo KerberosTokenInfo
	{
		get => _kerberosTokenInfo;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (ReferenceEquals(value, _kerberosTokenInfo))
				return;
			_kerberosTokenInfo = value;
			OnPropertyChanged(nameof(KerberosTokenInfo));
		}
	}

	/// <summary>
	/// A username token info (with optional password).
	/// </summary>
	[Description("A username token info (with optional password).")]
	[DisplayName("Username Token Info")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public UserNameTokenInfo UserNameTokenInfo
	{
		get => _userNameTokenInfo;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (ReferenceEquals(value, _userNameTokenInfo))
				return;
			_userNameTokenInfo = value;
			OnPropertyChanged(nameof(UserNameTokenInfo));
		}
	}

	/// <summary>
	/// A token info represented by an X.509 certificate.
	/// </summary>
	[Description("A token info represented by an X.509 certificate.")]
	[DisplayName("X.509 Certificate Token Info")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public X509CertificateTokenInfo X509CertificateTokenInfo
	{
		get => _x509CertificateTokenInfo;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (ReferenceEquals(value, _x509CertificateTokenInfo))
				return;
			_x509CertificateTokenInfo = value;
			OnPropertyChanged(nameof(X509CertificateTokenInfo));
		}
	}

	/// <summary>
	/// A new collection of the configured token infos of this user identity info, keyed by their token profiles, in
	/// the order: anonymous, Kerberos, username, X.509 certificate.
	/// </summary>
	[Browsable(false)]
	[ItemNotNull]
	[NotNull]
	public TokenInfoCollection TokenInfos =>
		new(AllTokenInfos.Where(tokenInfo => tokenInfo.IsConfigured).ToList());

	/// <summary>
	/// The number of configured token infos in this user identity info.
	/// </summary>
	[Browsable(false)]
	public int ConfiguredTokenInfoCount => AllTokenInfos.Count(tokenInfo => tokenInfo.IsConfigured);

	#endregion

	#region Combining

	/// <summary>
	/// Defaults this user identity info to other: each token info that is not configured here is replaced by a copy
	/// of the token info of the other, and the alias of the other is taken if this one is not aliased. Modifies this
	/// user identity info.
	/// </summary>
	/// <param name="other">The user identity info to default to.</param>
	/// <returns>This user identity info.</returns>
	[NotNull]
	public UserIdentityInfo DefaultTo([NotNull] UserIdentityInfo other)
	{
		Always.RequiresNotNull(other, nameof(other));

		if (!IsAliased)
			AliasName = other.AliasName;
		if (!AnonymousTokenInfo.IsConfigured)
			AnonymousTokenInfo = new AnonymousTokenInfo(other.AnonymousTokenInfo);
		if (!KerberosTokenInfo.IsConfigured)
			KerberosTokenInfo = new KerberosTokenInfo(other.KerberosTokenInfo);
		if (!UserNameTokenInfo.IsConfigured)
			UserNameTokenInfo = new UserNameTokenInfo(other.UserNameTokenInfo);
		if (!X509CertificateTokenInfo.IsConfigured)
			X509CertificateTokenInfo = new X509CertificateTokenInfo(other.X509CertificateTokenInfo);
		return this;
	}

	/// <summary>
	/// Overrides this user identity info by other: each token info that is configured in the other replaces (as a copy)
	/// the token info here, and the alias of the other is taken if the other is aliased. Modifies this user identity
	/// info.
	/// </summary>
	/// <param name="other">The user identity info to override by.</param>
	/// <returns>This user identity info.</returns>
	[NotNull]
	public UserIdentityInfo OverrideBy([NotNull] UserIdentityInfo other)
	{
		Always.RequiresNotNull(other, nameof(other));

		if (other.IsAliased)
			AliasName = other.AliasName;
		if (other.AnonymousTokenInfo.IsConfigured)
			AnonymousTokenInfo = new AnonymousTokenInfo(other.AnonymousTokenInfo);
		if (other.KerberosTokenInfo.IsConfigured)
			KerberosTokenInfo = new KerberosTokenInfo(other.KerberosTokenInfo);
		if (other.UserNameTokenInfo.IsConfigured)
			UserNameTokenInfo = new UserNameTokenInfo(other.UserNameTokenInfo);
		if (other.X509CertificateTokenInfo.IsConfigured)
			X509CertificateTokenInfo = new X509CertificateTokenInfo(other.X509CertificateTokenInfo);
		return this;
	}

	#endregion

	#region Overrides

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
		return Equals((UserIdentityInfo)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ _aliasName.GetHashCode();
			hashCode = (hashCode * 397) ^ _anonymousTokenInfo.GetHashCode();
			hashCode = (hashCode * 397) ^ _kerberosTokenInfo.GetHashCode();
			hashCode = (hashCode * 397) ^ _userNameTokenInfo.GetHashCode();
			hashCode = (hashCode * 397) ^ _x509CertificateTokenInfo.GetHashCode();
			return hashCode;
		}
	}

	/// <summary>
	/// Returns a string that represents the user identity info: the alias, or the list of configured token infos,
	/// e.g. <c>(Anonymous, UserName("op"))</c>.
	/// </summary>
	public override string ToString() =>
		IsAliased ? "@" + _aliasName : "(" + string.Join(", ", AllTokenInfos.Where(tokenInfo => tokenInfo.IsConfigured)) + ")";

	/// <summary>
	/// Creates a new object that is a deep copy of the current instance.
	/// </summary>
	public override object Clone() => new UserIdentityInfo(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("AliasName", _aliasName);
		info.AddValue("AnonymousTokenInfo", _anonymousTokenInfo);
		info.AddValue("KerberosTokenInfo", _kerberosTokenInfo);
		info.AddValue("UserNameTokenInfo", _userNameTokenInfo);
		info.AddValue("X509CertificateTokenInfo", _x509CertificateTokenInfo);
	}

	/// <summary>
	/// Occurs when a property value changes.
	/// </summary>
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	#endregion

	#region XML serialization

	/// <summary>
	/// Reads the XML elements of this class. An element that is absent gives the token info of
	/// <see cref="Default"/>.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		AliasName = reader.ReadElementContentAsStringWithDefault("AliasName", XmlNs, "");
		AnonymousTokenInfo = reader.DeserializeWithDefault("AnonymousTokenInfo", XmlNs, new AnonymousTokenInfo());
		KerberosTokenInfo = reader.DeserializeWithDefault("KerberosTokenInfo", XmlNs, new KerberosTokenInfo());
		UserNameTokenInfo = reader.DeserializeWithDefault("UserNameTokenInfo", XmlNs, new UserNameTokenInfo());
		X509CertificateTokenInfo = reader.DeserializeWithDefault("X509CertificateTokenInfo", XmlNs, new X509CertificateTokenInfo());
	}

	/// <summary>
	/// Writes the XML elements of this class, leaving out those equal to the token infos of <see cref="Default"/>.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.WriteElementStringWithDefault("AliasName", XmlNs, AliasName, "");
		writer.SerializeWithDefault("AnonymousTokenInfo", XmlNs, AnonymousTokenInfo, new AnonymousTokenInfo());
		writer.SerializeWithDefault("KerberosTokenInfo", XmlNs, KerberosTokenInfo, new KerberosTokenInfo());
		writer.SerializeWithDefault("UserNameTokenInfo", XmlNs, UserNameTokenInfo, new UserNameTokenInfo());
		writer.SerializeWithDefault("X509CertificateTokenInfo", XmlNs, X509CertificateTokenInfo, new X509CertificateTokenInfo());
	}

	#endregion

	#region Protected and private

	/// <summary>
	/// Determines whether the specified user identity info is equal to the current one.
	/// </summary>
	protected bool Equals([NotNull] UserIdentityInfo other)
	{
		Always.RequiresNotNull(other, nameof(other));

		return base.Equals((Parameters)other)
			&& (_aliasName == other._aliasName)
			&& _anonymousTokenInfo.Equals(other._anonymousTokenInfo)
			&& _kerberosTokenInfo.Equals(other._kerberosTokenInfo)
			&& _userNameTokenInfo.Equals(other._userNameTokenInfo)
			&& _x509CertificateTokenInfo.Equals(other._x509CertificateTokenInfo);
	}

	/// <summary>
	/// Raises the <see cref="PropertyChanged"/> event.
	/// </summary>
	protected virtual void OnPropertyChanged([CanBeNull] string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	[NotNull, ItemNotNull]
	private IEnumerable<TokenInfo> AllTokenInfos =>
		new TokenInfo[] { _anonymousTokenInfo, _kerberosTokenInfo, _userNameTokenInfo, _x509CertificateTokenInfo };

	[NotNull]
	private string XmlNs => "urn:BriviNex/BaseLib/IdentityModel/Subject";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _aliasName = "";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private AnonymousTokenInfo _anonymousTokenInfo;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private KerberosTokenInfo _kerberosTokenInfo;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UserNameTokenInfo _userNameTokenInfo;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private X509CertificateTokenInfo _x509CertificateTokenInfo;

	#endregion

	#region _UserIdentityInfo implementation

	string _UserIdentityInfo.DisplayString => ToString();

	string _UserIdentityInfo.AliasName
	{
		get => AliasName;
		set => AliasName = value ?? "";
	}

	string _UserIdentityInfo.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	UserIdentityInfo _UserIdentityInfo.DefaultTo(object other)
	{
		Always.RequiresNotNull(other, nameof(other));
		return DefaultTo((UserIdentityInfo)other);
	}

	UserIdentityInfo _UserIdentityInfo.OverrideBy(object other)
	{
		Always.RequiresNotNull(other, nameof(other));
		return OverrideBy((UserIdentityInfo)other);
	}

	#endregion
}
