using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common.Utilities
{
    /// <summary>
    /// Utilities for form handling.
    /// </summary>
    [ComVisible(false)]
    public static class FormUtilities
    {
        /// <summary>
        /// Gets a <see cref="Form"/> object, given a window handle.
        /// </summary>
        /// <param name="handle">The window handle.</param>
        /// <returns>The <see cref="Form"/> object, or <c>null</c> if the <paramref name="handle" /> is not a window handle
        /// of a form.</returns>
        [CanBeNull]
        public static Form GetForm(IntPtr handle)
        {
            // A zero handle returns null without asking Windows Forms.
            if (handle == IntPtr.Zero)
                return null;

            // FromHandle yields null for handles not owned by a control in this process. The "as"
            // cast also yields null for controls that are not forms.
            return Control.FromHandle(handle) as Form;
        }
    }
}
