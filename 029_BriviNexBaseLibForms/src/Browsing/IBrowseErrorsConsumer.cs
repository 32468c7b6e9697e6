using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Interface to be implemented by classes that handle browse errors.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IBrowseErrorsConsumerContract))]
    public interface IBrowseErrorsConsumer
    {
        /// <summary>
        /// Adds the specified BrowseErrorMessages.
        /// </summary>
        /// <param name="messages">
        /// The BrowseErrorMessages to add.
        /// </param>
        void AddBrowseErrors([CanBeNull] IEnumerable<BrowseErrorMessage> messages);

        /// <summary>
        /// Clears all browse errors.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        void ClearBrowseErrors([CanBeNull] object sender);

        /// <summary>
        /// Processes the browse errors event e.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="BrowseErrorsEventArgs"/> instance containing the event data.
        /// </param>
        void ProcessBrowseErrorsEvent([CanBeNull] object sender, [NotNull] BrowseErrorsEventArgs e);
    }
}
