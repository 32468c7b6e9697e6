/*
 * Takes browse error messages as a batch, which may be null, or through an event handler, and
 * clears them on request.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    [ContractClass(typeof(IBrowseErrorsConsumerContract))]
    internal interface IBrowseErrorsConsumer
    {
        #region Methods

        void AddBrowseErrors([CanBeNull]System.Collections.Generic.IEnumerable<BrowseErrorMessage> messages);
        void ClearBrowseErrors([CanBeNull] object sender);
        /// <summary>
        /// Its signature matches EventHandler&lt;BrowseErrorsEventArgs&gt;, so it can be attached
        /// to IBrowseErrorsProducer.BrowseErrorsEvent; e must not be null.
        /// </summary>
        void ProcessBrowseErrorsEvent([CanBeNull]object sender, [NotNull]BrowseErrorsEventArgs e);
        #endregion
    }
}
