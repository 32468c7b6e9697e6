namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Network;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;

/// <summary>
/// Contains an OPC-UA user browse element, i.a. all available information obtained about a node.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains an OPC-UA user browse element, i.a. all available information obtained about a node.")]
[GeneratedTestCategory("OpcUA")]
[Guid("63246805-4016-42AC-91AA-76304C40332D")]
[InterfaceKind(ComInterfaceKind.InterfaceIsDual)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
public interface _UABrowseNodeElement
{
    #region Common members

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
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
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM and scripting callers, so reading the
        // object as a value yields this string. It is routed to ToString, so the two must stay in
        // agreement.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    #endregion

    #region Properties

    /// <summary>
    /// Information about the OPC-UA server selected in the dialog box.
    /// </summary>
    [CanBeNull]
    UADiscoveryElement DiscoveryElement
    {
        // Null is allowed both ways, meaning no server was picked or recorded for this element.
        [Description("Information about the OPC-UA server selected in the dialog box.")]
        get;
        set;
    }

    /// <summary>
    /// Contains information gathered about a host (computer).
    /// </summary>
    [CanBeNull]
    HostElement HostElement
    {
        // Null is allowed, since the element may describe a node without any host information.
        [Description("Contains information gathered about a host (computer).")]
        get;
        set;
    }

    /// <summary>
    /// Gets the information about the OPC-UA node selected in the dialog box.
    /// </summary>
    [CanBeNull]
    UANodeElement NodeElement
    {
        // Null is allowed. The three element properties are set independently, and nothing here
        // requires them to be consistent with one another.
        [Description("Gets the information about the OPC-UA node selected in the dialog box.")]
        get;
        set;
    }

    #endregion
}
