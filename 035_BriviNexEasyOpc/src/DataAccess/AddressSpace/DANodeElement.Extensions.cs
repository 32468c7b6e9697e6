/*
 * Defines an OPC Data Access address-space node element, a serializable, COM-visible value object
 * built on NodeElement. It adds item-oriented views (ItemId, IsHint, IsItem) and keeps Name
 * non-null. Equality is by value: the == operator first handles references and nulls. Then
 * Equals(object) checks the exact type and hands off to a private overload that compares seven
 * members in turn. Copies come from the copy constructor, which forwards seven properties of the
 * source to the main constructor, or from Clone, a shallow MemberwiseClone. COM callers use the
 * explicit _DANodeElement members, which turn a null Name into an empty string instead of failing.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
	// Hint: K_NodeElement

	#region Class DANodeElement

	// ReSharper disable DoNotCallOverridableMethodsInConstructor

	#region .NET attributes

	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(_DANodeElement))]
	[Guid("AA433535-AA46-4B83-86FB-AD8848EA262A")]
	[Description("Contains information gathered about an OPC node (branch or leaf in OPC-DA server's address space).")]

	#endregion // .NET attributes

	#region BriviNex attributes

	[Designable]
	[Instances(typeof(DANodeElement))]
	[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.AddressSpace.DANodeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

	#endregion // BriviNex attributes

	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed partial class DANodeElement : NodeElement, _DANodeElement, ICloneable
	{
		#region Defaults

		/// <summary>
		/// Null is the default node identifier and DefaultItemId aliases it, so
		/// ValidValue(DefaultItemId) on ItemId and NodeId marks null as an accepted value.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public const string DefaultNodeId = null;
		public const string DefaultItemId = DefaultNodeId;

		#endregion // Defaults

		#region Constructors

		public DANodeElement()
		{
		}

		/// <summary>
		/// Copies Name, BrowsePath, NodePath, ItemId, IsBranch, IsLeaf and HasChildren from another
		/// element, and the ItemId becomes the new element's node identifier.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public DANodeElement([NotNull] DANodeElement nodeElement)
			: this(nodeElement.Name, nodeElement.BrowsePath, nodeElement.NodePath, nodeElement.ItemId, nodeElement.IsBranch, nodeElement.IsLeaf, nodeElement.HasChildren)
		{
			ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
			Contract.Requires(nodeElement.Name != null);
		}

		/// <summary>
		/// Main constructor: NodeElement stores all state, and this layer only adds the rule that
		/// name is not null, while browsePath, nodePath and itemId may be null.
		/// </summary>
		public DANodeElement([NotNull] string name, [CanBeNull] BrowsePath browsePath, [CanBeNull] string nodePath,
			[CanBeNull] string itemId, bool isBranch, bool isLeaf, bool hasChildren)
			: base(name, browsePath, nodePath, itemId, isBranch, isLeaf, hasChildren)
		{
			ContractUtils.RequiresNotNull(name, "name");
		}

		/// <summary>
		/// Deserialization constructor for ISerializable; NodeElement reads back what
		/// base.GetObjectData stored.
		/// </summary>
		private DANodeElement([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
		}

		#endregion // Constructors

		#region Dynamic vs. static

		#region Root

		[NotNull]
		public static DANodeElement Root
		{
			get
			{
				// Postcondition: callers can rely on Root never being null.
				ContractUtils.EnsuresNotNullResult<DANodeElement>();

				return ConstantRootValue;
			}
		}

		#endregion // Root

		#endregion // Dynamic vs. static

		#region Operators

		/// <summary>
		/// Identical references, including two nulls, are equal; one null against a non-null is
		/// not; anything else goes to Equals.
		/// </summary>
		public static bool operator ==([CanBeNull] DANodeElement nodeElement1, [CanBeNull] DANodeElement nodeElement2)
		{
#pragma warning disable 168
			// ReSharper disable UnreachableCode
			// ReSharper disable ConditionIsAlwaysTrueOrFalse
#pragma warning restore 168

			if (ReferenceEquals(nodeElement1, nodeElement2))
				return true;
			// The casts to object make these null tests plain reference comparisons; without them
			// the expression would call this operator again and recurse.
			if (((object)nodeElement1 == null) || ((object)nodeElement2 == null))
				return false;

			return nodeElement1.Equals(nodeElement2);
		}

		/// <summary>
		/// Defined as the exact negation of ==, so both operators agree on nulls.
		/// </summary>
		public static bool operator !=([CanBeNull] DANodeElement nodeElement1, [CanBeNull] DANodeElement nodeElement2)
		{
			#pragma warning disable 168
			// ReSharper disable UnreachableCode
			// ReSharper disable ConditionIsAlwaysTrueOrFalse
			#pragma warning restore 168

			return !(nodeElement1 == nodeElement2);
		}

		#endregion // Operators

		#region Other static methods

		#region MakePathElements

		/// <summary>
		/// Forwards the browse names to DAUtilities.MakePathElements and promises a non-null
		/// result; the argument itself must not be null.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
		public static IEnumerable<DANodeElement> MakePathElements([NotNull] IEnumerable<string> browseNames)
		{
			ContractUtils.RequiresNotNull(browseNames, "browseNames");
			ContractUtils.EnsuresNotNullResult<IEnumerable<DANodeElement>>();

			return DAUtilities.MakePathElements(browseNames);
		}

		#endregion // MakePathElements

		#endregion // Other static methods

		#region Object invariant

		/// <summary>
		/// Contract invariant hook for the type; its body declares no conditions, so nothing is
		/// checked.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		#endregion // Object invariant

		/// <summary>
		/// Another name for NodeId: reading or writing ItemId goes straight through the NodeId
		/// property to NodeElement. XmlIgnore keeps it out of XML serialization, while DataMember
		/// keeps it in data contracts and omits it when null.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		[DefaultValue(null)]
		[XmlIgnore]
		[Description("The unique identifier for this item.")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValue(DefaultItemId)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string ItemId { get { return NodeId; } set { NodeId = value; } }

		[Category("Classification")]
		[DefaultValue(false)]
		[Description("This element is a “hint” leaf versus being a valid item.")]
		[XmlIgnore]
		public bool IsHint
		{
			// A hint is a leaf whose item identifier is null or empty.
			// Such a leaf has no usable item identifier, so it does not count as an item.
			get { return IsLeaf && String.IsNullOrEmpty(ItemId); }
		}

		[Category("Classification")]
		[DefaultValue(false)]
		[Description("This element is an item, i.e. it is a leaf but not a hint.")]
		[XmlIgnore]
		public bool IsItem
		{
			// Example: a leaf with ItemId "A" is an item; the same leaf with ItemId "" or null is
			// a hint; an element whose IsLeaf is false is neither.
			get { return IsLeaf && !IsHint; }
		}

		/// <summary>
		/// Re-declares NodeElement's Name to enforce non-null on both sides: the getter guarantees
		/// a non-null result and the setter rejects null.
		/// </summary>
		[Description("Short user friendly portion of the namespace pointing to the element.")]
		[DefaultValue("")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string Name
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();

				return base.Name;
			}

			set
			{
				ContractUtils.RequiresNotNull(value, "value");

				base.Name = value;
			}
		}

		#region Miscellaneous

		/// <summary>
		/// Hides the base NodeId to attach its own attributes; get and set forward to NodeElement
		/// unchanged, and null is allowed here, unlike for Name.
		/// </summary>
		[Browsable(false)]
		[CanBeNull]
		[DataMember(EmitDefaultValue = false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		[ValidValue(DefaultItemId)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public new string NodeId { get { return base.NodeId; } set { base.NodeId = value; } }

		#endregion // Miscellaneous

		/// <summary>
		/// Requires the exact same runtime type, so an object of another type with matching values
		/// is unequal. The cast lets overload resolution pick the private Equals(DANodeElement).
		/// </summary>
		public override bool Equals(object obj)
		{
			if ((obj == null) || (GetType() != obj.GetType()))
				return false;

			DANodeElement other = (DANodeElement) obj;
			return Equals(other);
		}

		/// <summary>
		/// The hash code is taken from NodeElement unchanged.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Explicit ICloneable entry point returning the same shallow copy the private Clone makes.
		/// </summary>
		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Adds nothing of its own to the serialized data; NodeElement writes all state, which the
		/// deserialization constructor reads back.
		/// </summary>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");
			base.GetObjectData(info, context);
		}

		#region Interface _DANodeElement implementation

		/// <summary>
		/// COM display text is whatever ToString returns.
		/// </summary>
		string _DANodeElement.DisplayString
		{
			get { return ToString(); }
		}

		string _DANodeElement.Name
		{
			get { return Name; }
			// A null from a COM caller becomes an empty string, because the public Name setter
			// rejects null.
			set { Name = (value ?? ""); }
		}

		/// <summary>
		/// MemberwiseClone copies field values only, so reference-type members are shared between
		/// the original and the copy.
		/// </summary>
		[NotNull]
		private DANodeElement Clone()
		{
			ContractUtils.EnsuresNotNullResult<DANodeElement>();

			return (DANodeElement) MemberwiseClone();
		}

		/// <summary>
		/// Stops at the first differing member; for example, two elements with the same Name but a
		/// different NodeId are unequal.
		/// </summary>
		private bool Equals([NotNull] DANodeElement other)
		{
			ContractUtils.RequiresNotNull(other, "other");

			return Name == other.Name
				&& BrowsePath == other.BrowsePath
				&& NodePath == other.NodePath
				&& NodeId == other.NodeId
				&& IsBranch == other.IsBranch
				&& IsLeaf == other.IsLeaf
				&& HasChildren == other.HasChildren;
		}

		#endregion // Interface _DANodeElement implementation

		#region Object invariant

		/// <summary>
		/// Instance invariant hook for Code Contracts; empty, so no per-object condition is
		/// checked.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion // Object invariant
		#region Interface _DANodeElement
		/// <summary>
		/// Lets COM clients ask for the runtime type; base.GetType reports DANodeElement.
		/// </summary>
		Type _DANodeElement.GetType()
		{
			return base.GetType();
		}
		#endregion // Interface _DANodeElement
	}

	#endregion // Class DANodeElement
}
