using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// Criteria for supplying a security certificate, from a file or from a PKI certificate store.
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[Guid("890FB4A9-F47F-4FAA-91F2-FC67D36978E4")]
[Description("Criteria for supplying a security certificate, from a file or from a PKI certificate store.")]
[DisplayName("Certificate Query")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class CertificateQuery : Parameters
{
	#region Construction

	/// <summary>
	/// Creates a query with no certificate source.
	/// </summary>
	public CertificateQuery()
	{
	}

	/// <summary>
	/// Creates a query for a certificate read from a file that is not protected by a password.
	/// </summary>
	/// <param name="fileName">The name of the certificate file.</param>
	public CertificateQuery([NotNull] string fileName)
		: this(fileName, "")
	{
	}

	/// <summary>
	/// Creates a query for a certificate read from a file.
	/// </summary>
	/// <param name="fileName">The name of the certificate file.</param>
	/// <param name="password">The password for the certificate file.</param>
	public CertificateQuery([NotNull] string fileName, [NotNull] string password)
	{
		Always.RequiresNotNull(fileName, nameof(fileName));
		Always.RequiresNotNull(password, nameof(password));

		_fileName = fileName;
		_password = password;
		_sourceTypes = CertificateSourceTypes.File;
	}

	/// <summary>
	/// Creates a query for a certificate obtained from a PKI certificate store.
	/// </summary>
	/// <param name="storeLocation">The location of the PKI certificate store.</param>
	/// <param name="storeName">The name of the PKI certificate store.</param>
	/// <param name="pkiFindType">The type of value that is searched for in the store.</param>
	/// <param name="findValue">The value that is searched for in the store.</param>
	public CertificateQuery(PkiStoreLocation storeLocation, PkiStoreName storeName, PkiFindType pkiFindType,
		[NotNull] string findValue)
	{
		Always.RequiresNotNull(findValue, nameof(findValue));

		_storeLocation = storeLocation;
		_storeName = storeName;
		_pkiFindType = pkiFindType;
		_findValue = findValue;
		_sourceTypes = CertificateSourceTypes.PkiStore;
	}

	/// <summary>
	/// Creates a query by copying another query.
	/// </summary>
	/// <param name="certificateQuery">The query to copy.</param>
	public CertificateQuery([NotNull] CertificateQuery certificateQuery)
		: base(Always.PassThroughNonNull(certificateQuery, nameof(certificateQuery)))
	{
		_sourceTypes = certificateQuery._sourceTypes;
		_fileName = certificateQuery._fileName;
		_password = certificateQuery._password;
		_storeLocation = certificateQuery._storeLocation;
		_storeName = certificateQuery._storeName;
		_pkiFindType = certificateQuery._pkiFindType;
		_findValue = certificateQuery._findValue;
	}

	/// <summary>
	/// Creates a query from serialized data.
	/// </summary>
	protected CertificateQuery([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		_sourceTypes = (CertificateSourceTypes)info.GetInt32("SourceTypes");
		_fileName = info.GetStringNotNull("FileName");
		_password = info.GetStringNotNull("Password");
		_storeLocation = (PkiStoreLocation)info.GetInt32("StoreLocation");
		_storeName = (PkiStoreName)info.GetInt32("StoreName");
		_pkiFindType = (PkiFindType)info.GetInt32("PkiFindType");
		_findValue = info.GetStringNotNull("FindValue");
	}

	#endregion

	#region Default values

	/// <summary>
	/// The default value of the <see cref="StoreLocation"/> property.
	/// </summary>
	public const PkiStoreLocation DefaultStoreLocation = PkiStoreLocation.CurrentUser;

	/// <summary>
	/// The default value of the <see cref="StoreName"/> property.
	/// </summary>
	public const PkiStoreName DefaultStoreName = PkiStoreName.My;

	/// <summary>
	/// The default value of the <see cref="PkiFindType"/> property.
	/// </summary>
	public const PkiFindType DefaultPkiFindType = PkiFindType.FindBySubjectName;

	#endregion

	#region Operators

	/// <summary>
	/// Determines whether two queries are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] CertificateQuery left, [CanBeNull] CertificateQuery right) => Equals(left, right);

	/// <summary>
	/// Determines whether two queries are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] CertificateQuery left, [CanBeNull] CertificateQuery right) => !Equals(left, right);

	#endregion

	#region Properties

	/// <summary>
	/// The sources the certificate is obtained from. With both sources, the file is tried first.
	/// </summary>
	[DefaultValue(CertificateSourceTypes.None)]
	[Description("The sources the certificate is obtained from.")]
	[DisplayName("Source Types")]
	public CertificateSourceTypes SourceTypes
	{
		get => _sourceTypes;
		set => _sourceTypes = value;
	}

	/// <summary>
	/// The name of the certificate file, used with the <see cref="CertificateSourceTypes.File"/> source.
	/// </summary>
	[DefaultValue("")]
	[Description("The name of the certificate file.")]
	[DisplayName("File Name")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string FileName
	{
		get => _fileName;
		set => _fileName = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// The password for the certificate file, used with the <see cref="CertificateSourceTypes.File"/> source.
	/// </summary>
	[DefaultValue("")]
	[Description("The password for the certificate file.")]
	[DisplayName("Password")]
	[PasswordPropertyText(true)]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string Password
	{
		get => _password;
		set => _password = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// The location of the PKI certificate store, used with the <see cref="CertificateSourceTypes.PkiStore"/> source.
	/// </summary>
	[DefaultValue(DefaultStoreLocation)]
	[Description("The location of the PKI certificate store.")]
	[DisplayName("Store Location")]
	public PkiStoreLocation StoreLocation
	{
		get => _storeLocation;
		set => _storeLocation = value;
	}

	/// <summary>
	/// The name of the PKI certificate store, used with the <see cref="CertificateSourceTypes.PkiStore"/> source.
	/// </summary>
	[DefaultValue(DefaultStoreName)]
	[Description("The name of the PKI certificate store.")]
	[DisplayName("Store Name")]
	public PkiStoreName StoreName
	{
		get => _storeName;
		set => _storeName = value;
	}

	/// <summary>
	/// The type of value that is searched for in the PKI certificate store.
	/// </summary>
	[DefaultValue(DefaultPkiFindType)]
	[Description("The type of value that is searched for in the PKI certificate store.")]
	[DisplayName("PKI Find Type")]
	public PkiFindType PkiFindType
	{
		get => _pkiFindType;
		set => _pkiFindType = value;
	}

	/// <summary>
	/// The value that is searched for in the PKI certificate store.
	/// </summary>
	[DefaultValue("")]
	[Description("The value that is searched for in the PKI certificate store.")]
	[DisplayName("Find Value")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public string FindValue
	{
		get => _findValue;
		set => _findValue = Always.PassThroughNonNull(value, nameof(value));
	}

	#endregion

	#region Static methods

	/// <summary>
	/// Obtains the certificate the query describes.
	/// </summary>
	/// <param name="certificateQuery">The query.</param>
	/// <returns>
	/// A successful result with the certificate, or a failed result with the exception that tells why the
	/// certificate could not be obtained.
	/// </returns>
	[NotNull]
	public static ValueResult<IPkiCertificate> GetCertificate([NotNull] CertificateQuery certificateQuery)
	{
		Always.RequiresNotNull(certificateQuery, nameof(certificateQuery));

		CertificateSourceTypes sourceTypes = certificateQuery.SourceTypes;
		if (sourceTypes == CertificateSourceTypes.None)
			return ValueResult.Failure<IPkiCertificate>(
				new InvalidOperationException("The certificate query does not specify any certificate source."));

		// With both sources, the store is asked only when the file does not give a certificate;
		// the failure of the last source tried is returned.
		ValueResult<IPkiCertificate> result = null;
		if ((sourceTypes & CertificateSourceTypes.File) != 0)
		{
			result = LoadFromFile(certificateQuery.FileName, certificateQuery.Password);
			if (result.Succeeded)
				return result;
		}
		if ((sourceTypes & CertificateSourceTypes.PkiStore) != 0)
			result = FindInStore(certificateQuery.StoreLocation, certificateQuery.StoreName,
				certificateQuery.PkiFindType, certificateQuery.FindValue);
		return result ?? ValueResult.Failure<IPkiCertificate>(
			new InvalidOperationException("The certificate query does not specify a known certificate source."));
	}

	/// <summary>
	/// Parses a query for a certificate in a PKI certificate store, given in the form
	/// <c>&lt;storeLocation&gt;\&lt;storeName&gt;?&lt;findType&gt;:&lt;string&gt;</c>, e.g. <c>CurrentUser\My?FindBySubjectName:CN=Client</c>.
	/// </summary>
	/// <param name="pkiStoreQuery">The string to parse.</param>
	/// <returns>The certificate query.</returns>
	/// <exception cref="FormatException">The string is not a valid PKI store query.</exception>
	[NotNull]
	public static CertificateQuery ParsePkiStoreQuery([NotNull] string pkiStoreQuery)
	{
		Always.RequiresNotNull(pkiStoreQuery, nameof(pkiStoreQuery));

		int backslashIndex = pkiStoreQuery.IndexOf('\\');
		int questionMarkIndex = (backslashIndex < 0) ? -1 : pkiStoreQuery.IndexOf('?', backslashIndex + 1);
		int colonIndex = (questionMarkIndex < 0) ? -1 : pkiStoreQuery.IndexOf(':', questionMarkIndex + 1);
		if (colonIndex < 0)
			throw new FormatException(
				$"The PKI store query \"{pkiStoreQuery}\" does not have the form <storeLocation>\\<storeName>?<findType>:<string>.");

		return new CertificateQuery(
			ParseEnum<PkiStoreLocation>(pkiStoreQuery.Substring(0, backslashIndex), "store location"),
			ParseEnum<PkiStoreName>(pkiStoreQuery.Substring(backslashIndex + 1, questionMarkIndex - backslashIndex - 1), "store name"),
			ParseEnum<PkiFindType>(pkiStoreQuery.Substring(questionMarkIndex + 1, colonIndex - questionMarkIndex - 1), "find type"),
			pkiStoreQuery.Substring(colonIndex + 1));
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
		return Equals((CertificateQuery)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ (int)_sourceTypes;
			hashCode = (hashCode * 397) ^ _fileName.GetHashCode();
			hashCode = (hashCode * 397) ^ (int)_storeLocation;
			hashCode = (hashCode * 397) ^ (int)_storeName;
			hashCode = (hashCode * 397) ^ (int)_pkiFindType;
			hashCode = (hashCode * 397) ^ _findValue.GetHashCode();
			return hashCode;
		}
	}

	/// <summary>
	/// Returns a string that represents the query. The password is never shown.
	/// </summary>
	public override string ToString()
	{
		var parts = new List<string>();
		if ((_sourceTypes & CertificateSourceTypes.File) != 0)
			parts.Add("File \"" + _fileName + "\"");
		if ((_sourceTypes & CertificateSourceTypes.PkiStore) != 0)
			parts.Add("PkiStore " + _storeLocation + "\\" + _storeName + "?" + _pkiFindType + ":" + _findValue);
		return (parts.Count == 0) ? "(none)" : string.Join(", ", parts);
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new CertificateQuery(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("SourceTypes", (int)_sourceTypes);
		info.AddValue("FileName", _fileName);
		info.AddValue("Password", _password);
		info.AddValue("StoreLocation", (int)_storeLocation);
		info.AddValue("StoreName", (int)_storeName);
		info.AddValue("PkiFindType", (int)_pkiFindType);
		info.AddValue("FindValue", _findValue);
	}

	/// <summary>
	/// Reads the XML elements of this class.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		SourceTypes = reader.ReadElementContentAsEnumWithDefault("SourceTypes", XmlNs, CertificateSourceTypes.None);
		FileName = reader.ReadElementContentAsStringWithDefault("FileName", XmlNs, "");
		Password = reader.ReadElementContentAsStringWithDefault("Password", XmlNs, "");
		StoreLocation = reader.ReadElementContentAsEnumWithDefault("StoreLocation", XmlNs, DefaultStoreLocation);
		StoreName = reader.ReadElementContentAsEnumWithDefault("StoreName", XmlNs, DefaultStoreName);
		PkiFindType = reader.ReadElementContentAsEnumWithDefault("PkiFindType", XmlNs, DefaultPkiFindType);
		FindValue = reader.ReadElementContentAsStringWithDefault("FindValue", XmlNs, "");
	}

	/// <summary>
	/// Writes the XML elements of this class.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.WriteElementStringAsEnumWithDefault("SourceTypes", XmlNs, SourceTypes, CertificateSourceTypes.None);
		writer.WriteElementStringWithDefault("FileName", XmlNs, FileName, "");
		writer.WriteElementStringWithDefault("Password", XmlNs, Password, "");
		writer.WriteElementStringAsEnumWithDefault("StoreLocation", XmlNs, StoreLocation, DefaultStoreLocation);
		writer.WriteElementStringAsEnumWithDefault("StoreName", XmlNs, StoreName, DefaultStoreName);
		writer.WriteElementStringAsEnumWithDefault("PkiFindType", XmlNs, PkiFindType, DefaultPkiFindType);
		writer.WriteElementStringWithDefault("FindValue", XmlNs, FindValue, "");
	}

	#endregion

	#region Protected and private

	/// <summary>
	/// Determines whether the specified query is equal to the current one.
	/// </summary>
	protected bool Equals([NotNull] CertificateQuery other)
	{
		Always.RequiresNotNull(other, nameof(other));

		return base.Equals(other)
			&& _sourceTypes == other._sourceTypes
			&& _fileName == other._fileName
			&& _password == other._password
			&& _storeLocation == other._storeLocation
			&& _storeName == other._storeName
			&& _pkiFindType == other._pkiFindType
			&& _findValue == other._findValue;
	}

	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

	[NotNull]
	private static ValueResult<IPkiCertificate> LoadFromFile([NotNull] string fileName, [NotNull] string password)
	{
		if (fileName.Length == 0)
			return ValueResult.Failure<IPkiCertificate>(
				new InvalidOperationException("The certificate query does not specify the name of the certificate file."));
		try
		{
			return ValueResult.Success<IPkiCertificate>(new PkiCertificate(fileName, password));
		}
		catch (CryptographicException exception)
		{
			return ValueResult.Failure<IPkiCertificate>(exception);
		}
		catch (IOException exception)
		{
			return ValueResult.Failure<IPkiCertificate>(exception);
		}
		catch (UnauthorizedAccessException exception)
		{
			return ValueResult.Failure<IPkiCertificate>(exception);
		}
	}

	[NotNull]
	private static ValueResult<IPkiCertificate> FindInStore(PkiStoreLocation storeLocation, PkiStoreName storeName,
		PkiFindType pkiFindType, [NotNull] string findValue)
	{
		// The Pki enumerations carry the same values as their X509 counterparts.
		var store = new X509Store((StoreName)storeName, (StoreLocation)storeLocation);
		try
		{
			store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
			X509Certificate2Collection found = store.Certificates.Find((X509FindType)pkiFindType, findValue, false);
			if (found.Count == 0)
				return ValueResult.Failure<IPkiCertificate>(new InvalidOperationException(
					$"No certificate was found in the PKI store {storeLocation}\\{storeName} by {pkiFindType} \"{findValue}\"."));
			return ValueResult.Success<IPkiCertificate>(new PkiCertificate(found[0]));
		}
		catch (CryptographicException exception)
		{
			return ValueResult.Failure<IPkiCertificate>(exception);
		}
		catch (SecurityException exception)
		{
			return ValueResult.Failure<IPkiCertificate>(exception);
		}
		finally
		{
			store.Close();
		}
	}

	private static TEnum ParseEnum<TEnum>([NotNull] string text, [NotNull] string what)
		where TEnum : struct
	{
		if (!Enum.TryParse(text.Trim(), true, out TEnum value) || !Enum.IsDefined(typeof(TEnum), value))
			throw new FormatException($"\"{text}\" is not a valid {what}.");
		return value;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CertificateSourceTypes _sourceTypes;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _fileName = "";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _password = "";

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PkiStoreLocation _storeLocation = DefaultStoreLocation;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PkiStoreName _storeName = DefaultStoreName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PkiFindType _pkiFindType = DefaultPkiFindType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _findValue = "";

	#endregion
}
