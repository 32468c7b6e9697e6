using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Consumes browse errors.
    /// </summary>
    [ComVisible(false)]
    public interface IBrowseErrorsConsumer
    {
        /// <summary>
        /// Adds new error messages.
        /// </summary>
        void AddBrowseErrors([CanBeNull] IEnumerable<BrowseErrorMessage> messages);

        /// <summary>
        /// Clear errors list.
        /// </summary>
        /// <param name="sender"> Sender </param>
        void ClearBrowseErrors([CanBeNull] Object sender);

        /// <summary>
        /// Process a BrowseErrors event. Adds new errors.
        /// </summary>
        /// <param name="sender"> Event sender. </param>
        /// <param name="e"> Based event arguments. </param>
        void ProcessBrowseErrorsEvent([CanBeNull] Object sender, [NotNull] BrowseErrorsEventArgs e);
    }
}
