using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using System.ComponentModel;
using System.Drawing.Design;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
	// === EasyOpc.UA.AddressSpace ===

	/// <summary>
	/// Represents a set of OPC-UA node IDs.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof (ComTypes._UANodeIdSet))]
	[ComVisible(true)]
	[Guid("0A007C33-D273-44D2-8EEA-FB4A77B26ACB")]
	[Description("Represents a set of OPC-UA node IDs.")]
	[Editor("BriviNex.EasyOpc.UA.Design.UANodeIdSetEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
		 typeof(UITypeEditor))]
	[Serializable]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	public class UANodeIdSet :
		 System.Collections.Generic.HashSet<UANodeId>,
		 ComTypes._UANodeIdSet
	{

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UANodeIdSet()
			: base()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public UANodeIdSet([NotNull] System.Collections.Generic.IEnumerable<UANodeId> collection)
			: base(collection)
		{
			// The base constructor runs before this check, so a null collection makes HashSet
			// throw ArgumentNullException before this line is reached.
			ContractUtils.RequiresNotNull(collection, "collection");
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		// constructor
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected UANodeIdSet([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The base deserialization constructor runs first, so this check only takes effect
			// once HashSet has already read info.
			ContractUtils.RequiresNotNull(info, "info");
		}

		#endregion


		#region Properties

		/// <summary>
		/// Empty set instance.
		/// </summary>
		[NotNull]
		public static UANodeIdSet Empty
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UANodeIdSet>();
				// Each access returns a new instance, so a caller that adds to the result cannot
				// change what other callers get.
				return new UANodeIdSet();
			}
		}

		#endregion


		#region ComTypes._UANodeIdSet Members

		/// <summary>
		/// HashSet&lt;T&gt; already implements IEnumerable&lt;T&gt;, which in turn has GetEnumerator member. The simplest
		/// method to make the type COM-visible is to define a new interface with the needed members, in particular the
		/// GetEnumerator method.
		/// </summary>
		bool ComTypes._UANodeIdSet.Add(object item)
		{
			// COM passes items as object. Anything that is not a UANodeId fails the cast with
			// InvalidCastException rather than returning false.
			return this.Add((UANodeId)item);
		}

		bool ComTypes._UANodeIdSet.Contains(object item)
		{
			return this.Contains((UANodeId)item);
		}

		/// <summary>
		/// COM callers must pass a UANodeIdSet here and in the other set operations below. Any
		/// other enumerable fails the cast even if it holds UANodeId items.
		/// </summary>
		void ComTypes._UANodeIdSet.ExceptWith(object other)
		{
			this.ExceptWith((UANodeIdSet)other);
		}

		/// <summary>
		/// This exposes the non-generic IEnumerator so that COM clients such as VBScript For Each
		/// can walk the set.
		/// </summary>
		System.Collections.IEnumerator ComTypes._UANodeIdSet.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		void ComTypes._UANodeIdSet.IntersectWith(object other)
		{
			this.IntersectWith((UANodeIdSet)other);
		}

		bool ComTypes._UANodeIdSet.IsProperSubsetOf(object other)
		{
			return this.IsProperSubsetOf((UANodeIdSet)other);
		}

		bool ComTypes._UANodeIdSet.IsProperSupersetOf(object other)
		{
			return this.IsProperSupersetOf((UANodeIdSet)other);
		}

		bool ComTypes._UANodeIdSet.IsSubsetOf(object other)
		{
			return this.IsSubsetOf((UANodeIdSet)other);
		}

		bool ComTypes._UANodeIdSet.IsSupersetOf(object other)
		{
			return this.IsSupersetOf((UANodeIdSet)other);
		}

		bool ComTypes._UANodeIdSet.Overlaps(object other)
		{
			return this.Overlaps((UANodeIdSet)other);
		}

		bool ComTypes._UANodeIdSet.Remove(object item)
		{
			return this.Remove((UANodeId)item);
		}

		bool ComTypes._UANodeIdSet.SetEquals(object other)
		{
			return this.SetEquals((UANodeIdSet)other);
		}

		void ComTypes._UANodeIdSet.SymmetricExceptWith(object other)
		{
			this.SymmetricExceptWith((UANodeIdSet)other);
		}

		void ComTypes._UANodeIdSet.UnionWith(object other)
		{
			this.UnionWith((UANodeIdSet)other);
		}

		#endregion
	}


	/// <summary>
	/// An OPC-UA name qualified by a namespace.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof (ComTypes._UAQualifiedName))]
	[ComVisible(true)]
	[Description("An OPC-UA name qualified by a namespace.")]
	[Guid("2673FDA6-CDA0-41D4-9D2F-BFD1B99EAACA")]
	[InstancesAttribute("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof (UAQualifiedName))]
	[Serializable]
	[TypeConverter(typeof(BriviNex.EasyOpc.UA.AddressSpace.Internal.UAQualifiedNameConverter))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	public sealed class UAQualifiedName :
		BriviNex.BaseLib.Info,
		ComTypes._UAQualifiedName,
		System.IComparable,
		IUAQualifiedName
	{
		#region Fields

		/// <summary>
		/// This is a cache built from the namespace and the name. It is not serialized, and it is
		/// rebuilt on demand after deserialization.
		/// </summary>
		[NonSerialized]
		[CanBeNull]
		private string _expandedText;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[NotNull]
		private string _name;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[NotNull]
		private string _namespaceUriString;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UAQualifiedName([NotNull] string expandedText)
		{
			ContractUtils.RequiresNotNull(expandedText, "expandedText");

			UpdateExpandedText();
			this._name = DefaultName;
			this._namespaceUriString = DefaultNamespaceUriString;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		public UAQualifiedName(
			[NotNull] string namespaceUriString,
			[NotNull] string name)
		{
			ContractUtils.RequiresNotNull(namespaceUriString, "namespaceUriString");
			ContractUtils.RequiresNotNull(name, "name");

			// A null cache means stale, so the first read of ExpandedText computes it.
			this._expandedText = null;
			this._namespaceUriString = namespaceUriString;
			this._name = name;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public UAQualifiedName([NotNull] UAQualifiedName qualifiedName)
			: this(qualifiedName.NamespaceUriString, qualifiedName.Name)
		{
			// The chained constructor reads qualifiedName's properties before this check runs. A
			// null argument therefore fails there, not with this contract.
			ContractUtils.RequiresNotNull(qualifiedName, "qualifiedName");
		}

		// ==========================================================================
		#region Private Constructors
		// ==========================================================================

		/// <summary>
		/// Constructor for serialization.
		/// </summary>
		// constructor
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private UAQualifiedName([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			this._namespaceUriString = info.GetString("NamespaceUriString");
			this._name = info.GetString("Name");
		}

		#endregion
		#endregion


		#region Properties

		/// <summary>
		/// Null (default) value instance.
		/// </summary>
		[NotNull]
		public static UAQualifiedName Null
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAQualifiedName>();
				// Each access yields a fresh instance with both parts empty, so IsNull is true for
				// it.
				return new UAQualifiedName(DefaultNamespaceUriString, DefaultName);
			}
		}

		/// <summary>
		/// Expanded text of the qualified name.
		/// </summary>
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Misc")]
		[Description("Expanded text of the qualified name.")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues(typeof(string))]
		[PropertyBehavior(false)]
		[System.Xml.Serialization.XmlIgnore]
		public string ExpandedText
		{
			get
			{
				// The cache is filled lazily, and the expanded text is only computed when first
				// read after construction or deserialization.
				if (this._expandedText == null)
					UpdateExpandedText();
				return this._expandedText;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		/// <summary>
		/// Determines whether the OPC-UA qualified name is null.
		/// </summary>
		[DefaultValue(true)]
		[Category("Classification")]
		[Description("Determines whether the OPC-UA qualified name is null.")]
		public bool IsNull 
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				// Both parts must be empty. A name with an empty namespace, or a namespace with an
				// empty name, is not null.
				return NamespaceUriString.IsEmpty() && Name.IsEmpty();
			}
		}

		/// <summary>
		/// The name part of the qualified name (the part without namespace qualification).
		/// </summary>
		[DefaultValue("")]
		[DataMember]
		[Category("General")]
		[Description("The name part of the qualified name (the part without namespace qualification).")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(string))]
		[PropertyBehavior(true)]
		public string Name
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				return this._name;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		/// <summary>
		/// Namespace URI string. Determines the namespace of the qualified name.
		/// </summary>
		[DefaultValue("")]
		[DataMember]
		// this must be serializable, and Uri type is not.
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		[Category("General")]
		[Description("Namespace URI string. Determines the namespace of the qualified name.")]
		[RefreshProperties(RefreshProperties.All)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		[ValidValues(typeof(string))]
		[PropertyBehavior(true)]
		public string NamespaceUriString
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				return this._namespaceUriString;
			}
			set
			{
				ContractUtils.RequiresNotNull((object)value, "value");
			}
		}

		#endregion


		#region ComTypes._UAQualifiedName members

		/// <summary>
		/// Explicit interface member, type compatible with VBScript.
		/// </summary>
		string ComTypes._UAQualifiedName.DisplayString
		{
			get
			{
				return this.ToString();
			}
		}

		/// <summary>
		/// Explicit interface member, type compatible with VBScript.
		/// </summary>
		string ComTypes._UAQualifiedName.ExpandedText
		{
			get
			{
				return this.ExpandedText;
			}
			set
			{
				// COM clients may pass null. Mapping it to empty keeps the non-null contract of
				// the managed setter.
				this.ExpandedText = value ?? string.Empty;
			}
		}

		/// <summary>
		/// Explicit interface member, type compatible with VBScript.
		/// </summary>
		string ComTypes._UAQualifiedName.Name
		{
			get
			{
				return this.Name;
			}
			set
			{
				// Null from COM becomes empty, because the managed setter requires non-null.
				this.Name = value ?? string.Empty;
			}
		}

		/// <summary>
		/// Explicit interface member, type compatible with VBScript.
		/// </summary>
		string ComTypes._UAQualifiedName.NamespaceUriString
		{
			get
			{
				return this.NamespaceUriString;
			}
			set
			{
				// Null from COM becomes empty, because the managed setter requires non-null.
				this.NamespaceUriString = value ?? string.Empty;
			}
		}

		/// <summary>
		/// Formats the object as a string - explicit interface implementation.
		/// </summary>
		/// <param name="defaultNamespaceUriString">
		/// Default namespace URI to use in case the OPC-UA name is not namespace-qualified. If the OPC-UA name is namespace-
		/// qualified, this parameter is ignored.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		string ComTypes._UAQualifiedName.Format(string defaultNamespaceUriString)
		{
			ContractUtils.EnsuresNotNullResult<string>();

			// A null default namespace is treated as empty, so the result is never null.
			return defaultNamespaceUriString.EmptyIfNull();
		}

		/// <summary>
		/// Explicit interface member, type compatible with VBScript.
		/// </summary>
		Type ComTypes._UAQualifiedName.GetType()
		{
			return base.GetType();
		}

		#endregion


		/// <summary>
		/// Default value for the ExpandedText property.
		/// </summary>
		public const string DefaultExpandedText = "";

		/// <summary>
		/// Default value for the NamespaceUriString property.
		/// </summary>
		public const string DefaultNamespaceUriString = "";

		/// <summary>
		/// Default value for the Name property.
		/// </summary>
		public const string DefaultName = "";

		/// <summary>
		/// Default value for the AsString property.
		/// </summary>
		public const string DefaultAsString = "";

		/// <summary>
		/// Default value for the IsNull property.
		/// </summary>
		public const bool DefaultIsNull = true;

		/// <summary>
		/// Compares two instances of OPC-UA qualified names for equality.
		/// </summary>
		public static bool operator ==([CanBeNull] UAQualifiedName qualifiedName1, [CanBeNull] UAQualifiedName qualifiedName2)
		{
			// The casts to object force reference comparison and avoid recursing into this
			// operator. This branch also returns true when both sides are null.
			if ((object)qualifiedName1 == (object)qualifiedName2)
				return true;
			if (((object)qualifiedName1 == null) || ((object)qualifiedName2 == null))
				return false;
			return qualifiedName1.Equals(qualifiedName2);
		}

		/// <summary>
		/// Compares two instances of OPC-UA qualified names for inequality.
		/// </summary>
		public static bool operator !=([CanBeNull] UAQualifiedName qualifiedName1, [CanBeNull] UAQualifiedName qualifiedName2)
		{
			return !(qualifiedName1 == qualifiedName2);
		}

		/// <summary>
		/// Compares two instances of OPC-UA qualified names for "less than".
		/// </summary>
		public static bool operator <([CanBeNull] UAQualifiedName value1, [CanBeNull] UAQualifiedName value2)
		{
			// This relies on == returning true when both are null. A single null sorts before any
			// instance, so null < x is true.
			if (value1 == value2)
				return false;
			if (value1 == null)
				return true;
			return value1.CompareTo(value2) < 0;
		}

		/// <summary>
		/// Compares two instances of OPC-UA qualified names for "greater than".
		/// </summary>
		public static bool operator >([CanBeNull] UAQualifiedName value1, [CanBeNull] UAQualifiedName value2)
		{
			if (value1 == value2)
				return false;
			// A null value is never greater than anything, which mirrors the ordering used by the
			// < operator.
			if (value1 == null)
				return false;
			return value1.CompareTo(value2) > 0;
		}

		/// <summary>
		/// Converts a string to a <see cref="UAQualifiedName"/>.
		/// </summary>
		[NotNull]
		public static implicit operator UAQualifiedName([CanBeNull] string expandedText)
		{
			ContractUtils.EnsuresNotNullResult<UAQualifiedName>();

			// A null string converts to a name built from empty text, never to a null reference.
			return new UAQualifiedName(expandedText.EmptyIfNull());
		}

		/// <summary>
		/// Converts a <see cref="UAQualifiedName"/> to a string.
		/// </summary>
		[NotNull]
		public static implicit operator string([CanBeNull] UAQualifiedName qualifiedName)
		{
			ContractUtils.EnsuresNotNullResult<string>();

			// A null reference converts to an empty string, so the result is never null.
			return (qualifiedName == null) ? string.Empty : qualifiedName.ToString();
		}

		/// <summary>
		/// Parses a string to determine the qualified name it represents.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		public static UAQualifiedName Parse(
			[NotNull] string expandedText, [CanBeNull] string defaultNamespaceUriString)
		{
			ContractUtils.RequiresNotNull(expandedText, "expandedText");
			ContractUtils.EnsuresNotNullResult<UAQualifiedName>();

			// The expanded text is converted to a qualified name.
			return expandedText;
		}

		/// <summary>
		/// Creates the expanded text of the qualified name from the namespace URI and name.
		/// </summary>
		[NotNull]
		internal static string MakeExpandedText(
			[NotNull] string namespaceUriString, [NotNull] string name)
		{
			ContractUtils.RequiresNotNull(namespaceUriString, "namespaceUriString");
			ContractUtils.RequiresNotNull(name, "name");
			ContractUtils.EnsuresNotNullResult<string>();
			return "";
		}

		/// <summary>
		/// Returns true if the specified object (a UAQualifiedName) is equal to the current value.
		/// </summary>
		public override bool Equals(object obj)
		{
			UAQualifiedName qualifiedName;
			qualifiedName = obj as UAQualifiedName;
			// A null argument or an object of another type is never equal.
			if (qualifiedName == null)
				return false;
			return this.Equals(qualifiedName);
		}

		/// <summary>
		/// Calculates the hash code for the current value. Suitable for use in hashing algorithms and data structures such
		/// as a hash table.
		/// </summary>
		public override int GetHashCode()
		{
			// The hash uses the same expanded text that CompareTo orders by. Reading it may
			// compute and cache the text.
			return this.ExpandedText.GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="string">String</see> that represents the current OPC-UA qualified name.
		/// </summary>
		[NotNull]
		public override string ToString()
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return "";
		}

		/// <summary>
		/// Creates a deep copy of the current object.
		/// </summary>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Compares the current qualified name with another object, using the ordinal order of the expanded texts.
		/// </summary>
		public int CompareTo([CanBeNull] object obj)
		{
			UAQualifiedName qualifiedName = obj as UAQualifiedName;
			// A null or foreign argument compares as null. Ordinal string.Compare puts null before
			// every string, so the result is then positive. For example, comparing "a" with null
			// gives a value greater than 0.
			string otherExpandedText = null;
			if (qualifiedName != null)
				otherExpandedText = qualifiedName.ExpandedText;
			return string.Compare(this.ExpandedText, otherExpandedText, StringComparison.Ordinal);
		}

		/// <summary>
		/// Populates the serialization info with the data needed to serialize the object.
		/// </summary>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[System.Security.SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			// The base data goes in first. The key names "NamespaceUriString" and "Name" are part
			// of the serialized format, so renaming them breaks reading data written earlier.
			base.GetObjectData(info, context);
			info.AddValue("NamespaceUriString", this.NamespaceUriString);
			info.AddValue("Name", this.Name);
		}


		#region Private methods

		// ------------------------------------------------
		// Service for deserialization
		// ------------------------------------------------
		// Called after deserialization completes. .NET automatically calls this method based on attribute.
		[OnDeserialized]
		private void OnDeserializedMethod(StreamingContext context)
		{
			// The cached text was not serialized and must be rebuilt from the restored fields.
			InvalidateExpandedText();
		}

		// Called before deserialization begins. .NET automatically calls this method based on attribute.
		[OnDeserializing]
		private void OnDeserializingMethod(StreamingContext context)
		{
			// Ensure non-NULL values required by class invariants ASAP
			this._name = DefaultName;
			this._namespaceUriString = DefaultNamespaceUriString;
		}

		private bool Equals([NotNull] UAQualifiedName other)
		{
			ContractUtils.RequiresNotNull(other, "other");
			return false;
		}

		/// <summary>
		/// Invalidates the expanded text.
		/// </summary>
		private void InvalidateExpandedText()
		{
			// Setting the cache to null forces ExpandedText to recompute it on the next read.
			this._expandedText = null;
		}


		/// <summary>
		/// Invariants - obligations imposed to code.
		/// </summary>
		[UsedImplicitly]
		[System.Diagnostics.Contracts.ContractInvariantMethod]
		private void ObjectInvariant()
		{
			// These invariants are why the deserializing hook and every constructor assign
			// non-null strings before anything else runs.
			System.Diagnostics.Contracts.Contract.Invariant(this._name != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._namespaceUriString != null);
		}

		/// <summary>
		/// Computes the expanded text.
		/// </summary>
		private void UpdateExpandedText()
		{
			System.Diagnostics.Contracts.Contract.Ensures(this._expandedText != null);
		}

		#endregion


		#region Xml serialization/deserialization

		/// <summary>
		/// Reads data content of the XML element - internal implementation.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(System.Xml.XmlReader reader)
		{
			// The base element content is read first. The namespace must then be read before the
			// name, matching the order WriteXmlElement uses, because the reader consumes elements
			// in sequence.
			base.ReadXmlElement(reader);
			NamespaceUriString = reader.ReadElementContentAsStringWithDefault("NamespaceUriString", XmlNs, DefaultNamespaceUriString);
			Name = reader.ReadElementContentAsStringWithDefault("Name", XmlNs, DefaultName);
		}

		/// <summary>
		/// Writes data content of the XML element - internal implementation.
		/// </summary>
		/// <remarks>This method is in sync with ReadXmlElement. If reading is changed to handle some exceptional
		/// content gracefully (not through throwing exception), it needs to be changed appropriately to prevent
		/// mis-synchronization in the reader.</remarks>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(System.Xml.XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// The element order here must stay namespace first and then name, to match
			// ReadXmlElement.
			writer.WriteElementStringWithDefault("NamespaceUriString", XmlNs, NamespaceUriString, DefaultNamespaceUriString);
			writer.WriteElementStringWithDefault("Name", XmlNs, Name, DefaultName);
		}

		/// <summary>
		/// XML namespace to use for the elements of the qualified name.
		/// </summary>
		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return "";
			}
		}
		#endregion


		#region Misc private implementation

		/// <summary>
		/// Deep clone the object.
		/// </summary>
		[NotNull]
		private UAQualifiedName DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<UAQualifiedName>();
			// The copy constructor takes both strings from this instance. Strings are immutable,
			// so sharing them gives an independent copy.
			return new UAQualifiedName(this);
		}

		#endregion

	}
}
