/*
 * Code Contracts class for IBrowseErrorsConsumer, in which only ProcessBrowseErrorsEvent states a
 * condition: its event arguments must not be null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ContractClassFor(typeof(IBrowseErrorsConsumer))]
    internal abstract class IBrowseErrorsConsumerContract : IBrowseErrorsConsumer
    {
        public abstract void AddBrowseErrors(IEnumerable<BrowseErrorMessage> messages);

        public abstract void ClearBrowseErrors(Object sender);

        /// <summary>
        /// The sender may be null; only e is checked.
        /// </summary>
        public void ProcessBrowseErrorsEvent(Object sender, BrowseErrorsEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, "e");
        }
    }
}
