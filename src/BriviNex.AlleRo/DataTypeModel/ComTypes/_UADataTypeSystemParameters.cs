/*
 * Declares the COM-visible interface for parameters shared by UA data type systems: the
 * _Parameters members plus AllowCircularTypeNameReferences. The OPC Binary parameter interface
 * names this interface in its MembersFrom and repeats the same members, so a change here needs a
 * matching change there.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;

/// <summary>
/// Contains common parameters for OPC UA data type systems.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("81F5925A-933B-4B7C-917E-837689DAF84D")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"Contains common parameters for OPC UA data type systems.")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
public interface _UADataTypeSystemParameters
{
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description(@"Returns a string that represents the current object.")]
    string ToString();

    [System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description(@"Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    /// <summary>
    /// DispId 0 makes this the default member for late-bound callers.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description(@"The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Returns object, so callers must cast the copy back to the parameter type.
    /// </summary>
    [System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Never null on read. It is empty when the settings match no standard name.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string StandardName
    {
        [System.ComponentModel.Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        // Accepts null and is declared to throw ArgumentException for a name it rejects.
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        set;
    }

    /// <summary>
    /// Covers both direct and indirect cycles. For example, type A naming itself is direct, while A
    /// naming B and B naming A is indirect.
    /// </summary>
    bool AllowCircularTypeNameReferences
    {
        [System.ComponentModel.Description(@"Determines whether the data type system allows the type names reference themselves circularly (directly or indirectly).")]
        get;
        set;
    }
}
