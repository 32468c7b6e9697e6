#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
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
/// Provides metadata for a custom OPC UA enumeration or option set data type.
/// </summary>
[DisplayName("OPC UA Enum Type Info")]
[Description("Provides metadata for a custom OPC UA enumeration or option set data type.")]
[Serializable, ClassInterface(ClassInterfaceType.None), Guid("37776780-689B-44B8-A327-5988AB8A0923"), ComVisible(true)]
[ComDefaultInterface(typeof(_UAEnumTypeInfo))]
public sealed class UAEnumTypeInfo : UADataTypeInfo, INonNullEnumerable<UAEnumFieldInfo>, _UAEnumTypeInfo
{

/// <summary>
/// Collection of field infos that make up the enum data type.
/// </summary>
[DisplayName("Field Infos")]
[Description("Collection of field infos that make up the enum data type.")]
[NotNull, ItemNotNull]
[InvalidValue(null, typeof(ArgumentNullException)), PropertyBehavior(true)]
public Collection<UAEnumFieldInfo> FieldInfos { get; } = new();

#region Construction

/// <summary>
/// Initializes a new instance of the <c>UAEnumTypeInfo</c> class.
/// </summary>
public UAEnumTypeInfo()
{
}

/// <summary>
/// Initializes a new instance of the <see cref="UAEnumTypeInfo"/> class.
/// </summary>
/// <param name="dataTypeId">A model node descriptor of the data type ID of this data type.</param>
/// <param name="name">The name of the data type.</param>
/// <param name="fieldInfos">The field infos forming the enum.</param>
/// <param name="builtInType">The base type.</param>
public UAEnumTypeInfo(
    [NotNull] UAModelNodeDescriptor dataTypeId,
    [NotNull] UAQualifiedName name,
    [NotNull] IEnumerable<UAEnumFieldInfo> fieldInfos,
    UABuiltInType builtInType
    )
    : base(Always.PassThroughNonNull(dataTypeId, "dataTypeId"), Always.PassThroughNonNull(name, "name"))
{
    // Checked after the base constructor has already validated the id and name.
    Always.RequiresNotNull(fieldInfos, "fieldInfos");

    // Items are copied into this instance's own collection; later changes to the source sequence
    // are not reflected, but the field objects themselves are shared.
    FieldInfos.AddRange(fieldInfos);
    BuiltInType = builtInType;
}

/// <summary>
/// Initializes a new instance of the <see cref="UAEnumTypeInfo"/> class.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Serialization context.</param>
private UAEnumTypeInfo([NotNull] SerializationInfo info, StreamingContext context)
    : base(Check.PassThroughNonNull(info, "info"), context)
{
    // Replaces the initializer's empty collection with the deserialized one; allowed because a
    // getter-only auto-property can be assigned in a constructor.
    FieldInfos = info.GetObjectNotNull<Collection<UAEnumFieldInfo>>("FieldInfos");
    BuiltInType = info.GetObject<UABuiltInType>("BuiltInType");
}
#endregion

/// <summary>
/// Indicates if the data type is an enumeration or an option set, and
/// the base type of the option set.
/// </summary>
[DisplayName("Built-In Type")]
[Description("Indicates if the data type is an enumeration or an option set, and the base type of the option set.")]
[DefaultValue(UABuiltInType.Null)]
[PropertyBehavior(true)]
public UABuiltInType BuiltInType { get; set; }

/// <summary>
/// Null items are rejected here, but FieldInfos itself is public and can still be filled directly
/// without this check.
/// </summary>
public void Add([NotNull] UAEnumFieldInfo enumFieldInfo)
{
    Always.RequiresNotNull(enumFieldInfo, "enumFieldInfo");
    FieldInfos.Add(enumFieldInfo);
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
    // Sealed type, so the pattern match below accepts only exact UAEnumTypeInfo instances.
    if (ReferenceEquals(this, obj))
        return true;
    if (!(obj is UAEnumTypeInfo otherObj))
        return false;
    return Equals(otherObj);
}

/// <summary>Serves as a hash function for a particular type.</summary>
/// <returns>A hash code for the current object.</returns>
public override int GetHashCode()
{
    unchecked
    {
        var hashCode = base.GetHashCode();
        // The element hash depends on the current contents, so mutating FieldInfos after using the
        // instance as a dictionary key makes it unreachable.
        hashCode = (hashCode * 397) ^ FieldInfos.HashCodeOfElements();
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
    // The suffix marks the kind in lists; with a Null name only the suffix remains visible.
    return base.ToString() + " (Enum)";
}

/// <summary>
/// Enumeration goes straight to FieldInfos, so field order is the order of insertion.
/// </summary>
IEnumerator IEnumerable.GetEnumerator() => FieldInfos.GetEnumerator();

public IEnumerator<UAEnumFieldInfo> GetEnumerator() => FieldInfos.GetEnumerator();

/// <summary>
/// Provide data needed for serialization of this object.
/// </summary>
/// <param name="info">Serialization information.</param>
/// <param name="context">Serialization context.</param>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    Always.RequiresNotNull(info, "info");

    base.GetObjectData(info, context);
    // The whole collection is serialized as one object; each field info supplies its own data
    // through its GetObjectData.
    info.AddValue("FieldInfos", FieldInfos);
    info.AddValue("BuiltInType", BuiltInType);
}

/// <summary>
/// String value (returned by <see cref="Object.ToString"/>) for use when automation clients need to show
/// the object as a text.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _UAEnumTypeInfo.DisplayString => ToString();

/// <summary>
/// Provides implicit static cast to the object of this class.
/// </summary>
UAEnumTypeInfo _UAEnumTypeInfo.AsEnumTypeInfo() => UADataTypeInfoExtension.AsEnumTypeInfo(this);

/// <summary>
/// Provides implicit conversion to <see cref="UASimpleTypeInfo"/>.
/// </summary>
UASimpleTypeInfo _UAEnumTypeInfo.AsSimpleTypeInfo() => UADataTypeInfoExtension.AsSimpleTypeInfo(this);

/// <summary>
/// Provides implicit conversion to <see cref="UAStructureTypeInfo"/>.
/// </summary>
UAStructureTypeInfo _UAEnumTypeInfo.AsStructureTypeInfo() => UADataTypeInfoExtension.AsStructureTypeInfo(this);

/// <summary>
/// Collection of field infos that make up the enum data type.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
ICollection _UAEnumTypeInfo.FieldInfos => FieldInfos;

/// <summary>
/// Gets the type of this COM object. Required to be public for interop purposes.
/// </summary>
/// <returns>The <see cref="Type"/> object for UAEnumTypeInfo.</returns>
Type _UAEnumTypeInfo.GetType() => base.GetType();

/// <summary>
/// Adds the specified enum field info.
/// </summary>
/// <param name="enumFieldInfo">Field info to be added.</param>
void _UAEnumTypeInfo.Add(object enumFieldInfo)
{
    // A COM caller passing an object of another type gets an invalid cast exception; null is
    // rejected before the cast.
    Add((UAEnumFieldInfo) Always.PassThroughNonNull(enumFieldInfo, "enumFieldInfo"));
}

/// <summary>
/// Field order matters: the same fields in a different order make two types unequal.
/// </summary>
private bool Equals([NotNull] UAEnumTypeInfo other)
{
    return base.Equals(other)
           && FieldInfos.SequenceEqual(other.FieldInfos)
           && (BuiltInType == other.BuiltInType);
}

/// <summary>
/// Resets the value of the <see cref="FieldInfos"/> property to its default value.
/// </summary>
private void ResetFieldInfos()
{
    // Empties the existing collection rather than replacing it, since the property has no setter.
    FieldInfos.Clear();
}

/// <summary>
/// Gets a value indicating whether the <see cref="FieldInfos"/> property should be persisted.
/// </summary>
/// <returns>
/// <c>true</c> if the property value has changed from its default and should be persisted; otherwise, <c>false</c>.
/// </returns>
private bool ShouldSerializeFieldInfos()
{
    // An empty list counts as the default and is not persisted.
    return FieldInfos.Count > 0;
}

public static bool operator ==([CanBeNull] UAEnumTypeInfo? left, [CanBeNull] UAEnumTypeInfo? right)
{
    return Equals(left, right);
}

public static bool operator !=([CanBeNull] UAEnumTypeInfo? left, [CanBeNull] UAEnumTypeInfo? right)
{
    return !Equals(left, right);
}

}
}
