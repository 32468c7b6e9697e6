using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Network;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
/// <summary>
/// Contains an OPC "Classic" user browse element, i.a. all available information obtained about a node.
/// </summary>
[CLSCompliant(false)]
[Description("Contains an OPC \"Classic\" user browse element, i.a. all available information obtained about a node.")]
[Guid("CF1B2DFF-EF65-472A-8BA0-19BD6232C866")]
[ComVisible(true)]
[GeneratedTestCategory("OpcClassic")]
[InterfaceKind(ComInterfaceKind.ValueObject)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
public interface _OpcBrowseNodeElement
{
    #region Interface _Object

    // -- Methods --

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the <see cref="Type"/> of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    [CanBeNull]
    Type GetType();

    #endregion

    #region Interface _Info

    /// <summary>
    /// Gets the display string for the current object.
    /// </summary>
    [ImplementedThrough(typeof(System.Object), "ToString")] // Needed for setting DispId=0
    [DispId(0)]
    [CanBeNull]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM callers, so late-bound clients that read
        // the object without naming a member get this string.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    Object Clone();

    #endregion

    /// <summary>
    /// Gets or sets the information gathered about a computer.
    /// </summary>
    [CanBeNull]
    ComputerElement ComputerElement
    {
        // Each of these element properties may be null; a given node normally fills only the kinds
        // that apply to it, so callers must check before use.
        [Description("Contains information gathered about a computer.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the information gathered about an OPC server.
    /// </summary>
    [CanBeNull]
    ServerElement ServerElement
    {
        [Description("Contains information gathered about an OPC server.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the information gathered about an OPC node (branch or leaf in OPC server's address space).
    /// </summary>
    [CanBeNull]
    DANodeElement DANodeElement
    {
        // This covers data-access branches and leaves, while AENodeElement below covers alarm
        // areas and sources; the two are kept apart.
        [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the information gathered about an OPC property.
    /// </summary>
    [CanBeNull]
    DAPropertyElement DAPropertyElement
    {
        [Description("Contains information gathered about an OPC property.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the information gathered about an OPC event category.
    /// </summary>
    [CanBeNull]
    AECategoryElement AECategoryElement
    {
        [Description("Contains information gathered about an OPC event category.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the information gathered about an OPC event attribute.
    /// </summary>
    [CanBeNull]
    AEAttributeElement AEAttributeElement
    {
        [Description("Contains information gathered about an OPC event attribute.")]
        get;
        set;
    }


    /// <summary>
    /// Gets or sets the information gathered about an OPC event condition.
    /// </summary>
    [CanBeNull]
    AEConditionElement AEConditionElement
    {
        [Description("Contains information gathered about an OPC event condition.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the information gathered about an OPC event subcondition.
    /// </summary>
    [CanBeNull]
    AESubconditionElement AESubconditionElement
    {
        [Description("Contains information about an OPC event subcondition.")]
        get;
        set;
    }

    /// <summary>
    /// Gets or sets the information gathered about an OPC node (area or source in OPC event server's area space).
    /// </summary>
    [CanBeNull]
    AENodeElement AENodeElement
    {
        // This is the alarms-and-events counterpart of DANodeElement and is kept separate from it.
        [Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
        get;
        set;
    }
}
}
