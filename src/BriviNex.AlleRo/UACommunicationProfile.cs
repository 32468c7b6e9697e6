/*
 * Holds the settings that describe how to talk to an OPC UA endpoint: protocol name, transport
 * profile URI string, message security modes, security policy URI string and data encoding name.
 * Only those five values are stored; the display-name, Uri, mode-name and specifier properties are
 * views that read and write through them. The specifier is a colon-separated string of message
 * security mode name, security policy display name and data encoding name. Its setter parses that
 * string field by field and restores the earlier values if any field fails. Copying, binary
 * serialization, XML reading and writing, and equality all work on the same five stored values,
 * while private static methods named after properties return lists of well-known values for them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using ExceptionExtension = BriviNex.BaseLib.Extensions.Internal.ExceptionExtension;
using StandardValuesCollection = System.ComponentModel.TypeConverter.StandardValuesCollection;

// ReSharper disable InconsistentNaming
// ReSharper disable IdentifierTypo

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Describes the communication profile of an OPC-UA endpoint.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(EasyOpc.UA.ComTypes._UACommunicationProfile))]
	[Guid("F12DB6B8-28D0-4792-B250-B4EC930F5B03")]
	[ComVisible(true)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Designable]
	[DisplayName("OPC-UA Communication Profile")]
	[Description("Describes the communication profile of an OPC-UA endpoint.")]
	[Instances("BriviNex.EasyOpcFactory.UA.UACommunicationProfileInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(UACommunicationProfile))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class UACommunicationProfile :
		Parameters,
		_UACommunicationProfile
	{
		#region Construction

		/// <summary>
		/// Default constructor. Creates a communication profile that allows all message security modes, with empty names and URI strings.
		/// </summary>
		[ThrowsNothing]
		public UACommunicationProfile()
			: this("", "", UAMessageSecurityModes.All, "", "")
		{
		}

		/// <summary>
		/// Creates a communication profile from a colon-separated specifier string.
		/// </summary>
		[Throws(typeof(ArgumentNullException), typeof(ArgumentException))]
		public UACommunicationProfile([NotNull] string specifier)
			: this()
		{
			// The chained default constructor has already set every field to an empty string or to
			// All, so whatever the specifier leaves out keeps those values. Protocol name and
			// transport profile are never set from a specifier, because the Specifier setter
			// touches only the mode, security policy and data encoding.
			Always.RequiresNotNull(specifier);
			// Goes through the Specifier setter, which throws ArgumentException for more than
			// three fields or an unknown mode name. For example, "Sign:Basic128Rsa15" sets the
			// modes to SecuritySign and maps the policy display name to a URI string, while the
			// data encoding stays empty.
			Specifier = specifier;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		public UACommunicationProfile([NotNull] UACommunicationProfile communicationProfile)
			: base(Always.PassThroughNonNull(communicationProfile))
		{
			// The base class is built first from the same argument, so the fields below are copied
			// on top of the base state.
			Always.RequiresNotNull(communicationProfile);

			// Each value is read through the source's public getter; strings are immutable, so
			// sharing the references gives an independent copy.
			this._dataEncodingName = communicationProfile.DataEncodingName;
			this.MessageSecurityModes = communicationProfile.MessageSecurityModes;
			this._protocolName = communicationProfile.ProtocolName;
			this._securityPolicyUriString = communicationProfile.SecurityPolicyUriString;
			this._transportProfileUriString = communicationProfile.TransportProfileUriString;
		}

		/// <summary>
		/// Full constructor.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(System.ComponentModel.InvalidEnumArgumentException))]
		public UACommunicationProfile(
			[NotNull] string protocolName,
			[NotNull] string transportProfileUriString,
			UAMessageSecurityModes messageSecurityModes,
			[NotNull] string securityPolicyUriString,
			[NotNull] string dataEncodingName
			)
		{
			// All four strings are checked before any field is assigned, so a null argument throws
			// without leaving a partly filled object behind.
			Always.RequiresNotNull(protocolName);
			Always.RequiresNotNull(transportProfileUriString);
			Always.RequiresNotNull(securityPolicyUriString);
			Always.RequiresNotNull(dataEncodingName);

			// The string fields are assigned directly, while the modes go through their property
			// setter, which stores the value unchanged.
			this._protocolName = protocolName;
			this._transportProfileUriString = transportProfileUriString;
			this.MessageSecurityModes = messageSecurityModes;
			this._securityPolicyUriString = securityPolicyUriString;
			this._dataEncodingName = dataEncodingName;
		}

		/// <summary>
		/// Full constructor.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(System.ComponentModel.InvalidEnumArgumentException))]
		public UACommunicationProfile(
			[NotNull] string protocolName,
			[CanBeNull] Uri transportProfileUri,
			UAMessageSecurityModes messageSecurityModes,
			[CanBeNull] Uri securityPolicyUri,
			[NotNull] string dataEncodingName
		)
			// This constructor just passes the Uri arguments to other constructor as their strings.
			: this(
				Always.PassThroughNonNull(protocolName),
				transportProfileUri?.OriginalString ?? "",
				messageSecurityModes,
				securityPolicyUri?.OriginalString ?? "",
				Always.PassThroughNonNull(dataEncodingName)
			)
		{
		}

		#endregion

		#region Deserialization Support

		/// <summary>
		/// Creates a new <see cref="UACommunicationProfile"/> instance by deserializing it
		/// from the given <paramref name="info"/> and <paramref name="context"/>.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		private UACommunicationProfile([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info), context)
		{
			// These key names must match the ones written in GetObjectData. SerializationInfo
			// looks values up by name, so the order of these reads does not matter, but a renamed
			// key on either side would fail to deserialize.
			this._dataEncodingName = info.GetStringNotNull("DataEncodingName");
			this.MessageSecurityModes = info.GetObject<UAMessageSecurityModes>("MessageSecurityModes");
			this._protocolName = info.GetStringNotNull("ProtocolName");
			this._securityPolicyUriString = info.GetStringNotNull("SecurityPolicyUriString");
			this._transportProfileUriString = info.GetStringNotNull("TransportProfileUriString");
		}

		#endregion

		#region Static Properties

		/// <summary>
		/// Gets a default communication profile.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ThrowsNothing]
		public static UACommunicationProfile Default { get; } = new UACommunicationProfile();

		#endregion

		#region Operators

		/// <summary>
		/// The static object.Equals used here returns true for the same reference and false when
		/// exactly one side is null. Otherwise it calls the Equals override below, so two null
		/// operands compare equal.
		/// </summary>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] UACommunicationProfile? left, [CanBeNull] UACommunicationProfile? right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// This is the exact negation of the == operator, so the two can never disagree.
		/// </summary>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] UACommunicationProfile? left, [CanBeNull] UACommunicationProfile? right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// The explicit cast from a string maps null to null. Any other string is parsed as a
		/// specifier and may throw ArgumentException.
		/// </summary>
		[CanBeNull]
		[ContractAnnotation("null => null; notnull => notnull")]
		[Throws(typeof(ArgumentException))]
		public static explicit operator UACommunicationProfile?([CanBeNull] string? specifier)
		{
			return FromString(specifier);
		}

		[CanBeNull]
		[ContractAnnotation("null => null; notnull => notnull")]
		[Throws(typeof(ArgumentException))]
		public static UACommunicationProfile? FromString([CanBeNull] string? specifier)
		{
			// A null specifier is answered with null here instead of reaching the constructor,
			// which would throw ArgumentNullException.
			return specifier == null ? (UACommunicationProfile?)null : new UACommunicationProfile(specifier);
		}

		#endregion

		#region Sets of Standard Values

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="Specifier"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetSpecifierValues()
		{
			// The standard specifiers are sorted with the default string comparer, so the list
			// order does not depend on the order the helper yields them in.
			return new StandardValuesCollection(
				(from s in UAInternalUtilities.GetStandardCommunicationProfileSpecifiers() orderby s select s).ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="DataEncodingName"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetDataEncodingNameValues()
		{
			// The list is materialized once per call, so the collection does not re-enumerate the
			// helper's sequence.
			return new StandardValuesCollection(UAUtilities.GetStandardDataEncodingNames().ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="MessageSecurityModeName"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetMessageSecurityModeNameValues()
		{
			// These three names are exactly the ones the MessageSecurityModeName setter accepts,
			// apart from case. The empty string is also accepted there, but it is not offered.
			return new StandardValuesCollection(
				new[]
				{
					"None",
					"Sign",
					"SignAndEncrypt",
				});
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="ProtocolName"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetProtocolNameValues()
		{
			// These are the well-known protocol names, copied into a list.
			return new StandardValuesCollection(UAUtilities.GetStandardProtocolNames().ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="SecurityPolicyDisplayName"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetSecurityPolicyDisplayNameValues()
		{
			// These are display names; setting one maps it to a security policy URI string.
			return new StandardValuesCollection(UAUtilities.GetStandardSecurityPolicyDisplayNames().ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="SecurityPolicyUri"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetSecurityPolicyUriValues()
		{
			// Each standard URI string is turned into a Uri by SafeNew, so the list items have the
			// type of the SecurityPolicyUri property.
			return new StandardValuesCollection(UAUtilities.GetStandardSecurityPolicyUriStrings().Select((Func<string, Uri>)UriUtilities.SafeNew).ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="SecurityPolicyUriString"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetSecurityPolicyUriStringValues()
		{
			// This is the same source as the Uri list above, but the items are kept as strings for
			// the string-typed property.
			return new StandardValuesCollection(UAUtilities.GetStandardSecurityPolicyUriStrings().ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="TransportProfileDisplayName"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetTransportProfileDisplayNameValues()
		{
			// These are display names; setting one maps it to a transport profile URI string.
			return new StandardValuesCollection(UAUtilities.GetStandardTransportProfileDisplayNames().ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="TransportProfileUri"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetTransportProfileUriValues()
		{
			// Each standard transport profile string is turned into a Uri by SafeNew, matching the
			// type of TransportProfileUri.
			return new StandardValuesCollection(UAUtilities.GetStandardTransportProfileUriStrings().Select((Func<string, Uri>)UriUtilities.SafeNew).ToList());
		}

		/// <summary>
		/// Gets standard "well-known" values for the <see cref="TransportProfileUriString"/> property.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static StandardValuesCollection GetTransportProfileUriStringValues()
		{
			// This is the same source as the Uri list above, kept as strings.
			return new StandardValuesCollection(UAUtilities.GetStandardTransportProfileUriStrings().ToList());
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Specifies which message security modes are allowed or used.
		/// </summary>
		[ValidValues(typeof(UAMessageSecurityModes))]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Core")]
		[PropertyBehavior(true)]
		[DisplayName("Message Security Modes")]
		[Description("Specifies which message security modes are allowed or used.")]
		public UAMessageSecurityModes MessageSecurityModes
		{
			// The getter returns the stored flags as they are; MessageSecurityModeName and
			// Specifier derive their text from this value.
			[ThrowsNothing]
			get { return this._messageSecurityModes; }
			[Throws(typeof(InvalidEnumArgumentException))]
			set { this._messageSecurityModes = value; }
		}
		/// <summary>
		/// All is the value the parameterless constructor passes in, and it is also the default
		/// given to the XML read and write helpers.
		/// </summary>
		public const UAMessageSecurityModes DefaultMessageSecurityModes = UAMessageSecurityModes.All;

		/// <summary>
		/// This is the only stored security-mode state; every mode-related property reads or writes
		/// it.
		/// </summary>
		private UAMessageSecurityModes _messageSecurityModes;

		/// <summary>
		/// Specifies the name of the data encoding of the endpoint.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Core")]
		[PropertyBehavior(true)]
		[DisplayName("Data Encoding Name")]
		[Description("Specifies the name of the data encoding of the endpoint.")]
		[DefaultValue(DefaultDataEncodingName)]
		public string DataEncodingName
		{
			[ThrowsNothing]
			get { return this._dataEncodingName; }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// Null is rejected, but an empty string is accepted and stored. So, unlike the
				// derived setters, an empty data encoding field in a specifier does clear this
				// value.
				Always.RequiresNotNull(value);
				this._dataEncodingName = value;
			}
		}
		/// <summary>
		/// The empty string here matches what the parameterless constructor sets, and it is the
		/// default passed to the XML helpers.
		/// </summary>
		public const string DefaultDataEncodingName = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _dataEncodingName;

		/// <summary>
		/// Specifies the name of the protocol of the endpoint.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Core")]
		[PropertyBehavior(true)]
		[DisplayName("Protocol Name")]
		[Description("Specifies the name of the protocol of the endpoint.")]
		[DefaultValue(DefaultProtocolName)]
		public string ProtocolName
		{
			[ThrowsNothing]
			get { return this._protocolName; }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// Null is rejected; an empty name is stored as it is.
				Always.RequiresNotNull(value);
				this._protocolName = value;
			}
		}
		/// <summary>
		/// This is the default given to the XML helpers, matching the parameterless constructor.
		/// </summary>
		public const string DefaultProtocolName = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _protocolName;

		/// <summary>
		/// Specifies the name of the security policy of the endpoint.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Derived")]
		[PropertyBehavior(false)]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Security Policy Display Name")]
		[Description("When not an empty string, specifies the display name of the security policy of the endpoint.")]
		[DefaultValue("")]
		[XmlIgnore]
		public string SecurityPolicyDisplayName
		{
			// This value has no field of its own; it is computed on every read from the stored
			// security policy URI string.
			[ThrowsNothing]
			get { return UASecurityPolicyUtilities.UriStringToDisplayName(this.SecurityPolicyUriString); }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// Null throws even though an empty string is allowed, which keeps null out of the
				// stored string.
				Always.RequiresNotNull(value);

				// An empty display name is ignored and leaves the URI string unchanged, so an
				// empty policy field in a specifier means "keep the current policy" rather than
				// clearing it.
				if (! string.IsNullOrEmpty(value))
				{
					this.SecurityPolicyUriString = UASecurityPolicyUtilities.DisplayNameToUriString(value);
				}
			}
		}

		/// <summary>
		/// Specifies the security policy URI of the endpoint.
		/// </summary>
		[TypeConverter(typeof(UriValuesStandardPropertyConverter))]
		// ReSharper disable once ValidValueAttributeProblem
		[ValidValues(typeof(Uri))]
		[CanBeNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Derived")]
		[PropertyBehavior(false)]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Security Policy URI")]
		[Description("When not a null reference, specifies the security policy URI of the endpoint.")]
		[DefaultValue((string?)null)]
		[XmlIgnore]
		public Uri? SecurityPolicyUri
		{
			// The Uri is rebuilt from the stored string on each read; no Uri instance is kept.
			[ThrowsNothing]
			get { return UriUtilities.SafeCreate(this.SecurityPolicyUriString); }
			[ThrowsNothing]
			set
			{
				// Null is ignored rather than clearing the string, so this property cannot reset
				// the policy. OriginalString keeps the text exactly as it was given.
				if (value != null)
				{
					this.SecurityPolicyUriString = value.OriginalString;
				}
			}
		}

		/// <summary>
		/// Specifies the security policy URI of the endpoint.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Core")]
		[PropertyBehavior(true)]
		[DisplayName("Security Policy URI String")]
		[Description("When not an empty string, specifies the security policy URI string of the endpoint.")]
		[DefaultValue(DefaultSecurityPolicyUriString)]
		public string SecurityPolicyUriString
		{
			[ThrowsNothing]
			get { return this._securityPolicyUriString; }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// This is the stored security policy value that the display-name and Uri views
				// read and write.
				Always.RequiresNotNull(value);
				this._securityPolicyUriString = value;
			}
		}
		/// <summary>
		/// This is the default given to the XML helpers, matching the parameterless constructor.
		/// </summary>
		public const string DefaultSecurityPolicyUriString = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _securityPolicyUriString;

		/// <summary>
		/// Message security mode name.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValue("")]
		[ValidValue("NONE")]
		[ValidValue("None")]
		[ValidValue("none")]
		[ValidValue("SIGN")]
		[ValidValue("Sign")]
		[ValidValue("sign")]
		[ValidValue("SIGNANDENCRYPT")]
		[ValidValue("SignAndEncrypt")]
		[ValidValue("signandencrypt")]
		[InvalidValue("xyz", typeof(ArgumentException))]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Derived")]
		[PropertyBehavior(false)]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Message Security Mode Name")]
		[Description("Specifies the name of the message security mode of the endpoint.")]
		[DefaultValue("")]
		[XmlIgnore]
		public string MessageSecurityModeName
		{
			// The name is formatted from the stored flags on each read, so it always reflects
			// MessageSecurityModes.
			[ThrowsNothing]
			get { return this.MessageSecurityModes.FormatPreciseDisplayName(); }
			[Throws(typeof(ArgumentNullException))]
			[Throws(typeof(ArgumentException))]
			set
			{
				// Null throws, while empty is handled separately below.
				Always.RequiresNotNull(value);

				// An empty name leaves the modes unchanged, so a specifier with an empty first
				// field keeps the current modes.
				if (string.IsNullOrEmpty(value))
					return;

				// ToUpperInvariant gives culture-independent case folding. For example, "sign"
				// becomes "SIGN" and selects SecuritySign. Each accepted name sets a single mode,
				// so this setter can never set a combination such as All.
				switch (value.ToUpperInvariant())
				{
					case "NONE":
						this.MessageSecurityModes = UAMessageSecurityModes.SecurityNone;
						break;
					case "SIGN":
						this.MessageSecurityModes = UAMessageSecurityModes.SecuritySign;
						break;
					case "SIGNANDENCRYPT":
						this.MessageSecurityModes = UAMessageSecurityModes.SecuritySignAndEncrypt;
						break;
					// Any other name throws before anything is assigned, so the stored modes stay
					// as they were. The error id is attached to the exception.
					default:
						throw ExceptionExtension.SetErrorId(
							new ArgumentException("Message security mode name must be empty, \"None\", \"Sign\" or \"SignAndEncrypt\" (case-insensitive).", "value"),
							"BriviNex.{5D5227C2}");
				}
			}
		}

		/// <summary>
		/// Communication profile specifier in string form, &lt;MessageSecurityMode&gt;:&lt;SecurityPolicy&gt;:&lt;DataEncoding&gt;.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValue("")]
		[ValidValue("None")]
		[ValidValue("::")]
		[ValidValue("::Binary")]
		[ValidValue(":")]
		[ValidValue(":None")]
		[ValidValue(":None:")]
		[ValidValue(":None:Binary")]
		[ValidValue("Sign:")]
		[ValidValue("Sign:Basic128Rsa15")]
		[ValidValue("SignAndEncrypt::")]
		[ValidValue("SignAndEncrypt::XML")]
		[ValidValue("SignAndEncrypt:Basic256Sha256:")]
		[ValidValue("SignAndEncrypt:Basic256Sha256:XML")]
		[ValidValue("NONE:NONE:BINARY")]
		[ValidValue("None:None:Binary")]
		[ValidValue("none:none:binary")]
		[InvalidValue("xyz", typeof(ArgumentException))]
		[InvalidValue("xyz:None:Binary", typeof(ArgumentException))]
		[InvalidValue("None:None:Binary:xyz", typeof(ArgumentException))]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Derived")]
		[PropertyBehavior(false)]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Specifier")]
		[Description("Communication profile specifier in string form, <MessageSecurityMode>:<SecurityPolicy>:<DataEncoding>.")]
		[DefaultValue("")]
		[XmlIgnore]
		public string Specifier
		{
			[ThrowsNothing]
			get
			{
				// When all three parts are empty, the result is "" instead of "::". Protocol name
				// and transport profile are never part of the specifier.
				if (this.MessageSecurityModeName.IsEmpty() && this.SecurityPolicyDisplayName.IsEmpty() && this.DataEncodingName.IsEmpty())
				{
					return "";
				}

				// ReSharper disable once UseStringInterpolation
				return string.Format(CultureInfo.InvariantCulture,
					"{0}:{1}:{2}",
					this.MessageSecurityModeName, this.SecurityPolicyDisplayName, this.DataEncodingName);
			}
			[Throws(typeof(ArgumentNullException))]
			[Throws(typeof(ArgumentException))]
			set
			{
				// Null throws; empty is treated as "change nothing" just below.
				Always.RequiresNotNull(value);

				if (string.IsNullOrEmpty(value))
					return;

				// The split is limited to four pieces, so any text past a third colon ends up in a
				// fourth piece, whatever it contains. For example, "None:None:Binary:xyz" gives
				// four pieces and is rejected, while "a:b:c" gives three.
				const int maximumNumberOfFields = 3;
				string[] fields = value.Split(new[] { ':' }, maximumNumberOfFields + 1);
				if (fields.Length > maximumNumberOfFields)
				{
					throw ExceptionExtension.SetErrorId(
						new ArgumentException(
							"The OPC UA communication profile specifier has more than 3 fields.", "value"),
						"BriviNex.{6806349E}");
				}

				// Keep the original values, so that they can be restored in case of failure.
				UAMessageSecurityModes originalMessageSecurityModes = this.MessageSecurityModes;
				// These snapshots cover every value the three field setters can change. Protocol
				// name and transport profile are not saved, because nothing in the try block
				// writes them.
				string originalSecurityPolicyUriString = this.SecurityPolicyUriString;
				string originalDataEncodingName = this.DataEncodingName;

				try
				{
					// Fields are applied left to right, and missing trailing fields leave their
					// properties untouched. For example, "Sign:" gives two fields: the mode
					// becomes SecuritySign, the empty policy name is ignored, and the data
					// encoding is not touched.
					if (fields.Length >= 1)
						this.MessageSecurityModeName = fields[0];
					if (fields.Length >= 2)
						this.SecurityPolicyDisplayName = fields[1];
					if (fields.Length >= 3)
						this.DataEncodingName = fields[2];
				}
				catch (Exception)
				{
					// The restore writes the stored-value properties rather than the derived name
					// properties, so it does no parsing. After it, the object is as it was before
					// the call.
					this.MessageSecurityModes = originalMessageSecurityModes;
					this.SecurityPolicyUriString = originalSecurityPolicyUriString;
					this.DataEncodingName = originalDataEncodingName;
					// A bare throw rethrows the original exception with its stack trace.
					throw;
				}
			}
		}

		/// <summary>
		/// Specifies the display name of the transport profile of the endpoint.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Derived")]
		[PropertyBehavior(false)]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Transport Profile Display Name")]
		[Description("When not an empty string, specifies the display name of the transport profile of the endpoint.")]
		[DefaultValue("")]
		[XmlIgnore]
		public string TransportProfileDisplayName
		{
			// This value is computed on every read from the stored transport profile URI string;
			// there is no field behind it.
			[ThrowsNothing]
			get { return UATransportProfileUriStrings.UriToDisplayName(this.TransportProfileUriString); }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// Null throws even though an empty string is accepted.
				Always.RequiresNotNull(value);

				// An empty display name leaves the URI string unchanged, so this setter cannot
				// clear the transport profile.
				if (! string.IsNullOrEmpty(value))
				{
					this.TransportProfileUriString = UATransportProfileUriStrings.DisplayNameToUriString(value);
				}
			}
		}

		/// <summary>
		/// Specifies the transport profile URI of the endpoint.
		/// </summary>
		[TypeConverter(typeof(UriValuesStandardPropertyConverter))]
		// ReSharper disable once ValidValueAttributeProblem
		[ValidValues(typeof(Uri))]
		[ColumnDisplay(Categorized = true)]
		[CanBeNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Derived")]
		[PropertyBehavior(false)]
		[IgnoreDataMember]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Transport Profile URI")]
		[Description("When not a null reference, specifies the transport profile URI of the endpoint.")]
		[DefaultValue((string?)null)]
		[XmlIgnore]
		public Uri? TransportProfileUri
		{
			// The Uri is rebuilt from the stored string on each read.
			[ThrowsNothing]
			get { return UriUtilities.SafeCreate(this.TransportProfileUriString); }
			[ThrowsNothing]
			set
			{
				// Null is ignored rather than clearing the string. OriginalString keeps the text
				// exactly as it was given.
				if (value != null)
				{
					this.TransportProfileUriString = value.OriginalString;
				}
			}
		}

		/// <summary>
		/// Specifies the transport profile URI string of the endpoint.
		/// </summary>
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue((string?)null, typeof(ArgumentNullException))]
		[NotNull]
		[RefreshProperties(RefreshProperties.All)]
		[Category("Core")]
		[PropertyBehavior(true)]
		[DisplayName("Transport Profile URI String")]
		[Description("When not an empty string, specifies the transport profile string of the endpoint.")]
		[DefaultValue(DefaultTransportProfileUriString)]
		public string TransportProfileUriString
		{
			[ThrowsNothing]
			get { return this._transportProfileUriString; }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// This is the stored transport profile value behind the display-name and Uri
				// views.
				Always.RequiresNotNull(value);
				this._transportProfileUriString = value;
			}
		}
		/// <summary>
		/// This is the default given to the XML helpers, matching the parameterless constructor.
		/// </summary>
		public const string DefaultTransportProfileUriString = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _transportProfileUriString;

		#endregion

		#region Equals, HashCode and ToString Methods

		/// <summary>
		/// Are these communication profiles equal?
		/// </summary>
		[ThrowsNothing]
		public override bool Equals(object? obj)
		{
			// A null argument is never equal to this instance.
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The type must match exactly before the cast below. Because the class is sealed, this
			// only admits UACommunicationProfile instances.
			if (obj.GetType() != this.GetType())
				return false;
			// The cast picks the typed overload, which compares the stored values.
			return Equals((UACommunicationProfile) obj);
		}

		/// <summary>
		/// Are these communication profiles equal?
		/// </summary>
		[ThrowsNothing]
		public bool Equals([CanBeNull] UACommunicationProfile? other)
		{
			// A null profile is never equal; this also keeps the member accesses below from
			// failing.
			if (other is null)
				return false;
			// All five stored values are compared. The string comparisons are ordinal and
			// case-sensitive, so "Binary" and "binary" differ. State held by the Parameters base
			// is not compared.
			return
				this.MessageSecurityModes.Equals(other.MessageSecurityModes) &&
				this.DataEncodingName.Equals(other.DataEncodingName) &&
				this.ProtocolName.Equals(other.ProtocolName) &&
				this.SecurityPolicyUriString.Equals(other.SecurityPolicyUriString) &&
				this.TransportProfileUriString.Equals(other.TransportProfileUriString);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		[ThrowsNothing]
		public override int GetHashCode()
		{
			// The base hash is the starting value, and then three of the five compared values are
			// mixed in.
			int hash = base.GetHashCode();
			// unchecked lets the multiply wrap on overflow instead of throwing when the project
			// enables overflow checking.
			unchecked
			{
				// Multiplying by 397 before each XOR spreads out the earlier bits, so swapping two
				// field values usually changes the result.
				hash = (hash * 397) ^ this.MessageSecurityModes.GetHashCode();
				hash = (hash * 397) ^ this.DataEncodingName.GetHashCode();
				hash = (hash * 397) ^ this.SecurityPolicyUriString.GetHashCode();
			}
			return hash;
		}

		/// <summary>
		/// Returns a colon-separated string representation of this instance.
		/// The exact same string may be passed to the constructor as its "specifier".
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		public override string ToString()
		{
			// Because the specifier carries only mode, policy and encoding, passing this string
			// back to the constructor restores those three. The protocol name and transport
			// profile come back empty.
			return this.Specifier;
		}

		#endregion

		#region Cloning

		/// <summary>
		/// Returns a copy of the current instance.
		/// </summary>
		[ThrowsNothing]
		public override object Clone()
		{
			// Cloning goes through the copy constructor, so base state and all five values are
			// copied.
			return this.DeepClone();
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Populates the supplied <see cref="SerializationInfo"/> with the serialization data.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base writes its own entries first; then the five stored values are added under
			// the keys that the deserialization constructor reads back.
			Always.RequiresNotNull(info);

			base.GetObjectData(info, context);

			info.AddValue("MessageSecurityModes", this.MessageSecurityModes);
			info.AddValue("DataEncodingName", this.DataEncodingName);
			info.AddValue("ProtocolName", this.ProtocolName);
			info.AddValue("SecurityPolicyUriString", this.SecurityPolicyUriString);
			info.AddValue("TransportProfileUriString", this.TransportProfileUriString);
		}

		#endregion

		#region ComTypes._UACommunicationProfile Members

		/// <summary>
		/// The COM display string is the same as ToString, which is the specifier.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UACommunicationProfile.DisplayString => this.ToString();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IgnoreDataMember]
		string _UACommunicationProfile.StandardName
		{
			// StandardName has no storage here; it is forwarded to the base class's _Parameters
			// implementation through an interface cast.
			[ThrowsNothing] get { return ((_Parameters)this).StandardName; }
			[Throws(typeof(ArgumentException))] set { ((_Parameters)this).StandardName = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UACommunicationProfile.Specifier
		{
			[ThrowsNothing] get { return this.Specifier; }
			// A null from a COM caller becomes "", which makes the Specifier setter change nothing
			// instead of throwing ArgumentNullException.
			[Throws(typeof(ArgumentException))] set { this.Specifier = value ?? ""; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UACommunicationProfile.DataEncodingName
		{
			get { return this.DataEncodingName; }
			// Null becomes "", which the setter stores, so a null from COM clears the data
			// encoding.
			set { this.DataEncodingName = value ?? ""; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UACommunicationProfile.MessageSecurityModeName
		{
			[ThrowsNothing] get { return this.MessageSecurityModeName; }
			// Null becomes "", which leaves the modes unchanged; other invalid names still throw
			// ArgumentException.
			[Throws(typeof(ArgumentException))] set { this.MessageSecurityModeName = value ?? ""; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UACommunicationProfile.ProtocolName
		{
			get { return this.ProtocolName; }
			// Null becomes "", which clears the protocol name.
			set { this.ProtocolName = value ?? ""; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UACommunicationProfile.SecurityPolicyDisplayName
		{
			get { return this.SecurityPolicyDisplayName; }
			// Null becomes "", which the display-name setter ignores, so the policy stays
			// unchanged.
			set { this.SecurityPolicyDisplayName = value ?? ""; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UACommunicationProfile.SecurityPolicyUriString
		{
			get { return this.SecurityPolicyUriString; }
			// Null becomes "", which clears the stored security policy URI string.
			set { this.SecurityPolicyUriString = value ?? ""; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UACommunicationProfile.TransportProfileDisplayName
		{
			get { return this.TransportProfileDisplayName; }
			// Null becomes "", which leaves the transport profile unchanged.
			set { this.TransportProfileDisplayName = value ?? ""; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UACommunicationProfile.TransportProfileUriString
		{
			get { return this.TransportProfileUriString; }
			// Null becomes "", which clears the stored transport profile URI string.
			set { this.TransportProfileUriString = value ?? ""; }
		}

		Type _UACommunicationProfile.GetType()
		{
			// The explicit interface method exposes the runtime type to COM callers; GetType is
			// not virtual, so base.GetType() returns this object's real type.
			return base.GetType();
		}

		#endregion

		#region XML Serializability Support

		/// <summary>
		/// Called when reading the underlying XML for this instance.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(System.Xml.XmlException))]
		[Throws(typeof(InvalidOperationException))]
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
			// The base elements are read first, and then the five elements are read in the same
			// order WriteXmlElement writes them. The reader moves forward only, so both methods
			// must keep the same sequence.
			base.ReadXmlElement(reader);
			string ns = XmlNs;
			// Each value is assigned through its setter, so a null read result would throw there.
			// The matching Default constant is supplied as the fallback.
			this.MessageSecurityModes = reader.ReadElementContentAsEnumWithDefault<UAMessageSecurityModes>("MessageSecurityModes", ns, DefaultMessageSecurityModes);
			this.DataEncodingName = reader.ReadElementContentAsStringWithDefault("DataEncodingName", ns, DefaultDataEncodingName);
			this.ProtocolName = reader.ReadElementContentAsStringWithDefault("ProtocolName", ns, DefaultProtocolName);
			this.SecurityPolicyUriString = reader.ReadElementContentAsStringWithDefault("SecurityPolicyUriString", ns, DefaultSecurityPolicyUriString);
			this.TransportProfileUriString = reader.ReadElementContentAsStringWithDefault("TransportProfileUriString", ns, DefaultTransportProfileUriString);
		}

		/// <summary>
		/// Called when writing the underlying XML for this instance.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		protected override void WriteXmlElement(System.Xml.XmlWriter writer)
		{
			// The base content is written first and the five elements follow in a fixed order;
			// ReadXmlElement expects exactly this layout.
			base.WriteXmlElement(writer);
			string ns = XmlNs;
			// Each element is written together with its default constant, the same one used on
			// reading, so the two sides agree on defaults.
			writer.WriteElementStringAsEnumWithDefault("MessageSecurityModes", ns, this.MessageSecurityModes, DefaultMessageSecurityModes);
			writer.WriteElementStringWithDefault("DataEncodingName", ns, this.DataEncodingName, DefaultDataEncodingName);
			writer.WriteElementStringWithDefault("ProtocolName", ns, this.ProtocolName, DefaultProtocolName);
			writer.WriteElementStringWithDefault("SecurityPolicyUriString", ns, this.SecurityPolicyUriString, DefaultSecurityPolicyUriString);
			writer.WriteElementStringWithDefault("TransportProfileUriString", ns, this.TransportProfileUriString, DefaultTransportProfileUriString);
		}

		/// <summary>
		/// The namespace of the XML element.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string XmlNs
		{
			// The namespace comes from the data contract namespace of this type, and both the XML
			// read and the XML write use it.
			[ThrowsNothing]
			get { return ObjectUtilities.DataContractStaticNamespace<UACommunicationProfile>(this); }
		}
		#endregion

		#region DeepClone Method

		/// <summary>
		/// Makes a deep clone of this instance.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		private UACommunicationProfile DeepClone()
		{
			// The copy constructor copies the base state and the five values; the strings are
			// immutable, so no further copying is needed.
			return new UACommunicationProfile(this);
		}

		#endregion

		#region ObjectInvariant Method

		[ThrowsNothing]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion
	}
}
