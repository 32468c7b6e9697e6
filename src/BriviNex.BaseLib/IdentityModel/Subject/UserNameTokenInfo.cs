using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// A username token info (with optional password).
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UserNameTokenInfo))]
[Guid("AE2B1529-68E8-46C7-A221-A6ACB02ADFDE")]
[Description("A username token info (with optional password).")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public sealed class UserNameTokenInfo : TokenInfo, _UserNameTokenInfo
{
	#region Construction

	/// <summary>
	/// Creates a username token info that is not configured.
	/// </summary>
	public UserNameTokenInfo()
		: this("", "")
	{
	}

	/// <summary>
	/// Creates a username token info with the given username and password.
	/// </summary>
	public UserNameTokenInfo([NotNull] string userName, [NotNull] string password)
	{
		Always.RequiresNotNull(userName, nameof(userName));
		Always.RequiresNotNull(password, nameof(password));

		_userName = userName;
		_password = password;
	}

	/// <summary>
	/// Creates a username token info by copying another one.
	/// </summary>
	public UserNameTokenInfo([NotNull] UserNameTokenInfo userNameTokenInfo)
		: base(Always.PassThroughNonNull(userNameTokenInfo, nameof(userNameTokenInfo)))
	{
		_userName = userNameTokenInfo._userName;
		_password = userNameTokenInfo._password;
	}

	private UserNameTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		_userName = info.GetStringNotNull("UserName");
		_password = info.GetStringNotNull("Password");
	}

	#endregion

	/// <summary>
	/// A username token info that is not configured. A new instance is returned on every access.
	/// </summary>
	[NotNull]
	public static UserNameTokenInfo NotConfigured => new();

	/// <summary>
	/// Determines whether two username token infos are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] UserNameTokenInfo left, [CanBeNull] UserNameTokenInfo right) => Equals(left, right);

	/// <summary>
	/// Determines whether two username token infos are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] UserNameTokenInfo left, [CanBeNull] UserNameTokenInfo right) => !Equals(left, right);

	#region Properties

	/// <summary>
	/// Gets or sets the username.
	/// </summary>
	[DefaultValue("")]
	[Description("Gets or sets the username.")]
	[DisplayName("Username")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string UserName
	{
		get => _userName;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (value == _userName)
				return;
			_userName = value;
			OnPropertyChanged(nameof(UserName));
		}
	}

	/// <summary>
	/// Gets or sets the password.
	/// </summary>
	[DefaultValue("")]
	[Description("Gets or sets the password.")]
	[DisplayName("Password")]
	[PasswordPropertyText(true)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string Password
	{
		get => _password;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			if (value == _password)
				return;
			_password = value;
			OnPropertyChanged(nameof(Password));
		}
	}

	/// <summary>
	/// Gets or sets the user info: the username, and if the password is not empty, a colon (:) followed by the
	/// password.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[NotNull]
	public string UserInfo
	{
		get => (_password.Length == 0) ? _userName : _userName + ":" + _password;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			int colonIndex = value.IndexOf(':');
			UserName = (colonIndex < 0) ? value : value.Substring(0, colonIndex);
			Password = (colonIndex < 0) ? "" : value.Substring(colonIndex + 1);
		}
	}

	/// <summary>
	/// The username token info is configured when the username or the password is not empty.
	/// </summary>
	public override bool IsConfigured => (_userName.Length != 0) || (_password.Length != 0);

	/// <summary>
	/// Determines whether this username token info is a null token info (both the username and the password are empty).
	/// </summary>
	[Browsable(false)]
	public bool IsNull => !IsConfigured;

	/// <summary>
	/// The username token profile.
	/// </summary>
	public override string TokenProfileUriString => TokenProfiles.UserName;

	#endregion

	#region Methods

	/// <summary>
	/// Deconfigures the username token info, by clearing the username and the password.
	/// </summary>
	public override void Deconfigure()
	{
		UserName = "";
		Password = "";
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
		var other = (UserNameTokenInfo)obj;
		return base.Equals((Parameters)other) && (_userName == other._userName) && (_password == other._password);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ _password.GetHashCode();
			hashCode = (hashCode * 397) ^ _userName.GetHashCode();
			return hashCode;
		}
	}

	/// <summary>
	/// Returns a string that represents the token info. The password is never shown.
	/// </summary>
	public override string ToString() => "UserName(" + (IsConfigured ? "\"" + _userName + "\"" : "NotConfigured") + ")";

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new UserNameTokenInfo(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("UserName", _userName);
		info.AddValue("Password", _password);
	}

	#endregion

	#region XML serialization

	/// <summary>
	/// Reads the XML elements of this class.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		UserName = reader.ReadElementContentAsStringWithDefault("UserName", XmlNs, "");
		Password = reader.ReadElementContentAsStringWithDefault("Password", XmlNs, "");
	}

	/// <summary>
	/// Writes the XML elements of this class.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.WriteElementStringWithDefault("UserName", XmlNs, UserName, "");
		writer.WriteElementStringWithDefault("Password", XmlNs, Password, "");
	}

	#endregion

	#region _UserNameTokenInfo implementation

	string _UserNameTokenInfo.DisplayString => ToString();

	string _UserNameTokenInfo.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	bool _UserNameTokenInfo.IsApplicable(object tokenInfoPolicy)
	{
		Always.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));
		return IsApplicable((TokenInfoPolicy)tokenInfoPolicy);
	}

	string _UserNameTokenInfo.Password
	{
		get => Password;
		set => Password = value ?? "";
	}

	string _UserNameTokenInfo.UserInfo
	{
		get => UserInfo;
		set => UserInfo = value ?? "";
	}

	string _UserNameTokenInfo.UserName
	{
		get => UserName;
		set => UserName = value ?? "";
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _userName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _password;
}
