using BriviNex.EasyOpc.UA.OpcClient;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

// The standard browse names that the callers use. A standard browse name is a qualified name in the OPC UA
// namespace; its name is the member name (the encodings excepted, whose names contain a space).

public static partial class UABrowseNames
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyAddress = new(() => new UAQualifiedName(UANamespaces.UA, "Address"));

	/// <summary>
	/// Gets the standard browse name 'Address'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Address => LazyAddress.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ApplicationCertificateType => LazyApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyAuthenticationProfileUri = new(() => new UAQualifiedName(UANamespaces.UA, "AuthenticationProfileUri"));

	/// <summary>
	/// Gets the standard browse name 'AuthenticationProfileUri'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName AuthenticationProfileUri => LazyAuthenticationProfileUri.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyBaseDataType = new(() => new UAQualifiedName(UANamespaces.UA, "BaseDataType"));

	/// <summary>
	/// Gets the standard browse name 'BaseDataType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName BaseDataType => LazyBaseDataType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyBoolean = new(() => new UAQualifiedName(UANamespaces.UA, "Boolean"));

	/// <summary>
	/// Gets the standard browse name 'Boolean'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Boolean => LazyBoolean.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyByte = new(() => new UAQualifiedName(UANamespaces.UA, "Byte"));

	/// <summary>
	/// Gets the standard browse name 'Byte'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Byte => LazyByte.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyByteString = new(() => new UAQualifiedName(UANamespaces.UA, "ByteString"));

	/// <summary>
	/// Gets the standard browse name 'ByteString'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ByteString => LazyByteString.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyCertificateTypes = new(() => new UAQualifiedName(UANamespaces.UA, "CertificateTypes"));

	/// <summary>
	/// Gets the standard browse name 'CertificateTypes'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName CertificateTypes => LazyCertificateTypes.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyConfigurationVersion = new(() => new UAQualifiedName(UANamespaces.UA, "ConfigurationVersion"));

	/// <summary>
	/// Gets the standard browse name 'ConfigurationVersion'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ConfigurationVersion => LazyConfigurationVersion.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyConfiguredSize = new(() => new UAQualifiedName(UANamespaces.UA, "ConfiguredSize"));

	/// <summary>
	/// Gets the standard browse name 'ConfiguredSize'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ConfiguredSize => LazyConfiguredSize.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyConnectionProperties = new(() => new UAQualifiedName(UANamespaces.UA, "ConnectionProperties"));

	/// <summary>
	/// Gets the standard browse name 'ConnectionProperties'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ConnectionProperties => LazyConnectionProperties.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetClassId = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetClassId"));

	/// <summary>
	/// Gets the standard browse name 'DataSetClassId'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetClassId => LazyDataSetClassId.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetFieldContentMask = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetFieldContentMask"));

	/// <summary>
	/// Gets the standard browse name 'DataSetFieldContentMask'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetFieldContentMask => LazyDataSetFieldContentMask.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetMessageContentMask = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetMessageContentMask"));

	/// <summary>
	/// Gets the standard browse name 'DataSetMessageContentMask'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetMessageContentMask => LazyDataSetMessageContentMask.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetMetaData = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetMetaData"));

	/// <summary>
	/// Gets the standard browse name 'DataSetMetaData'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetMetaData => LazyDataSetMetaData.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetOffset = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetOffset"));

	/// <summary>
	/// Gets the standard browse name 'DataSetOffset'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetOffset => LazyDataSetOffset.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetOrdering = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetOrdering"));

	/// <summary>
	/// Gets the standard browse name 'DataSetOrdering'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetOrdering => LazyDataSetOrdering.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetWriterId = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetWriterId"));

	/// <summary>
	/// Gets the standard browse name 'DataSetWriterId'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetWriterId => LazyDataSetWriterId.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataSetWriterProperties = new(() => new UAQualifiedName(UANamespaces.UA, "DataSetWriterProperties"));

	/// <summary>
	/// Gets the standard browse name 'DataSetWriterProperties'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataSetWriterProperties => LazyDataSetWriterProperties.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDataValue = new(() => new UAQualifiedName(UANamespaces.UA, "DataValue"));

	/// <summary>
	/// Gets the standard browse name 'DataValue'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DataValue => LazyDataValue.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDateTime = new(() => new UAQualifiedName(UANamespaces.UA, "DateTime"));

	/// <summary>
	/// Gets the standard browse name 'DateTime'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DateTime => LazyDateTime.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDecimal = new(() => new UAQualifiedName(UANamespaces.UA, "Decimal"));

	/// <summary>
	/// Gets the standard browse name 'Decimal'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Decimal => LazyDecimal.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDefaultBinary = new(() => new UAQualifiedName(UANamespaces.UA, "Default Binary"));

	/// <summary>
	/// Gets the standard browse name 'Default Binary'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DefaultBinary => LazyDefaultBinary.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDefaultXml = new(() => new UAQualifiedName(UANamespaces.UA, "Default XML"));

	/// <summary>
	/// Gets the standard browse name 'Default XML'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DefaultXml => LazyDefaultXml.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDiagnosticInfo = new(() => new UAQualifiedName(UANamespaces.UA, "DiagnosticInfo"));

	/// <summary>
	/// Gets the standard browse name 'DiagnosticInfo'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DiagnosticInfo => LazyDiagnosticInfo.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDiscoveryAddress = new(() => new UAQualifiedName(UANamespaces.UA, "DiscoveryAddress"));

	/// <summary>
	/// Gets the standard browse name 'DiscoveryAddress'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName DiscoveryAddress => LazyDiscoveryAddress.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyDouble = new(() => new UAQualifiedName(UANamespaces.UA, "Double"));

	/// <summary>
	/// Gets the standard browse name 'Double'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Double => LazyDouble.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEccApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "EccApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'EccApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName EccApplicationCertificateType => LazyEccApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEccBrainpoolP256r1ApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "EccBrainpoolP256r1ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'EccBrainpoolP256r1ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName EccBrainpoolP256r1ApplicationCertificateType => LazyEccBrainpoolP256r1ApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEccBrainpoolP384r1ApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "EccBrainpoolP384r1ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'EccBrainpoolP384r1ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName EccBrainpoolP384r1ApplicationCertificateType => LazyEccBrainpoolP384r1ApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEccCurve25519ApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "EccCurve25519ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'EccCurve25519ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName EccCurve25519ApplicationCertificateType => LazyEccCurve25519ApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEccCurve448ApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "EccCurve448ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'EccCurve448ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName EccCurve448ApplicationCertificateType => LazyEccCurve448ApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEccNistP256ApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "EccNistP256ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'EccNistP256ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName EccNistP256ApplicationCertificateType => LazyEccNistP256ApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEccNistP384ApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "EccNistP384ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'EccNistP384ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName EccNistP384ApplicationCertificateType => LazyEccNistP384ApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyEnumeration = new(() => new UAQualifiedName(UANamespaces.UA, "Enumeration"));

	/// <summary>
	/// Gets the standard browse name 'Enumeration'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Enumeration => LazyEnumeration.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyExpandedNodeId = new(() => new UAQualifiedName(UANamespaces.UA, "ExpandedNodeId"));

	/// <summary>
	/// Gets the standard browse name 'ExpandedNodeId'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ExpandedNodeId => LazyExpandedNodeId.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyExtensionFields = new(() => new UAQualifiedName(UANamespaces.UA, "ExtensionFields"));

	/// <summary>
	/// Gets the standard browse name 'ExtensionFields'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ExtensionFields => LazyExtensionFields.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyFileSystem = new(() => new UAQualifiedName(UANamespaces.UA, "FileSystem"));

	/// <summary>
	/// Gets the standard browse name 'FileSystem'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName FileSystem => LazyFileSystem.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyFilter = new(() => new UAQualifiedName(UANamespaces.UA, "Filter"));

	/// <summary>
	/// Gets the standard browse name 'Filter'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Filter => LazyFilter.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyFloat = new(() => new UAQualifiedName(UANamespaces.UA, "Float"));

	/// <summary>
	/// Gets the standard browse name 'Float'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Float => LazyFloat.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyGetSecurityGroup = new(() => new UAQualifiedName(UANamespaces.UA, "GetSecurityGroup"));

	/// <summary>
	/// Gets the standard browse name 'GetSecurityGroup'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName GetSecurityGroup => LazyGetSecurityGroup.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyGroupProperties = new(() => new UAQualifiedName(UANamespaces.UA, "GroupProperties"));

	/// <summary>
	/// Gets the standard browse name 'GroupProperties'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName GroupProperties => LazyGroupProperties.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyGroupVersion = new(() => new UAQualifiedName(UANamespaces.UA, "GroupVersion"));

	/// <summary>
	/// Gets the standard browse name 'GroupVersion'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName GroupVersion => LazyGroupVersion.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyGuid = new(() => new UAQualifiedName(UANamespaces.UA, "Guid"));

	/// <summary>
	/// Gets the standard browse name 'Guid'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Guid => LazyGuid.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyHttpsCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "HttpsCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'HttpsCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName HttpsCertificateType => LazyHttpsCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyInt16 = new(() => new UAQualifiedName(UANamespaces.UA, "Int16"));

	/// <summary>
	/// Gets the standard browse name 'Int16'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Int16 => LazyInt16.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyInt32 = new(() => new UAQualifiedName(UANamespaces.UA, "Int32"));

	/// <summary>
	/// Gets the standard browse name 'Int32'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Int32 => LazyInt32.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyInt64 = new(() => new UAQualifiedName(UANamespaces.UA, "Int64"));

	/// <summary>
	/// Gets the standard browse name 'Int64'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Int64 => LazyInt64.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyInteger = new(() => new UAQualifiedName(UANamespaces.UA, "Integer"));

	/// <summary>
	/// Gets the standard browse name 'Integer'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Integer => LazyInteger.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyKeepAliveTime = new(() => new UAQualifiedName(UANamespaces.UA, "KeepAliveTime"));

	/// <summary>
	/// Gets the standard browse name 'KeepAliveTime'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName KeepAliveTime => LazyKeepAliveTime.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyKeyFrameCount = new(() => new UAQualifiedName(UANamespaces.UA, "KeyFrameCount"));

	/// <summary>
	/// Gets the standard browse name 'KeyFrameCount'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName KeyFrameCount => LazyKeyFrameCount.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyKeyLifetime = new(() => new UAQualifiedName(UANamespaces.UA, "KeyLifetime"));

	/// <summary>
	/// Gets the standard browse name 'KeyLifetime'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName KeyLifetime => LazyKeyLifetime.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyLocaleIds = new(() => new UAQualifiedName(UANamespaces.UA, "LocaleIds"));

	/// <summary>
	/// Gets the standard browse name 'LocaleIds'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName LocaleIds => LazyLocaleIds.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyLocalizedText = new(() => new UAQualifiedName(UANamespaces.UA, "LocalizedText"));

	/// <summary>
	/// Gets the standard browse name 'LocalizedText'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName LocalizedText => LazyLocalizedText.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMaxByteStringLength = new(() => new UAQualifiedName(UANamespaces.UA, "MaxByteStringLength"));

	/// <summary>
	/// Gets the standard browse name 'MaxByteStringLength'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MaxByteStringLength => LazyMaxByteStringLength.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMaxFutureKeyCount = new(() => new UAQualifiedName(UANamespaces.UA, "MaxFutureKeyCount"));

	/// <summary>
	/// Gets the standard browse name 'MaxFutureKeyCount'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MaxFutureKeyCount => LazyMaxFutureKeyCount.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMaxNetworkMessageSize = new(() => new UAQualifiedName(UANamespaces.UA, "MaxNetworkMessageSize"));

	/// <summary>
	/// Gets the standard browse name 'MaxNetworkMessageSize'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MaxNetworkMessageSize => LazyMaxNetworkMessageSize.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMaxPastKeyCount = new(() => new UAQualifiedName(UANamespaces.UA, "MaxPastKeyCount"));

	/// <summary>
	/// Gets the standard browse name 'MaxPastKeyCount'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MaxPastKeyCount => LazyMaxPastKeyCount.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMessageRepeatCount = new(() => new UAQualifiedName(UANamespaces.UA, "MessageRepeatCount"));

	/// <summary>
	/// Gets the standard browse name 'MessageRepeatCount'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MessageRepeatCount => LazyMessageRepeatCount.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMessageRepeatDelay = new(() => new UAQualifiedName(UANamespaces.UA, "MessageRepeatDelay"));

	/// <summary>
	/// Gets the standard browse name 'MessageRepeatDelay'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MessageRepeatDelay => LazyMessageRepeatDelay.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMessageSettings = new(() => new UAQualifiedName(UANamespaces.UA, "MessageSettings"));

	/// <summary>
	/// Gets the standard browse name 'MessageSettings'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MessageSettings => LazyMessageSettings.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMetaDataQueueName = new(() => new UAQualifiedName(UANamespaces.UA, "MetaDataQueueName"));

	/// <summary>
	/// Gets the standard browse name 'MetaDataQueueName'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MetaDataQueueName => LazyMetaDataQueueName.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMetaDataUpdateTime = new(() => new UAQualifiedName(UANamespaces.UA, "MetaDataUpdateTime"));

	/// <summary>
	/// Gets the standard browse name 'MetaDataUpdateTime'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MetaDataUpdateTime => LazyMetaDataUpdateTime.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyMimeType = new(() => new UAQualifiedName(UANamespaces.UA, "MimeType"));

	/// <summary>
	/// Gets the standard browse name 'MimeType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName MimeType => LazyMimeType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyNetworkInterface = new(() => new UAQualifiedName(UANamespaces.UA, "NetworkInterface"));

	/// <summary>
	/// Gets the standard browse name 'NetworkInterface'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName NetworkInterface => LazyNetworkInterface.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyNetworkMessageContentMask = new(() => new UAQualifiedName(UANamespaces.UA, "NetworkMessageContentMask"));

	/// <summary>
	/// Gets the standard browse name 'NetworkMessageContentMask'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName NetworkMessageContentMask => LazyNetworkMessageContentMask.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyNetworkMessageNumber = new(() => new UAQualifiedName(UANamespaces.UA, "NetworkMessageNumber"));

	/// <summary>
	/// Gets the standard browse name 'NetworkMessageNumber'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName NetworkMessageNumber => LazyNetworkMessageNumber.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyNodeId = new(() => new UAQualifiedName(UANamespaces.UA, "NodeId"));

	/// <summary>
	/// Gets the standard browse name 'NodeId'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName NodeId => LazyNodeId.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyNumber = new(() => new UAQualifiedName(UANamespaces.UA, "Number"));

	/// <summary>
	/// Gets the standard browse name 'Number'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Number => LazyNumber.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyObjectsFolder = new(() => new UAQualifiedName(UANamespaces.UA, "ObjectsFolder"));

	/// <summary>
	/// Gets the standard browse name 'ObjectsFolder'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ObjectsFolder => LazyObjectsFolder.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyOpenCount = new(() => new UAQualifiedName(UANamespaces.UA, "OpenCount"));

	/// <summary>
	/// Gets the standard browse name 'OpenCount'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName OpenCount => LazyOpenCount.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyOptionSetValues = new(() => new UAQualifiedName(UANamespaces.UA, "OptionSetValues"));

	/// <summary>
	/// Gets the standard browse name 'OptionSetValues'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName OptionSetValues => LazyOptionSetValues.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyPriority = new(() => new UAQualifiedName(UANamespaces.UA, "Priority"));

	/// <summary>
	/// Gets the standard browse name 'Priority'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Priority => LazyPriority.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyPublishedData = new(() => new UAQualifiedName(UANamespaces.UA, "PublishedData"));

	/// <summary>
	/// Gets the standard browse name 'PublishedData'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName PublishedData => LazyPublishedData.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyPublishedDataSets = new(() => new UAQualifiedName(UANamespaces.UA, "PublishedDataSets"));

	/// <summary>
	/// Gets the standard browse name 'PublishedDataSets'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName PublishedDataSets => LazyPublishedDataSets.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyPublisherId = new(() => new UAQualifiedName(UANamespaces.UA, "PublisherId"));

	/// <summary>
	/// Gets the standard browse name 'PublisherId'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName PublisherId => LazyPublisherId.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyPublishingInterval = new(() => new UAQualifiedName(UANamespaces.UA, "PublishingInterval"));

	/// <summary>
	/// Gets the standard browse name 'PublishingInterval'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName PublishingInterval => LazyPublishingInterval.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyPublishingOffset = new(() => new UAQualifiedName(UANamespaces.UA, "PublishingOffset"));

	/// <summary>
	/// Gets the standard browse name 'PublishingOffset'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName PublishingOffset => LazyPublishingOffset.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyQualifiedName = new(() => new UAQualifiedName(UANamespaces.UA, "QualifiedName"));

	/// <summary>
	/// Gets the standard browse name 'QualifiedName'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName QualifiedName => LazyQualifiedName.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyQueueName = new(() => new UAQualifiedName(UANamespaces.UA, "QueueName"));

	/// <summary>
	/// Gets the standard browse name 'QueueName'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName QueueName => LazyQueueName.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyRequestedDeliveryGuarantee = new(() => new UAQualifiedName(UANamespaces.UA, "RequestedDeliveryGuarantee"));

	/// <summary>
	/// Gets the standard browse name 'RequestedDeliveryGuarantee'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName RequestedDeliveryGuarantee => LazyRequestedDeliveryGuarantee.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyResourceUri = new(() => new UAQualifiedName(UANamespaces.UA, "ResourceUri"));

	/// <summary>
	/// Gets the standard browse name 'ResourceUri'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName ResourceUri => LazyResourceUri.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyRsaMinApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "RsaMinApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'RsaMinApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName RsaMinApplicationCertificateType => LazyRsaMinApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyRsaSha256ApplicationCertificateType = new(() => new UAQualifiedName(UANamespaces.UA, "RsaSha256ApplicationCertificateType"));

	/// <summary>
	/// Gets the standard browse name 'RsaSha256ApplicationCertificateType'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName RsaSha256ApplicationCertificateType => LazyRsaSha256ApplicationCertificateType.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySByte = new(() => new UAQualifiedName(UANamespaces.UA, "SByte"));

	/// <summary>
	/// Gets the standard browse name 'SByte'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SByte => LazySByte.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySamplingOffset = new(() => new UAQualifiedName(UANamespaces.UA, "SamplingOffset"));

	/// <summary>
	/// Gets the standard browse name 'SamplingOffset'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SamplingOffset => LazySamplingOffset.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySecurityGroupId = new(() => new UAQualifiedName(UANamespaces.UA, "SecurityGroupId"));

	/// <summary>
	/// Gets the standard browse name 'SecurityGroupId'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SecurityGroupId => LazySecurityGroupId.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySecurityKeyServices = new(() => new UAQualifiedName(UANamespaces.UA, "SecurityKeyServices"));

	/// <summary>
	/// Gets the standard browse name 'SecurityKeyServices'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SecurityKeyServices => LazySecurityKeyServices.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySecurityMode = new(() => new UAQualifiedName(UANamespaces.UA, "SecurityMode"));

	/// <summary>
	/// Gets the standard browse name 'SecurityMode'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SecurityMode => LazySecurityMode.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySecurityPolicyUri = new(() => new UAQualifiedName(UANamespaces.UA, "SecurityPolicyUri"));

	/// <summary>
	/// Gets the standard browse name 'SecurityPolicyUri'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SecurityPolicyUri => LazySecurityPolicyUri.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySelectedFields = new(() => new UAQualifiedName(UANamespaces.UA, "SelectedFields"));

	/// <summary>
	/// Gets the standard browse name 'SelectedFields'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SelectedFields => LazySelectedFields.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySize = new(() => new UAQualifiedName(UANamespaces.UA, "Size"));

	/// <summary>
	/// Gets the standard browse name 'Size'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Size => LazySize.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyState = new(() => new UAQualifiedName(UANamespaces.UA, "State"));

	/// <summary>
	/// Gets the standard browse name 'State'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName State => LazyState.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyStatus = new(() => new UAQualifiedName(UANamespaces.UA, "Status"));

	/// <summary>
	/// Gets the standard browse name 'Status'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Status => LazyStatus.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyStatusCode = new(() => new UAQualifiedName(UANamespaces.UA, "StatusCode"));

	/// <summary>
	/// Gets the standard browse name 'StatusCode'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName StatusCode => LazyStatusCode.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyString = new(() => new UAQualifiedName(UANamespaces.UA, "String"));

	/// <summary>
	/// Gets the standard browse name 'String'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName String => LazyString.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazySupportedTransportProfiles = new(() => new UAQualifiedName(UANamespaces.UA, "SupportedTransportProfiles"));

	/// <summary>
	/// Gets the standard browse name 'SupportedTransportProfiles'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName SupportedTransportProfiles => LazySupportedTransportProfiles.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyTransportProfileUri = new(() => new UAQualifiedName(UANamespaces.UA, "TransportProfileUri"));

	/// <summary>
	/// Gets the standard browse name 'TransportProfileUri'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName TransportProfileUri => LazyTransportProfileUri.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyTransportSettings = new(() => new UAQualifiedName(UANamespaces.UA, "TransportSettings"));

	/// <summary>
	/// Gets the standard browse name 'TransportSettings'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName TransportSettings => LazyTransportSettings.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyUInt16 = new(() => new UAQualifiedName(UANamespaces.UA, "UInt16"));

	/// <summary>
	/// Gets the standard browse name 'UInt16'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName UInt16 => LazyUInt16.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyUInt32 = new(() => new UAQualifiedName(UANamespaces.UA, "UInt32"));

	/// <summary>
	/// Gets the standard browse name 'UInt32'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName UInt32 => LazyUInt32.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyUInt64 = new(() => new UAQualifiedName(UANamespaces.UA, "UInt64"));

	/// <summary>
	/// Gets the standard browse name 'UInt64'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName UInt64 => LazyUInt64.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyUInteger = new(() => new UAQualifiedName(UANamespaces.UA, "UInteger"));

	/// <summary>
	/// Gets the standard browse name 'UInteger'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName UInteger => LazyUInteger.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyUrl = new(() => new UAQualifiedName(UANamespaces.UA, "Url"));

	/// <summary>
	/// Gets the standard browse name 'Url'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Url => LazyUrl.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyUserWritable = new(() => new UAQualifiedName(UANamespaces.UA, "UserWritable"));

	/// <summary>
	/// Gets the standard browse name 'UserWritable'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName UserWritable => LazyUserWritable.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyWritable = new(() => new UAQualifiedName(UANamespaces.UA, "Writable"));

	/// <summary>
	/// Gets the standard browse name 'Writable'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName Writable => LazyWritable.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyWriterGroupId = new(() => new UAQualifiedName(UANamespaces.UA, "WriterGroupId"));

	/// <summary>
	/// Gets the standard browse name 'WriterGroupId'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName WriterGroupId => LazyWriterGroupId.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly Lazy<UAQualifiedName> LazyXmlElement = new(() => new UAQualifiedName(UANamespaces.UA, "XmlElement"));

	/// <summary>
	/// Gets the standard browse name 'XmlElement'.
	/// </summary>
	[NotNull]
	public static UAQualifiedName XmlElement => LazyXmlElement.Value;
}
