/*
 * Declares the COM-visible interface through which clients read and write one OPC event attribute
 * description: its integer ID, its text description and its VARTYPE data type, plus clone,
 * display-string and identity members. The interface is IUnknown-based, so COM callers bind to
 * members by vtable slot. That makes the declaration order and the GUID a binary contract:
 * reordering or inserting members, or changing the GUID, breaks clients compiled against it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{

/// <exclude/>
[CLSCompliant(false)]
[Description("Contains information gathered about an OPC event attribute.")]
[ComVisible(true)]
[Guid("E7A357CA-667F-4D1F-8A25-D0D148567E29")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
[InterfaceKind(ComInterfaceKind.EventSafe)]
public interface _AEAttributeElement
{
    /// <summary>
    /// The object members are redeclared here so that COM clients, which see only interface slots,
    /// can call them. Their position among the other members is part of the vtable layout.
    /// </summary>
    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId 0 marks this as the default value member for automation clients. The
    /// ImplementedThrough attribute names object.ToString as its source.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString {
        [Description("The display string for the current object.")] get;
    }

    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Bridge for property AttributeId.
    /// </summary>
    int AttributeId {
        // The ID has both a getter and a setter, so clients can change it after the element is
        // created.
        [Description("Attribute ID.")] get;
        set;
    }

    /// <summary>
    /// Bridge for property Template.Description.
    /// </summary>
    [NotNull]
    string Description {
        [Description("Text name or description for the event attribute.")] get;
        // The setter is annotated to accept null, while the getter is annotated never to return
        // null.
        [CanBeNull] set;
    }

    /// <summary>
    /// Bridge for non-CLS-compliant property Template.DataType.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    BaseLib.ComInterop.VarType DataType {
        // The getter returns a VarType wrapper. The interface declares assigning null as invalid,
        // paired with ArgumentNullException.
        [Description("Data type of the event attribute (a VARTYPE).")] get;
        set;
    }
} // _AEAttributeElement

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
