/*
 * Code Contracts class for the browse outputs interface. CurrentNodeElement promises a non-null
 * value on read and refuses null on write, SelectionElements promises a non-null collection, and
 * Clone promises a non-null result.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(_UABrowseOutputs))]
    internal abstract class _UABrowseOutputsContract : _UABrowseOutputs
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }
        /// <summary>
        /// Determines the node element selected by the user from the dialog.
        /// </summary>
        public UABrowseNodeElement CurrentNodeElement
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseNodeElement>();
                return default(UABrowseNodeElement);
            }
            // With null refused here and non-null promised on read, callers need no null check on
            // the current element.
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// The collection of selected node elements.
        /// </summary>
        public UABrowseNodeElementCollection SelectionElements
        {
            // Read-only, so the selection is changed through the collection's own members rather
            // than by replacing it.
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseNodeElementCollection>();
                return default(UABrowseNodeElementCollection);
            }
        }

        Type _UABrowseOutputs.GetType()
        {
            return GetType();
        }
    }
}
