/*
 * Declares the COM-visible interface for a time zone value: an offset in minutes and a flag saying
 * whether that offset already contains a daylight saving correction. It also carries the object
 * members and Clone from _Info. Both properties are freely settable, with no value limits or
 * Throws annotations declared on them.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes;

/// <summary>
/// Defines the local time that may or may not take daylight saving time into account.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("00C84025-D680-4152-8E77-11F7C7807E06")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"Defines the local time that may or may not take daylight saving time into account.")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
public interface _UATimeZoneData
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
    /// Returns object, so the copy must be cast back before use.
    /// </summary>
    [System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// When true, the offset already includes daylight saving, so no separate correction should be
    /// added. When false, the flag says nothing about whether daylight saving was in effect.
    /// </summary>
    bool DaylightSavingInOffset
    {
        [System.ComponentModel.Description(@"If TRUE, then daylight saving time (DST) is in effect and offset includes the DST correction. If FALSE then the offset does not include the DST correction and DST may or may not have been in effect.")]
        get;
        set;
    }

    /// <summary>
    /// A short number of minutes with no declared limits, so any value in the short range is
    /// accepted. For example, 120 stands for two hours and 90 for one and a half.
    /// </summary>
    short Offset
    {
        [System.ComponentModel.Description(@"The offset in minutes from UtcTime.")]
        get;
        set;
    }
}
