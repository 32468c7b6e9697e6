/*
 * Declares a COM-visible, IUnknown-based class interface for the node browse filter, with a fixed
 * GUID as its COM identity. Its members mirror object's ToString, Equals, GetHashCode and GetType,
 * then add a display string, cloning and the filter settings, with descriptions and throw
 * annotations for COM clients.
 */
namespace BriviNex.EasyOpc.UA.Browsing.ComTypes;

/// <summary>
/// Filter for OPC-UA node browsing.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Filter for OPC-UA node browsing.")]
[System.Runtime.InteropServices.Guid("89938C70-AB6D-4E26-9208-83A1F5E8A4AB")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.ClassInterface)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
public interface _UANodeBrowseFilter
{
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// For an IUnknown interface the vtable follows declaration order, so reordering or inserting
    /// members breaks existing COM callers.
    /// </summary>
    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    /// <summary>
    /// Annotated as implemented through object.ToString; DispId 0 marks it as the default member
    /// for callers that use dispatch IDs.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description("The display string for the current object.")]
        get;
    }

    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Getter is marked as never throwing, while the setter accepts null and is marked as throwing
    /// ArgumentException.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string StandardName
    {
        [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        set;
    }

    /// <summary>
    /// Switch for whether browsing reports Property nodes; there is no throw annotation on either
    /// accessor.
    /// </summary>
    bool IncludeProperties
    {
        [System.ComponentModel.Description("Determines whether Property nodes will be included in browse results.")]
        get;
        set;
    }
}
