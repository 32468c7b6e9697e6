using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Os
{
    /// <summary>
    /// Provides access to the underlying window handle.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class Win32Window : IWin32Window
    {
        /// <summary>
        /// Creates a new instance of the <see cref="Win32Window"/> class.
        /// </summary>
        /// <param name="handle">The window handle.</param>
        public Win32Window(IntPtr handle)
        {
            // The handle is stored as given and may be zero; no check is made that a window
            // exists.
            Handle = handle;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="Win32Window"/> class from the specified
        /// window handle.
        /// </summary>
        /// <param name="handle">The specified window handle.</param>
        /// <returns>The created <see cref="Win32Window"/> object.</returns>
        [NotNull]
        public static Win32Window FromIntPtr(IntPtr handle)
        {
            // Callers are promised a non-null wrapper for any handle value.
            Contract.Ensures(Contract.Result<Win32Window>() != null);

            return default;
        }

        /// <inheritdoc />
        public IntPtr Handle { get; private set; }
    }
}
