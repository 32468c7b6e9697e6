using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{

/// <summary>
/// Provides static object representing OPC UA data type nodes that are defined in OPC Specification,
/// e.g. <c>Structure</c>, <c>Duration</c>.
/// </summary>
public static partial class UADataTypeIds
{
    /// <summary>Structure that describes an alias name.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing the <c>AliasNameDataType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AliasNameDataType => LazyAliasNameDataType.Value;

    /// <summary>Mask for matching the <see cref="PasswordOptionsMask"/> bits in simple fields.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=12925; PasswordOptionsMask</c> node.
    /// </value>
    [NotNull]
    public static UANodeId PasswordOptionsMask => LazyPasswordOptionsMask.Value;

    /// <summary>Bit mask that identifies the user configuration options supported by the server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=12926; UserConfigurationMask</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// This is a bit mask where
    /// </para>
    /// <list type="bullet">
    /// <item>
    /// <c>0: the server supports the SetPassword method.</c>
    /// </item>
    /// <item>
    /// <c>1: the server supports modification of the CurrentPasswordOptions.</c>
    /// </item>
    /// <item>
    /// <c>2: the server supports modification of the UserRoles property.</c>
    /// </item>
    /// </list>
    /// </remarks>
    [NotNull]
    public static UANodeId UserConfigurationMask => LazyUserConfigurationMask.Value;

    /// <summary>Information provided for each user when accessing the UserManagement Object.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=12928; UserManagementDataType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId UserManagementDataType => LazyUserManagementDataType.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> which contain an encoded ticket.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=13491; EncodedTicket</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EncodedTicket => LazyEncodedTicket.Value;

    /// <summary>Enumeration that defines possible operating modes for an Ethernet Interface, such as Full or Half Duplex.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=14666; Duplex</c> node.
    /// </value>
    [NotNull]
    public static UANodeId Duplex => LazyDuplex.Value;

    /// <summary>Structure that defines an InterfaceAdminStatus.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=14667; InterfaceAdminStatus</c> node.
    /// </value>
    [NotNull]
    public static UANodeId InterfaceAdminStatus => LazyInterfaceAdminStatus.Value;

    /// <summary>Structure that defines an InterfaceOperStatus.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=14670; InterfaceOperStatus</c> node.
    /// </value>
    [NotNull]
    public static UANodeId InterfaceOperStatus => LazyInterfaceOperStatus.Value;

    /// <summary>Enumeration that indicates the status of parameters during negotiation between Talker and Listener.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=14994; NegotiationStatus</c> node.
    /// </value>
    [NotNull]
    public static UANodeId NegotiationStatus => LazyNegotiationStatus.Value;

    /// <summary>Enumeration that defines Talker/Listener failure codes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=16856; TsnFailureCode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId TsnFailureCode => LazyTsnFailureCode.Value;

    /// <summary>Structure that identifies the current state of the reservation.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17046; TsnStreamState</c> node.
    /// </value>
    [NotNull]
    public static UANodeId TsnStreamState => LazyTsnStreamState.Value;

    /// <summary>Enumeration that defines the TSN TalkerStatus.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17247; TsnTalkerStatus</c> node.
    /// </value>
    [NotNull]
    public static UANodeId TsnTalkerStatus => LazyTsnTalkerStatus.Value;

    /// <summary>Enumeration that defines the TSN ListenerStatus.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17249; TsnListenerStatus</c> node.
    /// </value>
    [NotNull]
    public static UANodeId TsnListenerStatus => LazyTsnListenerStatus.Value;

    /// <summary>DataType that indicates how the ChassisId is encoded.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17459; ChassisIdSubtype</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ChassisIdSubtype => LazyChassisIdSubtype.Value;

    /// <summary>DataType that indicates how the PortId is encoded.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17461; PortIdSubtype</c> node.
    /// </value>
    [NotNull]
    public static UANodeId PortIdSubtype => LazyPortIdSubtype.Value;

    /// <summary>DataType that indicates how the interface number contained in the Management Address record is encoded.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17473; ManAddrIfSubtype</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ManAddrIfSubtype => LazyManAddrIfSubtype.Value;

    /// <summary>Structure that represents the PriorityMap for each available priority.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17784; PriorityMappingEntryType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId PriorityMappingEntryType => LazyPriorityMappingEntryType.Value;

    /// <summary>Additional port information for a specific LLDP Management Address instance.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=18063; LldpManagementAddressTxPortType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LldpManagementAddressTxPortType => LazyLldpManagementAddressTxPortType.Value;

    /// <summary>Structure that describes the MAC address TLV format.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=18362; LldpManagementAddressType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LldpManagementAddressType => LazyLldpManagementAddressType.Value;

    /// <summary>DataType that indicates the LLDP TLV type of the additional information contained in the LLDP information string.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=18699; LldpTlvType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LldpTlvType => LazyLldpTlvType.Value;

    /// <summary>Bit mask identifying LLDP system capabilities.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=18759; LldpSystemCapabilitiesMap</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LldpSystemCapabilitiesMap => LazyLldpSystemCapabilitiesMap.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> that describes a reference.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=19180; ReferenceDescriptionDataType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ReferenceDescriptionDataType => LazyReferenceDescriptionDataType.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> that defines a reference list entry of the ReferenceList in a sessionless invocation of service.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=19181; ReferenceListEntryDataType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ReferenceListEntryDataType => LazyReferenceListEntryDataType.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> that defines a single log record entry of log.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=19894; LogRecord</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LogRecord => LazyLogRecord.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> that contains a list of log records.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=19895; LogRecordsDataType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LogRecordsDataType => LazyLogRecordsDataType.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> that defines a trace point in the Client and/or Server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=19898; SpanContextDataType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId SpanContextDataType => LazySpanContextDataType.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> that defines a name-value pair.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=19899; NameValuePair</c> node.
    /// </value>
    [NotNull]
    public static UANodeId NameValuePair => LazyNameValuePair.Value;

    /// <summary><see cref="UADataTypeIds.Structure"/> that defines a trace context.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=19974; TraceContextDataType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId TraceContextDataType => LazyTraceContextDataType.Value;

    /// <summary>Bit mask specifying valid fields of the LogRecord.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=25148; LogRecordMask</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LogRecordMask => LazyLogRecordMask.Value;

    /// <summary>The type of identifier used in a node ID.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=256; IdType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId IdType => LazyIdType.Value;

    /// <summary>A mask that specifies the node classes of interest.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=257; NodeClass</c> node.
    /// </value>
    [NotNull]
    public static UANodeId NodeClass => LazyNodeClass.Value;

    /// <summary>Permissions applicable for a given Role.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=262; PermissionType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId PermissionType => LazyPermissionType.Value;

    /// <summary>Types of access allowed for the value attribute of a node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=11886; AccessLevelType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AccessLevelType => LazyAccessLevelType.Value;

    /// <summary>Extended types of access allowed for the value attribute of a node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=11887; AccessLevelExType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AccessLevelExType => LazyAccessLevelExType.Value;

    /// <summary>The types of event notifier.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=11890; EventNotifierType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EventNotifierType => LazyEventNotifierType.Value;

    /// <summary>Types of restrictions for accessing the value attribute of a node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=15000; AccessRestrictionType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AccessRestrictionType => LazyAccessRestrictionType.Value;

    /// <summary>The permissions applicable for a given role.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=16004; RolePermissionType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RolePermissionType => LazyRolePermissionType.Value;

    /// <summary>Defines a non-abstract DataType.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=102; DataTypeDefinition</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DataTypeDefinition => LazyDataTypeDefinition.Value;

    /// <summary>The types of structured DataType.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=101; StructureType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId StructureType => LazyStructureType.Value;

    /// <summary>Defines a field of a structured DataType.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=104; StructureField</c> node.
    /// </value>
    [NotNull]
    public static UANodeId StructureField => LazyStructureField.Value;

    /// <summary>Defines a structured DataType.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=99; StructureDefinition</c> node.
    /// </value>
    [NotNull]
    public static UANodeId StructureDefinition => LazyStructureDefinition.Value;

    /// <summary>Defines an enumerated DataType.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=7594; EnumDefinition</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EnumDefinition => LazyEnumDefinition.Value;

    /// <summary>Common attributes of all node classes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=263; Node</c> node.
    /// </value>
    [NotNull]
    public static UANodeId Node => LazyNode.Value;

    /// <summary>Common attributes of all instance node classes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=264; InstanceNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId InstanceNode => LazyInstanceNode.Value;

    /// <summary>Common attributes of all type node classes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=265; TypeNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId TypeNode => LazyTypeNode.Value;

    /// <summary>Common attributes of object node class.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=266; ObjectNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ObjectNode => LazyObjectNode.Value;

    /// <summary>Common attributes of object type node class.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=269; ObjectTypeNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ObjectTypeNode => LazyObjectTypeNode.Value;

    /// <summary>Common attributes of variable node class.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=273; VariableNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId VariableNode => LazyVariableNode.Value;

    /// <summary>Common attributes of variable type node class.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=278; VariableTypeNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId VariableTypeNode => LazyVariableTypeNode.Value;

    /// <summary>Reference type node class attributes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=279; ReferenceTypeNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ReferenceTypeNode => LazyReferenceTypeNode.Value;

    /// <summary>Method node class attributes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=282; MethodNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId MethodNode => LazyMethodNode.Value;

    /// <summary>View node class attributes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=283; ViewNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ViewNode => LazyViewNode.Value;

    /// <summary>Data type node class attributes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=284; DataTypeNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DataTypeNode => LazyDataTypeNode.Value;

    /// <summary>Reference describes a reference between two nodes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=285; ReferenceNode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ReferenceNode => LazyReferenceNode.Value;

    /// <summary>Argument of a method.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=296; Argument</c> node.
    /// </value>
    [NotNull]
    public static UANodeId Argument => LazyArgument.Value;

    /// <summary>A value that has an enumerated DataType and an associated string that is suitable for display to a user.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=7596; EnumValueType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EnumValueType => LazyEnumValueType.Value;

    /// <summary>A possible value for an enumerated DataType and an associated string that is suitable for display to a user.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=98; EnumField</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EnumField => LazyEnumField.Value;

    /// <summary>A named value with an Int64 value where each bit represents an option.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=17550; OptionSet</c> node.
    /// </value>
    [NotNull]
    public static UANodeId OptionSet => LazyOptionSet.Value;

    /// <summary>The types of String that are restricted on the valid characters it may contain.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=12744; NormalizedString</c> node.
    /// </value>
    /// <remarks>
    /// The valid characters may vary based on the locale of the server.
    /// If the server uses a different locale than the client, some trimming or substitution may occur.
    /// </remarks>
    [NotNull]
    public static UANodeId NormalizedString => LazyNormalizedString.Value;

    /// <summary>The string representation of a <see cref="UADataTypeIds.Double"/>.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=12751; DecimalString</c> node.
    /// </value>
    /// <remarks>
    /// The formatting of the <see cref="UADataTypeIds.DecimalString"/> determines how the <see cref="UADataTypeIds.Double"/> is converted to a string.
    /// </remarks>
    [NotNull]
    public static UANodeId DecimalString => LazyDecimalString.Value;

    /// <summary>
    /// A duration expressed in a human-readable string format.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object representing <c>ns=0; i=12752; DurationString</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// The format is
    /// </para>
    /// <code>[day.]hh:mm:ss[.n-s]</code>
    /// <code>
    /// where:
    ///   [day.]    is an optional day separated by a period;
    ///   hh        is the hour ranging from 0-23;
    ///   mm        is the minute ranging from 0-59;
    ///   ss        is the second ranging from 0-59;
    ///   [.n-s]    is an optional period of up to 2 digits of seconds.
    /// </code>
    /// <para>
    /// The format may only contain numbers and the period and colon.
    /// </para>
    /// <para>
    /// The value must be allowed by the server to be reversible to a <see cref="UADataTypeIds.Duration"/> (e.g. hours is limited to 0-23).
    /// </para>
    /// </remarks>
    [NotNull]
    public static UANodeId DurationString => LazyDurationString.Value;

    /// <summary>
    /// A time value expressed in a human-readable string format.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12753; TimeString</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// The format is
    /// </para>
    /// <code>hh:mm:ss</code>
    /// <code>
    /// where:
    ///    hh is the hour ranging from 0-23;
    ///    mm is the minute ranging from 0-59;
    ///    ss is the second ranging from 0-59.
    /// </code>
    /// <para>
    /// The format may only contain numbers and the colon.
    /// </para>
    /// </remarks>
    [NotNull]
    public static UANodeId TimeString => LazyTimeString.Value;

    /// <summary>
    /// A date expressed in a human-readable string format.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12754; DateString</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// The format must match the full-date specification of ISO 8601, that is,
    /// </para>
    /// <code>CCYY-MM-DD</code>
    /// <code>
    /// where:
    ///    CC is the century,
    ///    YY is the decade and year,
    ///    between '-' signs are literal,
    ///    MM is the month number,
    ///    DD is the day number.
    /// </code>
    /// </remarks>
    [NotNull]
    public static UANodeId DateString => LazyDateString.Value;

    /// <summary>
    /// A period of time measured in milliseconds.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=290; Duration</c> node.
    /// </value>
    [NotNull]
    public static UANodeId Duration => LazyDuration.Value;

    /// <summary>
    /// A time value measured in ticks since Jan 1, 1601.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=294; UtcTime</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// Zero represents the earliest time supported by this data type and 9223372036854775807 represents the latest time.
    /// </para>
    /// <para>
    /// If a client provides a <see cref="UADataTypeIds.UtcTime"/> outside the range supported by the server,
    /// the server returns <c>Bad_OutOfRange</c> in the operation-level result indicating that an earliest or latest value was provided instead.
    /// </para>
    /// <para>
    /// Timestamps read by the client and calculated by the server will be within the supported range of the server.
    /// If the device providing the <see cref="UADataTypeIds.UtcTime"/> value cannot provide a ticks value corresponding to an actual
    /// date and time the server shall set the value to the earliest or latest value supported.
    /// </para>
    /// </remarks>
    [NotNull]
    public static UANodeId UtcTime => LazyUtcTime.Value;

    /// <summary>
    /// An identifier for a user locale.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=295; LocaleId</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// The identifier consists of two parts – a language code and a country/region code.
    /// The language code is defined by ISO 639-1.
    /// The country/region code is defined by 3166-1.
    /// </para>
    /// <para>
    /// The aggregated string consists of 5 characters – a 2 character lowercase language identifier,
    /// a hyphen, and a 2 character uppercase country/region identifier.
    /// </para>
    /// </remarks>
    [NotNull]
    public static UANodeId LocaleId => LazyLocaleId.Value;

    /// <summary>
    /// A time zone defined as an offset from UTC.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=8912; TimeZoneDataType</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// The offset is a signed integer representing the number of minutes which should be added to UTC
    /// to get the local time and also a boolean yes/no value indicating whether daylight saving time is in use.
    /// </para>
    /// <para>
    /// The equation for converting UTC to local time is:
    /// </para>
    /// <code>LocalTime = UTC + offset + (daylightSavingInOffset ? 60 : 0)</code>
    /// </remarks>
    [NotNull]
    public static UANodeId TimeZoneDataType => LazyTimeZoneDataType.Value;

    /// <summary>An index into an array.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=288; Index</c> node.
    /// </value>
    [NotNull]
    public static UANodeId Index => LazyIndex.Value;

    /// <summary>An integer ID.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=7614; IntegerId</c> node.
    /// </value>
    [NotNull]
    public static UANodeId IntegerId => LazyIntegerId.Value;

    /// <summary>Describes the role of an application.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=307; ApplicationType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ApplicationType => LazyApplicationType.Value;

    /// <summary>A description for an application instance.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=308; ApplicationDescription</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ApplicationDescription => LazyApplicationDescription.Value;

    /// <summary>Common parameters for all requests submitted on a session.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=391; RequestHeader</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RequestHeader => LazyRequestHeader.Value;

    /// <summary>Common parameters for all responses submitted on a session.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=394; ResponseHeader</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ResponseHeader => LazyResponseHeader.Value;

    /// <summary>
    /// The version time for a node contained in the UA server AddressSpace.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=11174; VersionTime</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// Once the UA server is running, the value of each <see cref="VersionTime"/> increases monotonically.
    /// This is the case even if the object or variable node is deleted.
    /// If the UA server is shut down and restarted, the value may be reset.
    /// </para>
    /// <para>
    /// This allows UA clients to determine if they may have missed any changes to the UA server address space.
    /// The UA client would read this value when it was connected to the UA server.
    /// It would then monitor changes to this value to determine if reconnection is required to update its cached data.
    /// </para>
    /// </remarks>
    [NotNull]
    public static UANodeId VersionTime => LazyVersionTime.Value;

    /// <summary>
    /// A result returned by the Server for service call or operation (method or node manager).
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=395; ServiceFault</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// It indicates that there was some system-level or transport-level fault that prevented processing of the service call.
    /// </para>
    /// <para>
    /// Faults which require exception processing would be indicated by a Bad severity code in the header.
    /// </para>
    /// <para>
    /// Success or informational faults would be indicated by a Good or Uncertain severity codes in the header.
    /// </para>
    /// <para>
    /// The ResponseHeader in this fault contains a not-Good <c>ServiceResult</c> indicating the reason for the ServiceFault.
    /// </para>
    /// </remarks>
    [NotNull]
    public static UANodeId ServiceFault => LazyServiceFault.Value;

    /// <summary>
    /// Read Request used to invoke <c>PubSub</c> Read methods.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=15511; SessionlessInvokeRequestType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId SessionlessInvokeRequestType => LazySessionlessInvokeRequestType.Value;

    /// <summary>
    /// Read Response returned from invoked <c>PubSub</c> Read methods.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=15512; SessionlessInvokeResponseType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId SessionlessInvokeResponseType => LazySessionlessInvokeResponseType.Value;

    /// <summary>
    /// Finds the servers known to the server.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=422; FindServersRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId FindServersRequest => LazyFindServersRequest.Value;

    /// <summary>
    /// Finds the servers known to the server returns the known servers.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=425; FindServersResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId FindServersResponse => LazyFindServersResponse.Value;

    /// <summary>
    /// Basic information about a server that was discovered by a Discovery Server using the Multicast extension.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12788; ServerOnNetwork</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ServerOnNetwork => LazyServerOnNetwork.Value;

    /// <summary>
    /// Finds the servers known to the discovery server.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12192; FindServersOnNetworkRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId FindServersOnNetworkRequest => LazyFindServersOnNetworkRequest.Value;

    /// <summary>
    /// Finds the servers known to the discovery server returns the known servers.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12195; FindServersOnNetworkResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId FindServersOnNetworkResponse => LazyFindServersOnNetworkResponse.Value;

    /// <summary>The application instance certificate issued to an application.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=310; ApplicationInstanceCertificate</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ApplicationInstanceCertificate => LazyApplicationInstanceCertificate.Value;

    /// <summary>The type of security to apply to the message.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=302; MessageSecurityMode</c> node.
    /// </value>
    [NotNull]
    public static UANodeId MessageSecurityMode => LazyMessageSecurityMode.Value;

    /// <summary>The type of user identity token.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=315; UserTokenType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId UserTokenType => LazyUserTokenType.Value;

    /// <summary>Describes a user token that is supported by a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=304; UserTokenPolicy</c> node.
    /// </value>
    [NotNull]
    public static UANodeId UserTokenPolicy => LazyUserTokenPolicy.Value;

    /// <summary>Describes the capabilities of an endpoint that can be used to access a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=312; EndpointDescription</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EndpointDescription => LazyEndpointDescription.Value;

    /// <summary>Service request to retrieve the endpoints supported by a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=428; GetEndpointsRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId GetEndpointsRequest => LazyGetEndpointsRequest.Value;

    /// <summary>Service retrieving the endpoints supported by a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=431; GetEndpointsResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId GetEndpointsResponse => LazyGetEndpointsResponse.Value;

    /// <summary>
    /// Represents a server that should be registered with a UA discovery server.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=432; RegisteredServer</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RegisteredServer => LazyRegisteredServer.Value;

    /// <summary>
    /// Registers a server with a discovery server.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=435; RegisterServerRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RegisterServerRequest => LazyRegisterServerRequest.Value;

    /// <summary>
    /// Registers a server with a discovery server.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=438; RegisterServerResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RegisterServerResponse => LazyRegisterServerResponse.Value;

    /// <summary>
    /// Describes how to configure a server for discovery.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12896; DiscoveryConfiguration</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DiscoveryConfiguration => LazyDiscoveryConfiguration.Value;

    /// <summary>Describes how to configure a server for MDNS registration.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12897; MdnsDiscoveryConfiguration</c> node.
    /// </value>
    [NotNull]
    public static UANodeId MdnsDiscoveryConfiguration => LazyMdnsDiscoveryConfiguration.Value;

    /// <summary>Service request to register a server with a discovery server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12211; RegisterServer2Request</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RegisterServer2Request => LazyRegisterServer2Request.Value;

    /// <summary>Response returned by a RegisterServer2 service call.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12214; RegisterServer2Response</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RegisterServer2Response => LazyRegisterServer2Response.Value;

    /// <summary>
    /// Defines whether the new <see cref="ChannelSecurityToken"/> should be created when OpenSecureChannel is called.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=303; SecurityTokenRequestType</c> node.
    /// </value>
    [NotNull]
    public static UANodeId SecurityTokenRequestType => LazySecurityTokenRequestType.Value;

    /// <summary>
    /// Defines the lifetime for a set of cryptographic keys identified by a particular ChannelSecurityToken.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=441; ChannelSecurityToken</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ChannelSecurityToken => LazyChannelSecurityToken.Value;

    /// <summary>Service request to create a new secure channel with a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=444; OpenSecureChannelRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId OpenSecureChannelRequest => LazyOpenSecureChannelRequest.Value;

    /// <summary>Service response to create a new secure channel with a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=447; OpenSecureChannelResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId OpenSecureChannelResponse => LazyOpenSecureChannelResponse.Value;

    /// <summary>
    /// Closes an existing secure channel with a server.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=450; CloseSecureChannelRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CloseSecureChannelRequest => LazyCloseSecureChannelRequest.Value;

    /// <summary>
    /// Service response to close an existing secure channel with a server.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=453; CloseSecureChannelResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CloseSecureChannelResponse => LazyCloseSecureChannelResponse.Value;

    /// <summary>A software certificate issued by a trusted authority.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=344; SignedSoftwareCertificate</c> node.
    /// </value>
    [NotNull]
    public static UANodeId SignedSoftwareCertificate => LazySignedSoftwareCertificate.Value;

    /// <summary>A token that identifies a session.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=316; SessionAuthenticationToken</c> node.
    /// </value>
    [NotNull]
    public static UANodeId SessionAuthenticationToken => LazySessionAuthenticationToken.Value;

    /// <summary>A signature of some application specific data.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=456; SignatureData</c> node.
    /// </value>
    [NotNull]
    public static UANodeId SignatureData => LazySignatureData.Value;

    /// <summary>Service request to create a session with a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=459; CreateSessionRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CreateSessionRequest => LazyCreateSessionRequest.Value;

    /// <summary>Service response <c>CreateSession</c>.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=462; CreateSessionResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CreateSessionResponse => LazyCreateSessionResponse.Value;

    /// <summary>A user token.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=317; UserIdentityToken</c> node.
    /// </value>
    [NotNull]
    public static UANodeId UserIdentityToken => LazyUserIdentityToken.Value;

    /// <summary>A token representing an anonymous user identity.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=321; AnonymousIdentityToken</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AnonymousIdentityToken => LazyAnonymousIdentityToken.Value;

    /// <summary>A token representing a user identified by a user name/password.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=324; UserNameIdentityToken</c> node.
    /// </value>
    [NotNull]
    public static UANodeId UserNameIdentityToken => LazyUserNameIdentityToken.Value;

    /// <summary>A token representing a user identified by an X509 certificate.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=327; X509IdentityToken</c> node.
    /// </value>
    [NotNull]
    public static UANodeId X509IdentityToken => LazyX509IdentityToken.Value;

    /// <summary>A token representing a user identified by a WS-Security XML token.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=938; IssuedIdentityToken</c> node.
    /// </value>
    [NotNull]
    public static UANodeId IssuedIdentityToken => LazyIssuedIdentityToken.Value;

    /// <summary>An encrypted token.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=7616; RsaEncryptedSecret</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// An encrypted token does not contain any encryption padding unlike a general purpose PKCS #1 encrypted block.
    /// </para>
    /// <list type="bullet">
    /// <item><c>rsa-oaep, The encryptionAlgorithm parameter is set to http://www.w3.org/2001/04/xmlenc#rsa-oaep.</c></item>
    /// <item><c>rsa-15, The encryptionAlgorithm parameter is set to http://www.w3.org/2001/04/xmlenc#rsa-1_5.</c></item>
    /// </list>
    /// </remarks>
    [NotNull]
    public static UANodeId RsaEncryptedSecret => LazyRsaEncryptedSecret.Value;

    /// <summary>Contains an encrypted secret and a nonce.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=888; EccEncryptedSecret</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EccEncryptedSecret => LazyEccEncryptedSecret.Value;

    /// <summary>Service request to activate a session with a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=465; ActivateSessionRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ActivateSessionRequest => LazyActivateSessionRequest.Value;

    /// <summary>Service response to activate a session with a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=468; ActivateSessionResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ActivateSessionResponse => LazyActivateSessionResponse.Value;

    /// <summary>Service request to close a session with a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=471; CloseSessionRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CloseSessionRequest => LazyCloseSessionRequest.Value;

    /// <summary>Service response to close a session with a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=474; CloseSessionResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CloseSessionResponse => LazyCloseSessionResponse.Value;

    /// <summary>Service request to cancel outstanding requests.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=477; CancelRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CancelRequest => LazyCancelRequest.Value;

    /// <summary>Service response to cancel outstanding requests.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=480; CancelResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId CancelResponse => LazyCancelResponse.Value;

    /// <summary>The attributes that are initially valid for any node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=348; NodeAttributesMask</c> node.
    /// </value>
    /// <remarks>
    /// <para>
    /// Clients set bits in this mask to indicate which attributes they want, and servers clear bits that they did not return in the NodeAttribute structures.
    /// </para>
    /// <para>
    /// Some attributes may be mandatory in which case they cannot be cleared.
    /// </para>
    /// </remarks>
    [NotNull]
    public static UANodeId NodeAttributesMask => LazyNodeAttributesMask.Value;

    /// <summary>The attributes that are initially valid for any node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=349; NodeAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId NodeAttributes => LazyNodeAttributes.Value;

    /// <summary>The attributes for an object node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=352; ObjectAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ObjectAttributes => LazyObjectAttributes.Value;

    /// <summary>The attributes for a variable node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=355; VariableAttributes</c> node.
    /// </value>
    /// <remarks>
    /// It also specifies the attributes for a variable type.
    /// </remarks>
    [NotNull]
    public static UANodeId VariableAttributes => LazyVariableAttributes.Value;

    /// <summary>The attributes for a method.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=358; MethodAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId MethodAttributes => LazyMethodAttributes.Value;

    /// <summary>The attributes for an object type.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=361; ObjectTypeAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ObjectTypeAttributes => LazyObjectTypeAttributes.Value;

    /// <summary>The attributes for a variable type.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=364; VariableTypeAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId VariableTypeAttributes => LazyVariableTypeAttributes.Value;

    /// <summary>The attributes for an reference type.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=367; ReferenceTypeAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ReferenceTypeAttributes => LazyReferenceTypeAttributes.Value;

    /// <summary>The attributes for a data type.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=370; DataTypeAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DataTypeAttributes => LazyDataTypeAttributes.Value;

    /// <summary>The attributes for a view.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=373; ViewAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ViewAttributes => LazyViewAttributes.Value;

    /// <summary>A general extension mechanism for specifying node attributes.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=376; GenericAttributeValue</c> node.
    /// </value>
    [NotNull]
    public static UANodeId GenericAttributeValue => LazyGenericAttributeValue.Value;

    /// <summary>The set of attributes which may be provided.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=378; GenericAttributes</c> node.
    /// </value>
    [NotNull]
    public static UANodeId GenericAttributes => LazyGenericAttributes.Value;

    /// <summary>Defines a node to add.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=377; AddNodesItem</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AddNodesItem => LazyAddNodesItem.Value;

    /// <summary>A result of an add node operation.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=483; AddNodesResult</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AddNodesResult => LazyAddNodesResult.Value;

    /// <summary>Service request to add nodes to the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=486; AddNodesRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AddNodesRequest => LazyAddNodesRequest.Value;

    /// <summary>Service response to add nodes to the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=489; AddNodesResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AddNodesResponse => LazyAddNodesResponse.Value;

    /// <summary>Defines a reference to add.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=380; AddReferencesItem</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AddReferencesItem => LazyAddReferencesItem.Value;

    /// <summary>Service request to add a reference to the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=492; AddReferencesRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AddReferencesRequest => LazyAddReferencesRequest.Value;

    /// <summary>Service response to add references to the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=495; AddReferencesResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AddReferencesResponse => LazyAddReferencesResponse.Value;

    /// <summary>Defines a node to delete.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=381; DeleteNodesItem</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DeleteNodesItem => LazyDeleteNodesItem.Value;

    /// <summary>Service request to delete nodes from the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=498; DeleteNodesRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DeleteNodesRequest => LazyDeleteNodesRequest.Value;

    /// <summary>Service response to delete nodes from the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=501; DeleteNodesResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DeleteNodesResponse => LazyDeleteNodesResponse.Value;

    /// <summary>Defines a reference to delete.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=385; DeleteReferencesItem</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DeleteReferencesItem => LazyDeleteReferencesItem.Value;

    /// <summary>Service request to delete a reference from the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=504; DeleteReferencesRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DeleteReferencesRequest => LazyDeleteReferencesRequest.Value;

    /// <summary>Service response to delete references from the server address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=507; DeleteReferencesResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId DeleteReferencesResponse => LazyDeleteReferencesResponse.Value;

    /// <summary>A mask that specifies the attributes that are writable for a node.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=347; AttributeWriteMask</c> node.
    /// </value>
    [NotNull]
    public static UANodeId AttributeWriteMask => LazyAttributeWriteMask.Value;

    /// <summary>The directions of the references to return.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=18508; BrowseDirection</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseDirection => LazyBrowseDirection.Value;

    /// <summary>Specifies a view to use for a browse operation.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=511; ViewDescription</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ViewDescription => LazyViewDescription.Value;

    /// <summary>Parameters for a browse operation.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=514; BrowseDescription</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseDescription => LazyBrowseDescription.Value;

    /// <summary>The bit mask that defines which fields are return in the reference.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=18629; BrowseResultMask</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseResultMask => LazyBrowseResultMask.Value;

    /// <summary>A description of a reference.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=20443; ReferenceDescription</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ReferenceDescription => LazyReferenceDescription.Value;

    /// <summary>An opaque value used to uniquely reference a continuation point.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=21559; ContinuationPoint</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ContinuationPoint => LazyContinuationPoint.Value;

    /// <summary>The results of a call to Browse method.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=20446; BrowseResult</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseResult => LazyBrowseResult.Value;

    /// <summary>Browses the references from one or more starting nodes as specified by the request.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=525; BrowseRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseRequest => LazyBrowseRequest.Value;

    /// <summary>Browses the references from one or more starting nodes as specified by the request.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=528; BrowseResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseResponse => LazyBrowseResponse.Value;

    /// <summary>Requests the next set of Browse responses, as identified by their continuation points, to be sent.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=531; BrowseNextRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseNextRequest => LazyBrowseNextRequest.Value;

    /// <summary>Requests the next set of Browse responses, as identified by their continuation points, to be sent.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=534; BrowseNextResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowseNextResponse => LazyBrowseNextResponse.Value;

    /// <summary>A single element for a relative path.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=537; RelativePathElement</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RelativePathElement => LazyRelativePathElement.Value;

    /// <summary>A relative path constructed from reference types and browse names.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=540; RelativePath</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RelativePath => LazyRelativePath.Value;

    /// <summary>A request to translate a path into a node id.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=543; BrowsePath</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowsePath => LazyBrowsePath.Value;

    /// <summary>The target of the browse path.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=546; BrowsePathTarget</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowsePathTarget => LazyBrowsePathTarget.Value;

    /// <summary>A list of targets for a path.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=549; BrowsePathResult</c> node.
    /// </value>
    [NotNull]
    public static UANodeId BrowsePathResult => LazyBrowsePathResult.Value;

    /// <summary>Translates one or more paths in the server’s address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=552; TranslateBrowsePathsToNodeIdsRequest</c> node.
    /// </value>
    /// <remarks>
    /// Each path is constructed of relative paths with the specified starting node.
    /// </remarks>
    [NotNull]
    public static UANodeId TranslateBrowsePathsToNodeIdsRequest => LazyTranslateBrowsePathsToNodeIdsRequest.Value;

    /// <summary>Translates one or more paths in the server’s address space.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=555; TranslateBrowsePathsToNodeIdsResponse</c> node.
    /// </value>
    /// <remarks>
    /// Each path is constructed of relative paths with the specified starting node.
    /// </remarks>
    [NotNull]
    public static UANodeId TranslateBrowsePathsToNodeIdsResponse => LazyTranslateBrowsePathsToNodeIdsResponse.Value;

    /// <summary>Registers one or more nodes for repeated access on a server.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=558; RegisterNodesRequest</c> node.
    /// </value>
    /// <remarks>
    /// Registering a node may allow the server to optimize access to the node.
    /// </remarks>
    [NotNull]
    public static UANodeId RegisterNodesRequest => LazyRegisterNodesRequest.Value;

    /// <summary>A UA server's response to a <see cref="UADataTypeIds.RegisterNodesRequest"/>.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=561; RegisterNodesResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId RegisterNodesResponse => LazyRegisterNodesResponse.Value;

    /// <summary>A client request to unregister one or more previously registered node Ids.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=564; UnregisterNodesRequest</c> node.
    /// </value>
    /// <remarks>
    /// Unregistering a node allows the server to free any resources associated with registered nodes.
    /// </remarks>
    [NotNull]
    public static UANodeId UnregisterNodesRequest => LazyUnregisterNodesRequest.Value;

    /// <summary>A server response to a <see cref="UADataTypeIds.UnregisterNodesRequest"/>.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=567; UnregisterNodesResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId UnregisterNodesResponse => LazyUnregisterNodesResponse.Value;

    /// <summary>A simple counter that is a UInt32 between 1 and 4,294,967,295.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=21565; Counter</c> node.
    /// </value>
    [NotNull]
    public static UANodeId Counter => LazyCounter.Value;

    /// <summary>
    /// A numeric range.
    /// </summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=291; NumericRange</c> node.
    /// </value>
    [NotNull]
    public static UANodeId NumericRange => LazyNumericRange.Value;

    /// <summary>Configuration parameters for an endpoint.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=12084; EndpointConfiguration</c> node.
    /// </value>
    [NotNull]
    public static UANodeId EndpointConfiguration => LazyEndpointConfiguration.Value;

    /// <summary>The filter used during a query.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=24923; QueryDataDescription</c> node.
    /// </value>
    [NotNull]
    public static UANodeId QueryDataDescription => LazyQueryDataDescription.Value;

    /// <summary>A description of a node type and its children which match the query filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=24926; NodeTypeDescription</c> node.
    /// </value>
    [NotNull]
    public static UANodeId NodeTypeDescription => LazyNodeTypeDescription.Value;

    /// <summary>The operators which may be used in a query filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=576; FilterOperator</c> node.
    /// </value>
    [NotNull]
    public static UANodeId FilterOperator => LazyFilterOperator.Value;

    /// <summary>A set of data returned by a query.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=577; QueryDataSet</c> node.
    /// </value>
    [NotNull]
    public static UANodeId QueryDataSet => LazyQueryDataSet.Value;

    /// <summary>A reference that satisfies a query where clause filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=583; NodeReference</c> node.
    /// </value>
    [NotNull]
    public static UANodeId NodeReference => LazyNodeReference.Value;

    /// <summary>An element in a query where clause filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=586; ContentFilterElement</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ContentFilterElement => LazyContentFilterElement.Value;

    /// <summary>The filter used during a query.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=588; ContentFilter</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ContentFilter => LazyContentFilter.Value;

    /// <summary>An operand in an element in a query where clause filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=590; FilterOperand</c> node.
    /// </value>
    [NotNull]
    public static UANodeId FilterOperand => LazyFilterOperand.Value;

    /// <summary>An operand that specifies an index that may be used to reference another element in the filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=592; ElementOperand</c> node.
    /// </value>
    /// <remarks>
    /// The index must refer to an element that occurs earlier in the list of elements.
    /// </remarks>
    [NotNull]
    public static UANodeId ElementOperand => LazyElementOperand.Value;

    /// <summary>An operand that specifies a literal value.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=594; LiteralOperand</c> node.
    /// </value>
    [NotNull]
    public static UANodeId LiteralOperand => LazyLiteralOperand.Value;

    /// <summary>An operand in an element in a query filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=595; AttributeOperand</c> node.
    /// </value>
    /// <remarks>
    /// It is used to reference the attributes of existing nodes.
    /// </remarks>
    [NotNull]
    public static UANodeId AttributeOperand => LazyAttributeOperand.Value;

    /// <summary>A simplified attribute operand that can be used when building event queries.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=603; SimpleAttributeOperand</c> node.
    /// </value>
    /// <remarks>
    /// The <see cref="UADataTypeIds.SimpleAttributeOperand"/> is typically applied to <c>EventTypes</c> and allows complex
    /// attribute operand construction based on a <c>TypeDefinition</c> and an <c>Attribute</c>.
    /// </remarks>
    [NotNull]
    public static UANodeId SimpleAttributeOperand => LazySimpleAttributeOperand.Value;

    /// <summary>The result of evaluating an element in a query filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=599; ContentFilterElementResult</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ContentFilterElementResult => LazyContentFilterElementResult.Value;

    /// <summary>The result of validating a content filter.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=597; ContentFilterResult</c> node.
    /// </value>
    /// <remarks>
    /// It contains element specific results in the same order as the elements specified in a content filter.
    /// </remarks>
    [NotNull]
    public static UANodeId ContentFilterResult => LazyContentFilterResult.Value;

    /// <summary>The result of parsing a RelativePath that contains an encoded operand.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=606; ParsingResult</c> node.
    /// </value>
    [NotNull]
    public static UANodeId ParsingResult => LazyParsingResult.Value;

    /// <summary>First call to initialize a query request.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=610; QueryFirstRequest</c> node.
    /// </value>
    /// <remarks>
    /// After successful initialization a query response is returned.
    /// </remarks>
    [NotNull]
    public static UANodeId QueryFirstRequest => LazyQueryFirstRequest.Value;

    /// <summary>Respond to a <see cref="QueryFirstRequest"/>.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=613; QueryFirstResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId QueryFirstResponse => LazyQueryFirstResponse.Value;

    /// <summary>Requests the next set of QueryDataSets, as identified by a continuationPoint, to be sent.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=616; QueryNextRequest</c> node.
    /// </value>
    [NotNull]
    public static UANodeId QueryNextRequest => LazyQueryNextRequest.Value;

    /// <summary>Requests the next set of QueryDataSets, as identified by a continuationPoint, to be sent.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=619; QueryNextResponse</c> node.
    /// </value>
    [NotNull]
    public static UANodeId QueryNextResponse => LazyQueryNextResponse.Value;

    /// <summary>The timestamps to return for the requested attribute values.</summary>
    /// <value>
    /// The <see cref="UANodeId"/> object  representing <c>ns=0; i=625; TimestampsToReturn</c> node.
    /// </value>
    [NotNull]
    public static UANodeId TimestampsToReturn => LazyTimestampsToReturn.Value;
}

}
