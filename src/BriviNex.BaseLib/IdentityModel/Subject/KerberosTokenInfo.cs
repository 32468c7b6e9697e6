using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// A Kerberos (issued) token info. The identity is given by a network security: either the current user,
/// or a custom network credential.
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_KerberosTokenInfo))]
[Guid("448659B3-D254-4770-BB4C-3084AA069C4E")]
[Description("A Kerberos (issued) token info.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public sealed class KerberosTokenInfo : TokenInfo, _KerberosTokenInfo
{
	#region Construction

	/// <summary>
	/// Creates a Kerberos token info that is not configured.
	/// </summary>
	public KerberosTokenInfo()
		: this(new NetworkSecurity())
	{
	}

	/// <summary>
	/// Creates a Kerberos token info with the given network security.
	/// </summary>
	/// <param name="networkSecurity">Security settings representing the identity of the token info.</param>
	public KerberosTokenInfo([NotNull] NetworkSecurity networkSecurity)
	{
		Always.RequiresNotNull(networkSecurity, nameof(networkSecurity));

		_networkSecurity = networkSecurity;
	}

	/// <summary>
	/// Creates a Kerberos token info by copying another one.
	/// </summary>
	public KerberosTokenInfo([NotNull] KerberosTokenInfo kerberosTokenInfo)
		: base(Always.PassThroughNonNull(kerberosTokenInfo, nameof(kerberosTokenInfo)))
	{
		_networkSecurity = new NetworkSecurity(kerberosTokenInfo._networkSecurity);
	}

	private KerberosTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		_networkSecurity = info.GetObjectNotNull<NetworkSecurity>("NetworkSecurity");
	}

	#endregion

	/// <summary>
	/// A Kerberos token info that is not configured. A new instance is returned on every access.
	/// </summary>
	[NotNull]
	public static KerberosTokenInfo NotConfigured => new();

	/// <summary>
	/// Determines whether two Kerberos token infos are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] KerberosTokenInfo left, [CanBeNull] KerberosTokenInfo right) => Equals(left, right);

	/// <summary>
	/// Determines whether two Kerberos token infos are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] KerberosTokenInfo left, [CanBeNull] KerberosTokenInfo right) => !Equals(left, right);

	#region Properties

	/// <summary>
	/// Security settings representing the identity of the token info.
	/// </summary>
	[Description("Security settings representing the identity of the token info.")]
	[DisplayName("Network Security")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public NetworkSecurity NetworkSecurity
	{
		get => _networkSecurity;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (ReferenceEquals(value, _networkSecurity))
				return;
			_networkSecurity = value;
			OnPropertyChanged(nameof(NetworkSecurity));
		}
	}

	/// <summary>
	/// The Kerberos token info is configured when its network security is.
	/// </summary>
	public override bool IsConfigured => _networkSecurity.IsConfigured;

	/// <summary>
	/// Determines whether this Kerberos token info is a null token info.
	/// </summary>
	[Browsable(false)]
	public bool IsNull => _networkSecurity.IsNull;

	/// <summary>
	/// The Kerberos token profile.
	/// </summary>
	public override string TokenProfileUriString => TokenProfiles.Kerberos;

	#endregion

	#region Methods

	/// <summary>
	/// Deconfigures the Kerberos token info.
	/// </summary>
	public override void Deconfigure()
	{
		_networkSecurity.Deconfigure();
		OnPropertyChanged(nameof(NetworkSecurity));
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
		return base.Equals((Parameters)obj) && _networkSecurity.Equals(((KerberosTokenInfo)obj)._networkSecurity);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode() => (base.GetHashCode() * 397) ^ _networkSecurity.GetHashCode();

	/// <summary>
	/// Returns a string that represents the token info.
	/// </summary>
	public override string ToString() => "Kerberos(" + _networkSecurity + ")";

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new KerberosTokenInfo(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("NetworkSecurity", _networkSecurity);
	}

	#endregion

	#region XML serialization

	/// <summary>
	/// Reads the XML elements of this class.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		NetworkSecurity = reader.DeserializeWithDefault("NetworkSecurity", XmlNs, new NetworkSecurity());
	}

	/// <summary>
	/// Writes the XML elements of this class.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.SerializeWithDefault("NetworkSecurity", XmlNs, NetworkSecurity, new NetworkSecurity());
	}

	#endregion

	#region _KerberosTokenInfo implementation

	string _KerberosTokenInfo.DisplayString => ToString();

	string _KerberosTokenInfo.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	bool _KerberosTokenInfo.IsApplicable(object tokenInfoPolicy)
	{
		Always.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));
		return IsApplicable((TokenInfoPolicy)tokenInfoPolicy);
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private NetworkSecurity _networkSecurity;
}
