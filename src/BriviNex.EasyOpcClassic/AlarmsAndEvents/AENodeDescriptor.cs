using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.
/// </summary>
[MembersFrom(typeof(BriviNex.EasyOpc.ComTypes._NodeDescriptor))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(AENodeDescriptor))]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AENodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Serializable]
[Guid("D52FD6BE-64C8-4F81-802C-18F1AE4E3EB7")]
[ComDefaultInterface(typeof(ComTypes._AENodeDescriptor))]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Contains information necessary to identify an OPC Alarms&Events node (area or source), such as its QualifiedName.")]
[Designable]
[Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AENodeDescriptorEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[DisplayName("OPC-A&E Node Descriptor")]
public sealed class AENodeDescriptor : NodeDescriptor, ComTypes._AENodeDescriptor
{
	#region Public Constants and Readonly Fields

	/// <summary>
	/// Default used for <paramref name="QualifiedName"/> (null reference).
	/// </summary>
	public const string DefaultQualifiedName = null;

	/// <summary>
	/// Value used for <paramref name="QualifiedName"/> to specify the root (empty string).
	/// </summary>
	public const string RootQualifiedName = "";

	#endregion

	#region Constructors

	/// <summary>
	/// Default constructor. Creates a node descriptor with no node identification.
	/// </summary>
	[ThrowsNothing]
	public AENodeDescriptor()
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="nodeDescriptor">
	/// Value to copy from.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public AENodeDescriptor([NotNull] AENodeDescriptor nodeDescriptor)
		: base(Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
	{
	}

	/// <summary>
	/// Constructor that fills only <see cref="QualifiedName"/> and <see cref="BrowsePath"/> properties,
	/// from the <paramref name="nodeElement"/> given.
	/// </summary>
	/// <param name="nodeElement">
	/// Node element to copy from.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public AENodeDescriptor([NotNull] AddressSpace.AENodeElement nodeElement)
		: this(Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).QualifiedName,
			Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).BrowsePath == null
				? null
				: new BrowsePath(Always.PassThroughNonNull(nodeElement, nameof(nodeElement)).BrowsePath))
	{
	}

	/// <summary>
	/// Constructor to initialize only the <see cref="QualifiedName"/> property.
	/// </summary>
	/// <param name="qualifiedName">
	/// Value to assign to <see cref="QualifiedName"/> property.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public AENodeDescriptor([NotNull] string qualifiedName)
		: base(Always.PassThroughNonNull(qualifiedName, nameof(qualifiedName)))
	{
	}

	/// <summary>
	/// Constructor to initialize both <see cref="QualifiedName"/> and <see cref="BrowsePath"/> properties.
	/// </summary>
	/// <param name="qualifiedName">
	/// Value to assign to <see cref="QualifiedName"/> property.
	/// </param>
	/// <param name="browsePath">
	/// Value to assign to <see cref="BrowsePath"/> property.
	/// </param>
	[ThrowsNothing]
	public AENodeDescriptor([CanBeNull] string qualifiedName, [CanBeNull] BrowsePath browsePath)
		: base(qualifiedName, browsePath)
	{
	}

	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <remarks>
	/// The constructor is private because it is used only via reflection.
	/// </remarks>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(SerializationException))]
	private AENodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
	}

	#endregion

	#region Public Static Properties

	/// <summary>
	/// Represents a Null node descriptor. Returns a default-constructed node descriptor.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static AENodeDescriptor Null
	{
		// Each access returns a new instance, so callers may mutate the result without affecting
		// other users of Null.
		[ThrowsNothing]
		get { return new AENodeDescriptor(); }
	}

	/// <summary>
	/// Represents a root node descriptor.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static AENodeDescriptor Root
	{
		// A fresh object is built on every call because the type is mutable. Root is identified by
		// an empty qualified name, which differs from Null, whose qualified name is a null
		// reference.
		[ThrowsNothing]
		get { return new AENodeDescriptor { QualifiedName = RootQualifiedName, BrowsePath = BrowsePath.Root }; }
	}

	#endregion

	#region Public Operators

	/// <summary>
	/// Determines whether the two values are considered equal.
	/// </summary>
	/// <param name="left">
	/// First object to compare.
	/// </param>
	/// <param name="right">
	/// Second object to compare.
	/// </param>
	/// <returns>
	/// Returns True if the values are considered equal, false otherwise.
	/// </returns>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
	{
		// object.Equals(object, object) handles reference identity and a null on either side, then
		// calls the virtual Equals(object). Two null operands compare equal.
		return Equals(left, right);
	}

	/// <summary>
	/// Determines whether the two values are not considered equal.
	/// </summary>
	/// <param name="left">
	/// First object to compare.
	/// </param>
	/// <param name="right">
	/// Second object to compare.
	/// </param>
	/// <returns>
	/// Returns True if the values are not considered equal, false otherwise.
	/// </returns>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Converts an AENodeElement object to an AENodeDescriptor object.
	/// </summary>
	/// <param name="nodeElement">
	/// AENodeElement to convert from.
	/// </param>
	/// <returns>
	/// Returns a new AENodeDescriptor object representing the information from the AENodeElement object.
	/// If the <paramref name="nodeElement" /> parameter is a null reference, a null reference is returned.
	/// </returns>
	[CanBeNull]
	[ContractAnnotation("null => null; notnull => notnull")]
	[ThrowsNothing]
	public static implicit operator AENodeDescriptor([CanBeNull] AddressSpace.AENodeElement nodeElement)
	{
		return FromAENodeElement(nodeElement);
	}

	/// <summary>
	/// Converts a string object to an AENodeDescriptor object.
	/// </summary>
	/// <param name="qualifiedName">
	/// The string to convert from.
	/// </param>
	/// <returns>
	/// Returns a new AENodeDescriptor object representing the information from the string object.
	/// If the <paramref name="qualifiedName" /> parameter is a null reference, a null reference is returned.
	/// </returns>
	[CanBeNull]
	[ContractAnnotation("null => null; notnull => notnull")]
	[ThrowsNothing]
	public static implicit operator AENodeDescriptor([CanBeNull] string qualifiedName)
	{
		return FromString(qualifiedName);
	}

	#endregion

	#region Public Static Methods

	/// <summary>
	/// Converts a node element to an equivalent node descriptor.
	/// </summary>
	/// <param name="nodeElement">
	/// Node element to convert.
	/// </param>
	/// <returns>
	/// Node descriptor representing the given element.
	/// </returns>
	[ThrowsNothing]
	[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
	public static AENodeDescriptor FromAENodeElement([CanBeNull] AddressSpace.AENodeElement nodeElement)
	{
		// Null maps to null, which keeps the implicit conversion operator total and makes it
		// honour its "null => null" contract without throwing.
		if (nodeElement == null)
			return null;
		return new AENodeDescriptor(nodeElement);
	}

	/// <summary>
	/// Converts a string to an equivalent node descriptor.
	/// </summary>
	/// <param name="qualifiedName">
	/// String to convert.
	/// </param>
	/// <returns>
	/// Node descriptor equivalent to the string given.
	/// </returns>
	[ThrowsNothing]
	[CanBeNull, ContractAnnotation("null => null; notnull => notnull")]
	public static AENodeDescriptor FromString([CanBeNull] string qualifiedName)
	{
		// This guard is needed because the single-string constructor rejects null with
		// ArgumentNullException. Converting a null string therefore yields no descriptor rather
		// than an exception.
		if (qualifiedName == null)
			return null;
		return new AENodeDescriptor(qualifiedName);
	}

	#endregion

	#region Public Properties

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[PropertyBehavior(true)]
	[ThrowsNothing]
	public new AENodeDescriptor BrowsePathStartingNodeDescriptor
	{
		// The cast assumes only AENodeDescriptor instances are stored in the base property.
		// Setting a different NodeDescriptor subclass through the base type would make this getter
		// throw.
		get { return (AENodeDescriptor) base.BrowsePathStartingNodeDescriptor; }
		set { base.BrowsePathStartingNodeDescriptor = value; }
	}

	/// <summary>
	/// Contains OPC qualified name (empty string for the root, null reference if unknown).
	/// </summary>
	[DefaultValue(DefaultQualifiedName)]
	[CanBeNull]
	[Description("Contains OPC qualified name (empty string for the root, null reference if unknown).")]
	[DisplayName("Qualified Name")]
	[RefreshProperties(RefreshProperties.All)]
	[PropertyBehavior(true)]
	[ThrowsNothing]
	public string QualifiedName
	{
		// The qualified name is the A&E form of the base node id. Reading and writing go straight
		// to NodeId, so base equality and hashing see it.
		get { return NodeId; }
		set { NodeId = value; }
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Determines whether the current object is equal to another object of the same type.
	/// </summary>
	/// <param name="other">
	/// An object to compare with this object.
	/// </param>
	/// <returns>
	/// True if the current object is equal to the other parameter; otherwise, False.
	/// </returns>
	[ThrowsNothing]
	public bool Equals([CanBeNull] AENodeDescriptor other)
	{
		// This "==" resolves to the operator defined on this class, which calls
		// object.Equals(left, right). That static method returns false for a null right operand
		// before it reaches this method, so there is no recursion.
		if (other == null)
			return false;
		return base.Equals(other);
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">
	/// The object to compare with the current object.
	/// </param>
	/// <returns>
	/// Returns True if the specified object is equal to the current object; otherwise, it returns false.
	/// </returns>
	[ThrowsNothing]
	public override bool Equals(object? obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// Exact runtime type comparison makes a plain NodeDescriptor or another subclass unequal
		// even when its node id and browse path match. This keeps Equals symmetric with the base
		// type's overrides.
		if (obj.GetType() != GetType())
			return false;
		return Equals((AENodeDescriptor) obj);
	}

	/// <summary>
	/// Computes an equivalent node descriptor that is flattened.
	/// </summary>
	[ThrowsNothing]
	[Description("Computes an equivalent node descriptor that is flattened.")]
	public AENodeDescriptor Flatten()
	{
		// The type argument makes the flattened result come back as an AENodeDescriptor rather
		// than the base type.
		return Flatten<AENodeDescriptor>();
	}

	/// <summary>
	/// Serves as a hash function for this type.
	/// </summary>
	/// <returns>
	/// A hash code for the current object.
	/// </returns>
	[ThrowsNothing]
	public override int GetHashCode()
	{
		// GetHashCode is overridden only to pair with the Equals override. It must stay consistent
		// with base.Equals, which this class's equality delegates to.
		return base.GetHashCode();
	}

	/// <summary>
	/// Create a copy (clone) of this instance.
	/// </summary>
	/// <returns>
	/// The cloned object.
	/// </returns>
	[ThrowsNothing]
	public override object Clone()
	{
		return DeepClone();
	}

	#endregion

	#region Declaration of _AENodeDescriptor

	/// <summary>
	/// Localizable object-to-string conversion; not intended for other purposes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._AENodeDescriptor.DisplayString
	{
		[ThrowsNothing]
		get { return ToString(); }
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._AENodeDescriptor.AliasName
	{
		get
		{
			return AliasName;
		}
		set
		{
			// A null alias from COM is stored as an empty string, so the COM getter never yields a
			// null reference after a set.
			AliasName = value ?? "";
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[ThrowsNothing]
	string ComTypes._AENodeDescriptor.QualifiedName
	{
		get { return QualifiedName; }
		// COM callers cannot pass a null reference through this interface, so null becomes the
		// root name (empty string). The "unknown" state (null) is therefore reachable only from
		// .NET code.
		set { QualifiedName = value ?? ""; }
	}

	[ThrowsNothing]
	AENodeDescriptor ComTypes._AENodeDescriptor.Clone()
	{
		return DeepClone();
	}

	[Throws(typeof(ArgumentNullException))]
	bool ComTypes._AENodeDescriptor.Match(object? other)
	{
		// The check runs before the cast, so a null argument raises ArgumentNullException. An
		// object of another type fails at the cast with InvalidCastException, not with a false
		// result.
		Always.RequiresNotNull(other, nameof(other));
		return Match((AENodeDescriptor) other);
	}

	/// <summary>
	/// This explicit implementation gives COM clients access to the runtime type, since
	/// object.GetType is not otherwise exposed on the COM interface.
	/// </summary>
	Type ComTypes._AENodeDescriptor.GetType()
	{
		return base.GetType();
	}

	#endregion

	#region Protected Methods

	/// <summary>
	/// Nested descriptors are read back as AENodeDescriptor, so a deserialized
	/// BrowsePathStartingNodeDescriptor satisfies the cast in the property getter.
	/// </summary>
	protected override NodeDescriptor? DeserializeNodeDescriptorIfPresent(XmlReader xmlReader, string elementName,
		string defaultNamespace)
	{
		return xmlReader.DeserializeIfPresent<AENodeDescriptor>(elementName, defaultNamespace);
	}

	[ThrowsNothing]
	protected override string GetNodeIdArgumentName()
	{
		// Base-class validation messages name the argument as QualifiedName, matching the public
		// property rather than NodeId.
		return nameof(QualifiedName);
	}

	protected override void SerializeNodeDescriptorIfNotNull(XmlWriter xmlWriter, string elementName,
		string defaultNamespace, NodeDescriptor? nodeDescriptor)
	{
		// The cast to AENodeDescriptor throws for any other non-null NodeDescriptor subclass. The
		// write side thus keeps the same rule as the getter.
		xmlWriter.SerializeIfNotNull(elementName, defaultNamespace, (AENodeDescriptor?) nodeDescriptor);
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// The cloned object.
	/// </returns>
	[NotNull]
	[Description("Creates a new object that is a copy of the current instance.")]
	[ThrowsNothing]
	private AENodeDescriptor DeepClone()
	{
		// The copy goes through the copy constructor, so whatever the base copy does for the
		// browse path applies to both Clone entry points alike.
		return new AENodeDescriptor(this);
	}

	#endregion
}
}
