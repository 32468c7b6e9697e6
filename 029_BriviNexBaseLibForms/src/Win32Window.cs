using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A class that makes a Win32 window (identified by its window handle)
    /// usable as an WinForms <see cref="IWin32Window"/>.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class Win32Window : IWin32Window
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Win32Window(IntPtr handle)
        {
            // The handle is stored as given without any check, so IntPtr.Zero is accepted.
            Handle = handle;
        }

        [NotNull]
        public static Win32Window FromIntPtr(IntPtr handle)
        {
            ContractUtils.EnsuresNotNullResult<Win32Window>();
            return default(Win32Window);
        }

        #region IWin32Window Members

        /// <summary>
        /// The setter is private and assigned only in the constructor, so the handle never changes
        /// for an instance.
        /// </summary>
        public IntPtr Handle { get; private set; }

        #endregion
    }
}
