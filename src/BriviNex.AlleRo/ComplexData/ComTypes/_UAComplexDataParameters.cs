/*
 * Declares the COM-visible interface for the parameter object of the UA complex data client. It
 * carries the _Parameters members (the object members, Clone and StandardName) plus one switch,
 * TryResolveMissingDataTypeEncodingIds. Only the StandardName setter declares an exception,
 * ArgumentException.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComplexData.ComTypes;

/// <summary>
/// Contains parameters for OPC UA Complex Data client.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("A30C4F5C-981B-4705-BB41-79BDA441BE67")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"Contains parameters for OPC UA Complex Data client.")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
public interface _UAComplexDataParameters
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
    /// DispId 0 makes this the default member for late-bound callers. It may be null.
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
    /// Never null on read. It is empty when the current settings match no standard name.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string StandardName
    {
        [System.ComponentModel.Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        // Accepts null, and a rejected name is declared to throw ArgumentException.
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        set;
    }

    /// <summary>
    /// A plain boolean with no Throws annotation. It decides whether resolution is attempted when
    /// encoding IDs are absent.
    /// </summary>
    bool TryResolveMissingDataTypeEncodingIds
    {
        [System.ComponentModel.Description(@"Determines whether the plug-in will try to resolve the data type encoding IDs if they are missing.")]
        get;
        set;
    }
}
