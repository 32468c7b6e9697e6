/*
 * Provides a static Show that takes a localizable title and an exception and requires both to be
 * non-null through ContractUtils checks.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Dialogs;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <include file='Common/ErrorBox.xdoc' path='doc/class[@name="ErrorBox"]/*' />
    [ComVisible(false)]
    public static class ErrorBox
    {
        /// <include file='Common/ErrorBox.xdoc' path='doc/class[@name="ErrorBox"]/method[@name="Show(string,System.Exception)"]/*' />
        public static void Show([NotNull, LocalizationRequired(true)] string title, [NotNull] Exception exception)
        {
            ContractUtils.RequiresNotNull(title, "title");
            ContractUtils.RequiresNotNull(exception, "exception");
        }
    }
}
