using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Gds;

/// <summary>
/// Represents a certificate group element in the Certificate Management information model.
/// </summary>
[Serializable]
[Description("Represents a certificate group element in the Certificate Management information model.")]
[DisplayName("OPC UA Certificate Group Element")]
[Designable]
[CLSCompliant(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._UACertificateGroupElement))]
[Guid("39F5DE76-B10B-4CE9-96E4-FE15D8AA13B3")]
public sealed class UACertificateGroupElement : Info, ComTypes._UACertificateGroupElement
{
	/// <summary>
	/// A collection of node Ids of certificate types which may be assigned to
	/// applications that belong to this certificate group.
	/// </summary>
	[Description(
		"A collection of node Ids of certificate types which may be assigned to applications that belong to this certificate group.")]
	[DisplayName("Certificate Type Ids")]
	[ItemNotNull]
	public UANodeIdCollection CertificateTypeIds { get; } = new();

	/// <summary>
	/// Constructor.
	/// </summary>
	public UACertificateGroupElement()
	{
	}

	/// <summary>
	/// Copy constructor.
	/// </summary>
	/// <param name="certificateGroupElement">The certificate group element to be copied.</param>
	public UACertificateGroupElement([NotNull] UACertificateGroupElement certificateGroupElement)
	{
		// A null source throws before any field is read, so no partially built copy can be
		// observed.
		Always.RequiresNotNull(certificateGroupElement, nameof(certificateGroupElement));

		// The group id and each certificate type id are copied into new UANodeId instances, so
		// changing the copy's collection never changes the source's collection.
		_certificateGroupId = new UANodeId(certificateGroupElement.CertificateGroupId);
		CertificateTypeIds.AddRange(
			certificateGroupElement.CertificateTypeIds.Select(id => new UANodeId(id)));
		IsBuiltIn = certificateGroupElement.IsBuiltIn;
		// Strings are immutable, so sharing the name reference is enough for a deep copy.
		_name = certificateGroupElement.Name;
	}

	/// <summary>
	/// Used only by ISerializable deserialization; each key read here must match a key written in
	/// GetObjectData, otherwise the lookup fails.
	/// </summary>
	private UACertificateGroupElement([NotNull] SerializationInfo info, StreamingContext context) :
		base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		_certificateGroupId = info.GetObjectNotNull<UANodeId>(nameof(CertificateGroupId));
		// This replaces the collection created by the property initializer with the deserialized
		// one, which is possible only because the constructor can still assign the getter-only
		// property.
		CertificateTypeIds = info.GetObjectNotNull<UANodeIdCollection>(nameof(CertificateTypeIds));
		IsBuiltIn = info.GetBoolean(nameof(IsBuiltIn));
		_name = info.GetStringNotNull(nameof(Name));
	}

	/// <summary>
	/// Determines whether the specified instances are equal.
	/// </summary>
	/// <param name="left">The first instance to compare.</param>
	/// <param name="right">The second instance to compare.</param>
	/// <returns>
	/// <c>True</c>, if the specified instances are equal; otherwise <c>false</c>.
	/// </returns>
	/// <remarks>
	/// <b>Note to callers:</b> This is the counterpart of the <see cref="Equals(object)"/> method, and should be equivalent.
	/// </remarks>
	public static bool operator ==([CanBeNull] UACertificateGroupElement left,
		[CanBeNull] UACertificateGroupElement right)
	{
		// The static object.Equals handles the null cases and the reference check, then calls the
		// virtual Equals(object), so the operator and Equals cannot disagree.
		return Equals(left, right);
	}

	/// <summary>
	/// Determines whether the specified instances are not equal.
	/// </summary>
	/// <param name="left">The first instance to compare.</param>
	/// <param name="right">The second instance to compare.</param>
	/// <returns>
	/// <c>True</c>, if the specified instances are not equal; otherwise <c>false</c>.
	/// </returns>
	/// <remarks>
	/// <b>Note to callers:</b> This is the negation of the <see cref="op_Equality(UACertificateGroupElement,UACertificateGroupElement)"/> operator; for details on how the comparison is done, see there.
	/// </remarks>
	public static bool operator !=([CanBeNull] UACertificateGroupElement left,
		[CanBeNull] UACertificateGroupElement right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// The node Id of the certificate group.
	/// </summary>
	[Description("The node Id of the certificate group.")]
	[DisplayName("Certificate Group Id")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	public UANodeId CertificateGroupId
	{
		get => _certificateGroupId;
		// Null is rejected here to keep the field non-null; use UANodeId.Null for "no group".
		set => _certificateGroupId = value.PassThroughNonNull(nameof(value));
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private UANodeId _certificateGroupId = UANodeId.Null;

	/// <summary>
	/// Determines whether the element represents a built-in certificate group.
	/// </summary>
	[Description("Determines whether the element represents a built-in certificate group.")]
	[DefaultValue(false)]
	[DisplayName("Is Built-In")]
	[PropertyBehavior(true)]
	public bool IsBuiltIn { get; set; }

	/// <summary>
	/// The name of the certificate group.
	/// </summary>
	[Description("The name of the certificate group.")]
	[DefaultValue("")]
	[DisplayName("Name")]
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[PropertyBehavior(true)]
	public string Name
	{
		get => _name;
		// Null is rejected here; an empty string is the default and stands for no name.
		set => _name = value.PassThroughNonNull(nameof(value));
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string _name = "";

	/// <summary>
	/// Determines whether the specified instance is equal to the current instance.
	/// </summary>
	/// <param name="obj">The instance to compare with the current instance.</param>
	/// <returns><c>true</c>, if the specified instance is equal to the current instance; otherwise, <c>false</c>.</returns>
	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// An exact type match is required, so an instance never equals an object of a different
		// runtime type.
		if (obj.GetType() != GetType())
			return false;
		// ReSharper disable once UnGroupedMemberAccess
		return Equals((UACertificateGroupElement) obj);
	}

	/// <summary>
	/// Returns the hash code of the instance.
	/// </summary>
	/// <returns>The hash code of the instance.</returns>
	public override int GetHashCode()
	{
		// Only Name is hashed, because any two equal instances have equal names. Instances that
		// differ only in the other fields still hash the same, which stays valid. Mutating Name
		// while the instance sits in a hashed collection breaks lookups.
		return Name.GetHashCode();
	}

	/// <summary>
	/// Returns a string that represents the current instance.
	/// </summary>
	/// <returns>
	/// A string that represents the current instance.
	/// </returns>
	public override string ToString()
	{
		return $"{Name}({CertificateGroupId})";
	}

	/// <summary>
	/// Returns a copy of the instance.
	/// </summary>
	/// <returns>The copy of the instance.</returns>
	/// <remarks>From <see cref="ICloneable"/>.</remarks>
	public override object Clone()
	{
		return DeepClone();
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param> 
	/// <param name="context">The destination for this serialization.</param>
	/// <remarks>From <see cref="ISerializable"/>.</remarks>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);

		// The keys written here must stay the same as the ones read by the deserialization
		// constructor.
		info.AddValue(nameof(CertificateGroupId), CertificateGroupId);
		info.AddValue(nameof(CertificateTypeIds), CertificateTypeIds);
		info.AddValue(nameof(IsBuiltIn), IsBuiltIn);
		info.AddValue(nameof(Name), Name);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UACertificateGroupElement.DisplayString => ToString();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._UACertificateGroupElement.Name
	{
		get => Name;
		// COM callers may pass null; it becomes an empty string instead of causing the public
		// setter to throw.
		set => Name = value ?? "";
	}

	[NotNull]
	private UACertificateGroupElement DeepClone()
	{
		return new UACertificateGroupElement(this);
	}

	private bool Equals([NotNull] UACertificateGroupElement other)
	{
		// CertificateTypeIds is compared in order, so the same ids in a different order make two
		// elements unequal.
		return base.Equals(other) && (CertificateGroupId == other.CertificateGroupId) &&
		       CertificateTypeIds.SequenceEqual(other.CertificateTypeIds) && (IsBuiltIn == other.IsBuiltIn) &&
		       (Name == other.Name);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// ResetX and ShouldSerializeX follow the designer naming convention and are found by
	/// reflection, which is why they look unused.
	/// </summary>
	[ThrowsNothing]
	private void ResetCertificateGroupId()
	{
		CertificateGroupId = UANodeId.Null;
	}

	[ThrowsNothing]
	private bool ShouldSerializeCertificateGroupId()
	{
		// The group id is written only when it differs from the UANodeId.Null default that
		// ResetCertificateGroupId restores.
		return !CertificateGroupId.IsNull;
	}

	private void ResetCertificateTypeIds()
	{
		CertificateTypeIds.Clear();
	}

	private bool ShouldSerializeCertificateTypeIds()
	{
		return CertificateTypeIds.Count != 0;
	}

	/// <summary>
	/// This explicit COM implementation is needed because the COM interface declares its own
	/// GetType. It returns the runtime type of the instance.
	/// </summary>
	Type ComTypes._UACertificateGroupElement.GetType()
	{
		return base.GetType();
	}
}
