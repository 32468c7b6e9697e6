using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace.Implementation;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
	/// <summary>
	/// An OPC-UA name qualified by a namespace.
	/// </summary>
	/// <seealso cref="UANamespaceQualified"/>
	/// <seealso cref="UAQualifiedNameConverter"/>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_UAQualifiedName))]
	[ComVisible(true)]
	[Description("An OPC-UA name qualified by a namespace.")]
	[Designable]
	[DisplayName("OPC-UA Qualified Name")]
	[ExceptionContractAnnotation(true)]
	[TypeConverter(typeof(UAQualifiedNameConverter))]
	[Guid("2673FDA6-CDA0-41D4-9D2F-BFD1B99EAACA")]
	[Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(UAQualifiedName))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class UAQualifiedName : UANamespaceQualified, IUAQualifiedName, _UAQualifiedName, IStandardNamed
	{
		public const string DefaultAsString = "";

		public const string DefaultExpandedText = "";

		public const bool DefaultIsNull = true;

		public const string DefaultName = "";

		[NonSerialized]
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _expandedText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _name;

		/// <summary>
		/// Creates an instance with default values.
		/// </summary>
		[ThrowsNothing]
		public UAQualifiedName()
			: this("", DefaultName)
		{
		}

		/// <param name="name">The name part of the qualified name (the part without namespace qualification).</param>
		/// <param name="namespaceIndex">Zero-based index of the OPC-UA namespace.</param>
		/// <seealso cref="UAUtilities.IsValidNamespaceIndex"/>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(ArgumentOutOfRangeException))]
		public UAQualifiedName([ValueLimits(0, 65535)] int namespaceIndex, [NotNull] string name)
			: base(namespaceIndex, "")
		{
			// Parameters
			Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidNamespaceIndex(namespaceIndex), "namespaceIndex");
			// The namespace index is checked before the name, so an out-of-range index is reported
			// first when both arguments are bad.
			Always.RequiresNotNull(name, "name");

			// Own
			_name = name;
		}

		/// <param name="name">The name part of the qualified name (the part without namespace qualification).</param>
		/// <param name="namespaceUriString">String containing namespace URI.</param>
		/// <seealso cref="UANamespaceQualified.NamespaceUriString"/>
		/// <seealso cref="UAUtilities.IsValidNamespaceIndex"/>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(ArgumentOutOfRangeException))]
		public UAQualifiedName([ValueLimits(0, 65535)] int namespaceIndex, [NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString,
			[NotNull] string name)
			: base(namespaceIndex, Always.PassThroughNonNull(namespaceUriString, "namespaceUriString"))
		{
			// Parameters
			Always.RequiresNotNull(name, "name");

			// Own
			_name = name;
		}

		[Throws(typeof(ArgumentNullException))]
		public UAQualifiedName([NotNull] string expandedText)
			: base(0, "")
		{
			// MessageContract
			Always.RequiresNotNull(expandedText, "expandedText");

			// Going through the property setter parses the text and fills the namespace and name;
			// an unparsable text throws a format exception even though only a null argument is
			// declared.
			ExpandedText = expandedText;
		}

		/// <param name="name">The name part of the qualified name (the part without namespace qualification).</param>
		/// <param name="namespaceUriString">String containing namespace URI.</param>
		[Throws(typeof(ArgumentNullException))]
		public UAQualifiedName([NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString, [NotNull] string name)
			: base(0, Always.PassThroughNonNull(namespaceUriString, "namespaceUriString"))
		{
			// Parameters
			Always.RequiresNotNull(name, "name");

			// Own
			_name = name;
		}

		[Throws(typeof(ArgumentNullException))]
		public UAQualifiedName([NotNull] UAQualifiedName qualifiedName)
			: base(Always.PassThroughNonNull(qualifiedName, "qualifiedName"))
		{
			// Own
			_name = qualifiedName.Name;
		}

		// Serialization
		/// <summary>
		/// Constructs the object during deserialization.
		/// </summary>
		/// <param name="info">A structure that holds all the data needed to serialize or deserialize the object.</param>
		/// <param name="context">The source and destination context for the serialization or deserialization.</param>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		private UAQualifiedName([NotNull] SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
			// Own
			_name = info.GetStringNotNull("Name");
		}

		/// <summary>
		/// Obtains a null qualified name (both the namespace and the name are empty).
		/// </summary>
		/// <seealso cref="IsNull"/>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UAQualifiedName Null
		{
			// Each access returns a new instance, so changing the returned value never affects
			// other users of Null.
			[ThrowsNothing]
			get { return new UAQualifiedName(); }
		}

		/// <seealso cref="Match(UAQualifiedName)"/>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] UAQualifiedName first, [CanBeNull] UAQualifiedName second)
		{
			// Covers both operands being null, which then count as equal.
			if (ReferenceEquals(first, second))
				return true;
			if (first is null || second is null)
				return false;
			return first.Equals(second);
		}

		/// <seealso cref="Match(UAQualifiedName)"/>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] UAQualifiedName first, [CanBeNull] UAQualifiedName second)
		{
			return !(first == second);
		}

		/// <seealso cref="UANamespaceQualified.CompareTo(UANamespaceQualified)"/>
		/// <seealso cref="ExpandedText"/>
		[ThrowsNothing]
		public static bool operator <([CanBeNull] UAQualifiedName value1, [CanBeNull] UAQualifiedName value2)
		{
			if (ReferenceEquals(value1, value2))
				return false;
			if (value1 is null)
				return true; // (Same as String)
			return value1.CompareTo(value2) < 0;
		}

		/// <seealso cref="UANamespaceQualified.CompareTo(UANamespaceQualified)"/>
		/// <seealso cref="ExpandedText"/>
		[ThrowsNothing]
		public static bool operator >([CanBeNull] UAQualifiedName value1, [CanBeNull] UAQualifiedName value2)
		{
			if (ReferenceEquals(value1, value2))
				return false;
			if (value1 is null)
				return false; // (Same as String)
			return value1.CompareTo(value2) > 0;
		}

		/// <seealso cref="ExpandedText"/>
		[NotNull]
		[ThrowsNothing]
		public static implicit operator UAQualifiedName([CanBeNull] string expandedText)
		{
			// A null string converts to the null name rather than throwing.
			return new UAQualifiedName(expandedText ?? "");
		}

		/// <seealso cref="ExpandedText"/>
		[NotNull]
		[ThrowsNothing]
		public static implicit operator string([CanBeNull] UAQualifiedName qualifiedName)
		{
			if (!(qualifiedName is null))
				return qualifiedName.ExpandedText;
			return "";
		}

		/// <summary>
		/// Obtains an OPC-UA qualified name for the given standard name.
		/// </summary>
		/// <param name="name">The name of the standard item.</param>
		[NotNull]
		[ThrowsNothing]
		public static UAQualifiedName CreateStandard([NotNull] string name)
		{
			// Contract
			Always.RequiresNotNull(name, "name");

			return new UAQualifiedName(StandardNamespaceUriString, name);
		}

		/// <seealso cref="Match(UAQualifiedName)"/>
		[ThrowsNothing]
		public static bool Match([CanBeNull] UAQualifiedName qualifiedName1, [CanBeNull] UAQualifiedName qualifiedName2)
		{
			if (ReferenceEquals(qualifiedName1, qualifiedName2))
				return true;
			if (qualifiedName1 is null || qualifiedName2 is null)
				return false;
			return qualifiedName1.Match(qualifiedName2);
		}

		/// <summary>
		/// Converts an expanded text to the object form.
		/// </summary>
		/// <param name="expandedText">The expanded text (e.g. {2}FolderType).</param>
		/// <param name="defaultNamespaceUriString">Default namespace URI.</param>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAQualifiedNameFormatException))]
		public static UAQualifiedName Parse([NotNull] string expandedText, [CanBeNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
		{
			// Parameters
			Always.RequiresNotNull(expandedText, "expandedText");

			var parser = new UAQualifiedNameParser(defaultNamespaceUriString);

			return parser.Parse(expandedText);
		}

		/// <summary>
		/// Tries to convert an expanded text to the object form.
		/// </summary>
		/// <param name="s">The expanded text (e.g. {2}FolderType).</param>
		/// <param name="defaultNamespaceUriString">Default namespace URI.</param>
		[CanBeNull]
		[Throws(typeof(ArgumentNullException))]
		public static IStringParsingError TryParse([NotNull] string s, [CanBeNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString, [CanBeNull] out UAQualifiedName qualifiedName)
		{
			// Parameters
			Always.RequiresNotNull(s, "s");

			var parser = new UAQualifiedNameParser(defaultNamespaceUriString);

			return parser.TryParse(s, out qualifiedName);
		}

		/// <summary>
		/// Makes an expanded text from the given parts.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		internal static string MakeExpandedText(int namespaceIndex, [NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString, [NotNull] string name,
			int defaultNamespaceIndex, [NotNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString, bool brief)
		{
			return UANodeId.MakeExpandedText(namespaceIndex, namespaceUriString, UANodeIdType.String, name, defaultNamespaceIndex, defaultNamespaceUriString, brief);
		}

		/// <summary>
		/// Gets values for the <see cref="StandardName"/> property.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		[ThrowsNothing]
		[UsedImplicitly]
		private static TypeConverter.StandardValuesCollection GetStandardNameValues()
		{
			// Contract
			return new TypeConverter.StandardValuesCollection(UAUtilities.GetStandardQualifiedNameNames().ToList());
		}

		/// <summary>
		/// Verifies object equality with another qualified name.
		/// </summary>
		/// <seealso cref="Equals(UAQualifiedName)"/>
		/// <seealso cref="GetHashCode"/>
		[ThrowsNothing]
		public override bool Equals([CanBeNull] object obj)
		{
			// Contract
			if (!(obj is UAQualifiedName qualifiedName))
				return false;

			return Equals(qualifiedName);
		}

		/// <summary>
		/// Calculates a hash code.
		/// </summary>
		/// <seealso cref="Equals(object)"/>
		[ThrowsNothing]
		public override int GetHashCode()
		{
			// Must hash the same string that Equals compares, so equal instances share a hash
			// code.
			return ExpandedText.GetHashCode();
		}

		/// <summary>
		/// Compares the instance to a matching value.
		/// </summary>
		/// <param name="other">The value to match with.</param>
		/// <seealso cref="Match(UAQualifiedName, UAQualifiedName)"/>
		/// <remarks>The matching is different from equality in that 'unspecified' values (e.g. namespace index 255 in OPC-UA) match any value.</remarks>
		[Throws(typeof(ArgumentNullException))]
		public bool Match([NotNull] UAQualifiedName other)
		{
			// MessageContract
			Always.RequiresNotNull(other, "other");

			// Matching differs from equality: the base decides namespace matching, where
			// unspecified values may match anything, while the name part must still be equal
			// exactly.
			if (!base.Match(other))
				return false;
			if (Name != other.Name)
				return false;
			return true;
		}

		/// <summary>
		/// Produces text representation.
		/// </summary>
		/// <seealso cref="ExpandedText"/>
		[NotNull]
		[ThrowsNothing]
		public override string ToString()
		{
			// Only the name part is shown here; the expanded text carries the namespace as well.
			return Name;
		}

		/// <summary>
		/// Creates a deep copy of this instance.
		/// </summary>
		/// <returns>The cloned object.</returns>
		[ThrowsNothing]
		public override object Clone()
		{
			return DeepClone();
		}

		// IComparable
		/// <seealso cref="ExpandedText"/>
		[ThrowsNothing]
		public override int CompareTo(object obj)
		{
			var cast = obj as UAQualifiedName;
			string value2 = null;
			if (!(cast is null))
				value2 = cast.ExpandedText;
			// Ordinal comparison of expanded texts; a non-qualified-name or null argument becomes
			// a null string, which sorts before any instance.
			return string.Compare(ExpandedText, value2, StringComparison.Ordinal);
		}

		/// <summary>
		/// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
		/// <seealso cref="ISerializable"/>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Parameters
			Always.RequiresNotNull(info, "info");

			// Base object
			base.GetObjectData(info, context);

			// Own
			info.AddValue("Name", Name);
		}

		/// <summary>
		/// The expanded text of the qualified name.
		/// </summary>
		/// <seealso cref="ToString"/>
		[Category("Misc")]
		[DefaultValue(DefaultExpandedText)]
		[Description("Expanded text of the qualified name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Expanded Text")]
		[PropertyBehavior(false)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(string))]
		[XmlIgnore]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public string ExpandedText
		{
			[ThrowsNothing]
			[Pure]
			get
			{
				// The expanded text is cached and rebuilt lazily; every setter that changes the
				// namespace index, namespace URI or name must invalidate it, or equality, hashing
				// and comparison will use a stale string.
				if (_expandedText is null)
					UpdateExpandedText();
				return _expandedText;
			}
			[Throws(typeof(ArgumentNullException))]
			set
			{
				Always.RequiresNotNull(value, "value");
				// Empty text resets to the null name instead of being parsed.
				if (value.IsEmpty())
				{
					NamespaceIndex = 0;
					NamespaceUriString = "";
					_name = DefaultName;
				}
				else
				{
					// No default namespace URI is passed here, so the namespace comes only from
					// the text itself.
					var parser = new UAQualifiedNameParser((string)null);
					// The parser writes the name straight into the field, so the cache must still
					// be invalidated after the namespace properties are set below.
					var error = parser.TryParse(value, out var namespaceIndex, out var namespaceUriString, out _name);
					if (error is not null)
						throw new UAQualifiedNameFormatException(error.Message, error.InnerException).SetErrorId("BriviNex.{609BA3C0}");
					// The parser reports -1 when the text names no namespace index; that is stored
					// as index 0, because the index must stay within the range 0 to 65535.
					NamespaceIndex = (namespaceIndex == -1 ? 0 : namespaceIndex);
					NamespaceUriString = namespaceUriString;
				}
				// Invalidation comes last, after all parts have been assigned, so that no property
				// change above leaves a stale cached string.
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Whether the OPC-UA qualified name value is null.
		/// </summary>
		/// <seealso cref="Null"/>
		[Category("Classification")]
		[DefaultValue(DefaultIsNull)]
		[Description("Determines whether the OPC-UA qualified name is null.")]
		[DisplayName("Is Null")]
		[ThrowsNothing]
		public bool IsNull
		{
			[Pure]
			get
			{
				return (NamespaceIndex == 0) && NamespaceUriString.IsEmpty() && Name.IsEmpty();
			}
		}

		/// <summary>
		/// Gets or sets the name part of the OPC-UA qualified name.
		/// </summary>
		/// <seealso cref="UANamespaceQualified.NamespaceIndex"/>
		/// <seealso cref="ExpandedText"/>
		[Category("General")]
		[DataMember]
		[DefaultValue(DefaultName)]
		[Description("The name part of the qualified name (the part without namespace qualification).")]
		[DisplayName("Name")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public string Name
		{
			[ThrowsNothing]
			[Pure]
			get { return _name; }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				Always.RequiresNotNull(value, "value");
				if (value == _name)
					return;
				_name = value;
				InvalidateExpandedText();
			}
		}

		/// <summary>
		/// Gets or sets a symbolic name of the current value if it has a standard name.
		/// </summary>
		/// <seealso cref="UAUtilities.FindStandardName"/>
		/// <seealso cref="UAUtilities.FindStandardQualifiedName(string)"/>
		[Category("(Cataloguing)")]
		[DefaultValue("")]
		[Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Standard Name")]
		[PropertyBehavior(false)]
		[RefreshProperties(RefreshProperties.All)]
		[TypeConverter(typeof(ValuesStandardPropertyConverter))]
		[XmlIgnore]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public string StandardName
		{
			[ThrowsNothing]
			get
			{
				if (UAUtilities.FindStandardName(this, out var name))
					return name;
				return string.Empty;
			}
			[Throws(typeof(ArgumentException))]
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// Check parameter
				Always.RequiresNotNull(value, "value");

				// Setting the value the instance already has is a no-op, which avoids copying over
				// an equal value.
				string oldValue = StandardName;
				if (value == oldValue)
					return;
				// An empty standard name resets this instance to the null name.
				if (string.IsNullOrEmpty(value))
				{
					// Copy from Null
					CopyFrom(Null);
				}
				else
				{
					// Only names known to the standard list are accepted.
					if (!UAUtilities.FindStandardQualifiedName(value, out var newItem))
						throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The string \"{0}\" is not a name of a standard OPC-UA qualified name.", value), "value").SetErrorId("BriviNex.{854DCFB2}");
					// Copy from the new item
					CopyFrom(newItem);
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _UAQualifiedName.DisplayString
		{
			get { return ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAQualifiedName.ExpandedText
		{
			[ThrowsNothing]
			get { return ExpandedText; }
			// COM callers may pass null; it becomes the empty text, which yields the null name.
			[ThrowsNothing]
			set { ExpandedText = value ?? DefaultExpandedText; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAQualifiedName.Name
		{
			[ThrowsNothing]
			get { return Name; }
			[ThrowsNothing]
			set { Name = value ?? DefaultName; }
		}

		[ThrowsNothing]
		string _UAQualifiedName.Format([ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
		{
			return UAQualifiedNameExtension.Format(this, defaultNamespaceUriString ?? "");
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAQualifiedName.StandardName
		{
			[ThrowsNothing]
			get { return StandardName; }
			[Throws(typeof(ArgumentException))]
			set { StandardName = value ?? ""; }
		}

		[Throws(typeof(ArgumentNullException))]
		bool _UAQualifiedName.Match(object other)
		{
			Always.RequiresNotNull(other, "other");
			// A non-null argument of another type throws an invalid cast exception here.
			return Match((UAQualifiedName)other);
		}

		/// <summary>
		/// Actions to do when the <see cref="UANamespaceQualified.NamespaceUriString"/> property is changed.
		/// </summary>
		/// <param name="oldValue">The string for namespace URI before the change.</param>
		/// <seealso cref="UANamespaceQualified.NamespaceIndex"/>
		[ThrowsNothing]
		protected override void OnNamespaceUriStringChanged([ValueDomain(typeof(UANamespaceUriStringValueDomain))] string oldValue)
		{
			// The namespace URI is part of the expanded text, so the cached form has to be
			// dropped.
			base.OnNamespaceUriStringChanged(oldValue);

			// Expanded text can change
			InvalidateExpandedText();
		}

		/// <summary>
		/// Parses the single XML element this object was saved in and restores this object's state.
		/// </summary>
		/// <param name="reader">The XML reader to read from.</param>
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		[Throws(typeof(XmlException))]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Base object
			base.ReadXmlElement(reader);

			// Own; assuming no namespace
			Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, DefaultName);
		}

		/// <summary>
		/// Writes XML representation of this object to the specified XML writer.
		/// </summary>
		/// <param name="writer">The XmlWriter stream to which the object is serialized.</param>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(InvalidOperationException))]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// Base object
			base.WriteXmlElement(writer);

			// Own; name first (read must follow the same order (unless we wrote our own ReadXml/WriteXml)
			writer.WriteElementStringWithDefault("Name", XmlNs, Name, DefaultName);
		}

		/// <summary>
		/// Makes a copy of this instance with its namespace normalized.
		/// </summary>
		[NotNull]
		[ThrowsNothing]
		internal UAQualifiedName AsNormalized()
		{
			// The copy is normalized so this instance keeps its own namespace form.
			var qualifiedName = new UAQualifiedName(this);
			qualifiedName.NormalizeNamespace();
			return qualifiedName;
		}

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAQualifiedName>(this);

		[ThrowsNothing]
		private void CopyFrom([NotNull] IUAQualifiedName qualifiedName)
		{
			// Basic
			NamespaceIndex = qualifiedName.NamespaceIndex;
			// The index is set before the URI so that the URI change notification, which
			// invalidates the cached text, comes after both have been assigned.
			NamespaceUriString = qualifiedName.NamespaceUriString;
			// Setting the name through the property invalidates the cached text again if the name
			// changed.
			Name = qualifiedName.Name;
		}

		/// <summary>
		/// Makes a deep copy of the instance.
		/// </summary>
		/// <seealso cref="Clone"/>
		[NotNull]
		[ThrowsNothing]
		private UAQualifiedName DeepClone()
		{
			return new UAQualifiedName(this);
		}

		/// <seealso cref="Equals(Object)"/>
		[ThrowsNothing]
		private bool Equals([NotNull] UAQualifiedName other)
		{
			// Equality is decided by the expanded text alone, which keeps it consistent with
			// GetHashCode and CompareTo; two instances that expand to the same text are equal even
			// if built differently.
			return ExpandedText == other.ExpandedText;
		}

		/// <summary>
		/// Causes recalculation of the string form of the qualified name.
		/// </summary>
		[ThrowsNothing]
		private void InvalidateExpandedText()
		{
			_expandedText = null;
		}

		[UsedImplicitly]
		[ThrowsNothing]
		private void ObjectInvariant()
		{
		}

		[OnDeserialized]
		[ThrowsNothing]
		private void OnDeserializedMethod(StreamingContext context)
		{
			// The cached text is not serialized, so it has to be dropped and rebuilt from the
			// restored parts.
			InvalidateExpandedText();
		}

		[OnDeserializing]
		[ThrowsNothing]
		private void OnDeserializingMethod(StreamingContext context)
		{
			// Reset fields to the defaults
			_name = DefaultName;
		}

		[ThrowsNothing]
		private void UpdateExpandedText()
		{
			// A null name always expands to the empty string, so all null instances compare equal;
			// otherwise the text is built as a string-type node identifier against namespace index
			// 0 with no default URI, in the long (not brief) form.
			_expandedText = IsNull ? DefaultExpandedText : MakeExpandedText(NamespaceIndex, NamespaceUriString, _name, 0, "", false);
		}

		[ThrowsNothing]
		private bool ShouldShowIsStandard()
		{
			return false;
		}

		[ThrowsNothing]
		private bool ShouldShowStandardName()
		{
			return IsStandard;
		}

		Type _UAQualifiedName.GetType()
		{
			return GetType();
		}
	}
}
