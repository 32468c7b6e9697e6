using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
/// <summary>
/// Contains outputs from OPC "Classic" user browsing.
/// </summary>
[Description("Contains outputs from OPC \"Classic\" user browsing.")]
[Guid("361172AA-7D78-48B9-87D2-C0908E70FD1E")]
[ComVisible(true)]
[GeneratedTestCategory("OpcClassic")]
[InterfaceKind(ComInterfaceKind.ValueObject)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
[System.CLSCompliant(false)]
public interface _OpcBrowseOutputs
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
        // DispId 0 makes this the default member for COM callers, and it is routed to ToString so
        // both give the same text.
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
    /// Gets or sets the information about the current node.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    OpcBrowseNodeElement CurrentNodeElement
    {
        // Null is rejected with ArgumentNullException, so readers can rely on a current node
        // element always being present.
        [Description("Contains information gathered about the current node.")]
        get;
        set;
    }

    /// <summary>
    /// Gets the information about the selected nodes (for multi-select mode).
    /// </summary>
    [NotNull]
    [ItemNotNull]
    OpcBrowseNodeElementCollection SelectionElements
    {
       // This is read-only and never null, and its items are never null; callers change the
       // selection through the collection itself rather than by replacing it.
       [Description("Contains information gathered about the selected nodes (for multi-select mode).")]
       get;
    }
}
}
