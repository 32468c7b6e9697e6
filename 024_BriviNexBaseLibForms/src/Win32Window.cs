using System.Windows.Forms;

using JetBrains.Annotations;

// Disable XML Doc Comment warnings
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Defines an object that wraps a WIN32 window handle.
/// </summary>
internal class Win32Window : IWin32Window
{

#region Construction and Destruction.

/// <summary>
/// Initializes a new instance of this class.
/// </summary>
/// <param name="handle">Handle to wrap.</param>
public Win32Window(System.IntPtr handle)
{
    // The handle is not checked, so a zero or stale handle is wrapped as is.
    Handle = handle;
}

#endregion

#region Public class methods.

/// <summary>
/// Creates an instance of the <see cref="IWin32Window"/> interface from a handle.
/// </summary>
/// <param name="handle">The HWND being wrapped.</param>
/// <returns>New object.</returns>
[NotNull]
public static Win32Window FromIntPtr(System.IntPtr handle)
{
    // Every call returns a new wrapper. Two wrappers for the same handle are separate objects.
    return new Win32Window(handle);
}

#endregion

#region Public instance properties.

/// <summary>
/// Retrieves the handle to the window.
/// </summary>
public System.IntPtr Handle { get; private set; }

#endregion

}

}
