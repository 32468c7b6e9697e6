/*
 * Declares the COM-visible contract for one field of a composite data type: its naming metadata,
 * its DataType and a set of role flags. It follows the same leading member order as _DataType but
 * has no FullName. It then adds DataType, two read-only status properties and three read-write
 * flags. Like the other interfaces here, members carry Description attributes instead of XML doc
 * comments, hence the CS1591 suppression.
 */
#pragma warning disable 1591


using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
/// <summary>
/// MembersFrom lists IFormattable and _TypeMemberInfo as sources of these members. As an
/// IUnknown-only interface, its vtable follows declaration order, so new members belong at the end
/// and the Guid must stay fixed.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")]
[CLSCompliant(false)]
[Description("A data field of a structured data type.")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(IFormattable))]
[MembersFrom(typeof(_TypeMemberInfo))]
[Guid("F11C7BAA-720C-4C4C-AABC-A8D59D7A9D3B")]
[ComVisible(true)]
public interface _DataField
{
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    new string ToString();

    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Formats the value of the current instance using the specified format.")]
    [NotNull]
    [VBScriptCompatible(false)]
    string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [NotNull]
    string ToString([CanBeNull] string format);

    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);


    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    new object Clone();

    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    [NotNull]
    string Description
    {
        [Description("Human-readable description of the member or data type.")]
        get;
        [param:CanBeNull]
        set;
    }

    [NotNull]
    string DisplayName
    {
        [Description("Specifies the display name for a member or data type.")]
        get;
        [param:CanBeNull]
        set;
    }

    [NotNull]
    string Name
    {
        [Description("The short descriptive name of the member or data type.")]
        get;
        [param:CanBeNull]
        set;
    }

    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    new System.Type GetType();

    /// <summary>
    /// Both reading and setting may involve null here. IsComplete below is described in terms of
    /// whether this type is filled in.
    /// </summary>
    [CanBeNull]
    DataType DataType
    {
        [Description("The data type of the contents of the field.")]
        get;
        [param:CanBeNull]
        set;
    }

    /// <summary>
    /// IsComplete and IsTerminable have getters only, unlike the three flags below, which callers
    /// set directly.
    /// </summary>
    bool IsComplete
    {
        [Description("Determines whether the data field is complete, i.e. the data type is filled in.")]
        get;
    }

    bool IsTerminable
    {
        [Description("Determines whether the data field is terminable, i.e. can produce a finite generic data.")]
        get;
    }

    /// <summary>
    /// IsLength, IsOptional and IsSwitch are plain independent booleans in this contract. Nothing
    /// here ties a length or switch field to the field it governs.
    /// </summary>
    bool IsLength
    {
        [Description("Determines whether the field denotes a length of some sequence.")]
        get;
        set;
    }

    bool IsOptional
    {
        [Description("Determines whether the field may be omitted from the encoded data.")]
        get;
        set;
    }

    bool IsSwitch
    {
        [Description("Determines whether the field acts as a switch for some other field.")]
        get;
        set;
    }
}
}
