/*
 * Contract class for the browse inputs interface; it states no conditions and only forwards
 * GetType to Object.GetType.
 */
using System;
using System.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(_UABrowseInputs))]
    internal abstract class _UABrowseInputsContract : _UABrowseInputs
    {
        public abstract string DisplayString { get; }

        Type _UABrowseInputs.GetType()
        {
            return GetType();
        }
    }
}
