namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Contains outputs from OPC-UA user browsing.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains outputs from OPC-UA user browsing.")]
[GeneratedTestCategory("OpcUA")]
[Guid("21044995-5669-491F-B00F-3FC5DA9D1242")]
[InterfaceKind(ComInterfaceKind.InterfaceIsDual)]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[MembersFrom(typeof(_Info))]
public interface _UABrowseOutputs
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
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM callers, and it is backed by ToString.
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
    /// Contains information gathered about the current node.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UABrowseNodeElement CurrentNodeElement
    {
        // Null is rejected with ArgumentNullException, so readers can rely on a value always being
        // present.
        [Description("Contains information gathered about the current node.")]
        get;
        // In single-select mode this is the only result. In multi-select mode the chosen nodes are
        // held in SelectionElements.
        set;
    }

    /// <summary>
    /// Contains information gathered about the selected nodes (for multi-select mode).
    /// </summary>
    [NotNull]
    [ItemNotNull]
    UABrowseNodeElementCollection SelectionElements
    {
        // Add, Insert, Contains, IndexOf and Remove take object rather than the element type.
        // AllowWiderInputs permits this so that late-bound COM clients can pass variants, and
        // implementations must still reject values of the wrong type.
        [Description("Contains information gathered about the selected nodes (for multi-select mode).")]
        get;
    }

    #endregion
}
