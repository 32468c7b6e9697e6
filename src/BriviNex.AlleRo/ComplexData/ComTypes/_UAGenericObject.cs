/*
 * Declares the COM-visible interface for a generic object that pairs a data type ID with the
 * generic data holding a complex value. It also carries the object members and Clone from _Info.
 * Both properties are settable, so a caller can fill in an object after creating it.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComplexData.ComTypes;

/// <summary>
/// A generic object, used to hold OPC UA complex data.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("51B9880D-7CA2-4532-9099-22AB2D463604")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"A generic object, used to hold OPC UA complex data.")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
public interface _UAGenericObject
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
    /// Returns object, so callers must cast the copy back.
    /// </summary>
    [System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Annotated NotNull, so a data type ID must always be present.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    BriviNex.EasyOpc.UA.InformationModel.UAModelNodeDescriptor DataTypeId
    {
        [System.ComponentModel.Description(@"The data type ID of the data type of this generic object.")]
        get;
        set;
    }

    /// <summary>
    /// May be null, so readers must check before walking the data.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    BriviNex.BaseLib.DataTypeModel.GenericData GenericData
    {
        [System.ComponentModel.Description(@"The generic data carried by this OPC UA generic object.")]
        get;
        set;
    }
}
