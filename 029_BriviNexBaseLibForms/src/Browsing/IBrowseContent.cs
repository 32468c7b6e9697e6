using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Functionality needed by content for browse form validation.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IBrowseContentContract))]
    public interface IBrowseContent
    {
        /// <summary>
        /// Validates the content of the form.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the content is valid; otherwise; <c>false</c>.
        /// </returns>
        bool ValidateContent();

        /// <summary>
        /// Invalidates data of the form.
        /// </summary>
        void InvalidateContent();

    }
}
