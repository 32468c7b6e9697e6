using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Wraps a Win32 window handle.
    /// </summary>
    [ComVisible(false)]
    public class Win32Window : IWin32Window
    {
        /// <summary>
        /// Initializes a new instance of the Win32Window class that represents the given window handle.
        /// </summary>

        public Win32Window(IntPtr handle)
        {
            // The handle is stored as given; zero is not rejected and nothing is checked about the
            // window.
            this.Handle = handle;
        }

        /// <summary>
        /// Creates a new instance of Win32Window using a raw Win32 HWND.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [NotNull]
        public static Win32Window FromIntPtr(IntPtr handle)
        {
            // Each call creates a new wrapper, even when the handle is the same.
            return new Win32Window(handle);
        }

        /// <summary>
        /// Gets the window handle of the window represented by the Win32Window class.
        /// </summary>

        public IntPtr Handle
        {
            get;
            // The private setter keeps the handle fixed after construction.
            private set;
        }
    }
}
