/*
 * Declares the COM interface for one OPC event category: its integer ID, its text description, the
 * attribute elements its notifications carry and the condition elements it supports. Each
 * collection has a read-only companion count. Both collections are whole-object properties that
 * can be replaced as well as read, and each declares null as an invalid assignment paired with
 * ArgumentNullException. The interface is IUnknown-based, so member order and the GUID form the
 * binary contract with COM clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{

/// <exclude/>
[CLSCompliant(false)]
[Description("Contains information gathered about an OPC event category.")]
[ComVisible(true)]
[Guid("3306C0FE-3AEE-47F7-A6C3-2185787D9665")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
[InterfaceKind(ComInterfaceKind.EventSafe)]
public interface _AECategoryElement
{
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
    /// DispId 0 makes this the default value member for automation clients. Its attribute points at
    /// object.ToString.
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
    /// Bridge for property CategoryId.
    /// </summary>
    int CategoryId {
        [Description("Category ID.")] get;
        set;
    }

    /// <summary>
    /// Bridge for property Template.Description.
    /// </summary>
    [NotNull]
    string Description {
        [Description("Text name or description for the event category.")] get;
        // The setter is annotated to accept null, while the getter is annotated never to return
        // null.
        [CanBeNull] set;
    }

    /// <summary>
    /// Bridge for property Template.AttributeElements.Count.
    /// </summary>
    int AttributeElementCount {
        // There is no setter, so clients cannot assign the count directly. For example, a category
        // whose AttributeElements holds three elements reports 3 here.
        [Description("Count of event attributes provided with notifications in this event category.")] get;
    }

    /// <summary>
    /// Bridge for non-CLS-compliant property Template.AttributeElements.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    AEAttributeElementCollection AttributeElements {
        // Assigning replaces the whole collection. Its elements are annotated as never null.
        [Description("Event attributes that the server can provide as part of an event notification within this event category.")] get;
        set;
    }

    /// <summary>
    /// Bridge for property Template.ConditionElements.Count.
    /// </summary>
    int ConditionElementCount {
        // Read-only; it reports how many entries ConditionElements holds.
        [Description("Count of conditions supported by this event category.")] get;
    }

    /// <summary>
    /// Bridge for non-CLS-compliant property Template.ConditionElements.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    AEConditionElementCollection ConditionElements {
        // Unlike the attribute collection, which is keyed by integer ID, this collection is keyed
        // by condition name.
        [Description("Event conditions supported by this event category.")] get;
        set;
    }
} // _AECategoryElement

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
