using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.AlleRo.Internal;


namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
	/// <summary>
	///  Determines the OPC-UA user browsing mode.
	/// </summary>
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(ComTypes._UABrowseMode))]
	[ComVisible(true)]
	[Description("Determines the OPC-UA user browsing mode.")]
	[Designable]
	[GeneratedTestCategory("OpcUA")]
	[Guid("25209B73-641B-4045-B486-E6E72C7DBE8B")]
	[Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseModeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Instances(typeof(UABrowseMode))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class UABrowseMode :
		BrowseMode,
		ComTypes._UABrowseMode
	{
		/// <summary>
		/// The default value for <see cref="AnchorElementType"/> property.
		/// </summary>
		public const UAElementType DefaultAnchorElementType = UAElementType.None;

		/// <summary>
		/// The default value for <see cref="SelectableNodeClasses"/> property.
		/// </summary>
		public const UANodeClass DefaultSelectableNodeClasses = UANodeClass.Variable;

		/// <summary>
		/// The default value for <see cref="SelectElementType"/> property.
		/// </summary>
		public const UAElementType DefaultSelectElementType = UAElementType.Node;


		/// <summary>
		/// Default constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UABrowseMode()
		{
			// These values must match the Default* constants and the DefaultValue attributes. The
			// designer and the XML writer treat a property equal to those values as unchanged.
			AnchorElementType = UAElementType.None;
			// The filter comes from a static getter that returns UANodeBrowseFilter.Default on
			// each call, so no filter object is shared through a static field here.
			NodeBrowseFilter = DefaultNodeBrowseFilter;
			SelectableNodeClasses = UANodeClass.Variable;
			SelectElementType = UAElementType.Node;
		}


		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="browseMode">The object to be copied.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public UABrowseMode([NotNull] UABrowseMode browseMode)
			: base(browseMode)
		{
			// The base constructor has already run with the argument by the time this check
			// executes.
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(browseMode, nameof(browseMode));
			AnchorElementType = browseMode.AnchorElementType;
			NodeBrowseFilter = browseMode.NodeBrowseFilter;
			SelectableNodeClasses = browseMode.SelectableNodeClasses;
			SelectElementType = browseMode.SelectElementType;
		}

		/// <exclude/>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private UABrowseMode([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, nameof(info));
			AnchorElementType = (UAElementType) info.GetValue("AnchorElementType", typeof(UAElementType));
			NodeBrowseFilter = (UANodeBrowseFilter) info.GetValue("NodeBrowseFilter", typeof(UANodeBrowseFilter));
			SelectElementType = (UAElementType) info.GetValue("SelectElementType", typeof(UAElementType));
			SelectableNodeClasses = (UANodeClass) info.GetValue("SelectableNodeClasses", typeof(UANodeClass));
		}

		/// <summary>
		/// Returns the "factory default" object for this type.
		/// </summary>
		[NotNull]
		public static UABrowseMode Default
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UABrowseMode>();
				// A new instance is built on every call, so callers may change the result without
				// affecting later calls.
				return new UABrowseMode();
			}
		}

		/// <summary>
		/// Returns the default value for the <see cref="NodeBrowseFilter"/> property.
		/// </summary>
		[NotNull]
		public static UANodeBrowseFilter DefaultNodeBrowseFilter
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UANodeBrowseFilter>();
				return UANodeBrowseFilter.Default;
			}
		}


		/// <summary>
		/// Equality operator.
		/// </summary>
		public static bool operator ==([CanBeNull] UABrowseMode left, [CanBeNull] UABrowseMode right)
		{
			// object.Equals handles null on either side, so two nulls are equal and one null is
			// unequal, without a null check here.
			return object.Equals(left, right);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		public static bool operator !=([CanBeNull] UABrowseMode left, [CanBeNull] UABrowseMode right)
		{
			return !object.Equals(left, right);
		}


		/// <summary>
		/// Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.
		/// </summary>
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(UAElementType))]
		[Description("Type of the anchor element. Determines the part of the selection that is given on input and cannot be changed by the user.")]
		[DefaultValue(UAElementType.None)]
		public UAElementType AnchorElementType { get; set; }

		/// <summary>
		/// Filter for OPC-UA node browsing.
		/// </summary>
		[PropertyBehavior(true)]
		[ValidValues(typeof(UANodeBrowseFilter))]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Description("Filter for OPC-UA node browsing.")]
		public UANodeBrowseFilter NodeBrowseFilter { get; set; }

		/// <summary>
		/// The classes of nodes that the user is allowed to select in the dialog.
		/// </summary>
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(UANodeClass))]
		[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
		[Description("The classes of nodes that the user is allowed to select in the dialog.")]
		[DefaultValue(DefaultSelectableNodeClasses)]
		public UANodeClass SelectableNodeClasses { get; set; }

		/// <summary>
		/// The type of the element that the user needs to select in order to finalize the dialog.
		/// </summary>
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(UAElementType))]
		[Description("The type of the element that the user needs to select in order to finalize the dialog.")]
		[DefaultValue(UAElementType.Node)]
		public UAElementType SelectElementType { get; set; }


		#region Object methods

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
		/// For more information, refer to the documentation for the <see cref="Object.Equals(System.Object)"/> method.
		/// </summary>
		public override bool Equals(object obj)
		{
			// A null argument is never equal, which keeps x.Equals(null) false as object.Equals
			// requires.
			if (obj is null)
			{
				return false;
			}

			// Same instance, so the field comparison is skipped.
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// An exact type match is required, so a BrowseMode of another type is never equal even
			// if the shared state matches. This keeps Equals symmetric.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			// The cast cannot fail here, because the exact type was just checked.
			return Equals((UABrowseMode) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures such as a hash table.
		/// For more information, refer to the documentation for the <see cref="Object.GetHashCode"/> method.
		/// </summary>
		public override int GetHashCode()
		{
			// Unchecked lets the multiplications wrap on overflow instead of throwing in a checked
			// build.
			unchecked
			{
				int result = base.GetHashCode();
				// Must use the same fields as the private Equals so that equal objects hash alike.
				// Multiplying by the prime 397 before each XOR keeps the order of fields
				// significant: anchor None with select Node hashes differently from the reverse
				// pair.
				result = (result * 397) ^ (int) AnchorElementType;
				result = (result * 397) ^ (int) SelectElementType;
				return result;
			}
		}

		#endregion


		/// <summary>
		/// Determines whether an element of the specified type is selectable in this dialog
		/// </summary>
		public bool IsSelectable(UAElementType elementType)
		{
			// Only an exact match with SelectElementType counts. The anchor type and the node
			// classes are not consulted here.
			return (elementType == SelectElementType);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// For more information, refer to the documentation for the <see cref="Object.ToString"/> method.
		/// </summary>
		public override string ToString()
		{
			// Shows the pair as "anchor -> select", with a trailing "*" when multiple selection is
			// on. For example, "None -> Node*". The text follows the current culture.
			return string.Format(CultureInfo.CurrentCulture, "{0} -> {1}{2}", AnchorElementType, SelectElementType, MultiSelect ? "*" : String.Empty);
		}

		/// <summary>
		/// Creates a generalized deep copy of this object.
		/// For more information, refer to the documentation for the <see cref="ICloneable.Clone()"/> method.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public override object Clone()
		{
			// Clone goes through the copy constructor, so it yields a new UABrowseMode instance.
			return DeepClone();
		}

		/// <summary>
		/// When overridden in a derived class, populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// For more information, refer to the documentation for the <see cref="ISerializable.GetObjectData"/> method.
		/// </summary>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SecurityCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, nameof(info));

			base.GetObjectData(info, context);
			// The key names are the contract for binary deserialization through the private
			// constructor and the base. Renaming one breaks reading of data that is already
			// stored.
			info.AddValue("AnchorElementType", AnchorElementType);
			info.AddValue("NodeBrowseFilter", NodeBrowseFilter);
			info.AddValue("SelectElementType", SelectElementType);
			info.AddValue("SelectableNodeClasses", SelectableNodeClasses);
		}

		#region ComTypes._UABrowseMode Members

		// COM clients get the same text as ToString.
		string ComTypes._UABrowseMode.DisplayString
		{
			get
			{
				return ToString();
			}
		}

		#endregion


		#region XML Serialization

		// Namespace for this type's own elements. The base writes and reads its elements under its
		// own namespace.
		[NotNull]
		private string XmlNs
		{
			get
			{
				BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
				return XmlSerializationUtility.BriviNexAlleRoNamespace;
			}
		}

		/// <summary>
		/// Reads the XML element.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			base.ReadXmlElement(reader);
			// Each element falls back to the same default the constructor uses when it is absent,
			// so a document written with defaults omitted reads back to the same values. The order
			// here must match the write order below, and both follow the base elements.
			AnchorElementType = reader.ReadElementContentAsEnumWithDefault<UAElementType>("AnchorElementType", XmlNs, UAElementType.None);
			NodeBrowseFilter = reader.DeserializeWithDefault("NodeBrowseFilter", XmlNs, DefaultNodeBrowseFilter);
			SelectElementType = reader.ReadElementContentAsEnumWithDefault<UAElementType>("SelectElementType", XmlNs, UAElementType.Node);
			SelectableNodeClasses = reader.ReadElementContentAsEnumWithDefault<UANodeClass>("SelectableNodeClasses", XmlNs, UANodeClass.Variable);
		}

		/// <summary>
		/// Writes the XML element.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			base.WriteXmlElement(writer);
			// An element equal to its default may be left out of the output. The defaults passed
			// here must stay in step with those in ReadXmlElement and the constructor, or a round
			// trip changes the value.
			writer.WriteElementStringAsEnumWithDefault("AnchorElementType", XmlNs, AnchorElementType, UAElementType.None);
			writer.SerializeWithDefault("NodeBrowseFilter", XmlNs, NodeBrowseFilter, DefaultNodeBrowseFilter);
			writer.WriteElementStringAsEnumWithDefault("SelectElementType", XmlNs, SelectElementType, UAElementType.Node);
			writer.WriteElementStringAsEnumWithDefault("SelectableNodeClasses", XmlNs, SelectableNodeClasses, UANodeClass.Variable);
		}

		#endregion


		#region Private methods

		/// <summary>
		/// Creates a deep copy of this object.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private UABrowseMode DeepClone()
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UABrowseMode>();
			return new UABrowseMode(this);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		private bool Equals([NotNull] UABrowseMode other)
		{
			BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(other, nameof(other));

			// Equality covers the base state plus the anchor and select element types only.
			// NodeBrowseFilter and SelectableNodeClasses take no part, so two modes that differ
			// only there compare equal and hash alike.
			return base.Equals(other)
					&& (AnchorElementType == other.AnchorElementType)
					&& (SelectElementType == other.SelectElementType);
		}

		#endregion


		#region Special members

		/// <exclude/>
		[JetBrains.Annotations.UsedImplicitly]
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
		}

		// Found by the designer by naming convention, together with
		// ShouldSerializeNodeBrowseFilter. It stands in for a DefaultValue attribute, which cannot
		// hold an object value.
		private void ResetNodeBrowseFilter()
		{
			NodeBrowseFilter = DefaultNodeBrowseFilter;
		}

		private bool ShouldSerializeNodeBrowseFilter()
		{
			// Uses the operator of the filter type. The filter is written only when it differs
			// from the default filter.
			return NodeBrowseFilter != DefaultNodeBrowseFilter;
		}

		#endregion


		// Explicit implementation, so COM clients can obtain the .NET type through the interface.
		Type ComTypes._UABrowseMode.GetType()
		{
			return GetType();
		}

		// The base properties are exposed through the COM interface by forwarding, so the COM view
		// and the .NET view share one state.
		bool ComTypes._UABrowseMode.ManualNodes
		{
			get { return ManualNodes; }
			set { ManualNodes = value; }
		}

		bool ComTypes._UABrowseMode.MultiSelect
		{
			get { return MultiSelect; }
			set { MultiSelect = value; }
		}

		bool ComTypes._UABrowseMode.ShowListBranches
		{
			get { return ShowListBranches; }
			set { ShowListBranches = value; }
		}
	}
}
