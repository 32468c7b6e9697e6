using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// A token info policy: what the other party accepts as a user token of one kind.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_TokenInfoPolicy))]
[Guid("0546B1DB-F555-454E-AD87-A2953A885CF9")]
[Description("A token info policy.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class TokenInfoPolicy : Info, _TokenInfoPolicy
{
	#region Construction

	/// <summary>
	/// Creates a token info policy for the anonymous token profile.
	/// </summary>
	public TokenInfoPolicy()
		: this(TokenProfiles.Anonymous)
	{
	}

	/// <summary>
	/// Creates a token info policy for the given token profile.
	/// </summary>
	/// <param name="tokenProfileUriString">The URI string of the token profile (see <see cref="TokenProfiles"/>).</param>
	public TokenInfoPolicy([NotNull] string tokenProfileUriString)
	{
		Always.RequiresNotNull(tokenProfileUriString, nameof(tokenProfileUriString));

		_tokenProfileUriString = tokenProfileUriString;
	}

	/// <summary>
	/// Creates a token info policy by copying another one.
	/// </summary>
	public TokenInfoPolicy([NotNull] TokenInfoPolicy tokenInfoPolicy)
		: base(Always.PassThroughNonNull(tokenInfoPolicy, nameof(tokenInfoPolicy)))
	{
		_securityPolicyUriString = tokenInfoPolicy._securityPolicyUriString;
		_servicePrincipalName = tokenInfoPolicy._servicePrincipalName;
		_tokenProfileUriString = tokenInfoPolicy._tokenProfileUriString;
	}

	#endregion

	#region Properties

	/// <summary>
	/// The URI string of the security policy used for the user token.
	/// </summary>
	[DefaultValue("")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string SecurityPolicyUriString
	{
		get => _securityPolicyUriString;
		set => _securityPolicyUriString = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// The service principal name (the issuer of an issued token).
	/// </summary>
	[DefaultValue("")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string ServicePrincipalName
	{
		get => _servicePrincipalName;
		set => _servicePrincipalName = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// The URI string of the token profile (see <see cref="TokenProfiles"/>).
	/// </summary>
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string TokenProfileUriString
	{
		get => _tokenProfileUriString;
		set => _tokenProfileUriString = Always.PassThroughNonNull(value, nameof(value));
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
		var other = (TokenInfoPolicy)obj;
		return (_securityPolicyUriString == other._securityPolicyUriString)
			&& (_servicePrincipalName == other._servicePrincipalName)
			&& (_tokenProfileUriString == other._tokenProfileUriString);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = _securityPolicyUriString.GetHashCode();
			hashCode = (hashCode * 397) ^ _servicePrincipalName.GetHashCode();
			hashCode = (hashCode * 397) ^ _tokenProfileUriString.GetHashCode();
			return hashCode;
		}
	}

	/// <summary>
	/// Returns the token profile URI string; "(anonymous)" for the anonymous token profile.
	/// </summary>
	public override string ToString() => (_tokenProfileUriString.Length == 0) ? "(anonymous)" : _tokenProfileUriString;

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new TokenInfoPolicy(this);

	#endregion

	#region _TokenInfoPolicy implementation

	string _TokenInfoPolicy.DisplayString => ToString();

	string _TokenInfoPolicy.SecurityPolicyUriString
	{
		get => SecurityPolicyUriString;
		set => SecurityPolicyUriString = value ?? "";
	}

	string _TokenInfoPolicy.ServicePrincipalName
	{
		get => ServicePrincipalName;
		set => ServicePrincipalName = value ?? "";
	}

	string _TokenInfoPolicy.TokenProfileUriString
	{
		get => TokenProfileUriString;
		set => TokenProfileUriString = value ?? "";
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _securityPolicyUriString = "";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _servicePrincipalName = "";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _tokenProfileUriString;
}
