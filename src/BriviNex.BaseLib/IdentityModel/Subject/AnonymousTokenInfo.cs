using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.IdentityModel.Subject;

/// <summary>
/// An anonymous token info.
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_AnonymousTokenInfo))]
[Guid("197C57C9-4897-4FF2-9978-F820E944538B")]
[Description("An anonymous token info.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public sealed class AnonymousTokenInfo : TokenInfo, _AnonymousTokenInfo
{
	#region Construction

	/// <summary>
	/// The default value of the <see cref="IsEnabled"/> property.
	/// </summary>
	public const bool DefaultIsEnabled = true;

	/// <summary>
	/// Creates an enabled anonymous token info.
	/// </summary>
	public AnonymousTokenInfo()
		: this(DefaultIsEnabled)
	{
	}

	/// <summary>
	/// Creates an anonymous token info that is enabled or not.
	/// </summary>
	/// <param name="isEnabled">Determines whether the anonymous token info is enabled.</param>
	public AnonymousTokenInfo(bool isEnabled)
	{
		_isEnabled = isEnabled;
	}

	/// <summary>
	/// Creates an anonymous token info by copying another one.
	/// </summary>
	public AnonymousTokenInfo([NotNull] AnonymousTokenInfo anonymousTokenInfo)
		: base(Always.PassThroughNonNull(anonymousTokenInfo, nameof(anonymousTokenInfo)))
	{
		_isEnabled = anonymousTokenInfo._isEnabled;
	}

	private AnonymousTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		_isEnabled = info.GetBoolean("IsEnabled");
	}

	#endregion

	/// <summary>
	/// An anonymous token info that is not configured (not enabled). A new instance is returned on every access.
	/// </summary>
	[NotNull]
	public static AnonymousTokenInfo NotConfigured => new(false);

	/// <summary>
	/// Determines whether two anonymous token infos are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] AnonymousTokenInfo left, [CanBeNull] AnonymousTokenInfo right) => Equals(left, right);

	/// <summary>
	/// Determines whether two anonymous token infos are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] AnonymousTokenInfo left, [CanBeNull] AnonymousTokenInfo right) => !Equals(left, right);

	#region Properties

	/// <summary>
	/// Determines whether the anonymous token info is enabled, i.e. whether the anonymous user token can be used.
	/// </summary>
	[Category("Classification")]
	[DefaultValue(DefaultIsEnabled)]
	[Description("Determines whether the anonymous token info is enabled.")]
	[DisplayName("Is Enabled")]
	public bool IsEnabled
	{
		get => _isEnabled;
		set
		{
			if (value == _isEnabled)
				return;
			_isEnabled = value;
			OnPropertyChanged(nameof(IsEnabled));
		}
	}

	/// <summary>
	/// Always true: this token info represents an anonymous user token.
	/// </summary>
	public override bool IsAnonymous => true;

	/// <summary>
	/// The anonymous token info is configured when it is enabled.
	/// </summary>
	public override bool IsConfigured => _isEnabled;

	/// <summary>
	/// Determines whether this anonymous token info is a null token info (not enabled).
	/// </summary>
	[Browsable(false)]
	public bool IsNull => !_isEnabled;

	/// <summary>
	/// The anonymous token profile (an empty string).
	/// </summary>
	public override string TokenProfileUriString => TokenProfiles.Anonymous;

	#endregion

	#region Methods

	/// <summary>
	/// Deconfigures (disables) the anonymous token info.
	/// </summary>
	public override void Deconfigure()
	{
		IsEnabled = false;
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
		return base.Equals((Parameters)obj) && (_isEnabled == ((AnonymousTokenInfo)obj)._isEnabled);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode() => (base.GetHashCode() * 397) ^ _isEnabled.GetHashCode();

	/// <summary>
	/// Returns a string that represents the token info.
	/// </summary>
	public override string ToString() => _isEnabled ? "Anonymous" : "Anonymous(NotConfigured)";

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new AnonymousTokenInfo(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("IsEnabled", _isEnabled);
	}

	#endregion

	#region XML serialization

	/// <summary>
	/// Reads the XML elements of this class.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		IsEnabled = reader.ReadElementContentAsBooleanWithDefault("IsEnabled", XmlNs, DefaultIsEnabled);
	}

	/// <summary>
	/// Writes the XML elements of this class.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.WriteElementStringAsBooleanWithDefault("IsEnabled", XmlNs, IsEnabled, DefaultIsEnabled);
	}

	#endregion

	#region _AnonymousTokenInfo implementation

	string _AnonymousTokenInfo.DisplayString => ToString();

	string _AnonymousTokenInfo.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	bool _AnonymousTokenInfo.IsApplicable(object tokenInfoPolicy)
	{
		Always.RequiresNotNull(tokenInfoPolicy, nameof(tokenInfoPolicy));
		return IsApplicable((TokenInfoPolicy)tokenInfoPolicy);
	}

	#endregion

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _isEnabled;
}
