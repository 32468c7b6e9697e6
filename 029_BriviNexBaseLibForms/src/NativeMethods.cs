/*
 * Declares a three-state notification status and a struct that mirrors the Win32 TOOLINFO
 * structure; the struct has sequential layout by default, so its field order and field types
 * decide how it is marshalled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// State of a result notification.
/// </summary>
internal enum ResultNotificationState
{
    /// <summary>
    /// None is 0, so a field of this type that was never assigned reads as None.
    /// </summary>
    None,
    Waiting,
    Done,
}

[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
internal struct TOOLINFO
{
    /// <summary>
    /// Filled with the marshalled size of this struct, since Win32 uses it to tell which version of
    /// the structure it was given.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public int cbSize;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    public int uFlags;
    /// <summary>
    /// nint follows the process pointer size, so the handle fields keep the native layout in both
    /// 32-bit and 64-bit processes.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Security", "CA2111:PointersShouldNotBeVisible")]
    public nint hwnd;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    [SuppressMessage("Microsoft.Security", "CA2111:PointersShouldNotBeVisible")]
    public nint uId;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    public NativeMethods.RECT rect;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Security", "CA2111:PointersShouldNotBeVisible")]
    public nint hinst;
    /// <summary>
    /// LPTStr marshals the string as a pointer to a null-terminated string in the platform's
    /// default character set.
    /// </summary>
    [MarshalAs(UnmanagedType.LPTStr)]
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public string lpszText;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public uint lParam;
}
