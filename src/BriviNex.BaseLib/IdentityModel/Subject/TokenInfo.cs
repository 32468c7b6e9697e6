using System.Xml.Serialization;
using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// A (user) token info: the information about one kind of user token of a user identity info.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[XmlInclude(typeof(AnonymousTokenInfo))]
[XmlInclude(typeof(KerberosTokenInfo))]
[XmlInclude(typeof(UserNameTokenInfo))]
[XmlInclude(typeof(X509CertificateTokenInfo))]
public abstract class TokenInfo : Parameters, _TokenInfo, INotifyPropertyChanged
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="TokenInfo"/> class.
	/// </summary>
	protected TokenInfo()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="TokenInfo"/> class by copying another token info.
	/// </summary>
	protected TokenInfo([NotNull] TokenInfo tokenInfo)
		: base(Always.PassThroughNonNull(tokenInfo, nameof(tokenInfo)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="TokenInfo"/> class from serialized data.
	/// </summary>
	protected TokenInfo([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
	}

	#endregion

	#region Public members

	/// <summary>
	/// Gets a value indicating whether this token info represents an anonymous user token.
	/// </summary>
	[Browsable(false)]
	public virtual bool IsAnonymous => false;

	/// <summary>
	/// Gets a value indicating whether this token info is (sufficiently) configured.
	/// </summary>
	[Browsable(false)]
	public abstract bool IsConfigured { get; }

	/// <summary>
	/// Gets the URI string of the token profile of this token info (see <see cref="TokenProfiles"/>).
	/// </summary>
	[Browsable(false)]
	[NotNull]
	public abstract string TokenProfileUriString { get; }

	/// <summary>
	/// Deconfigures this token info.
	/// </summary>
	public abstract void Deconfigure();

	/// <summary>
	/// Determines whether this token info can be used with a given token info policy: it is configured, and
	/// its token profile is the one the policy asks for.
	/// </summary>
	/// <param name="tokenInfoPolicy">Token info policy the applicability of which to ask about.</param>
	public virtual bool IsApplicable([NotNull] TokenInfoPolicy tokenInfoPolicy)
	{
		Always.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));

		return IsConfigured && (tokenInfoPolicy.TokenProfileUriString == TokenProfileUriString);
	}

	/// <summary>
	/// Occurs when a property value changes.
	/// </summary>
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	#endregion

	#region Protected members

	/// <summary>
	/// Raises the <see cref="PropertyChanged"/> event.
	/// </summary>
	protected void OnPropertyChanged([CanBeNull] string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// The XML namespace of the token info elements.
	/// </summary>
	[NotNull]
	protected string XmlNs => "urn:BriviNex/BaseLib/IdentityModel/Subject";

	#endregion

	#region _TokenInfo implementation

	string _TokenInfo.DisplayString => ToString();

	string _TokenInfo.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	bool _TokenInfo.IsApplicable(object tokenInfoPolicy)
	{
		Always.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));
		return IsApplicable((TokenInfoPolicy)tokenInfoPolicy);
	}

	#endregion
}
