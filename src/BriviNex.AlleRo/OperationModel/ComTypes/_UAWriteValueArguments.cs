namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;

#endregion

#pragma warning disable CS0618 // Allow deprecated ancestor interfaces

/// <summary>
/// Holds all arguments needed to write a value into an OPC-UA server.
/// </summary>
[Description("Holds all arguments needed to write a value into an OPC-UA server.")]
[Guid("33DD7EC9-A915-496F-B707-4B64E51A27C8")]
[ComVisible(true)]
[InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAWriteArgumentsBase))]
[CLSCompliant(false)]
public interface _UAWriteValueArguments
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    [ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString
    {
        // DisplayString has DispId 0, so COM clients use it as the default member of the arguments
        // object.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// An arbitrary object associated with the Handle.
    /// </summary>
    [CanBeNull]
    object? State
    {
        [Description("An arbitrary object associated with the Handle.")]
        get;
        set;
    }

    /// <summary>
    /// Creates a new object that is a memberwise copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a memberwise copy of the current instance.
    /// </returns>
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    [NotNull]
    OperationArguments MemberwiseClone();

    /// <summary>
    /// Sets an arbitrary object associated with the operation.
    /// </summary>
    /// <param name="state">The arbitrary object to associate with the operation.</param>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object? state);

    /// <summary>
    /// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// value is a null reference.
    /// </exception>
    [NotNull]
    [InvalidValue((string?) null, typeof(ArgumentNullException))]
    UAEndpointDescriptor EndpointDescriptor
    {
        // Assigning null throws ArgumentNullException, so an arguments object always carries an
        // endpoint.
        [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        get;
        set;
    }

    /// <summary>
    /// A descriptor of a node in a server's address space.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// value is a null reference.
    /// </exception>
    [NotNull]
    [InvalidValue((string?) null, typeof(ArgumentNullException))]
    UANodeDescriptor NodeDescriptor
    {
        // Assigning null throws ArgumentNullException, so every write names a target node.
        [Description("A descriptor of a node in a server's address space.")]
        get;
        set;
    }

    /// <summary>
    /// Attribute Id. Identifies an attribute of a node.
    /// </summary>
    UAAttributeId AttributeId
    {
        [Description("Attribute Id. Identifies an attribute of a node.")]
        get;
        set;
    }

    /// <summary>
    /// List of index ranges for individual array dimensions.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// value is a null reference.
    /// </exception>
    [NotNull]
    [InvalidValue((string?) null, typeof(ArgumentNullException))]
    [ItemNotNull]
    UAIndexRangeList IndexRangeList
    {
        // The list itself is never null and holds no null items; assigning null throws
        // ArgumentNullException.
        [Description("List of index ranges for individual array dimensions.")]
        get; set;
    }

    /// <summary>
    /// Specifies the type that should be used when writing the selected attribute.
    /// </summary>  
    [CanBeNull]
    Type? AttributeType
    {
        // AttributeType is read-only; set ValueType or ValueTypeCode instead of this property.
        [Description("Specifies the type that should be used when writing the selected attribute.")]
        get;
    }

    /// <summary>
    /// Specifies the type that should be used when writing the Value attribute.
    /// A null reference specifies the default type code (TypeCode.Empty).
    /// </summary>
    [CanBeNull]
    Type? ValueType
    {
        // A null ValueType means the default type code, TypeCode.Empty.
        [Description("Specifies the type that should be used when writing the Value attribute.")]
        get;
        set;
    }

    /// <summary>
    /// The fully qualified name of the value type. Empty for automatic determination.
    /// </summary>
    [NotNull]
    string ValueTypeFullName
    {
        // Reading this never returns null, and an empty string means the type is determined
        // automatically.
        [Description("The fully qualified name of the value type. Empty for automatic determination.")]
        get;
        // A null assigned here is accepted, even though the getter never returns null.
        [param:CanBeNull]
        set;
    }

    /// <summary>
    /// Specifies the type code that should be used when writing the Value attribute.
    /// </summary>
    TypeCode ValueTypeCode
    {
        // ValueType, ValueTypeFullName and ValueTypeCode describe the same choice, so setting one
        // of them may change the others.
        [Description("Specifies the type code that should be used when writing the Value attribute.")]
        get;
        set;
    }

    /// <summary>
    /// The value to be written.
    /// </summary>
    [CanBeNull]
    object? Value
    {
        // Value can be null, and null is passed on as the value to write.
        [Description("The value to be written.")]
        get;
        set;
    }

    /// <summary>
    /// Sets the value to be written.
    /// </summary>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    [Description("Sets the value to be written.")]
    void SetValue([CanBeNull] object? value);
}

#pragma warning restore CS0618

}
