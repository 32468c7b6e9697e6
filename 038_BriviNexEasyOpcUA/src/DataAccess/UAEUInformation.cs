using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Net.SerializationSurrogates;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.DataAccess.ComTypes;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.DataAccess
{
	/// <summary>
	/// UAEUInformation structure.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This structure contains information about the EngineeringUnits.
	/// </para>
	/// </remarks>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UAEUInformation))]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[Serializable]
	[Guid("2C6C44D7-7437-4F60-BF1C-5F783F4BDDCD")]
	[Description("This structure contains information about the EngineeringUnits.")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Instances(typeof(UAEUInformation))]
	[Instances("BriviNex.EasyOpcFactory.UA.DataAccess.UAEUInformationInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "UAEU")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EngineeringUnits")]
	[Designable]
	public sealed class UAEUInformation : Info, _UAEUInformation
	{
		// ---------------------------------
		// Construction
		// ---------------------------------

		/// <summary>
		/// Default value for the <see cref="UnitId"/> data member.
		/// </summary>
		public const int DefaultUnitId = -1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _description;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _displayName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _namespaceUriString;

		/// <summary>
		/// Default constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAEUInformation()
			: this("", DefaultUnitId,
				"", "")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UAEUInformation"/> class.
		/// </summary>
		/// <param name="namespaceUriString">EUInformation NamespaceUri.</param>
		/// <param name="unitId">The EngineeringUnit identifier.</param>
		/// <param name="displayName">Display string limited to a maximum of 16 characters (ex: counts)</param>
		/// <param name="description">Definition of the EngineeringUnit</param>
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAEUInformation([NotNull] string namespaceUriString, int unitId, [NotNull] string displayName, [NotNull] string description)
		{
			// Contract information
			ContractUtils.RequiresNotNull(namespaceUriString, "namespaceUriString");
			ContractUtils.RequiresNotNull(unitId, "unitId");
			ContractUtils.RequiresNotNull(displayName, "displayName");
			ContractUtils.RequiresNotNull(description, "description");

			// The values are assigned through the properties so the setters' null checks run on
			// every construction path.
			NamespaceUriString = namespaceUriString;
			UnitId = unitId;
			DisplayName = displayName;
			Description = description;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "eu")]
		public UAEUInformation([NotNull] UAEUInformation euInformation)
			: this(euInformation.NamespaceUriString, euInformation.UnitId, euInformation.DisplayName, euInformation.Description)
		{
			ContractUtils.RequiresNotNull(euInformation, "euInformation");
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private UAEUInformation([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			Description = info.GetString("Description");
			DisplayName = info.GetString("DisplayName");
			NamespaceUriString = info.GetString("NamespaceUriString");
			UnitId = info.GetInt32("UnitId");
		}

		// ---------------------------------
		// Operators
		// ---------------------------------

		/// <summary>
		/// Indicates that two instances of the type are semantically equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		///   <b>true</b> if the two instances are deemed semantically equal; <b>false</b> otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] UAEUInformation left, [CanBeNull] UAEUInformation right)
		{
			// The static object.Equals returns true when both sides are null and false when only
			// one is. Otherwise it calls the virtual Equals override.
			return Equals(left, right);
		}

		/// <summary>
		/// Indicates that two instances of the type are not semantically equal.
		/// </summary>
		/// <param name="left">The first instance to compare.</param>
		/// <param name="right">The second instance to compare.</param>
		/// <returns>
		///   <b>false</b> if the two instances are deemed semantically equal; <b>true</b> otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] UAEUInformation left, [CanBeNull] UAEUInformation right)
		{
			return !Equals(left, right);
		}

		// ---------------------------------
		// Data members
		// ---------------------------------

		/// <summary>
		/// Identifier for programmatic evaluation.
		/// </summary>
		[DefaultValue(DefaultUnitId)]
		[Description("Identifier for programmatic evaluation.")]
		[PropertyBehavior(true)]
		[ValidValue(-2)]
		[ValidValue(0)]
		[ValidValue(2)]
		[ValidValues(typeof(int))]
		public int UnitId
		{
			get;
			set;
		}

		/// <summary>
		/// Contains the full name of the engineering unit such as ”hour” or ”meter per
		/// second”.
		///</summary>
		/// <exception cref="ArgumentNullException">value was a null reference (<b>Nothing</b>
		/// in Visual Basic).</exception>
		[DefaultValue("")]
		[Description("Contains the full name of the engineering unit such as ”hour” or ”meter per second”.")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string Description
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _description;

			}

			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_description = value;
			}
		}

		/// <summary>
		/// The display name of the engineering unit is typically the abbreviation of the
		/// engineering unit, e.g. ”h” for hour or ”m/s” for meter per second.
		/// </summary>
		/// <exception cref="ArgumentNullException">value was a null reference (<b>Nothing</b>
		/// in Visual Basic).</exception>
		[DefaultValue("")]
		[Description("The display name of the engineering unit is typically the abbreviation of the engineering unit, e.g. ”h” for hour or ”m/s” for meter per second.")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string DisplayName
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _displayName;

			}

			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_displayName = value;
			}
		}

		/// <summary>
		/// EUInformation NamespaceUri.
		///</summary>
		/// <exception cref="ArgumentNullException">value was a null reference (<b>Nothing</b>
		/// in Visual Basic).</exception>
		[DefaultValue("")]
		[Description("Identifies the organization (company, standards organization) that defines the EUInformation.")]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		// ReSharper disable InconsistentNaming
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EUInformation")]
		// ReSharper restore InconsistentNaming
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string NamespaceUriString
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return _namespaceUriString;

			}

			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				_namespaceUriString = value;
			}
		}

		// ---------------------------------
		// Methods
		// ---------------------------------

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		/// <b>true</b> if the specified instance is semantically equal to the current one;
		/// <b>false</b> otherwise.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// An exact runtime type match is required before the cast below. Because the class is
			// sealed, this means obj is a UAEUInformation.
			if (obj.GetType() != GetType())
				return false;

			return Equals((UAEUInformation)obj);
		}

		/// <summary>
		/// Determines whether the specified instance is semantically equal to another instance.
		/// </summary>
		/// <param name="other">The other instance.</param>
		/// <returns>
		/// <b>true</b> if the both instances are semantically equal; <b>false</b> otherwise.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] UAEUInformation other)
		{
			// The cast to object makes this a reference null test. Using the overloaded == here
			// would call back into Equals.
			if ((object)other == null)
				return false;

			// All four members take part, and strings are compared ordinally and case-sensitively,
			// so "Hour" and "hour" differ.
			return NamespaceUriString == other.NamespaceUriString
				&& UnitId == other.UnitId
				&& DisplayName == other.DisplayName
				&& Description == other.Description;
		}

		/// <summary>
		/// Serves as a hash function for the type.
		/// </summary>
		/// <returns>The hash code</returns>
		public override int GetHashCode()
		{
			// Only NamespaceUriString and UnitId feed the hash. Objects that Equals calls equal
			// share both of these values, so they hash alike, while DisplayName and Description
			// can differ between objects with the same hash. Changing either of the two hashed
			// properties while the object sits in a hashed collection makes it unreachable there.
			return NamespaceUriString.GetHashCode() ^ UnitId.GetHashCode() ^ 0;
		}

		/// <summary>
		/// Produces a string representation of the object.
		/// </summary>
		[NotNull]
		public override string ToString()
		{
			// An empty Description or NamespaceUriString makes the whole text empty unless
			// DisplayName is set. Otherwise the short DisplayName wins over Description. For
			// example, namespace "x", display "m/s" and description "meter per second" give "m/s".
			if (string.IsNullOrEmpty(Description) && string.IsNullOrEmpty(DisplayName))
			{
				return "";
			}
			if (string.IsNullOrEmpty(NamespaceUriString) && string.IsNullOrEmpty(DisplayName))
			{
				return "";
			}

			if (!string.IsNullOrEmpty(DisplayName))
			{
				return DisplayName;
			}

			return Description;
		}

		/// <summary>
		/// Returns a new object that is a memberwise copy of the current object.
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Serializes the current <see cref="Info"/> instance.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		[SecurityCritical]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			// The base data goes first. The entry names added below are the keys under which these
			// values are stored, so renaming one changes what a reader of the stream finds.
			base.GetObjectData(info, context);
			info.AddValue("Description", Description);
			info.AddValue("DisplayName", DisplayName);
			info.AddValue("NamespaceUriString", NamespaceUriString);
			info.AddValue("UnitId", UnitId);
		}

		/// <summary>
		/// Produces a string representation of the object.
		/// </summary>
		string _UAEUInformation.DisplayString
		{
			get { return ToString(); }
		}

		string _UAEUInformation.Description
		{
			get { return Description; }
			// COM clients can pass a null string. It is turned into an empty string so the public
			// setter's non-null requirement is met and the non-null invariant on the backing field
			// keeps holding.
			set { Description = value ?? ""; }
		}

		string _UAEUInformation.DisplayName
		{
			get { return DisplayName; }
			// Null from COM is mapped to an empty string for the same reason as Description.
			set { DisplayName = value ?? ""; }
		}

		string _UAEUInformation.NamespaceUriString
		{
			get { return NamespaceUriString; }
			// Null from COM is mapped to an empty string for the same reason as Description.
			set { NamespaceUriString = value ?? ""; }
		}

		/// <summary>
		/// Reads a XML element that represents the current object.
		/// </summary>
		/// <param name="reader">XML reader.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Elements are read in sequence, so this order must match the order WriteXmlElement
			// writes them. Each default here equals the one the writer is given, so a value
			// written as its default reads back unchanged.
			NamespaceUriString = reader.ReadElementContentAsStringWithDefault("NamespaceUriString", XmlNs, "");
			UnitId = reader.ReadElementContentAsIntWithDefault("UnitId", XmlNs, DefaultUnitId);
			DisplayName = reader.ReadElementContentAsStringWithDefault("DisplayName", XmlNs, "");
			Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, "");
		}

		/// <summary>
		/// Writes a XML element that represents the current object.
		/// </summary>
		/// <param name="writer">XML writer.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// The element order and defaults must stay in step with ReadXmlElement.
			writer.WriteElementStringWithDefault("NamespaceUriString", XmlNs, NamespaceUriString, "");
			writer.WriteElementStringAsIntWithDefault("UnitId", XmlNs, UnitId, DefaultUnitId);
			writer.WriteElementStringWithDefault("DisplayName", XmlNs, DisplayName, "");
			writer.WriteElementStringWithDefault("Description", XmlNs, Description, "");
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// Reading and writing share this namespace, so both sides must build it the same
				// way.
				return Metadata.Default.XmlNs + MemberNames.Prefix;
			}
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private UAEUInformation DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UAEUInformation>();
			// The copy goes through the copy constructor, so the clone gets the same four values
			// and the clone is a separate instance.
			return new UAEUInformation(this);
		}

		// ---------------------------------
		// Object invariant
		// ---------------------------------

		[ContractInvariantMethod]
		[UsedImplicitly]
		// ReSharper disable InconsistentNaming
		private void ObjectInvariant()
		{
			// These hold because every setter rejects null and every constructor path assigns all
			// three fields through those setters.
			Contract.Invariant(_description != null);
			Contract.Invariant(_displayName != null);
			Contract.Invariant(_namespaceUriString != null);
		}
		// ReSharper restore InconsistentNaming

		// ---------------------------------
		// Implemented interface members
		// ---------------------------------

		Type _UAEUInformation.GetType()
		{
			return GetType();
		}
	}
}
