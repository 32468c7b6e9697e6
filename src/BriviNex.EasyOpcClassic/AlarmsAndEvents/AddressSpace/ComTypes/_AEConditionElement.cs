/*
 * Declares the COM interface for one OPC event condition: its display name and the names of its
 * subconditions, along with clone, display-string and identity members. Subcondition names can be
 * set two ways. One is an object[] property whose setter is marked not VB6-compatible. The other
 * is SetSubconditionNames, which takes a string array by reference and is marked not
 * VBScript-compatible. Each of those environments is left one of the two routes. Member order and
 * the GUID form the binary contract of this IUnknown-based interface.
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
[Description("Contains information gathered about an OPC event condition.")]
[ComVisible(true)]
[Guid("9C6200EA-AA60-4135-B5AE-28ECD4A9C630")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
[InterfaceKind(ComInterfaceKind.EventSafe)]
public interface _AEConditionElement
{
    /// <summary>
    /// The object members are redeclared so COM clients can call them; their order counts toward
    /// the vtable layout.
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
    /// DispId 0 marks the default value member for automation clients; its attribute names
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
    /// Bridge for property Template.Name.
    /// </summary>
    [NotNull]
    string Name {
        [Description("Condition name. This is the string to be used for display purposes.")] get;
        // The setter is annotated to accept null, while the getter is annotated never to return
        // null.
        [CanBeNull] set;
    }

    /// <summary>
    /// Bridge for non-CLS-compliant property Template.SubconditionNames.
    /// </summary>
    [NotNull]
    [ElementsCanBeNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    object[] SubconditionNames {
        // Elements are typed object and may be null, but the array itself is annotated non-null,
        // and assigning null is declared invalid with ArgumentNullException.
        [Description("An array of subcondition names.")] get;
        // This setter is marked unusable from VB6, so VB6 clients set the names through
        // SetSubconditionNames instead.
        [VB6Compatible(false)] set;
    }

    /// <summary>
    /// Bridge for function Template.SetSubconditionNames.
    /// </summary>
    [VBScriptCompatible(false)]
    [Description("Sets an array of subcondition names.")]
    void SetSubconditionNames([ElementsCanBeNull] [NotNull] ref string[] value);
} // _AEConditionElement

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
