#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;

#endregion

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
/// <summary>
/// Abstract base data type for all data types used to provide the metadata for custom data types like structures and
/// enumerations.
/// </summary>
[Designable]
[DisplayName("OPC UA Data Type Info")]
[Description("Abstract base data type for all data types used to provide the metadata for custom data types like structures and enumerations.")]
[Serializable, ClassInterface(ClassInterfaceType.None), Guid("2CABE3D3-D49D-4AD7-95F2-85C4A6C8837F"), ComVisible(true)]
[ComDefaultInterface(typeof(_UADataTypeInfo))]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UADataTypeInfo : Object2, _UADataTypeInfo, ISerializable
{
/// <summary>
/// A void data type info.
/// </summary>
[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
[Description("A void data type info.")]
public static readonly UADataTypeInfo Void = new UADataTypeInfo();

#region Construction

/// <summary>
/// Initializes a new instance of the <c>UADataTypeInfo</c> class.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Serialization context.</param>
protected UADataTypeInfo([NotNull] SerializationInfo info, StreamingContext context)
{
    // The serialization keys read here must match the ones GetObjectData writes; renaming either
    // side breaks reading of previously serialized data.
    Always.RequiresNotNull(info, "info");

    // Both values are required on read, so a stream lacking either key throws instead of leaving a
    // field null.
    _dataTypeId = info.GetObjectNotNull<UAModelNodeDescriptor>("DataTypeId");
    // Name is written as a UAQualifiedName and read back as a string, then converted; this relies
    // on the string round trip of UAQualifiedName preserving its value.
    _name = (UAQualifiedName) info.GetStringNotNull("Name");
}
#endregion

[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
private UAModelNodeDescriptor _dataTypeId;
[NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
private UAQualifiedName _name;

/// <summary>
/// Initializes a new instance of the <see cref="UADataTypeInfo"/> class.
/// </summary>
internal UADataTypeInfo()
    : this(UAModelNodeDescriptor.Null, UAQualifiedName.Null)
{
}

/// <summary>
/// Initializes a new instance of the <see cref="UADataTypeInfo"/> class.
/// </summary>
/// <param name="dataTypeId">A model node descriptor of the data type ID of this data type.</param>
/// <param name="name">The name of the data type.</param>
internal UADataTypeInfo(
    [NotNull] UAModelNodeDescriptor dataTypeId,
    [NotNull] UAQualifiedName name)
{
    // No null check here, unlike the property setters; callers in this assembly must pass non-null
    // values, as the constructor chain from the parameterless form does with the Null descriptors.
    _dataTypeId = dataTypeId;
    _name = name;
}

/// <summary>
/// A model node descriptor of the data type ID of this data type.
/// </summary>
[DisplayName("Data Type ID")]
[Description("A model node descriptor of the data type ID of this data type.")]
[InvalidValue(null, typeof(ArgumentNullException)), PropertyBehavior(true)]
public UAModelNodeDescriptor DataTypeId
{
    // ReSharper disable UnusedMember.Global
    get => _dataTypeId;
    // Null is rejected so that Equals, GetHashCode and ToString can dereference the field without
    // checks.
    set => _dataTypeId = Always.PassThroughNonNull(value, nameof(value));
    // ReSharper restore UnusedMember.Global
}

/// <summary>
/// The name of the data type.
/// </summary>
[DisplayName("Name")]
[Description("The name of the data type.")]
[InvalidValue(null, typeof(ArgumentNullException)), PropertyBehavior(true)]
public UAQualifiedName Name
{
    // ReSharper disable UnusedMember.Global
    get => _name;
    set => _name = Always.PassThroughNonNull(value, nameof(value));
    // ReSharper restore UnusedMember.Global
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

/// <summary>
/// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
/// </summary>
/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
/// <returns>
/// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
/// </returns>
public override bool Equals(object? obj)
{
    // Null never equals an instance, which also keeps the cast below from failing.
    if (obj is null)
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    // Exact runtime type must match, so a base instance never equals a derived one even when id
    // and name agree; this keeps equality symmetric across the hierarchy.
    if (obj.GetType() != GetType())
        return false;
    return Equals((UADataTypeInfo) obj);
}

/// <summary>Serves as a hash function for a particular type.</summary>
/// <returns>A hash code for the current object.</returns>
public override int GetHashCode()
{
    // Only the data type ID feeds the hash, while Equals also compares Name; objects equal by
    // Equals still hash equal, and instances differing only by name merely collide.
    unchecked
    {
        var hashCode = 0;
        // Starting from zero, the result is just the ID's hash code; the multiply step stays so
        // derived classes can chain onto it in the same pattern.
        hashCode = (hashCode * 397) ^ _dataTypeId.GetHashCode();
        return hashCode;
    }
}

/// <summary>
/// Returns the string representation of this object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
    // The name is converted to its string form, so an instance with a Null name shows whatever
    // that conversion yields.
    return (string) Name;
}

/// <summary>
/// Provide data needed for serialization of this object.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Serialization context.</param>
public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
{
    // The keys and value types written here define the serialized format that the serialization
    // constructor reads back.
    Always.RequiresNotNull(info, "info");

    info.AddValue("DataTypeId", DataTypeId);
    info.AddValue("Name", Name);
}

/// <summary>
/// Gets the type of this COM object. Required to be public for interop purposes.
/// </summary>
/// <returns>The <see cref="Type"/> object for UADataTypeInfo.</returns>
Type _UADataTypeInfo.GetType() => base.GetType();

/// <summary>
/// String value (returned by <see cref="Object.ToString"/>) for use when automation clients need to show
/// the object as a text.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _UADataTypeInfo.DisplayString => ToString();

/// <summary>
/// Provides implicit conversion to <see cref="UAEnumTypeInfo"/>.
/// </summary>
UAEnumTypeInfo _UADataTypeInfo.AsEnumTypeInfo() => UADataTypeInfoExtension.AsEnumTypeInfo(this);

/// <summary>
/// Provides implicit conversion to <see cref="UASimpleTypeInfo"/>.
/// </summary>
UASimpleTypeInfo _UADataTypeInfo.AsSimpleTypeInfo() => UADataTypeInfoExtension.AsSimpleTypeInfo(this);

/// <summary>
/// Provides implicit conversion to <see cref="UAStructureTypeInfo"/>.
/// </summary>
UAStructureTypeInfo _UADataTypeInfo.AsStructureTypeInfo() => UADataTypeInfoExtension.AsStructureTypeInfo(this);

/// <summary>
/// Determines whether the specified <see cref="UADataTypeInfo"/> is equal to this instance.
/// </summary>
/// <param name="other">The <c>UADataTypeInfo</c> value to compare to this instance.</param>
/// <returns>
/// <c>true</c> if the specified <see cref="UADataTypeInfo"/> value is equal to this instance; otherwise, <c>false</c>.
/// </returns>
protected bool Equals([NotNull] UADataTypeInfo other)
{
    // Reached from Equals(object) only after null and exact type checks; derived classes call it
    // directly through base.Equals.
    Always.RequiresNotNull(other, "other");

    return DataTypeId.Equals(other.DataTypeId) && Name.Equals(other.Name);

}

/// <summary>
/// Resets the value of the <see cref="DataTypeId"/> property to its default value.
/// </summary>
private void ResetDataTypeId()
{
    // Goes through the property setter, so the Null descriptor must be non-null to pass its check.
    DataTypeId = UAModelNodeDescriptor.Null;
}

/// <summary>
/// Gets a value indicating whether the <see cref="DataTypeId"/> property should be persisted.
/// </summary>
/// <returns>
/// <c>true</c> if the property value has changed from its default and should be persisted; otherwise, <c>false</c>.
/// </returns>
private bool ShouldSerializeDataTypeId()
{
    // Designers persist the ID only when it differs from the Null descriptor set by
    // ResetDataTypeId.
    return !DataTypeId.IsNull;
}

/// <summary>
/// Resets the value of the <see cref="Name"/> property to its default value.
/// </summary>
private void ResetName()
{
    Name = UAQualifiedName.Null;
}

/// <summary>
/// Gets a value indicating whether the <see cref="Name"/> property should be persisted.
/// </summary>
/// <returns>
/// <c>true</c> if the property value has changed from its default and should be persisted; otherwise, <c>false</c>.
/// </returns>
private bool ShouldSerializeName()
{
    // Pairs with ResetName: the Null name counts as the default and is not persisted.
    return !Name.IsNull;
}

/// <summary>
/// Delegates to object.Equals(object, object), which handles two nulls as equal and one null as
/// unequal before calling the override.
/// </summary>
public static bool operator ==([CanBeNull] UADataTypeInfo? left, [CanBeNull] UADataTypeInfo? right)
{
    return Equals(left, right);
}

public static bool operator !=([CanBeNull] UADataTypeInfo? left, [CanBeNull] UADataTypeInfo? right)
{
    return !Equals(left, right);
}

}
}
