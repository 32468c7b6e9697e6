using System.Text;
using System.Text.RegularExpressions;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Implementation;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib;

/// <summary>
/// Contains data defining a resource (mainly, its URL string).
/// </summary>
/// <remarks>
/// The URL string is the data of the descriptor. The URL parts (<see cref="Scheme"/>, <see cref="Host"/>,
/// <see cref="Port"/> and so on) are read from it, and setting a part rebuilds the URL string from the parts.
/// A descriptor can also be aliased: it then stands for a resource configured under the <see cref="AliasName"/>.
/// </remarks>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("3C1A2F4E-6D0B-4B7E-9F35-2E8C1A7D5B90")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ResourceDescriptor))]
[Description("Contains data defining a resource (mainly, its URL string).")]
[TypeConverter(typeof(ResourceDescriptorConverter))]
public class ResourceDescriptor : Info, _ResourceDescriptor, _Aliasable, IAliasable, INotifyPropertyChanged, IStringListSerializable
{
	#region Construction

	/// <summary>
	/// Initializes a new instance with the default URL string (the <see cref="InitialScheme"/> followed by a colon,
	/// or an empty string if there is no initial scheme).
	/// </summary>
	[ThrowsNothing]
	public ResourceDescriptor()
	{
		// The virtual InitialScheme is read here on purpose, so that derived descriptors start with their own scheme.
		_urlString = DefaultUrlString;
	}

	/// <summary>
	/// Initializes a new instance from a descriptor string (a URL string, or a formatted alias).
	/// </summary>
	/// <param name="descriptorString">The descriptor string.</param>
	[Throws(typeof(ArgumentNullException))]
	public ResourceDescriptor([NotNull] string descriptorString)
		: this()
	{
		Always.RequiresNotNull(descriptorString, nameof(descriptorString));
		DescriptorString = descriptorString;
	}

	/// <summary>
	/// Initializes a new instance from a URI. A <b>null</b> URI gives the default URL string.
	/// </summary>
	/// <param name="uri">The URI of the resource.</param>
	[ThrowsNothing]
	public ResourceDescriptor([CanBeNull] Uri uri)
		: this()
	{
		if (uri is not null)
			_urlString = uri.OriginalString;
	}

	/// <summary>
	/// Initializes a new instance that is a copy of the given resource descriptor.
	/// </summary>
	/// <param name="resourceDescriptor">The resource descriptor to copy.</param>
	[Throws(typeof(ArgumentNullException))]
	public ResourceDescriptor([NotNull] ResourceDescriptor resourceDescriptor)
		: base(Always.PassThroughNonNull(resourceDescriptor, nameof(resourceDescriptor)))
	{
		// The fields are copied directly, so that OnAlias does not run on the copy.
		_urlString = resourceDescriptor._urlString;
		_aliasName = resourceDescriptor._aliasName;
	}

	/// <summary>
	/// Initializes a new instance with serialized data.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	protected ResourceDescriptor([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		_urlString = info.GetStringNotNull("UrlString");
		_aliasName = info.GetStringNotNull("AliasName");
	}

	#endregion

	#region Static

	/// <summary>
	/// Gets a null resource descriptor (a new instance with the default URL string and no alias).
	/// </summary>
	[NotNull]
	public static ResourceDescriptor Null => new();

	/// <summary>
	/// Determines whether two resource descriptors are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] ResourceDescriptor left, [CanBeNull] ResourceDescriptor right) => Equals(left, right);

	/// <summary>
	/// Determines whether two resource descriptors are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] ResourceDescriptor left, [CanBeNull] ResourceDescriptor right) => !Equals(left, right);

	#endregion

	#region Data

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _urlString;

	/// <summary>The alias name for this object, or string.Empty if the object is not an alias.</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _aliasName = string.Empty;

	/// <summary>
	/// Occurs when a property value changes.
	/// </summary>
	[Browsable(false)]
	[field: NonSerialized]
	public event PropertyChangedEventHandler PropertyChanged;

	#endregion

	#region Properties

	/// <summary>
	/// A URL string of the resource.
	/// </summary>
	[NotNull]
	[Description("A URL string of the resource.")]
	[DisplayName("URL String")]
	public string UrlString
	{
		get => _urlString;
		set
		{
			// A null URL string means the default one.
			string newValue = value ?? DefaultUrlString;
			if (newValue == _urlString)
				return;
			_urlString = newValue;
			OnPropertyChanged(nameof(UrlString));
		}
	}

	/// <summary>
	/// The URL of the resource, or <b>null</b> if the URL string is not a valid absolute URI.
	/// Setting a <b>null</b> URL gives the default URL string.
	/// </summary>
	[CanBeNull]
	[Browsable(false)]
	public Uri Url
	{
		get => Uri.TryCreate(_urlString, UriKind.Absolute, out Uri uri) ? uri : null;
		set => UrlString = value?.OriginalString;
	}

	/// <summary>
	/// A string that represents the resource descriptor or its relevant parts: the formatted alias when aliased,
	/// the URL string otherwise.
	/// </summary>
	[NotNull]
	[Browsable(false)]
	public virtual string DescriptorString
	{
		get => IsAliased ? AliasingUtilities.FormatAlias(AliasName) : UrlString;
		set
		{
			string descriptorString = value ?? "";
			if (AliasingUtilities.IsAlias(descriptorString))
				AliasName = AliasingUtilities.ParseAlias(descriptorString);
			else
			{
				AliasName = "";
				UrlString = descriptorString;
			}
		}
	}

	/// <summary>
	/// Name of the alias to be used in place of this object. Empty string if the object is not aliased.
	/// </summary>
	[NotNull]
	[DefaultValue("")]
	[DisplayName("Alias Name")]
	[RefreshProperties(RefreshProperties.All)]
	public string AliasName
	{
		get => _aliasName;
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			string oldAliasName = _aliasName;
			if (value == oldAliasName)
				return;
			_aliasName = value;
			// OnAlias runs only for a new non-empty alias, when IsAliased is already true.
			if (value.Length != 0)
				OnAlias(value);
			OnPropertyChanged(nameof(AliasName));
		}
	}

	/// <summary>
	/// Determines whether this object is aliased.
	/// </summary>
	[Browsable(false)]
	public bool IsAliased => _aliasName.Length != 0;

	/// <summary>
	/// Determines whether the resource descriptor is null, i.e. it has the default URL string and no alias.
	/// </summary>
	[Browsable(false)]
	public bool IsNull => !IsAliased && _urlString == DefaultUrlString;

	/// <summary>
	/// The scheme name of the URI, or <b>null</b> if there is none.
	/// </summary>
	[CanBeNull]
	public string Scheme
	{
		get
		{
			Uri url = Url;
			if (url is not null)
				return url.Scheme;
			// A URL string that is not a full URI (such as "opc.tcp:") can still start with a scheme.
			Match match = SchemeRegex.Match(_urlString);
			return match.Success ? match.Groups[1].Value : null;
		}
		set
		{
			if (!string.IsNullOrEmpty(value) && !Uri.CheckSchemeName(value))
				throw new ArgumentException($"The string \"{value}\" is not a valid URI scheme name.", nameof(value));
			UrlParts parts = GetParts();
			parts.Scheme = string.IsNullOrEmpty(value) ? null : value;
			SetParts(parts);
		}
	}

	/// <summary>
	/// A scheme name followed by a colon. An empty string if there is no scheme.
	/// </summary>
	[NotNull]
	public string Prefix
	{
		get
		{
			string scheme = Scheme;
			return string.IsNullOrEmpty(scheme) ? "" : scheme + ":";
		}
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			Scheme = value.EndsWith(":", StringComparison.Ordinal) ? value.Substring(0, value.Length - 1) : value;
		}
	}

	/// <summary>
	/// The Domain Name System (DNS) host name or IP address of a server.
	/// </summary>
	[CanBeNull]
	public string Host
	{
		get => GetParts().Host;
		set
		{
			UrlParts parts = GetParts();
			parts.Host = value;
			SetParts(parts);
		}
	}

	/// <summary>
	/// The port number of the URI; -1 when no port is given (the default port of the scheme applies).
	/// </summary>
	public int Port
	{
		get => GetParts().Port;
		set
		{
			if ((value < -1) || (value > 65535))
				throw new ArgumentOutOfRangeException(nameof(value), value, "The port number must be between -1 and 65535.");
			UrlParts parts = GetParts();
			parts.Port = value;
			SetParts(parts);
		}
	}

	/// <summary>
	/// An authority part of the resource URI (the host, and the port if given).
	/// </summary>
	[CanBeNull]
	public string Authority
	{
		get
		{
			UrlParts parts = GetParts();
			if (string.IsNullOrEmpty(parts.Host))
				return null;
			return (parts.Port >= 0) ? parts.Host + ":" + parts.Port.ToString(CultureInfo.InvariantCulture) : parts.Host;
		}
		set
		{
			UrlParts parts = GetParts();
			SplitAuthority(value, out parts.Host, out parts.Port);
			SetParts(parts);
		}
	}

	/// <summary>
	/// The path to the resource referenced by the URI.
	/// </summary>
	[CanBeNull]
	public string Path
	{
		get => GetParts().Path;
		set
		{
			UrlParts parts = GetParts();
			parts.Path = value;
			SetParts(parts);
		}
	}

	/// <summary>
	/// The query information included in the URI (with the leading question mark).
	/// </summary>
	[CanBeNull]
	public string Query
	{
		get => GetParts().Query;
		set
		{
			UrlParts parts = GetParts();
			parts.Query = value;
			SetParts(parts);
		}
	}

	/// <summary>
	/// The fragment portion of the URI (with the leading number sign).
	/// </summary>
	[CanBeNull]
	public string Fragment
	{
		get => GetParts().Fragment;
		set
		{
			UrlParts parts = GetParts();
			parts.Fragment = value;
			SetParts(parts);
		}
	}

	/// <summary>
	/// Gets the concatenated Path and Query properties.
	/// </summary>
	[CanBeNull]
	public string PathAndQuery
	{
		get
		{
			UrlParts parts = GetParts();
			if ((parts.Path is null) && (parts.Query is null))
				return null;
			return parts.Path + parts.Query;
		}
		set
		{
			UrlParts parts = GetParts();
			if (value is null)
			{
				parts.Path = null;
				parts.Query = null;
			}
			else
			{
				int index = value.IndexOf('?');
				parts.Path = (index < 0) ? value : value.Substring(0, index);
				parts.Query = (index < 0) ? null : value.Substring(index);
			}
			SetParts(parts);
		}
	}

	/// <summary>
	/// Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.
	/// </summary>
	[CanBeNull]
	public string SchemeAndAuthority
	{
		get
		{
			string scheme = Scheme;
			string authority = Authority;
			if ((scheme is null) && (authority is null))
				return null;
			return Prefix + ((authority is null) ? "" : "//" + authority);
		}
		set
		{
			UrlParts parts = GetParts();
			if (value is null)
			{
				parts.Scheme = null;
				parts.Host = null;
				parts.Port = -1;
			}
			else
			{
				Match match = SchemeRegex.Match(value);
				parts.Scheme = match.Success ? match.Groups[1].Value : null;
				string rest = match.Success ? value.Substring(match.Length) : value;
				SplitAuthority(rest.StartsWith("//", StringComparison.Ordinal) ? rest.Substring(2) : rest, out parts.Host, out parts.Port);
			}
			SetParts(parts);
		}
	}

	/// <summary>
	/// Gets the UserName and Password properties separated by a colon (:).
	/// </summary>
	[CanBeNull]
	public string UserInfo
	{
		get => GetParts().UserInfo;
		set
		{
			UrlParts parts = GetParts();
			parts.UserInfo = string.IsNullOrEmpty(value) ? null : value;
			SetParts(parts);
		}
	}

	/// <summary>
	/// The user name associated with the user that accesses the URI.
	/// </summary>
	[CanBeNull]
	public string UserName
	{
		get
		{
			string userInfo = UserInfo;
			if (userInfo is null)
				return null;
			int index = userInfo.IndexOf(':');
			return Uri.UnescapeDataString((index < 0) ? userInfo : userInfo.Substring(0, index));
		}
		set => UserInfo = JoinUserInfo(value, Password);
	}

	/// <summary>
	/// The password associated with the user that accesses the URI.
	/// </summary>
	[CanBeNull]
	public string Password
	{
		get
		{
			string userInfo = UserInfo;
			int index = userInfo?.IndexOf(':') ?? -1;
			return (index < 0) ? null : Uri.UnescapeDataString(userInfo.Substring(index + 1));
		}
		set => UserInfo = JoinUserInfo(UserName, value);
	}

	#endregion

	#region Overrides

	/// <inheritdoc />
	public override bool Equals(object obj)
	{
		if (ReferenceEquals(obj, null))
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		return (obj.GetType() == GetType()) && Equals((ResourceDescriptor)obj);
	}

	/// <inheritdoc />
	public override int GetHashCode()
	{
		unchecked
		{
			return (_urlString.GetHashCode() * 397) ^ _aliasName.GetHashCode();
		}
	}

	/// <inheritdoc />
	[NotNull]
	public override string ToString() => DescriptorString;

	/// <inheritdoc />
	public override object Clone()
	{
		var clone = (ResourceDescriptor)MemberwiseClone();
		// The clone starts with no subscribers of its own.
		clone.PropertyChanged = null;
		return clone;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance, typed as a resource descriptor.
	/// </summary>
	[NotNull]
	public ResourceDescriptor TypedClone() => (ResourceDescriptor)Clone();

	/// <inheritdoc />
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		// Key names must match those read in the serialization constructor.
		info.AddValue("UrlString", _urlString);
		info.AddValue("AliasName", _aliasName);
	}

	#endregion

	#region IStringListSerializable

	/// <summary>
	/// Reads the instance from a string list, taking the first item (a formatted alias, or the URL string).
	/// An empty list leaves the instance unchanged.
	/// </summary>
	public virtual void ReadStringList(IList<string> stringList)
	{
		Always.RequiresAllNotNull(stringList, nameof(stringList));
		if (stringList.Count == 0)
			return;
		string first = stringList.SafeFirst();
		if ((first is not null) && AliasingUtilities.IsAlias(first))
			AliasName = AliasingUtilities.ParseAlias(stringList.DeserializeNotNull());
		else
		{
			AliasName = "";
			UrlString = stringList.DeserializeNotNull("UrlString");
		}
	}

	/// <summary>
	/// Writes the instance to a string list: the formatted alias, or the URL string. A null descriptor that is
	/// the last thing written in the chain writes nothing.
	/// </summary>
	public virtual void WriteStringList(IList<string> stringList, bool isLast)
	{
		Always.RequiresAllNotNull(stringList, nameof(stringList));
		if (IsAliased)
		{
			stringList.Add(AliasingUtilities.FormatAlias(AliasName));
			return;
		}
		if (isLast && IsNull)
			return;
		// A URL string that looks like an alias would be read back as an alias, so it is refused.
		if (AliasingUtilities.IsAlias(_urlString))
			throw new NotSupportedSerializationException().SetErrorId("BriviNex.{6B0E3C2A}");
		stringList.Add(_urlString);
	}

	#endregion

	#region Protected

	/// <summary>
	/// Gets the initial scheme name used by this descriptor when it is constructed, or <b>null</b> if any scheme
	/// name is allowed to be specified.
	/// </summary>
	[CanBeNull]
	protected virtual string InitialScheme => null;

	/// <summary>
	/// Called when the descriptor becomes aliased. The aliased descriptor stands for the whole resource, so the
	/// URL string is reset to its default.
	/// </summary>
	/// <param name="aliasName">The new alias name.</param>
	protected virtual void OnAlias([NotNull] string aliasName)
	{
		Always.RequiresNotNull(aliasName, nameof(aliasName));
		UrlString = DefaultUrlString;
	}

	/// <summary>
	/// Raises the <see cref="PropertyChanged"/> event.
	/// </summary>
	protected virtual void OnPropertyChanged([CanBeNull] string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Determines whether the URL string and the alias name equal those of the other descriptor.
	/// </summary>
	protected bool Equals([NotNull] ResourceDescriptor other)
	{
		Always.RequiresNotNull(other, nameof(other));
		if (_urlString != other._urlString)
			return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(UrlString));
		if (_aliasName != other._aliasName)
			return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(AliasName));
		return true;
	}

	/// <inheritdoc />
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		base.ReadXmlElement(reader);
		// The elements are read in the order WriteXmlElement writes them; absent ones take their defaults.
		_aliasName = reader.ReadElementContentAsStringWithDefault("AliasName", XmlNs, "");
		_urlString = reader.ReadElementContentAsStringWithDefault("UrlString", XmlNs, DefaultUrlString);
	}

	/// <inheritdoc />
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		writer.WriteElementStringWithDefault("AliasName", XmlNs, _aliasName, "");
		writer.WriteElementStringWithDefault("UrlString", XmlNs, _urlString, DefaultUrlString);
	}

	#endregion

	#region Private

	private static readonly Regex SchemeRegex = new(@"^([A-Za-z][A-Za-z0-9+.\-]*):", RegexOptions.CultureInvariant);

	[NotNull]
	private string DefaultUrlString
	{
		get
		{
			string initialScheme = InitialScheme;
			return string.IsNullOrEmpty(initialScheme) ? "" : initialScheme + ":";
		}
	}

	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

	/// <summary>The parts of a URL, as read from the URL string.</summary>
	private struct UrlParts
	{
		public string Scheme;
		public string UserInfo;
		public string Host;
		public int Port;
		public string Path;
		public string Query;
		public string Fragment;
	}

	private UrlParts GetParts()
	{
		var parts = new UrlParts { Scheme = Scheme, Port = -1 };
		Uri url = Url;
		if (url is null)
			return parts;
		parts.UserInfo = (url.UserInfo.Length == 0) ? null : url.UserInfo;
		parts.Host = (url.Host.Length == 0) ? null : url.Host;
		parts.Port = (url.IsDefaultPort || (parts.Host is null)) ? -1 : url.Port;
		parts.Path = (url.AbsolutePath.Length == 0) ? null : url.AbsolutePath;
		parts.Query = (url.Query.Length == 0) ? null : url.Query;
		parts.Fragment = (url.Fragment.Length == 0) ? null : url.Fragment;
		return parts;
	}

	private void SetParts(UrlParts parts)
	{
		var builder = new StringBuilder();
		if (!string.IsNullOrEmpty(parts.Scheme))
			builder.Append(parts.Scheme).Append(':');
		bool hasAuthority = !string.IsNullOrEmpty(parts.Host) || !string.IsNullOrEmpty(parts.UserInfo);
		if (hasAuthority)
		{
			builder.Append("//");
			if (!string.IsNullOrEmpty(parts.UserInfo))
				builder.Append(parts.UserInfo).Append('@');
			builder.Append(parts.Host);
			// A port of -1 means no explicit port, and is left out.
			if (parts.Port >= 0)
				builder.Append(':').Append(parts.Port.ToString(CultureInfo.InvariantCulture));
		}
		if (!string.IsNullOrEmpty(parts.Path))
		{
			if (hasAuthority && !parts.Path.StartsWith("/", StringComparison.Ordinal))
				builder.Append('/');
			builder.Append(parts.Path);
		}
		if (!string.IsNullOrEmpty(parts.Query))
			builder.Append('?').Append(parts.Query.TrimStart('?'));
		if (!string.IsNullOrEmpty(parts.Fragment))
			builder.Append('#').Append(parts.Fragment.TrimStart('#'));
		UrlString = builder.ToString();
	}

	private static void SplitAuthority([CanBeNull] string authority, out string host, out int port)
	{
		host = null;
		port = -1;
		if (string.IsNullOrEmpty(authority))
			return;
		// A trailing ":digits" is the port; an IPv6 address in brackets keeps its own colons.
		int index = authority.LastIndexOf(':');
		if ((index > authority.LastIndexOf(']')) &&
			int.TryParse(authority.Substring(index + 1), NumberStyles.None, CultureInfo.InvariantCulture, out int parsedPort))
		{
			host = authority.Substring(0, index);
			port = parsedPort;
		}
		else
			host = authority;
	}

	[CanBeNull]
	private static string JoinUserInfo([CanBeNull] string userName, [CanBeNull] string password)
	{
		if (string.IsNullOrEmpty(userName) && string.IsNullOrEmpty(password))
			return null;
		string result = Uri.EscapeDataString(userName ?? "");
		return (password is null) ? result : result + ":" + Uri.EscapeDataString(password);
	}

	#endregion

	#region COM interfaces

	string _ResourceDescriptor.DisplayString => ToString();

	Type _ResourceDescriptor.GetType() => GetType();

	string _ResourceDescriptor.AliasName
	{
		get => AliasName;
		set => AliasName = value ?? "";
	}

	string _Aliasable.AliasName
	{
		get => AliasName;
		set => AliasName = value ?? "";
	}

	#endregion
}
